/*
 * A message with no fields that passes "player", like MessageProjectileSetLeave; only the type
 * name differs.
 */
using UnityEngine;

[System.Serializable]
public class MessageShieldSetLeave : Message
{
    public MessageShieldSetLeave()
        : base("player")
    {
    }
}
