/*
 * One team's state: name, an id equal to its index in GameManager's team list, position, score and
 * passes left.
 */
using System;

[Serializable]
public class TeamStats
{
    public string name;
    public int id;
    public int position;
    public int score;
    public int passCountdown;
}
