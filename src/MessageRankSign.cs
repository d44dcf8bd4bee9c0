using UnityEngine;

[System.Serializable]
public class MessageRankSign : Message
{
    public string score;
    public string nickName;
    public MessageRankSign(string val1, string val2) : base("RankSign")
    {
        score = val1;
        nickName = val2;
    }

    public override void Main()
    {
    }
}
