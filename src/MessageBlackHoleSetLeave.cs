/*
 * Parameterless message that passes "player" to Message, like MessageMultiplySetLeave.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageBlackHoleSetLeave : Message
{
	public MessageBlackHoleSetLeave() : base("player")
	{
	}
}
