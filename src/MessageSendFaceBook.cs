/*
 * A message with no fields that passes "option", like MessageRegisterScore, so only the type tells
 * them apart.
 */
using UnityEngine;

[System.Serializable]
public class MessageSendFaceBook : Message
{
    public MessageSendFaceBook()
        : base("option")
    {

    }
}
