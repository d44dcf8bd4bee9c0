using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MessageBannerEnable : Message
{
	public MessageBannerEnable() : base("banner")
	{
	}

	public override void Main()
	{
	}
}
