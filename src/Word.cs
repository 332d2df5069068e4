/*
 * A serializable entry that pairs a word's text with a picked flag.
 */
using System;

[System.Serializable]
public class Word
{
    public string word;
    public bool Picked;
}
