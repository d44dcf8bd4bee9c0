using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MessageOpenWebServer : Message
{
	public MessageOpenWebServer() : base("option")
	{
	}

	public override void Main()
	{
	}
}
