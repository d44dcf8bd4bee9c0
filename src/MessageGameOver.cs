/*
 * Parameterless message that passes "gameOver" to the Message base constructor.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageGameOver : Message
{
	public MessageGameOver() : base("gameOver")
	{
	}
}
