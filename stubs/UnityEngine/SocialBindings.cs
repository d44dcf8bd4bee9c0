// Stand-in for the Twitter and Facebook plug-ins (TwitterBinding, FacebookBinding): sign-in services,
// so a login is taken and remembered, a post is printed, and the answer the native side gave is sent to
// the scene object holding OptionScript as its callback message, half a second (30 frames) later.
using System;
using System.Collections;
using UnityEngine;

public static class SocialAnswer
{
	public const int Frames = 30;

	public static void Send(string callback)
	{
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
		{
			MonoBehaviour mb = o as MonoBehaviour;
			if (mb != null && mb.GetType().Name == "OptionScript")
			{
				mb.StartCoroutine(Answer(mb, callback));
				return;
			}
		}
	}

	static IEnumerator Answer(MonoBehaviour target, string callback)
	{
		for (int i = 0; i < Frames; i++)
			yield return null;
		if (target != null)
			target.gameObject.SendMessage(callback);
	}
}

public static class TwitterBinding
{
	static string username;

	public static void init(string consumerKey, string consumerSecret)
	{
	}

	public static bool isLoggedIn()
	{
		return username != null;
	}

	public static void login(string username, string password)
	{
		TwitterBinding.username = username;
		Engine.Print("[twitter] logged in: " + username);
		SocialAnswer.Send("TwitterPost");
	}

	public static string loggedInUsername()
	{
		return username;
	}

	public static void logout()
	{
		username = null;
	}

	public static void postStatusUpdate(string status)
	{
		Engine.Print("[twitter] posted: " + status);
		SocialAnswer.Send("TwitterSendSuccessPopupCall");
	}
}

public static class FacebookBinding
{
	static bool loggedIn;

	public static void init(string appId)
	{
	}

	public static bool isLoggedIn()
	{
		return loggedIn;
	}

	public static void login()
	{
		loggedIn = true;
		Engine.Print("[facebook] logged in");
	}

	public static void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption)
	{
		Engine.Print("[facebook] posted: " + message + " | " + link + " | " + linkName + " | " + linkToImage + " | " + caption);
		SocialAnswer.Send("FaceBookSendSuccessPopupCall");
	}
}
