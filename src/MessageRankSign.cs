/*
 * A message carrying a score and a nickname, both as strings, tagged "RankSign".
 */
using UnityEngine;

[System.Serializable]
public class MessageRankSign : Message
{
    public string score;
    public string nickName;
    /// <summary>
    /// Stores both arguments as given, with no parsing or null checks.
    /// </summary>
    public MessageRankSign(string score, string nickName) : base("RankSign")
    {
        this.score = score;
        this.nickName = nickName;
    }
}
