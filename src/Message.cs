using System;
using UnityEngine;

// Base of all messages: queued on its channel when made, delivered by the Messenger.
[Serializable]
public class Message
{
	public string channel;

	public Message(string channel)
	{
		this.channel = channel;
		// Needs Messenger.instance set; subclass constructor bodies have not run yet here.
		Messenger.instance.Send(this);
	}
}
