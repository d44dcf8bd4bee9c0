/*
 * Parameterless message that passes "pause" to the Message base constructor.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageGamePause : Message
{
	public MessageGamePause() : base("pause")
	{
	}
}
