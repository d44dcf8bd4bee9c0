/*
 * Parameterless message that passes "booster" to the Message base constructor.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageBoosterStart : Message
{
	public MessageBoosterStart() : base("booster")
	{
	}
}
