using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MessageBlackHoleSetLeave : Message
{
	public MessageBlackHoleSetLeave() : base("player")
	{
	}
	public override void Main()
	{
	}
}
