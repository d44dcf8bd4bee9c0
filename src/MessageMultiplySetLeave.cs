using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MessageMultiplySetLeave : Message
{
	public MessageMultiplySetLeave() : base("player")
	{
	}
	public override void Main()
	{
	}
}
