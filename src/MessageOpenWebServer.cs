/*
 * Parameterless message that passes "option", shared with the other option messages here.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageOpenWebServer : Message
{
	public MessageOpenWebServer() : base("option")
	{
	}
}
