using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MessageBannerDisable : Message
{
	public MessageBannerDisable() : base("banner")
	{
	}
	public override void Main()
	{
	}
}
