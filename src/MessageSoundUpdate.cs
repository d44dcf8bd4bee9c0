/*
 * A message with no fields that passes the fixed string "SoundUpdate" to its base.
 */
using UnityEngine;

[System.Serializable]
public class MessageSoundUpdate : Message {
    public MessageSoundUpdate()
        : base("SoundUpdate")
    {
    }
}
