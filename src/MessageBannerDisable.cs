/*
 * Parameterless message that passes "banner" to the Message base constructor.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageBannerDisable : Message
{
	public MessageBannerDisable() : base("banner")
	{
	}
}
