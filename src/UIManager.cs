/*
 * UIManager is a scene-wide singleton that drives every screen of a team word game. It fills
 * labels from French or English string arrays and shows or hides panels, finding elements by
 * hierarchy path or child index. SetLanguageMenus picks the language arrays, so it must run before
 * any method that reads _teamText, _partText, _partExplanationText, _finalText or titles. Until
 * then those fields are null. Screens move from the main menu to teams, then themes, then a part
 * explanation, then the part panel with its round, pass card, theme and team-choice widgets, then
 * scores. The scores panel's Next button is rewired each time to either start the next round, show
 * the next part, or quit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    // we use this code to give access to every component of the game
    // <p> so we can easily reach this singleton from every file
    // <p> first we make sure that a UI manager is unique in the game (no duplicates)
    public static UIManager Instance { get; private set; }
    /// <summary>
    /// The first instance claims Instance, and any later duplicate destroys its whole GameObject.
    /// The return keeps a duplicate from overwriting Instance before its destruction takes effect
    /// at the end of the frame.
    /// </summary>
    private void Awake()
    {
        if (Instance != null && Instance != this) 
        { 
            Destroy(gameObject); 
            return; 
        } 
        Instance = this; 
    }

    // languages
    private string[] _frMenu = { "Règles", "Nouvelle Partie", "Charger", "Quitter" };
    private string[] _enMenu = { "Rules", "New Game", "Load", "Quit" };
    /// <summary>
    /// Each French and English pair is read by fixed index, so both arrays must keep the same order
    /// and length. For example, index 8 of the team texts is the two-teams-minimum error and index
    /// 5 is the "none" label.
    /// </summary>
    private string[] _frTeamLanguagesText = { "Equipe", "Nom de l'équipe", "Choisir les thèmes", "Manche", "Tout le monde joue !", "Aucune", "Nombre de rounds par manche :", "Liste des équipes :", "Au minimum deux équipes sont nécessaires pour jouer.", "Choisissez 6 thèmes :" };
    private string[] _enTeamLanguagesText = { "Team", "Team name", "Choose themes", "Part", "Every team can play !", "None", "Number of rounds per game part :", "Teams list :", "At least two teams are required to play the game.", "Pick up 6 categories :" };
    /// <summary>
    /// Part-text indexes used below: 0 is the part 1 title, 1 is the "your turn" suffix, 4 is the
    /// other-team prompt, 9 is the word-count question, 10 is the which-team question, 11 is the
    /// pass card title and 12 is the play button text.
    /// </summary>
    private string[] _frPartLanguagesText = { "Manche 1 : Dessinez", ", c'est à vous !", "Temps restant", "Mot/Expression à dessiner :", "Une autre équipe a-t-elle trouvé ?", "Manche 2 : Mimez", "Mot/Expression à mimer :", "Manche 3 : Décrivez", "Mot/Expression à faire deviner :", 
        "Combien de mots avez-vous utilisé ?", "Quelle équipe a trouvé la réponse ?", "Je passe !", "C'est parti !"};
    private string[] _enPartLanguagesText = { "Part 1 : Draw", ", your turn !", "Left time", "Word/Phrase to draw :", "Has another team found it ?", "Part 2 : Mime", "Word/Phrase to mime :", "Part 3 : Describe", "Word/Phrase to guess :", 
        "How many words did you use ?", "Which team did find the answer ?", "I pass !", "Here we go !"};
    private string[] _frFinalLanguagesText = { "Résultats", "Bravo à l'équipe ", ", vous remportez ce jeu !" };
    private string[] _enFinalLanguagesText = { "Results", "Congrats to the team ", ", you won this game !" };
    /// <summary>
    /// Entries come in title and explanation pairs, one pair per part, which LaunchPartExplanation
    /// reads at (part - 1) * 2 and the index after it.
    /// </summary>
    private string[] _frPartExplanationLanguagesText = { "Manche 1 : Dessinez", "Utilisez votre crayon pour faire deviner le mot ou l'expression. Interdit de parler !", "Manche 2 : Mimez", "Seul le mime est autorisé pour faire deviner le mot ou l'expression. Interdit de parler !",
        "Manche 3 : Décrivez", "Utilisez 1, 2 ou 3 mots pour faire deviner le mot ou l'expression, pas un de plus. Moins vous utilisez de mots, plus vous gagnez des points !"};
    private string[] _enPartExplanationLanguagesText = { "Part 1 : Draw", "Use your pencil to draw the word/phrase. You must not speak !", "Part 2 : Mime", "Only use your body to mime the word/phrase. You must not speak !",
        "Part 3 : Describe", "Here you can use only 1, 2 or 3 words to describe the word/phrase. The less you use words the more you score !"};

    // main panel
    public GameObject teamInputPrefab;
    public GameObject buttonGenerateWordThemePrefab;
    public GameObject buttonChoiceThemePrefab;
    public GameObject otherTeamButtonPrefab;
    public GameObject scoreTeamPrefab;
    public GameObject mainMenuPanel;
    public GameObject teamsPanel;
    public GameObject themeChoicePanel;
    public GameObject partPanel;
    public GameObject partExplanationsPanel;
    public GameObject playButton;
    public GameObject otherTeamsPanel;
    public GameObject scorePanel;
    public GameObject nbOfWordsPanel;
    public Text timerText;
    public Text wordText;
    public Text hiddenWordText;

    // texts
    private string[] _teamText;
    /// <summary>
    /// These hold references to one language's arrays and stay null until SetLanguageMenus has run.
    /// </summary>
    private string[] _partText;
    private string[] _partExplanationText;
    private string[] _finalText;
    // colors
    private Color disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f);
    private Color chosenThemeColor = new Color(0.78f, 0.173f, 0.282f);
    // titles
    private string[] titles;

    /// <summary>
    /// Any Language value other than "Fr" or "En" falls back to the French arrays. If the "Main
    /// Menu/Buttons" path is missing, only the arrays are switched and no label is touched.
    /// </summary>
    public void SetLanguageMenus()
    {
        Transform menuButtonsTransform = transform.Find("Main Menu/Buttons");

        switch (GameManager.Instance.Language)
        {
            case "Fr":
                titles = _frMenu;
                _teamText = _frTeamLanguagesText;
                _partText = _frPartLanguagesText;
                _finalText = _frFinalLanguagesText;
                _partExplanationText = _frPartExplanationLanguagesText;
                break;
            case "En":
                titles = _enMenu;
                _teamText = _enTeamLanguagesText;
                _finalText = _enFinalLanguagesText;
                _partText = _enPartLanguagesText;
                _partExplanationText = _enPartExplanationLanguagesText;
                break;
            default:
                titles = _frMenu;
                _partText = _frPartLanguagesText;
                _teamText = _frTeamLanguagesText;
                _finalText = _frFinalLanguagesText;
                _partExplanationText = _frPartExplanationLanguagesText;
                break;
        }

        // we set the title in function of the current language
        if (menuButtonsTransform != null)
        {
            // The counter pairs each button, in sibling order, with titles[i]. The four-entry menu
            // array therefore covers at most four buttons, and each button's first child must
            // carry a Text.
            int i = 0;
            foreach (Transform child in menuButtonsTransform)
            {
                Text buttonText = child.GetChild(0).GetComponent<Text>();
                buttonText.text = titles[i];
                i++;
            }
        }
    }

    public void DisplayErrorNumberTeams()
    {
        // we display an error message if the user set too few teams
        Transform errorMessageTransform = teamsPanel.transform.Find("Teams Text/Error");
        errorMessageTransform.gameObject.SetActive(true);
        // This uses _teamText, so SetLanguageMenus must have run before it, or the call fails on a
        // null array.
        errorMessageTransform.GetComponent<Text>().text = _teamText[8]; // error message in the right language
    }

    public void DisplayTeamsPanel()
    {
        // we set up the teams panel
        teamsPanel.SetActive(true);
        // The error label is hidden again so a message left from an earlier failed attempt does
        // not stay visible when the panel reopens.
        teamsPanel.transform.Find("Teams Text/Error").gameObject.SetActive(false);
        // One input row is created per allowed team under the panel's first child. For i = 2 the
        // label reads "Team #3" in English, with "Team name..." as the placeholder. Rows already
        // present are not removed.
        for(int i = 0; i < GameManager.Instance.NbTeamsMax; i++)
        {
            GameObject newteamInput = Instantiate(teamInputPrefab);
            newteamInput.transform.SetParent(teamsPanel.transform.GetChild(0));
            newteamInput.transform.GetChild(0).GetComponent<Text>().text = _teamText[0] + " #" + (i+1);
            newteamInput.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = _teamText[1]+ "...";
        }

        teamsPanel.transform.Find("Rounds Choice/Title").GetComponent<Text>().text = _teamText[6];
        teamsPanel.transform.Find("Teams Text").GetComponent<Text>().text = _teamText[7];
        teamsPanel.transform.Find("Next Button/Text").GetComponent<Text>().text = _teamText[2];

        mainMenuPanel.SetActive(false);
    }

    public void DisplayThemesPanel(string[] themes)
    {
        // we set up theme panel
        GameObject firstTeamThemeText = themeChoicePanel.transform.GetChild(1).GetChild(0).gameObject;
        // The part number is fixed to 1 here because theme choice always comes before the first
        // part.
        firstTeamThemeText.GetComponent<Text>().text = _teamText[3] + " 1";

        // One toggle per theme is parented under "Toggle Group" in the order the themes were
        // given. The toggle group later reports the selected ones as ToggleOptions.Themes.
        for (int i = 0; i < themes.Length; i++)
        {
            GameObject newThemeButton = Instantiate(buttonChoiceThemePrefab);
            newThemeButton.transform.SetParent(themeChoicePanel.transform.Find("Toggle Group"));
            newThemeButton.transform.GetChild(0).GetComponent<Text>().text = themes[i];
        }

        themeChoicePanel.SetActive(true);
        themeChoicePanel.transform.Find("Title").GetComponent<Text>().text = _teamText[9];
        teamsPanel.SetActive(false);
    }

    /// <summary>
    /// Child 1 of themeChoicePanel is shown or hidden as a whole, which is the same child whose
    /// first child receives the part label above. This method also writes the other-teams prompt
    /// and the word-count question each time it is called, so those labels stay in the current
    /// language.
    /// </summary>
    public void MakeNextButtonInteractable(bool isInteractable)
    {
        // we can make sure that there is at least one theme selected
        themeChoicePanel.transform.GetChild(1).gameObject.SetActive(isInteractable);
        otherTeamsPanel.transform.GetChild(0).GetComponent<Text>().text = _partText[4];
        nbOfWordsPanel.transform.GetChild(0).GetComponent<Text>().text = _partText[9];
    }

    /// <summary>
    /// part is 1-based and must be 1, 2 or 3 to fit the six-entry explanation array. For part = 2,
    /// it reads index 2 as the title and index 3 as the text. The theme and score panels are hidden
    /// so only the explanation shows.
    /// </summary>
    public void LaunchPartExplanation(int part)
    {
        // we hide useless panels
        themeChoicePanel.SetActive(false);
        scorePanel.SetActive(false);

        // we set up the part explanation panel
        partExplanationsPanel.SetActive(true);
        partExplanationsPanel.transform.Find("Title").GetComponent<Text>().text = _partExplanationText[(part - 1)*2];
        partExplanationsPanel.transform.Find("Explanation").GetComponent<Text>().text = _partExplanationText[(part - 1) * 2 + 1];
    }

    /// <summary>
    /// This reverses UndisplayPassCard. The button becomes interactable again with white colors and
    /// its child 2 overlay hidden. The title is written only while empty, so text already there is
    /// kept, and the remaining pass count is refreshed on every call.
    /// </summary>
    public void UpdatePassCard(int leftPasses)
    {
        // we set up the pass word card panel
        Transform passWordCard = partPanel.transform.Find("Pass Word Button");
        passWordCard.gameObject.SetActive(true);
        passWordCard.GetComponent<Button>().interactable = true;
        if (passWordCard.Find("Title").GetComponent<Text>().text==string.Empty)
        {
            passWordCard.Find("Title").GetComponent<Text>().text = _partText[11];
        }
        passWordCard.Find("Left Passes").GetComponent<Text>().text = leftPasses.ToString();
        var colors = passWordCard.GetComponent<Button>().colors;
        colors.normalColor = Color.white;
        colors.highlightedColor = Color.white;
        passWordCard.GetComponent<Button>().colors = colors;
        passWordCard.transform.GetChild(2).gameObject.SetActive(false);
    }

    /// <summary>
    /// The pass card stays visible but is disabled. Its highlight color is dimmed to alpha 0.3 and
    /// the child 2 overlay is shown, which UpdatePassCard hides again.
    /// </summary>
    public void UndisplayPassCard()
    {
        Button passWordButton = partPanel.transform.Find("Pass Word Button").GetComponent<Button>();
        passWordButton.interactable = false;
        var colors = passWordButton.colors;
        colors.normalColor = Color.white;
        colors.highlightedColor = new Color(1, 1, 1, 0.3f);
        passWordButton.colors = colors;
        passWordButton.transform.GetChild(2).gameObject.SetActive(true);
    }

    public void HidePassCard()
    {
        partPanel.transform.Find("Pass Word Button").gameObject.SetActive(false);
    }

    /// <summary>
    /// This fires the onClick of the theme button at that sibling index as if it were pressed, so
    /// whatever listener that button holds runs. Index order matches the theme list that
    /// DisplayPart1 returned.
    /// </summary>
    public void GenerateANewWord(int theme)
    {
        partPanel.transform.Find("Themes Group").GetChild(theme).GetComponent<Button>().onClick.Invoke();
    }

    public void OnToggleValueChanged(Toggle toggle) // we change the color of the toggle for the theme button
    {
        // Child 1 of the toggle acts as the selected marker and is visible exactly while the
        // toggle is on.
        toggle.transform.GetChild(1).gameObject.SetActive(toggle.isOn);
    }

    /// <summary>
    /// Labels are written by child index (4 for the word block, 5 for the timer), so the part
    /// panel's child order must match. DisplayPart2 and DisplayPart3 later overwrite only the title
    /// and the child 4 label.
    /// </summary>
    public List<string> DisplayPart1()
    {
        // we set up the manche 1 panel
        partPanel.transform.GetChild(0).GetComponent<Text>().text = _partText[0];
        partPanel.transform.GetChild(4).GetChild(1).GetComponent<Text>().text = _partText[3]; // word title in the text
        partPanel.transform.GetChild(5).GetChild(1).GetComponent<Text>().text = _partText[2]; // time title in the text
        partPanel.transform.Find("Play Button/Text").GetComponent<Text>().text = _partText[12];

        // The selected themes are read back from the toggle group's ToggleOptions component. One
        // generate-word button is created per theme in list order, and the same list is returned
        // so callers can use matching indexes with GenerateANewWord.
        List<string> themes = themeChoicePanel.transform.Find("Toggle Group").GetComponent<ToggleOptions>().Themes;

        for (int i = 0; i < themes.Count; i++) // we instantiate a theme button for each theme
        {
            GameObject newThemeButton = Instantiate(buttonGenerateWordThemePrefab);
            newThemeButton.transform.SetParent(partPanel.transform.Find("Themes Group"));
            newThemeButton.transform.GetChild(0).GetComponent<Text>().text = themes[i];
        }

        partPanel.SetActive(true);

        return themes;
    }

    /// <summary>
    /// One score row is created per team for the first nbOfTeams entries of teams, with child 0 as
    /// the name and child 1 as the score. UpdateScores relies on these rows staying in this order.
    /// </summary>
    public void CreateScoresPanel()
    {
        for (int i = 0; i < GameManager.Instance.nbOfTeams; i++)
        {
            GameObject newScoreTeam = Instantiate(scoreTeamPrefab);
            newScoreTeam.transform.SetParent(scorePanel.transform.GetChild(1).GetChild(1));
            newScoreTeam.transform.GetChild(0).GetComponent<Text>().text = GameManager.Instance.teams[i].name;
            newScoreTeam.transform.GetChild(1).GetComponent<Text>().text = GameManager.Instance.teams[i].score.ToString();
        }
    }

    public void UpdateScores()
    {
        // we update the scores of each team
        int i = 0;
        // Rows are paired with teams[i] purely by sibling order. A score is written only when the
        // row's name text equals that team's name, so a row whose order no longer matches keeps
        // its old score.
        foreach (Transform child in scorePanel.transform.GetChild(1).GetChild(1))
        {
            if (child.transform.GetChild(0).GetComponent<Text>().text == GameManager.Instance.teams[i].name)
            {
                child.transform.GetChild(1).GetComponent<Text>().text = GameManager.Instance.teams[i].score.ToString();
            }
            i++;
        }
    }

    public void ShowScores()
    {
        scorePanel.SetActive(true);
        partPanel.SetActive(false);
        // The Next button is configured after the score panel appears, so its label and action
        // match the game state at this moment.
        DisplayNextButton();
    }

    public void DisplayNextButton()
    {
        // we update the listener of the next button in function of the part
        // <p>   either the next part or back to main menu
        scorePanel.transform.Find("Next Button").GetComponent<Button>().onClick.RemoveAllListeners();
        // If the current part is over but the game is not, the button is labelled with the part
        // text and CurrentPart as given. For example, with English and CurrentPart 2 it reads
        // "Part 2" and opens the part explanations.
        if (GameManager.Instance.isCurrentPartOver && !GameManager.Instance.IsGameOver)
        {
            scorePanel.transform.Find("Next Button/Text").GetComponent<Text>().text = _teamText[3] + " " + GameManager.Instance.CurrentPart;
            scorePanel.transform.Find("Next Button").GetComponent<Button>().onClick.AddListener( delegate { GameManager.Instance.ShowPartExplanations(); } );
        }
        else if (GameManager.Instance.isCurrentPartOver && GameManager.Instance.IsGameOver)
        {
            // At game end the button reuses the menu's fourth title, "Quit" in English, and calls
            // QuitGame.
            scorePanel.transform.Find("Next Button/Text").GetComponent<Text>().text = titles[3];
            scorePanel.transform.Find("Next Button").GetComponent<Button>().onClick.AddListener(delegate { GameManager.Instance.QuitGame(); });
        }
        else
        {
            // Mid-part, the label shows the upcoming round. CurrentRound 2 gives "Round 3", and
            // the click starts that round.
            int round = GameManager.Instance.CurrentRound;
            scorePanel.transform.Find("Next Button/Text").GetComponent<Text>().text = "Round " + (round + 1);
            scorePanel.transform.Find("Next Button").GetComponent<Button>().onClick.AddListener(delegate { GameManager.Instance.StartRound(); });
        }
    }

    /// <summary>
    /// The text is built as "Round current/total", with the total chosen by GameManager's
    /// CurrentPart rather than a parameter. For example, currentRound 2 in part 2 with
    /// nbRoundsPart2 = 5 gives "Round 2/5". A part value other than 1, 2 or 3 leaves "Round 2/".
    /// </summary>
    public void UpdateRound(int currentRound, int nbRoundsPart1, int nbRoundsPart2, int nbRoundsPart3)
    {
        // we update the round information in manche panel
        partPanel.SetActive(true);
        scorePanel.SetActive(false);

        partPanel.transform.Find("Rounds Text").GetComponent<Text>().text = "Round " + currentRound + "/";
        switch(GameManager.Instance.CurrentPart)
        {
            case 1:
                partPanel.transform.Find("Rounds Text").GetComponent<Text>().text += nbRoundsPart1;
                break;
            case 2:
                partPanel.transform.Find("Rounds Text").GetComponent<Text>().text += nbRoundsPart2;
                break;
            case 3:
                partPanel.transform.Find("Rounds Text").GetComponent<Text>().text += nbRoundsPart3;
                break;
        }
    }

    /// <summary>
    /// This resets the part panel for the next team. Challenge text and choice panels are hidden,
    /// and the label becomes the team name plus the turn suffix, e.g. "Blue, your turn !".
    /// </summary>
    public void UpdateNextTeam(int currentTeam)
    {
        partPanel.transform.Find("Challenge Text").gameObject.SetActive(false);
        otherTeamsPanel.SetActive(false);
        nbOfWordsPanel.SetActive(false);
        partPanel.transform.Find("Current Team/Text").GetComponent<Text>().text = GameManager.Instance.teams[currentTeam].name + _partText[1];

        // we have to reset the word for the new team + the themes choice
        foreach (Transform teamChoice in otherTeamsPanel.transform.GetChild(1))
        {
            Destroy(teamChoice.gameObject);
        }
        partPanel.transform.Find("Themes Group").gameObject.SetActive(false);
        playButton.SetActive(true);
        
        // The word texts are emptied and every theme button is disabled, so nothing from the
        // previous turn can be seen or clicked until UpdateTheme enables one theme.
        wordText.text = "";
        hiddenWordText.text = "";
        MakeThemeButtonsNonInteractable();
    }

    public void UpdateTheme(int themeNum, bool isEveryTeamPlaying)
    {
        // we update the display of the theme the teams will draw from
        // <p>   the two ways we display this change depends on if everyone can play
        partPanel.transform.Find("Themes Group").gameObject.SetActive(true);

        // Each pass disables every theme button, so after the loop all of them are greyed and
        // their markers hidden.
        foreach (Transform theme in partPanel.transform.Find("Themes Group"))
        {
            MakeThemeButtonsNonInteractable();
        }

        // Only the theme at themeNum is then re-enabled, with black text and its child 1 marker
        // shown. themeNum must be a valid sibling index in "Themes Group".
        partPanel.transform.Find("Themes Group").GetChild(themeNum).GetComponent<Button>().interactable = true;
        partPanel.transform.Find("Themes Group").GetChild(themeNum).Find("Text").GetComponent<Text>().color = Color.black;
        partPanel.transform.Find("Themes Group").GetChild(themeNum).GetChild(1).gameObject.SetActive(true);

        // When every team may play, the challenge line shows the team text at index 4 instead of
        // staying hidden.
        if(isEveryTeamPlaying)
        {
            partPanel.transform.Find("Challenge Text").gameObject.SetActive(true);
            partPanel.transform.Find("Challenge Text").GetComponent<Text>().text = _teamText[4];
        }

        // Hiding the play button means the turn's theme has been chosen; UpdateNextTeam shows it
        // again for the next team.
        playButton.SetActive(false);
    }

    public void MakeThemeUninteractable(Button button)
    {
        button.interactable = false;
    }

    /// <summary>
    /// Every theme button is disabled, its label is set to the translucent grey disabledColor and
    /// its child 1 marker is hidden. UpdateTheme then lifts this for a single button.
    /// </summary>
    private void MakeThemeButtonsNonInteractable()
    {
        foreach (Transform theme in partPanel.transform.Find("Themes Group"))
        {
            theme.GetComponent<Button>().interactable = false;
            theme.Find("Text").GetComponent<Text>().color = disabledColor;
            theme.GetChild(1).gameObject.SetActive(false);
        }
    }

    public void UpdateTimer(string time)
    {
        timerText.text = time;
    }

    public void UpdateOtherTeamsChoice(int currentTeam)
    {
        // we update which team has found the current's team answer using buttons
        // the last button is for teams not winning this round
        partPanel.transform.Find("Results").gameObject.SetActive(false);

        // The loop runs one step past the last team. Index nbOfTeams becomes the "none" button,
        // and the current team is skipped. With 3 teams and currentTeam 1, it creates buttons for
        // team 0, team 2 and "None".
        for (int i = 0; i < GameManager.Instance.nbOfTeams + 1; i++)
        {
            if (i != currentTeam)
            {
                GameObject newTeamButton = Instantiate(otherTeamButtonPrefab);
                newTeamButton.transform.SetParent(otherTeamsPanel.transform.GetChild(1));
                if (i != GameManager.Instance.nbOfTeams)
                {
                    newTeamButton.transform.GetChild(0).GetComponent<Text>().text = GameManager.Instance.teams[i].name;
                }
                else
                {
                    newTeamButton.transform.GetChild(0).GetComponent<Text>().text = _teamText[5];
                }
            }
        }
        // The prompt asks whether another team found the answer. The "Results" block is hidden
        // first so only this choice shows.
        otherTeamsPanel.SetActive(true);
        otherTeamsPanel.transform.Find("Text").GetComponent<Text>().text = _partText[4];
    }

    public void DisplayTeamsChoice()
    {
        partPanel.transform.Find("Results").gameObject.SetActive(false);

        // we can update the display for the next team to choose one answer between
        // <p>   each team found answer between the words generated by the current team.
        
        for (int i = 0; i < GameManager.Instance.nbOfTeams + 1; i++) // +1 is for the last button
        {
            GameObject newTeamButton = Instantiate(otherTeamButtonPrefab);
            newTeamButton.transform.SetParent(otherTeamsPanel.transform.GetChild(1));        
            if (i != GameManager.Instance.nbOfTeams)
            {
                newTeamButton.transform.GetChild(0).GetComponent<Text>().text = GameManager.Instance.teams[i].name;
            }
            else
            {
                newTeamButton.transform.GetChild(0).GetComponent<Text>().text = _teamText[5];
            }
        }
        otherTeamsPanel.SetActive(true);
        // This uses the which-team question (index 10) instead of the other-team prompt set by
        // UpdateOtherTeamsChoice.
        otherTeamsPanel.transform.Find("Text").GetComponent<Text>().text = _partText[10];
    }

    /// <summary>
    /// The part panel is reused, not rebuilt. Only its title and the word label are switched to the
    /// part 2 texts, and its theme buttons and layout are kept.
    /// </summary>
    public void DisplayPart2()
    {
        // we set up the manche 2 panel
        scorePanel.SetActive(false);
        partPanel.SetActive(true);
        partPanel.transform.Find("Title").GetComponent<Text>().text = _partText[5];
        partPanel.transform.GetChild(4).GetChild(1).GetComponent<Text>().text = _partText[6]; // to mime text
    }

    /// <summary>
    /// The team-choice panel is hidden so the word count is asked first, before any team is picked.
    /// </summary>
    public void DisplayNumberOfWords()
    {
        // we set up the manche 3 panel

        // we display how many words where used before the others teams pick one team
        otherTeamsPanel.SetActive(false);
        nbOfWordsPanel.SetActive(true);
        foreach (Transform button in nbOfWordsPanel.transform.Find("Buttons"))
        {// we reset the opacity of every button
            // Child 1 of each count button is its selection marker. Hiding it clears the choice
            // made on the previous turn.
            button.GetChild(1).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Like DisplayPart2, this keeps the panel and only swaps the title and word label to the part
    /// 3 texts.
    /// </summary>
    public void DisplayPart3()
    {
        // we set up the manche 3 panel
        scorePanel.SetActive(false);
        partPanel.SetActive(true);
        partPanel.transform.Find("Title").GetComponent<Text>().text = _partText[7];
        partPanel.transform.GetChild(4).GetChild(1).GetComponent<Text>().text = _partText[8]; // to guess text
    }

    public void DisplayWinnerTeam(TeamStats team)
    {
        // we set up the final and game's end panel
        GameObject finalText = scorePanel.transform.Find("Final Text").gameObject;
        // The winner's name is placed between the two final-text pieces, e.g. "Congrats to the
        // team Blue, you won this game !".
        finalText.GetComponent<Text>().text = _finalText[1] + team.name + _finalText[2];
        finalText.SetActive(true);
        scorePanel.transform.Find("Fireworks").gameObject.SetActive(true); // this one is purely decorative
    }
}
