using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MessageNetworkStateChange : Message
{
	public MessageNetworkStateChange() : base("network")
	{
	}
	public override void Main()
	{
	}
}
