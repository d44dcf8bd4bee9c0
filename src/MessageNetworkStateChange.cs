/*
 * Parameterless message that passes "network" to the Message base constructor.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageNetworkStateChange : Message
{
	public MessageNetworkStateChange() : base("network")
	{
	}
}
