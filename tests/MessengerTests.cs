/*
 * Checks that a message, once constructed, reaches the listeners registered for it in the order
 * sent. Destroyed listeners get nothing, and MessageCloseOption, which nothing listens for here,
 * adds no entry.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MessengerTests
{
	public class Listener : MonoBehaviour
	{
		public List<string> got = new List<string>();
		/// <summary>
		/// Handlers are found by the message name with a leading underscore, and each records what
		/// arrived.
		/// </summary>
		void _SetPopup(MessageSetPopup msg) { got.Add(msg.type + "/" + msg.error); }
		void _GamePause() { got.Add("pause"); }
	}

	[Fact]
	public void MessagesReachListenersAfterTheConstructorInOrderButNotDestroyedOnes()
	{
		Play.Start("Empty");
		var first = new GameObject("first").AddComponent<Listener>();
		var gone = new GameObject("gone").AddComponent<Listener>();
		foreach (Listener l in new[] { first, gone })
		{
			Messenger.instance.Listen("popup", l);
			Messenger.instance.Listen("pause", l);
		}
		UnityEngine.Object.Destroy(gone.gameObject);
		Play.Seconds(0.02f);
		// With timeScale at 0, delivery still has to happen while frames run.
		Time.timeScale = 0;
		new MessageSetPopup("NETWORK_ERROR", "timeout");
		new MessageGamePause();
		new MessageCloseOption();
		Play.Seconds(0.05f);
		Assert.Equal(new[] { "NETWORK_ERROR/timeout", "pause" }, first.got);
		Assert.Empty(gone.got);
	}
}
