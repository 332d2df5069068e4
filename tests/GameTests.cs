/*
 * Plays the game through the player in example/ as a user types it, and reads what it shows: each
 * `show` gives one screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each fact builds a script of commands, one per line, plays it through Player.Run and checks
/// substrings of the screens it printed; the assembly attribute above makes the facts run one at a
/// time.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The menu starts in French, as the first fact checks, so every script that asserts English
    /// text starts with this click.
    /// </summary>
    private const string English = "click UI/Main Menu/Languages/En\n";
    private const string NewGame = "click UI/Main Menu/Buttons/New Game\n";
    /// <summary>
    /// Slot 1 stays empty; the asserted screens list Red and Blue as teams 0 and 1, so empty slots
    /// are skipped and teams keep slot order.
    /// </summary>
    private const string RedAndBlue = "type UI/Teams Panel/Teams/0/Input = Red\ntype UI/Teams Panel/Teams/2/Input = Blue\n";
    /// <summary>
    /// Without this click the game keeps its default of 5 rounds.
    /// </summary>
    private const string OneRound = "click UI/Teams Panel/Rounds Choice/1\n";
    private const string Next = "click UI/Teams Panel/Next Button\n";
    private const string Part = "click UI/Theme Choice Panel/Next Button\nclick UI/Part Explanations Panel/Go Button\n";
    private const string Correct = "click UI/Part Panel/Results/Correct\n";
    private const string Wrong = "click UI/Part Panel/Results/Wrong\n";
    /// <summary>
    /// Leads from the score screen through the next part's explanation into its Part Panel.
    /// </summary>
    private const string NextPart = "click UI/Score Panel/Next Button\nclick UI/Part Explanations Panel/Go Button\n";
    private const string Pass = "click UI/Part Panel/Pass Word Button\n";
    /// <summary>
    /// Static readonly fields are set in textual order, so SixThemes and Draw must stay above
    /// EnglishGame and ToPart3. If they were moved below, they would still be null there, and
    /// string concatenation treats null as empty, so those clicks would be dropped without any
    /// error.
    /// </summary>
    private static readonly string SixThemes = Clicks("UI/Theme Choice Panel/Toggle Group/", 6);
    /// <summary>
    /// After Play only one theme shows as a button, so clicking all six reaches the drawn one
    /// without the script knowing which one the seed picks.
    /// </summary>
    private static readonly string Draw = "click UI/Part Panel/Play Button\n" + Clicks("UI/Part Panel/Themes Group/", 6);
    /// <summary>
    /// Two teams and one round, ending on Part 1's Part Panel before the first draw.
    /// </summary>
    private static readonly string EnglishGame = English + NewGame + RedAndBlue + OneRound + Next + SixThemes + Part;
    /// <summary>
    /// With one round and two teams, a part takes one turn per team, so two turns and a NextPart
    /// twice lead from Part 1 through Part 2 into Part 3.
    /// </summary>
    private static readonly string ToPart3 = EnglishGame + Turn(0) + Turn(1) + NextPart + Turn(0) + Turn(1) + NextPart;

    private static string Clicks(string path, int count)
    {
        // For example, Clicks("X/", 3) gives "click X/0\nclick X/1\nclick X/2\n".
        return string.Concat(Enumerable.Range(0, count).Select(i => "click " + path + i + "\n"));
    }

    private static string Pick(string panel, int button)
    {
        // For example, Pick("Other Teams Panel", 0) gives "click UI/Part Panel/Other Teams
        // Panel/Buttons/0\n".
        return "click UI/Part Panel/" + panel + "/Buttons/" + button + "\n";
    }

    /// <summary>
    /// A word drawn and found by the playing team. In a round where every team can play, Correct
    /// offers the teams, and the playing team is picked; otherwise that click finds no active button.
    /// </summary>
    private static string Turn(int playingTeam)
    {
        // Passing playingTeam as the button index relies on the every-team list showing teams in
        // order, Red at 0 and Blue at 1, as EveryTeamRoundLetsThePickedTeamScore checks.
        return Draw + Correct + Pick("Other Teams Panel", playingTeam);
    }

    private static string[] Play(string script, string args = "--seed 3")
    {
        StringWriter output = new StringWriter();
        // Args are split on single spaces, so "--displays 2 --seed 3" becomes four tokens; the
        // default seed keeps draws and round types the same on every run.
        Player.Run(args.Split(' '), new StringReader(script), output);
        // A blank line separates screens, and the quit message also lands in its own element,
        // after the last screen.
        return output.ToString().Split("\n\n");
    }

    /// <summary>
    /// The word shown is a line of the file of the theme whose marker is on, first letter upper-cased.
    /// </summary>
    private static void AssertWordOfDrawnTheme(string screen)
    {
        // The digit of the one theme item that has a Marker line selects the Text line of that
        // same item.
        string themeNum = Regex.Match(screen, @"Themes Group/(\d)/Marker").Groups[1].Value;
        string theme = Regex.Match(screen, "Themes Group/" + themeNum + "/Text: \"(.*)\"").Groups[1].Value;
        string word = Regex.Match(screen, "Word To Draw/Word/Text: \"(.*)\"").Groups[1].Value;
        // Only the English theme files are read, so every caller plays with English chosen.
        string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Themes_En", theme + ".txt"));
        // For example, a file line "apple pie" matches a shown "Apple pie"; only the first letter
        // is raised.
        Assert.Contains(lines, line => char.ToUpper(line[0]) + line.Substring(1) == word);
    }

    [Fact]
    public void MenuIsFrenchAtStart_LanguageRelabelsIt_NewGameShowsTheTeamsPanel()
    {
        // Three shows give three screens: the French menu, the menu after English is chosen, and
        // the teams panel after New Game.
        string[] screens = Play("show\n" + English + "show\n" + NewGame + "show\n");
        Assert.Contains("UI/Main Menu/Buttons/Rules/Text: \"Règles\"\nUI/Main Menu/Buttons/New Game: button\nUI/Main Menu/Buttons/New Game/Text: \"Nouvelle Partie\"", screens[0]);
        Assert.Contains("Load/Text: \"Charger\"\nUI/Main Menu/Buttons/Quit: button\nUI/Main Menu/Buttons/Quit/Text: \"Quitter\"", screens[0]);
        Assert.Contains("UI/Main Menu/Buttons/New Game/Text: \"New Game\"", screens[1]);
        Assert.Contains("UI/Teams Panel/Teams/0/Label: \"Team #1\"", screens[2]);
        Assert.Contains("UI/Teams Panel/Teams/5/Label: \"Team #6\"", screens[2]);
        Assert.Contains("UI/Teams Panel/Rounds Choice/5: toggle on", screens[2]);
        Assert.Contains("UI/Teams Panel/Difficulty Choice/Normal: toggle on", screens[2]);
        Assert.Contains("UI/Teams Panel/Next Button/Text: \"Choose themes\"", screens[2]);
        Assert.DoesNotContain("UI/Main Menu", screens[2]);
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        // Joining undoes the split, so this checks the whole output: after Quit, the show prints
        // nothing.
        Assert.Equal("The game quit.\n", string.Join("\n\n", Play("click UI/Main Menu/Buttons/Quit\nshow\n")));
    }

    [Fact]
    public void TwoTeamsAtLeastLeadToTheThemes()
    {
        // One team then Next leaves the teams panel up with an error; adding a second team in slot
        // 3 lets the second Next reach the themes.
        string[] screens = Play(English + NewGame + "type UI/Teams Panel/Teams/0/Input = Red\n" + Next + "show\n" + "type UI/Teams Panel/Teams/3/Input = Blue\n" + Next + "show\n");
        Assert.Contains("UI/Teams Panel/Teams Text/Error: \"At least two teams are required to play the game.\"", screens[0]);
        Assert.DoesNotContain("Theme Choice Panel", screens[0]);
        Assert.Contains("UI/Theme Choice Panel/Title: \"Pick up 6 categories :\"", screens[1]);
        Assert.DoesNotContain("Teams Panel", screens[1]);
    }

    [Fact]
    public void TimerCountsDownFromTheDifficulty_AndAnAnswerStopsIt()
    {
        // Hard starts the timer at 30, so waiting 5 shows 25. After the answer, the 2 extra
        // seconds leave it at 25 while Blue takes the turn. A 40 second wait shows 0, not a
        // negative count.
        string[] screens = Play(English + NewGame + RedAndBlue + OneRound + "click UI/Teams Panel/Difficulty Choice/Hard\n" + Next + SixThemes + Part
            + Draw + "show\nwait 5\nshow\n" + Correct + Pick("Other Teams Panel", 0) + "wait 2\nshow\n" + Draw + "wait 40\nshow\n");
        Assert.Contains("UI/Part Panel/Rounds Text: \"Round 1/1\"", screens[0]);
        Assert.Contains("UI/Part Panel/Timer/Time: \"30\"", screens[0]);
        Assert.Contains("UI/Part Panel/Pass Word Button/Left Passes: \"5\"", screens[0]);
        Assert.Contains("UI/Part Panel/Timer/Time: \"25\"", screens[1]);
        Assert.Contains("UI/Part Panel/Timer/Time: \"25\"", screens[2]);
        Assert.Contains("UI/Part Panel/Current Team/Text: \"Blue, your turn !\"", screens[2]);
        Assert.Contains("UI/Part Panel/Timer/Time: \"0\"", screens[3]);
    }

    [Fact]
    public void SixThemesShowPart1_AndASeventhReplacesTheSixth()
    {
        // Five themes show no Next button; the sixth shows "Part 1"; a seventh, toggle 6, turns
        // toggle 5 off, so six stay chosen.
        string[] screens = Play(English + NewGame + RedAndBlue + Next + Clicks("UI/Theme Choice Panel/Toggle Group/", 5) + "show\n"
            + "click UI/Theme Choice Panel/Toggle Group/5\nshow\nclick UI/Theme Choice Panel/Toggle Group/6\nshow\n");
        Assert.DoesNotContain("Theme Choice Panel/Next Button", screens[0]);
        Assert.Contains("UI/Theme Choice Panel/Next Button/Text: \"Part 1\"", screens[1]);
        Assert.Contains("Toggle Group/5: toggle on", screens[1]);
        Assert.Contains("Toggle Group/5: toggle off\nUI/Theme Choice Panel/Toggle Group/5/Text", screens[2]);
        Assert.Contains("Toggle Group/6: toggle on", screens[2]);
        Assert.Contains("UI/Theme Choice Panel/Next Button/Text: \"Part 1\"", screens[2]);
    }

    [Fact]
    public void PartExplanationThenRoundThenPlayDrawsOneTheme()
    {
        // The screens show the explanation with its intro sound, then the Part Panel with no sound
        // on Go, then exactly one theme button after Play.
        string[] screens = Play(English + NewGame + RedAndBlue + OneRound + Next + SixThemes
            + "click UI/Theme Choice Panel/Next Button\nshow\nclick UI/Part Explanations Panel/Go Button\nshow\nclick UI/Part Panel/Play Button\nshow\n");
        Assert.Contains("Game Manager: plays Intro Part\nUI/Part Explanations Panel/Title: \"Part 1 : Draw\"", screens[0]);
        Assert.Contains("UI/Part Explanations Panel/Explanation: \"Use your pencil to draw the word/phrase. You must not speak !\"", screens[0]);
        Assert.Contains("UI/Part Panel/Title: \"Part 1 : Draw\"\nUI/Part Panel/Rounds Text: \"Round 1/1\"\nUI/Part Panel/Current Team/Text: \"Red, your turn !\"", screens[1]);
        Assert.Contains("UI/Part Panel/Play Button/Text: \"Here we go !\"", screens[1]);
        Assert.DoesNotContain("plays", screens[1]);
        Assert.Single(Regex.Matches(screens[2], @"Themes Group/\d: button\n"));
        Assert.DoesNotContain("Play Button", screens[2]);
    }

    [Fact]
    public void ThemesOfTheLanguageAreListed_AndTheDrawnWordIsOneOfItsTheme()
    {
        // Each file name in Themes_En must appear as a label, and seven toggles must be off before
        // any choice, so the test expects seven English themes.
        string[] screens = Play(English + NewGame + RedAndBlue + Next + "show\n" + SixThemes + Part + Draw + "show\n");
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", "Themes_En")))
        {
            Assert.Contains("/Text: \"" + Path.GetFileNameWithoutExtension(file) + "\"", screens[0]);
        }
        Assert.Equal(7, Regex.Matches(screens[0], @"Toggle Group/\d: toggle off").Count);
        AssertWordOfDrawnTheme(screens[1]);
        Assert.Contains("Game Manager: plays Timer Music, loop", screens[1]);
    }

    [Fact]
    public void PassesDrawFromTheSameThemeDownToAUsedUpCard()
    {
        // Passes start at 5: the first pass leaves 4. Four more reach 0, and the sixth pass is
        // refused, leaving the button not interactable and a used-up image.
        string[] screens = Play(EnglishGame + Draw + Pass + "show\n" + Pass + Pass + Pass + Pass + Pass + "show\n");
        AssertWordOfDrawnTheme(screens[0]);
        Assert.Contains("UI/Part Panel/Pass Word Button: button\nUI/Part Panel/Pass Word Button: plays Pass", screens[0]);
        Assert.Contains("UI/Part Panel/Pass Word Button/Left Passes: \"4\"", screens[0]);
        Assert.Contains("UI/Part Panel/Pass Word Button can't be clicked now", screens[1]);
        Assert.Contains("UI/Part Panel/Pass Word Button: button, not interactable", screens[1]);
        Assert.Contains("UI/Part Panel/Pass Word Button/Left Passes: \"0\"\nUI/Part Panel/Pass Word Button/Used Up: image", screens[1]);
    }

    [Fact]
    public void CorrectScoresThePlayingTeam_WrongOffersTheOthersAndNone_ThenTheScores()
    {
        // Red, Blue and Green come from slots 0, 2 and 4. Red scores its own word. On Blue's
        // Wrong, the offered buttons are Red, Green and None, so Pick 0 gives Red a second point.
        // On Green's turn button 2 is None, which gives Red 2, Blue 0 and Green 0 after round 1 of
        // 3.
        string[] screens = Play(English + NewGame + RedAndBlue + "type UI/Teams Panel/Teams/4/Input = Green\nclick UI/Teams Panel/Rounds Choice/3\n" + Next + SixThemes + Part
            + Turn(0) + Draw + Wrong + "show\n" + Pick("Other Teams Panel", 0) + Draw + Wrong + Pick("Other Teams Panel", 2) + "show\n");
        Assert.Contains("Other Teams Panel/Text: \"Has another team found it ?\"\nUI/Part Panel/Other Teams Panel/Buttons/0: button\nUI/Part Panel/Other Teams Panel/Buttons/0/Text: \"Red\"\nUI/Part Panel/Other Teams Panel/Buttons/1: button\nUI/Part Panel/Other Teams Panel/Buttons/1/Text: \"Green\"\nUI/Part Panel/Other Teams Panel/Buttons/2: button\nUI/Part Panel/Other Teams Panel/Buttons/2/Text: \"None\"", screens[0]);
        Assert.DoesNotContain("Results/Correct", screens[0]);
        Assert.Contains("Game Manager: plays Scores, loop", screens[1]);
        Assert.Contains("Rows/0/Name: \"Red\"\nUI/Score Panel/Scores/Rows/0/Score: \"2\"\nUI/Score Panel/Scores/Rows/1/Name: \"Blue\"\nUI/Score Panel/Scores/Rows/1/Score: \"0\"\nUI/Score Panel/Scores/Rows/2/Name: \"Green\"\nUI/Score Panel/Scores/Rows/2/Score: \"0\"", screens[1]);
        Assert.Contains("UI/Score Panel/Next Button/Text: \"Round 2\"", screens[1]);
        Assert.DoesNotContain("UI/Part Panel/Title", screens[1]);
    }

    [Fact]
    public void EveryTeamRoundLetsThePickedTeamScore()
    {
        // Seed 1 makes the first round one where every team can play. Red's Correct offers all
        // teams plus None, and Pick 1 scores for Blue although Red was playing. The final scores
        // show that Blue's own Wrong turn added nothing.
        string[] screens = Play(EnglishGame + Draw + "show\n" + Correct + "show\n" + Pick("Other Teams Panel", 1) + Draw + Wrong + Pick("Other Teams Panel", 1) + "show\n", "--seed 1");
        Assert.Contains("UI/Part Panel/Challenge Text: \"Every team can play !\"", screens[0]);
        Assert.Contains("Other Teams Panel/Text: \"Which team did find the answer ?\"\nUI/Part Panel/Other Teams Panel/Buttons/0: button\nUI/Part Panel/Other Teams Panel/Buttons/0/Text: \"Red\"\nUI/Part Panel/Other Teams Panel/Buttons/1: button\nUI/Part Panel/Other Teams Panel/Buttons/1/Text: \"Blue\"\nUI/Part Panel/Other Teams Panel/Buttons/2: button\nUI/Part Panel/Other Teams Panel/Buttons/2/Text: \"None\"", screens[1]);
        Assert.Contains("Rows/0/Score: \"0\"", screens[2]);
        Assert.Contains("Rows/1/Score: \"1\"", screens[2]);
    }

    [Fact]
    public void Part3ScoresFewerWordsHigher_ToTheTeamThatFoundTheWord()
    {
        // Red's Wrong gives the word to Blue, its only other team. Red ends at 2 from its two
        // earlier turns, and Blue's two word-count picks take it from 2 to 7, making Blue the
        // winner.
        string[] screens = Play(ToPart3 + "show\n" + Draw + Wrong + Pick("Other Teams Panel", 0) + "show\n" + Pick("Nb Of Words Panel", 2)
            + Turn(1) + Pick("Nb Of Words Panel", 1) + "show\n");
        Assert.Contains("UI/Part Panel/Title: \"Part 3 : Describe\"", screens[0]);
        Assert.Contains("UI/Part Panel/Word To Draw/Title: \"Word/Phrase to guess :\"", screens[0]);
        Assert.Contains("UI/Part Panel/Nb Of Words Panel/Text: \"How many words did you use ?\"", screens[1]);
        Assert.Contains("Rows/0/Name: \"Red\"\nUI/Score Panel/Scores/Rows/0/Score: \"2\"", screens[2]);
        Assert.Contains("Rows/1/Name: \"Blue\"\nUI/Score Panel/Scores/Rows/1/Score: \"7\"", screens[2]);
        Assert.Contains("UI/Score Panel/Final Text: \"Congrats to the team Blue, you won this game !\"", screens[2]);
    }

    [Fact]
    public void WholeGameInFrench_TieGoesToMorePassesLeft_ThenQuit()
    {
        string words3 = Pick("Nb Of Words Panel", 3);
        // No language click, so the whole game runs in French. Red uses one pass on its first
        // turn, so the 3 to 3 tie goes to Blue, which has more passes left.
        string[] screens = Play(NewGame + RedAndBlue + OneRound + Next + SixThemes + "show\n" + Part + Draw + Pass + Correct + Pick("Other Teams Panel", 0) + Turn(1) + "show\n"
            + NextPart + "show\n" + Turn(0) + Turn(1) + NextPart + "show\n" + Turn(0) + words3 + Turn(1) + words3
            + "wait 0.5\nshow\nwait 0.9\nshow\nclick UI/Score Panel/Next Button\n");
        Assert.Contains("Toggle Group/0/Text: \"Actions\"\nUI/Theme Choice Panel/Toggle Group/0/Chosen", screens[0]);
        Assert.Contains("Toggle Group/1/Text: \"Animaux\"", screens[0]);
        Assert.Contains("UI/Score Panel/Next Button/Text: \"Manche 2\"", screens[1]);
        Assert.Contains("UI/Part Panel/Title: \"Manche 2 : Mimez\"", screens[2]);
        Assert.Contains("UI/Part Panel/Word To Draw/Title: \"Mot/Expression à mimer :\"", screens[2]);
        Assert.Contains("UI/Part Panel/Title: \"Manche 3 : Décrivez\"", screens[3]);
        Assert.Contains("Game Manager: plays Winner\n", screens[4]);
        Assert.Contains("Rows/0/Score: \"3\"", screens[4]);
        Assert.Contains("Rows/1/Score: \"3\"", screens[4]);
        Assert.Contains("UI/Score Panel/Final Text: \"Bravo à l'équipe Blue, vous remportez ce jeu !\"", screens[4]);
        Assert.Contains("UI/Score Panel/Next Button/Text: \"Quitter\"", screens[4]);
        // Each firework is an image with a position and a colour whose alpha is 0.40.
        Assert.Matches(@"UI/Score Panel/Fireworks/\d: image at \(-?\d+, -?\d+\), colour \(\d\.\d\d, \d\.\d\d, \d\.\d\d, 0\.40\)", screens[4]);
        // Bursts start only in the first half second of every two, so none starts between the two screens.
        foreach (Match firework in Regex.Matches(screens[5], @"Fireworks/(\d): image at .*(colour .*)"))
        {
            // The position may differ between the two screens, but the colour must match, so each
            // firework in the later screen continues a burst already seen.
            Assert.Matches("Fireworks/" + firework.Groups[1].Value + ": image at .*" + Regex.Escape(firework.Groups[2].Value), screens[4]);
        }
        Assert.Equal("The game quit.\n", screens[6]);
    }

    [Fact]
    public void SecondDisplayShowsTheWord_AndTheScreenAQuestionMark()
    {
        // Two displays hide the word on the main screen and print it on a Hidden line for the
        // other display.
        string[] screens = Play(EnglishGame + Draw + "show\n", "--displays 2 --seed 3");
        Assert.Contains("UI/Part Panel/Word To Draw/Word/Text: \"?\"", screens[0]);
        Assert.Matches("Hidden UI/Part Panel/Word To Draw/Word/Text: \"[A-Z][a-z ]+\"", screens[0]);
    }

    [Fact]
    public void HoverIconsFollowTheToggles_AndMarkTheHoveredWordCount()
    {
        const string three = "UI/Teams Panel/Rounds Choice/3";
        const string two = "UI/Part Panel/Nb Of Words Panel/Buttons/2";
        // Two separate runs are joined, so the second run's hover and leave screens are the
        // elements at 3 and 4. The Rounds icon appears only once its toggle is on, not on hover,
        // while the word-count marker follows the hover.
        string[] screens = Play(English + NewGame + "hover " + three + "\nshow\nclick " + three + "\nleave " + three + "\nshow\n")
            .Concat(Play(ToPart3 + Turn(0) + "hover " + two + "\nshow\nleave " + two + "\nshow\n")).ToArray();
        Assert.DoesNotContain(three + "/Icon", screens[0]);
        Assert.Contains(three + "/Icon: image", screens[1]);
        Assert.Contains(two + "/Marker: image", screens[3]);
        Assert.DoesNotContain(two + "/Marker", screens[4]);
    }

    [Fact]
    public void BackReturnsToTheThemeChoice()
    {
        // Back on the Part Panel, before any draw, returns to the theme choice and hides the Part
        // Panel.
        string[] screens = Play(EnglishGame + "click UI/Part Panel/Back Button\nshow\n");
        Assert.Contains("UI/Theme Choice Panel/Title: \"Pick up 6 categories :\"", screens[0]);
        Assert.DoesNotContain("UI/Part Panel/Title", screens[0]);
    }
}
