using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MessageOpenFaceBook : Message
{
	public MessageOpenFaceBook() : base("option")
	{
	}

	public override void Main()
	{
	}
}
