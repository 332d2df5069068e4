/*
 * Runs the game flow as a singleton. It builds teams from the team panel, loads the word lists of
 * the chosen themes and moves play through three parts of rounds, in which each team takes one
 * turn per round. Three part-over flags hold the progress, and CurrentPart and IsGameOver are
 * derived from them. StartRound opens a round, each answer ends a turn through NextTeam, and after
 * the last team of a part's final round the flag is set, leading to the scores screen or to
 * FinishGame. UIManager does all the display, while audioSource switches between the intro, timer,
 * scores and winner clips.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script handles everything that's related to the Game.
/// Teams, theme, rounds are handled here.
/// </summary>
public class GameManager : MonoBehaviour
{
    public string Language { get; set; } = "Fr";
    public int NbTeamsMax { get; } = 6;

    [HideInInspector]
    public int nbThemesMax = 6;

    [HideInInspector]
    public List<TeamStats> teams = new List<TeamStats>();
    [HideInInspector]
    public int nbOfTeams = 0;
    /// <summary>
    /// Set by StartRound when the round just begun is the part's last; NextTeam reads it after the
    /// last team plays to close the part.
    /// </summary>
    [HideInInspector]
    public bool isCurrentPartOver = false;
    [HideInInspector]
    public int currentRound = 0;
    public GameObject mainMenuPanel;
    public GameObject themeChoicePanel;
    public GameObject generatingWordsPanel;
    public Timer timer;
    public AudioClip introPartSound;
    public AudioClip winnerSound;
    public AudioClip scoresSound;
    public AudioClip passSound;
    public AudioClip timerMusic;
    public Camera secondCamera;


    /* Default number of rounds */
    private int nbRoundsPart1 = 5;
    private int nbRoundsPart2 = 5;
    private int nbRoundsPart3 = 5;

    private bool IsPart1Over = false;
    private bool IsPart2Over = false;
    private bool IsPart3Over = false;

    private int currentRoundPart1 = 0;
    private int currentRoundPart2 = 0;
    private int currentRoundPart3 = 0;

    private string[] txtFiles;

    /// <summary>
    /// Index into teams of the team whose turn it is; it equals nbOfTeams once the round's last
    /// team has played.
    /// </summary>
    private int currentPlayingTeam;

    private List<string> chosenThemes = new List<string>();

    private List<ListOfWords> wordsThemes = new List<ListOfWords>();

    private GameObject uiManager;

    private HandleTextFile textFileHandler = new HandleTextFile();
    private bool isEveryTeamPlaying = false;
    /// <summary>
    /// In part 3, the team that the number-of-words choice scores: the playing team after its own
    /// correct answer, otherwise the team picked with a team button.
    /// </summary>
    private int indexTeamRightAnswer;
    private int themeNum;
    private AudioSource audioSource;

    public static GameManager Instance { get; private set; }

    public bool IsRoundOver
    {
        get
        {
            return currentPlayingTeam >= nbOfTeams;
        }
    }

    public int CurrentRound
    {
        get
        {
            return currentRound;
        }
    }

    /// <summary>
    /// Parts end in order, so the first flag not yet set gives the part: with part 1 over and part
    /// 2 not, it is 2. From then on it stays 3, even after the game ends.
    /// </summary>
    public int CurrentPart
    {
        get
        {
            if (!IsPart1Over)
            {
                return 1;
            }
            else if (IsPart1Over && !IsPart2Over)
            {
                return 2;
            }
            else
            {
                return 3;
            }
        }
    }

    public bool IsGameOver
    {
        get
        {
            return (IsPart1Over && IsPart2Over && IsPart3Over);
        }
    }

    private void Awake()
    {
        // A second GameManager destroys its own object so that Instance keeps the first one.
        if (Instance != null && Instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Instance = this;
        }
        Screen.SetResolution(1024, 768, true, 60);
        CheckForOtherDisplays();
    }
    private void Start()
    {
        uiManager = FindObjectOfType<UIManager>().gameObject;
        // Load languages
        UIManager.Instance.SetLanguageMenus();
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// With a second monitor connected, it is turned on at the main screen's size and secondCamera
    /// renders to it. GenerateWord shows the real word there.
    /// </summary>
    private void CheckForOtherDisplays()
    {
        if (Display.displays.Length > 1)
        {
            // Display.displays[0] is the primary, default display and is always ON.
            int framerate = 60;
            Display.displays[1].Activate(Screen.width, Screen.height, framerate);
            Display.displays[1].SetRenderingResolution(Screen.width, Screen.height);
            SetCameraWord(true);
        }
    }

    public void SetCameraWord(bool active)
    {
        if (active)
        {
            secondCamera.targetDisplay = 1;
        }
        else
        {
            secondCamera.targetDisplay = 0;
        }
    }

    public void SetNumberOfRounds(int nb)
    {
        nbRoundsPart1 = nb;
        nbRoundsPart2 = nb;
        nbRoundsPart3 = nb;
    }

    /// <summary>
    /// Modes 0, 1 and 2 give 90, 60 and 30 seconds plus one extra second each; any other mode
    /// leaves the timer unchanged.
    /// </summary>
    public void SetDifficulty(int mode)
    {
        switch (mode)
        {
            case 0:
                timer.timerTime = 90 + 1;
                break;
            case 1:
                timer.timerTime = 60 + 1;
                break;
            case 2:
                timer.timerTime = 30 + 1;
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Add teams to the list.
    /// </summary>
    /// <returns>If all the teams can be added</returns>
    public bool AddTeams()
    {
        // Rebuilt each time, so going back and editing the teams leaves no stale entries.
        teams = new List<TeamStats>();

        Transform teamsTransform = uiManager.transform.Find("Teams Panel/Teams");

        int nb = 0;

        foreach (Transform teamTransform in teamsTransform)
        {

            // Only slots with a non-empty name become teams. Ids run from 0 in order, so a team's
            // id is also its index in teams, which AddPointsToTeam and FindBestTeam depend on.
            if (teamTransform.GetChild(1).Find("Text").GetComponent<Text>().text != string.Empty)
            {
                TeamStats team = new TeamStats();
                team.name = teamTransform.GetChild(1).Find("Text").GetComponent<Text>().text;
                team.id = nb;
                team.position = team.id + 1;
                // The pass pool is five per part-1 round, so 5 rounds give 25 passes for the whole
                // game. It is set only here and only lowered by OnPassButtonClick.
                team.passCountdown = nbRoundsPart1 * 5;
                teams.Add(team);
                nb++;
            }
        }

        nbOfTeams = teams.Count;

        // At least two named teams are required to continue.
        if (nbOfTeams < 2)
        {
            UIManager.Instance.DisplayErrorNumberTeams();
            return false;
        }
        else
        {
            UIManager.Instance.CreateScoresPanel();
            return true;
        }

    }

    /// <summary>
    /// Load themes in Resources/Themes_'language'/...
    /// </summary>
    /// <returns>An array of themes, each theme corresponds to the name of the .txt file</returns>
    public string[] LoadAllThemes()
    {
        return textFileHandler.GetFileNames(Language);
    }

    public void NewGame()
    {
        txtFiles = LoadAllThemes();
        SetDifficulty(1); // Default difficulty: normal
        UIManager.Instance.DisplayTeamsPanel();
    }

    public void OnNextButtonClick()
    {
        if (AddTeams())
        {
            UIManager.Instance.DisplayThemesPanel(txtFiles);
        }
    }

    public void OnBackButtonClick()
    {
        themeChoicePanel.SetActive(true);
        generatingWordsPanel.SetActive(false);
    }

    public void OnPassButtonClick(AudioSource audioSource)
    {
        // Each pass costs one from the current team's pool and draws a new word from the same
        // theme; the sound restarts from the start if it is still playing. Once the pool is zero
        // the card is greyed out and further clicks change nothing.
        if (teams[currentPlayingTeam].passCountdown > 0)
        {
            teams[currentPlayingTeam].passCountdown--;
            UIManager.Instance.GenerateANewWord(themeNum);
            UIManager.Instance.UpdatePassCard(teams[currentPlayingTeam].passCountdown);
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
            audioSource.Play();
        }
        if (teams[currentPlayingTeam].passCountdown == 0)
        {
            UIManager.Instance.UndisplayPassCard();
        }
    }

    /// <summary>
    /// Launch the first part.
    /// </summary>
    public void LaunchPart1()
    {
        // The word list of each theme chosen in the panel is loaded here and reused by ListWords
        // for the rest of the game.
        chosenThemes = UIManager.Instance.DisplayPart1();
        for (int i = 0; i < chosenThemes.Count; i++)
        {
            wordsThemes.Add(textFileHandler.GetListOfWords(chosenThemes[i]));
        }
    }

    /// <summary>
    /// List all the words in a theme
    /// </summary>
    /// <param name="category">Theme to list words from</param>
    /// <returns>All words in the theme</returns>
    public string[] ListWords(string category)
    {
        for (int i = 0; i < wordsThemes.Count; i++)
        {
            if (wordsThemes[i].category == category)
            {
                return wordsThemes[i].words;
            }
        }
        // No loaded list has that category; GenerateWord then shows no word and starts no timer.
        return null;
    }

    /// <summary>
    /// Start the next Round
    /// </summary>
    public void StartRound()
    {
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }

        int nbRounds = -1;

        // Advances only the current part's counter. For example, with 5 rounds the fifth call
        // makes currentRound 5, so isCurrentPartOver becomes true and the part ends after that
        // round's last team.
        switch (CurrentPart)
        {
            case 1:
                currentRoundPart1++;
                currentRound = currentRoundPart1;
                nbRounds = nbRoundsPart1;
                break;
            case 2:
                currentRoundPart2++;
                currentRound = currentRoundPart2;
                nbRounds = nbRoundsPart2;
                break;
            case 3:
                currentRoundPart3++;
                currentRound = currentRoundPart3;
                nbRounds = nbRoundsPart3;
                break;
            default:
                currentRound = -1;
                nbRounds = -1;
                break;
        }
        UIManager.Instance.UpdateRound(currentRound, nbRoundsPart1, nbRoundsPart2, nbRoundsPart3);
        isCurrentPartOver = (currentRound >= nbRounds);
        // Every round starts again with the first team.
        currentPlayingTeam = 0;
        UIManager.Instance.UpdateNextTeam(currentPlayingTeam);
    }

    /// <summary>
    /// Set a random theme.
    /// 1 out of 5 times, it's to every team to guess.
    /// </summary>
    public void SetRandomTheme()
    {
        // The integer Random.Range returns 0 to 4, so one value in five makes a round in which
        // every team may guess.
        if (Random.Range(0, 5) == 1)
        {
            isEveryTeamPlaying = true;
        }
        else
        {
            isEveryTeamPlaying = false;
        }
        themeNum = Random.Range(0, chosenThemes.Count);
        UIManager.Instance.UpdateTheme(themeNum, isEveryTeamPlaying);
    }

    public void LaunchTimer()
    {
        // Shows the current team's remaining passes, or hides the card when none are left, before
        // the countdown and its looping music start.
        UIManager.Instance.UpdatePassCard(teams[currentPlayingTeam].passCountdown);
        if (teams[currentPlayingTeam].passCountdown == 0)
        {
            UIManager.Instance.UndisplayPassCard();
        }
        timer.LaunchTimer();
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }
        audioSource.loop = true;
        audioSource.clip = timerMusic;
        audioSource.Play();
    }

    /// <summary>
    /// Called by OnClick Event in Unity Editor
    /// </summary>
    public void OnWrongAnswerClick()
    {
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }
        UIManager.Instance.HidePassCard();
        timer.StopTimer();
        DisplayOtherTeamsIfWrongAnswer();
    }

    public void DisplayOtherTeamsIfWrongAnswer()
    {
        UIManager.Instance.UpdateOtherTeamsChoice(currentPlayingTeam);
    }

    public void SetTheWinningTeam(TeamStats team)
    {
        indexTeamRightAnswer = team.id;
    }

    /// <summary>
    /// Called by OnClick Event in Unity Editor
    /// </summary>
    public void OnCorrectAnswerClick()
    {
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }
        UIManager.Instance.HidePassCard();
        timer.StopTimer();
        // When every team may answer, the UI asks which team got it right. In part 3 the score
        // depends on how many words were used, so the turn ends in OnNumberOfWordsButtonClick
        // instead.
        if (isEveryTeamPlaying)
        {
            UIManager.Instance.DisplayTeamsChoice();
        }
        else
        {
			if (CurrentPart == 3)
			{
				indexTeamRightAnswer = currentPlayingTeam;
				UIManager.Instance.DisplayNumberOfWords();
			}
			else
			{
				AddPointsToTeam(currentPlayingTeam, 1);
				NextTeam();
			}
        }
    }

    /// <summary>
    /// Called by OnClick Event in Unity Editor
    /// </summary>
    public void NextTeam()
    {
        // The round ends once the index passes the last team. Only then, and only after the part's
        // last round, is the part's flag set, which moves CurrentPart on.
        currentPlayingTeam++;
        if (IsRoundOver)
        {
            if (isCurrentPartOver)
            {
                switch (CurrentPart)
                {
                    case 1:
                        IsPart1Over = true;
                        break;
                    case 2:
                        IsPart2Over = true;
                        break;
                    case 3:
                        IsPart3Over = true;
                        break;
                    default:
                        break;
                }
            }
            
            // Setting the third part's flag makes IsGameOver true, so the winner is shown instead
            // of the scores.
            if (IsGameOver)
            {
                FinishGame();
            }
            else
            {
                UIManager.Instance.ShowScores();
                if (audioSource.isPlaying)
                {
                    audioSource.Stop();
                }
                audioSource.loop = true;
                audioSource.clip = scoresSound;
                audioSource.Play();
            }
        }
        else
        {
            UIManager.Instance.UpdateNextTeam(currentPlayingTeam);
        }
    }

    /// <summary>
    /// Add points to the team at index teamIndex
    /// </summary>
    /// <param name="teamIndex">Team index to add points to</param>
    /// <param name="points">Number of points to add</param>
    public void AddPointsToTeam(int teamIndex, int points)
    {
        teams[teamIndex].score += points;
        UIManager.Instance.UpdateScores();
    }
    /// <summary>
    /// Shows the explanation of the current part.
    /// </summary>
    public void ShowPartExplanations()
    {
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }
        UIManager.Instance.LaunchPartExplanation(CurrentPart);
        audioSource.loop = false;
        audioSource.clip = introPartSound;
        audioSource.Play();
    }

    public void StartPart()
    {
        // Cleared first so that the flag set in the previous part's last round does not end the
        // new part at once.
        isCurrentPartOver = false;
        switch (CurrentPart)
        {
            case 1:
                LaunchPart1();
                break;
            case 2:
                LaunchPart2();
                break;
            case 3:
                LaunchPart3();
                break;
        }
        StartRound();
    }

    /// <summary>
    /// Launch the second part
    /// </summary>
    public void LaunchPart2()
    {
        UIManager.Instance.DisplayPart2();
    }

    public void OnNumberOfWordsButtonClick(int nbWords)
    {
        // Fewer words earn more points: one word gives 3, two give 2 and three give 1.
        int points = 4 - nbWords;
        // The team set by OnCorrectAnswerClick or SetTheWinningTeam scores.
        teams[indexTeamRightAnswer].score += points;
        UIManager.Instance.UpdateScores();
        NextTeam();
    }

    /// <summary>
    /// Launch the third part
    /// </summary>
    public void LaunchPart3()
    {
        UIManager.Instance.DisplayPart3();
    }

    /// <summary>
    /// Returns the team with the highest score.
    /// If there are more than one team with the same score, chooses the one with the highest remaining passcount.
    /// </summary>
    /// <returns>The index of the team that won the game.</returns>
    public int FindBestTeam()
    {
        // Highest score wins. On a tie, the team with more passes left takes over; when passes are
        // equal too, the earlier team stays. Scores 4, 6, 6 with passes 3, 1, 2 give index 2. The
        // result is used as an index, which works because ids equal indices.
        int highestScore = teams[0].score;
        int idBestTeam = teams[0].id;
        for (int i = 0; i < nbOfTeams; i++)
        {
            if (teams[i].score > highestScore)
            {
                idBestTeam = i;
                highestScore = teams[i].score;
            }
            else
            {
                if (teams[i].score == highestScore)
                {
                    if (teams[i].passCountdown > teams[idBestTeam].passCountdown)
                    {
                        idBestTeam = i;
                        highestScore = teams[i].score;
                    }
                }
            }
        }

        return idBestTeam;
    }


    /// <summary>
    /// Finish the game
    /// </summary>
    public void FinishGame()
    {
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }
        // The final scores are shown under the winner announcement.
        UIManager.Instance.ShowScores();
        UIManager.Instance.DisplayWinnerTeam(teams[FindBestTeam()]);
        audioSource.loop = false;
        audioSource.clip = winnerSound;
        audioSource.Play();
    }

    /// <summary>
    /// Quits the game
    /// </summary>
    public void QuitGame()
    {
        Application.Quit();
    }
}
