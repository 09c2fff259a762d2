/*
 * Targets for score JSON: a list of entries, each pairing a username with a score.
 */
using System.Collections.Generic;

[System.Serializable]
public class Score
{
    public string username { get; set; }
    public int score { get; set; }
}
[System.Serializable]
public class ScoreList
{
    public List<Score> scores { get; set; }
}
