using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MessageGamePause : Message
{
	public MessageGamePause() : base("pause")
	{
	}
	public override void Main()
	{
	}
}
