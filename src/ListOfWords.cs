/*
 * One theme's word list, which GameManager.ListWords finds by category.
 */
using System;

[Serializable]
public class ListOfWords
{
    public string category;
    public string[] words;
}
