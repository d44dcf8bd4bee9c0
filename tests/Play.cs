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

	static Play()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "rocketfly-tests-" + Environment.ProcessId + ".txt"));
		Engine.output = Log.Add;
		Level.Register();
	}

	// A new run of the level, on a first start (no settings saved) unless keepPrefs.
	public static void Start(string level = "GameScene", bool keepPrefs = false)
	{
		if (!keepPrefs) PlayerPrefs.DeleteAll();
		Log.Clear();
		Time.timeScale = 1;
		Engine.quit = false;
		Engine.LoadLevel(level);
		Seconds(0.1f);
	}

	public static void Seconds(float s) => Program.Frames((int)Math.Round(s * 60));
	public static void Do(params string[] commands) { foreach (string c in commands) Program.Run(c); }

	public static T Find<T>() where T : UnityEngine.Object => (T)UnityEngine.Object.FindObjectOfType(typeof(T));
}
