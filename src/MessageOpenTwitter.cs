/*
 * Parameterless message that passes "twitter", the same name MessagePostTwitter uses.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageOpenTwitter : Message
{
	public MessageOpenTwitter() : base("twitter")
	{
	}
}
