/*
 * A message with no fields that passes "option", the same string MessageSendFaceBook uses.
 */
using UnityEngine;

[System.Serializable]
public class MessageRegisterScore : Message
{
    public MessageRegisterScore()
        : base("option")
    {
    }
}
