/*
 * Parameterless message that passes "option", shared with the other option messages here.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageOpenFaceBook : Message
{
	public MessageOpenFaceBook() : base("option")
	{
	}
}
