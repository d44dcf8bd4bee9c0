using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MessageCloseOption : Message
{
	public MessageCloseOption() : base("option")
	{
	}

	public override void Main()
	{
	}
}
