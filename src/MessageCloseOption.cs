/*
 * Parameterless message that passes "option", the same name MessageOpenOption uses.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageCloseOption : Message
{
	public MessageCloseOption() : base("option")
	{
	}
}
