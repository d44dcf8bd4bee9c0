using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MessageGameOver : Message
{
	public MessageGameOver() : base("gameOver")
	{
	}
	public override void Main()
	{
	}
}
