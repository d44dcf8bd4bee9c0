/*
 * Parameterless message that passes "twitter", the same name MessageOpenTwitter uses.
 */
using System;
using UnityEngine;

[Serializable]
public class MessagePostTwitter : Message
{
	public MessagePostTwitter() : base("twitter")
	{
	}
}
