/*
 * Parameterless message that passes "player" to Message, like MessageBlackHoleSetLeave.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageMultiplySetLeave : Message
{
	public MessageMultiplySetLeave() : base("player")
	{
	}
}
