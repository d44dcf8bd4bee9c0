/*
 * A message with no fields that passes the fixed string "player" to its base.
 */
using UnityEngine;

[System.Serializable]
public class MessageProjectileSetLeave : Message
{
    public MessageProjectileSetLeave()
        : base("player")
    {
    }
}
