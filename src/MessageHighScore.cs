using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MessageHighScore : Message
{
	public MessageHighScore() : base("HighScore")
	{
	}

	public override void Main()
	{
	}
}
