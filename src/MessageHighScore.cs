/*
 * Parameterless message that passes "HighScore" to the Message base constructor.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageHighScore : Message
{
	public MessageHighScore() : base("HighScore")
	{
	}
}
