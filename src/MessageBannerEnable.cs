/*
 * Parameterless message that shares the "banner" name with MessageBannerDisable.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageBannerEnable : Message
{
	public MessageBannerEnable() : base("banner")
	{
	}
}
