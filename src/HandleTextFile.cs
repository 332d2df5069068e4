/*
 * Loads the word lists from Resources/Themes_'language'/: one .txt file a theme, named after the
 * theme, with one word or phrase a line.
 */
using System;
using System.Linq;
using UnityEngine;

public class HandleTextFile
{
    private TextAsset[] textFiles = new TextAsset[0];

    /// <summary>
    /// Loads the theme files of a language.
    /// </summary>
    /// <returns>The names of the files, without ".txt"</returns>
    public string[] GetFileNames(string language)
    {
        textFiles = Resources.LoadAll<TextAsset>("Themes_" + language);
        return textFiles.Select(textFile => textFile.name).ToArray();
    }

    /// <summary>
    /// The words of a theme loaded by GetFileNames: the non-empty lines of its file.
    /// </summary>
    public ListOfWords GetListOfWords(string theme)
    {
        ListOfWords listOfWords = new ListOfWords();
        listOfWords.category = theme;
        listOfWords.words = textFiles.First(textFile => textFile.name == theme).text
            .Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        return listOfWords;
    }
}
