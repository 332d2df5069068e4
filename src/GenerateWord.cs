/*
 * Draws a random word from the theme named on its button and shows it. With a second display, the
 * word goes to the hidden UI that screen shows and the main screen gets a question mark. It then
 * starts the timer through GameManager and makes the theme button uninteractable.
 */
using UnityEngine;
using UnityEngine.UI;

public class GenerateWord : MonoBehaviour
{
    string category = string.Empty;
    private Text wordToGuess;
    private Text hiddenWordToGuess;
    private TextAsset textFile;
    private string[] words;
    private string word;

    void Start()
    {
        // The theme comes from the first child's label, so the label must match a loaded category.
        category = transform.GetChild(0).GetComponent<Text>().text;
        wordToGuess = GameObject.Find("UI/Part Panel/Word To Draw/Word/Text").GetComponent<Text>();
        hiddenWordToGuess = GameObject.Find("Hidden UI/Part Panel/Word To Draw/Word/Text").GetComponent<Text>();
    }

    public void GenerateAWord()
    {
        // Activate hidden object.
        GameObject.Find("Hidden UI/Part Panel/Word To Draw").SetActive(true);
        words = GameManager.Instance.ListWords(category);
        word = string.Empty;
        if (words != null)
        {
            // Redraws until a word longer than two characters comes up.
            while (word.Length <= 2)
            {
                word = words[Random.Range(0, words.Length)];
            }
            if (Display.displays.Length > 1)
            {
                hiddenWordToGuess.text = UppercaseFirst(word);
                wordToGuess.text = "?";
            }
            else
            {
                wordToGuess.text = UppercaseFirst(word);
            }
            GameManager.Instance.LaunchTimer();
        }
        UIManager.Instance.MakeThemeUninteractable(GetComponent<Button>());
    }
    /// <summary>
    /// Capitalises only the first character, so "chat" becomes "Chat"; null or empty input gives an
    /// empty string.
    /// </summary>
    static string UppercaseFirst(string s)
    {
        // Check for empty string.
        if (string.IsNullOrEmpty(s))
        {
            return string.Empty;
        }
        // Return char and concat substring.
        char[] a = s.ToCharArray();
        a[0] = char.ToUpper(a[0]);
        return new string(a);
    }
}
