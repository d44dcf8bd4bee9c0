using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// Delivers each message after the frame's updates, in the order sent, by calling "_X" (for MessageX)
// on every listener of its channel. Lives on a kept object, so it runs on across levels and while paused.
[Serializable]
public class Messenger : MonoBehaviour
{
	private static Messenger messenger;
	private Dictionary<string, List<Component>> listeners = new Dictionary<string, List<Component>>();
	private Queue<Message> queue = new Queue<Message>();

	public static Messenger instance
	{
		get
		{
			if (messenger == null)
			{
				GameObject messengerObject = new GameObject("Messenger");
				DontDestroyOnLoad(messengerObject);
				messenger = (Messenger)messengerObject.AddComponent(typeof(Messenger));
			}
			return messenger;
		}
	}

	public virtual void Listen(string channel, Component listener)
	{
		if (!listeners.ContainsKey(channel))
			listeners[channel] = new List<Component>();
		if (!listeners[channel].Contains(listener))
			listeners[channel].Add(listener);
	}

	public virtual void Send(Message msg)
	{
		queue.Enqueue(msg);
	}

	public virtual void LateUpdate()
	{
		// handlers may send more messages
		while (queue.Count > 0)
			Deliver(queue.Dequeue());
	}

	public virtual void Deliver(Message msg)
	{
		List<Component> list;
		if (!listeners.TryGetValue(msg.channel, out list)) return;

		list.RemoveAll(listener => listener == null);
		string typeName = msg.GetType().Name;
		string methodName = "_" + (typeName.StartsWith("Message") ? typeName.Substring(7) : typeName);
		foreach (Component listener in list.ToArray())
		{
			if (listener == null) continue;
			MethodInfo method = listener.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method == null) continue;
			object[] args = method.GetParameters().Length == 1 ? new object[] { msg } : null;
			method.Invoke(listener, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
