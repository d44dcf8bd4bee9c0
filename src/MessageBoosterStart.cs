using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MessageBoosterStart : Message
{
	public MessageBoosterStart() : base("booster")
	{
	}

	public override void Main()
	{
	}
}
