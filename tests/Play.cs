using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as the host does, with its own PlayerPrefs file and the printed lines kept.
public static class Play
{
	public static readonly List<string> Log = new List<string>();

	static RankServer server = new RankServer();
	/// <summary>
	/// The port from the first start is kept, and every later server reuses it, so the proxy
	/// setting below stays correct.
	/// </summary>
	static readonly int port = server.Start(0);

	static Play()
	{
		// A prefs file per process keeps separate test processes from sharing settings.
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "rocketfly-tests-" + Environment.ProcessId + ".txt"));
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		Engine.output = Log.Add;
		Level.Register();
	}

	// A rank server stand-in with these "nick score" entries in place of the last one; null leaves none running.
	public static RankServer Server(params string[] entries)
	{
		server?.Stop();
		server = entries == null ? null : new RankServer(entries);
		server?.Start(port);
		return server;
	}

	// A new run of the level, with no settings saved unless keepPrefs, and past the first-run popup unless firstRun.
	public static void Start(string level = "GameScene", bool keepPrefs = false, bool firstRun = false)
	{
		foreach (GameObject kept in Engine.objects.ToArray()) UnityEngine.Object.Destroy(kept);
		// A zero-length step lets the destroys take effect before the new level loads.
		Engine.Step(0);
		if (!keepPrefs) PlayerPrefs.DeleteAll();
		// Reloads from the file so the in-memory prefs match what is on disk, whether it was just
		// cleared or kept.
		PlayerPrefs.Reload();
		Config.firstRun = firstRun;
		Log.Clear();
		Time.timeScale = 1;
		Engine.quit = false;
		Engine.LoadLevel(level);
		Seconds(0.1f);
	}

	/// <summary>
	/// Rounds to whole 60 fps frames: 0.05 s is 3 frames.
	/// </summary>
	public static void Seconds(float s) => Program.Frames((int)Math.Round(s * 60));
	public static void Do(params string[] commands) { foreach (string c in commands) Program.Run(c); }

	// The digits a number script shows, "" when none.
	public static string Digits(MonoBehaviour script) => Program.Digits(script).Trim('-');

	public static T Find<T>() where T : UnityEngine.Object => (T)UnityEngine.Object.FindObjectOfType(typeof(T));
}
