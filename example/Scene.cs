/*
 * Stands in for the game's Unity scene and its five prefabs, which are engine data: builds in code
 * only the objects, components, fields and listeners that the scripts look up or that the editor
 * wires. Art and sounds are blank placeholders.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Builds every scene object in one pass and hands the roots back without loading them.
    /// Listeners are bound here to methods of components created here, so each lambda captures the
    /// object it acts on.
    /// </summary>
    public static GameObject[] Build()
    {
        GameObject gameManagerObject = Node("Game Manager", null);
        GameManager gameManager = gameManagerObject.AddComponent<GameManager>();
        // This AudioSource starts with no clip. The five clips below are set as GameManager
        // fields, not on the source.
        gameManagerObject.AddComponent<AudioSource>();
        gameManager.introPartSound = new AudioClip { name = "Intro Part" };
        gameManager.winnerSound = new AudioClip { name = "Winner" };
        gameManager.scoresSound = new AudioClip { name = "Scores" };
        gameManager.passSound = new AudioClip { name = "Pass" };
        gameManager.timerMusic = new AudioClip { name = "Timer Music" };
        GameObject secondCamera = Node("Second Camera", null);
        gameManager.secondCamera = secondCamera.AddComponent<Camera>();

        GameObject ui = Node("UI", null);
        UIManager uiManager = ui.AddComponent<UIManager>();
        MenuManager menuManager = ui.AddComponent<MenuManager>();

        // The chained assignment gives UIManager and GameManager the same panel object.
        GameObject mainMenu = uiManager.mainMenuPanel = gameManager.mainMenuPanel = Node("Main Menu", ui);
        GameObject menuButtons = Node("Buttons", mainMenu);
        // Rules and Load get null as their listener, as does the score panel's Next Button further
        // down.
        Label("Text", Clickable("Rules", menuButtons, null));
        Label("Text", Clickable("New Game", menuButtons, gameManager.NewGame));
        Label("Text", Clickable("Load", menuButtons, null));
        Label("Text", Clickable("Quit", menuButtons, menuManager.OnQuitButtonClick));
        GameObject languages = Node("Languages", mainMenu);
        Clickable("Fr", languages, () => menuManager.OnLanguageButtonClick("Fr"));
        Clickable("En", languages, () => menuManager.OnLanguageButtonClick("En"));

        // Every panel except the main menu starts inactive, so Show and the frame loop skip it
        // until something activates it.
        GameObject teamsPanel = uiManager.teamsPanel = Node("Teams Panel", ui, false);
        Node("Teams", teamsPanel);
        // Error is a hidden, empty Label nested inside Teams Text, not placed beside it.
        Label("Error", Label("Teams Text", teamsPanel), "", false);
        GameObject roundsChoice = Node("Rounds Choice", teamsPanel);
        Label("Title", roundsChoice);
        foreach (string nb in new[] { "1", "3", "5" })
        {
            // The "5" toggle starts on with its Icon shown, so five rounds is the opening choice.
            ButtonsHandler handler = Choice(nb, roundsChoice, nb == "5");
            handler.GetComponent<Toggle>().onValueChanged.AddListener(handler.OnRoundToggleValueChanged);
        }
        GameObject difficultyChoice = Node("Difficulty Choice", teamsPanel);
        string[] modes = { "Easy", "Normal", "Hard" };
        for (int i = 0; i < modes.Length; i++)
        {
            // Copied on each pass because a lambda capturing i would read 3 after the loop, while
            // mode holds 0, 1 or 2. Index 1, Normal, starts on.
            int mode = i;
            ButtonsHandler handler = Choice(modes[i], difficultyChoice, i == 1);
            handler.GetComponent<Toggle>().onValueChanged.AddListener(() => handler.OnDifficultyToggleValueChanged(mode));
        }
        Label("Text", Clickable("Next Button", teamsPanel, gameManager.OnNextButtonClick));

        GameObject themeChoicePanel = uiManager.themeChoicePanel = gameManager.themeChoicePanel = Node("Theme Choice Panel", ui, false);
        Label("Title", themeChoicePanel);
        Label("Text", Clickable("Next Button", themeChoicePanel, gameManager.ShowPartExplanations, false));
        Node("Toggle Group", themeChoicePanel).AddComponent<ToggleOptions>();

        GameObject explanationsPanel = uiManager.partExplanationsPanel = Node("Part Explanations Panel", ui, false);
        Label("Title", explanationsPanel);
        Label("Explanation", explanationsPanel);
        // StartPart runs before the panel hides itself, on each click of Go Button.
        Clickable("Go Button", explanationsPanel, () => { gameManager.StartPart(); explanationsPanel.SetActive(false); });

        // Part Panel doubles as GameManager's generatingWordsPanel.
        GameObject partPanel = uiManager.partPanel = gameManager.generatingWordsPanel = Node("Part Panel", ui, false);
        Label("Title", partPanel);
        Label("Rounds Text", partPanel);
        Label("Text", Node("Current Team", partPanel));
        Label("Challenge Text", partPanel, "", false);
        GameObject wordToDraw = Node("Word To Draw", partPanel);
        // wordText is the Text at UI/Part Panel/Word To Draw/Word/Text.
        uiManager.wordText = Label("Text", Node("Word", wordToDraw)).GetComponent<Text>();
        Label("Title", wordToDraw);
        GameObject timer = Node("Timer", partPanel);
        // The Timer component sits on Timer, and its Time child holds the text that UIManager
        // updates.
        gameManager.timer = timer.AddComponent<Timer>();
        uiManager.timerText = Label("Time", timer).GetComponent<Text>();
        Label("Title", timer);
        Node("Themes Group", partPanel);
        // Results is looked up by name only when the button is clicked, so it can be built after
        // this line. SetRandomTheme runs first, then Results is shown.
        uiManager.playButton = Clickable("Play Button", partPanel, () => { gameManager.SetRandomTheme(); partPanel.transform.Find("Results").gameObject.SetActive(true); });
        Label("Text", uiManager.playButton);
        GameObject results = Node("Results", partPanel);
        Clickable("Correct", results, gameManager.OnCorrectAnswerClick);
        Clickable("Wrong", results, gameManager.OnWrongAnswerClick);
        // Pass Word Button builds its Button by hand so the listener can pass its own AudioSource,
        // which holds the pass clip.
        GameObject passWordButton = Node("Pass Word Button", partPanel, false);
        AudioSource passAudioSource = passWordButton.AddComponent<AudioSource>();
        passAudioSource.clip = gameManager.passSound;
        passWordButton.AddComponent<Button>().onClick.AddListener(() => gameManager.OnPassButtonClick(passAudioSource));
        Label("Title", passWordButton);
        Label("Left Passes", passWordButton);
        Icon("Used Up", passWordButton, false);
        Clickable("Back Button", partPanel, gameManager.OnBackButtonClick);
        GameObject otherTeamsPanel = uiManager.otherTeamsPanel = Node("Other Teams Panel", partPanel, false);
        Label("Text", otherTeamsPanel);
        Node("Buttons", otherTeamsPanel);
        GameObject nbOfWordsPanel = uiManager.nbOfWordsPanel = Node("Nb Of Words Panel", partPanel, false);
        Label("Text", nbOfWordsPanel);
        GameObject nbOfWordsButtons = Node("Buttons", nbOfWordsPanel);
        // nbWords is copied for the same reason as mode above: nb is 4 once the loop ends.
        for (int nb = 1; nb <= 3; nb++)
        {
            int nbWords = nb;
            GameObject button = Clickable(nb.ToString(), nbOfWordsButtons, () => gameManager.OnNumberOfWordsButtonClick(nbWords));
            // Each of the 1, 2 and 3 buttons also carries a ButtonsHandler and a hidden Marker
            // icon.
            button.AddComponent<ButtonsHandler>();
            Label("Text", button, nb.ToString());
            Icon("Marker", button, false);
        }

        GameObject scorePanel = uiManager.scorePanel = Node("Score Panel", ui, false);
        Label("Title", scorePanel);
        GameObject scores = Node("Scores", scorePanel);
        Node("Header", scores);
        Node("Rows", scores);
        Label("Text", Clickable("Next Button", scorePanel, null));
        Label("Final Text", scorePanel, "", false);
        GameObject fireworks = Node("Fireworks", scorePanel, false);
        fireworks.AddComponent<Fireworks>();
        fireworks.AddComponent<Shaking>();
        // Creates three hidden Firework icons, each with a 200 by 200 rect, under the hidden
        // Fireworks object.
        for (int i = 0; i < 3; i++)
        {
            ((RectTransform)Icon("Firework", fireworks, false).transform).rect = new Rect(0, 0, 200, 200);
        }

        // Hidden UI repeats the Part Panel/Word To Draw/Word/Text path under its own root, so this
        // Text and wordText differ only in their root name.
        GameObject hiddenUI = Node("Hidden UI", null);
        uiManager.hiddenWordText = Label("Text", Node("Word", Node("Word To Draw", Node("Part Panel", hiddenUI)))).GetComponent<Text>();

        // Engine.Prefab calls each builder once now for the kept prefab and again on every
        // Instantiate, so each copy gets its own components and listeners. Because Node adds
        // nothing to the roots, the prefabs stay out of the scene.
        uiManager.teamInputPrefab = Engine.Prefab(() =>
        {
            GameObject teamInput = Node("Team Input", null);
            Label("Label", teamInput);
            GameObject input = Node("Input", teamInput);
            Label("Placeholder", input);
            Label("Text", input);
            return teamInput;
        });
        uiManager.buttonChoiceThemePrefab = Engine.Prefab(() =>
        {
            GameObject themeToggle = Node("Theme Toggle", null);
            // AddComponent runs while the argument is evaluated, so the ToggleSimple exists before
            // the Toggle's listener is bound to it.
            themeToggle.AddComponent<Toggle>().onValueChanged.AddListener(themeToggle.AddComponent<ToggleSimple>().OnClickToggle);
            Label("Text", themeToggle);
            Icon("Chosen", themeToggle, false);
            return themeToggle;
        });
        uiManager.buttonGenerateWordThemePrefab = Engine.Prefab(() =>
        {
            GameObject themeButton = Node("Theme Button", null);
            themeButton.AddComponent<Button>().onClick.AddListener(themeButton.AddComponent<GenerateWord>().GenerateAWord);
            Label("Text", themeButton);
            Icon("Marker", themeButton, false);
            return themeButton;
        });
        uiManager.otherTeamButtonPrefab = Engine.Prefab(() =>
        {
            GameObject teamButton = Node("Team Button", null);
            Button button = teamButton.AddComponent<Button>();
            ButtonsHandler handler = teamButton.AddComponent<ButtonsHandler>();
            Text name = Label("Text", teamButton).GetComponent<Text>();
            // name is this copy's own Text, captured when the builder runs for that copy.
            button.onClick.AddListener(() => handler.OnPart1TeamButtonClick(name));
            return teamButton;
        });
        uiManager.scoreTeamPrefab = Engine.Prefab(() =>
        {
            GameObject scoreRow = Node("Score Row", null);
            Label("Name", scoreRow);
            Label("Score", scoreRow);
            return scoreRow;
        });

        // The frame loop and Show visit roots in this order, so Game Manager's behaviours get
        // Awake, Start and Update before those on UI.
        return new[] { gameManagerObject, secondCamera, ui, hiddenUI };
    }

    /// <summary>
    /// A null parent leaves the object out of Engine.roots, because only SetParent adds to them.
    /// The active state is set after parenting and defaults to true.
    /// </summary>
    private static GameObject Node(string name, GameObject parent, bool active = true)
    {
        GameObject node = new GameObject(name);
        if (parent != null)
        {
            node.transform.SetParent(parent.transform);
        }
        node.SetActive(active);
        return node;
    }

    /// <summary>
    /// An empty text, the default, prints nothing when Player shows the scene.
    /// </summary>
    private static GameObject Label(string name, GameObject parent, string text = "", bool active = true)
    {
        GameObject label = Node(name, parent, active);
        label.AddComponent<Text>().text = text;
        return label;
    }

    private static GameObject Icon(string name, GameObject parent, bool active)
    {
        GameObject icon = Node(name, parent, active);
        icon.AddComponent<Image>();
        return icon;
    }

    /// <summary>
    /// Returns the object, not the Button, so callers can hang labels or more components on it.
    /// </summary>
    private static GameObject Clickable(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        GameObject clickable = Node(name, parent, active);
        clickable.AddComponent<Button>().onClick.AddListener(onClick);
        return clickable;
    }

    /// <summary>
    /// A toggle of the teams panel: children 0 Text, its label, and 1 Icon, shown while it is on.
    /// </summary>
    private static ButtonsHandler Choice(string label, GameObject parent, bool isOn)
    {
        GameObject choice = Node(label, parent);
        choice.AddComponent<Toggle>().isOn = isOn;
        Label("Text", choice, label);
        Icon("Icon", choice, isOn);
        return choice.AddComponent<ButtonsHandler>();
    }
}
