using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MessagePostTwitter : Message
{
	public MessagePostTwitter() : base("twitter")
	{
	}
	public override void Main()
	{
	}
}
