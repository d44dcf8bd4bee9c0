using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MessageOpenTwitter : Message
{
	public MessageOpenTwitter() : base("twitter")
	{
	}
	public override void Main()
	{
	}
}
