/*
 * A message with no fields that passes the fixed string "config" to its base.
 */
using UnityEngine;

[System.Serializable]
public class MessageSaveConfig : Message{

    public MessageSaveConfig()
        : base("config")
    {
    }
}
