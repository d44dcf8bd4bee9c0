// The start: does the Unity player's part. Loads a level, then runs frames and feeds input from typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Each Step advances one sixtieth of a second, so "wait 0.5" runs 30 frames.
	/// </summary>
	const float Frame = 1f / 60;
	// A paused app runs no frames until it resumes.
	static bool appPaused;

	public static void Main(string[] args)
	{
		int mac = Array.IndexOf(args, "--mac");
		// The level is the first argument that does not start with "--" and is not the value after
		// --mac. It falls back to GameScene. For "--mac AB GameScene_Xmas", index 1 is skipped and
		// GameScene_Xmas is loaded.
		string level = args.Where((a, i) => !a.StartsWith("--") && (mac < 0 || i != mac + 1)).FirstOrDefault() ?? "GameScene";
		Level.Register();
		Engine.LoadLevel(level);
		// This comes after LoadLevel because Config exists only once the level is built. It needs
		// a value after --mac.
		if (mac >= 0 && mac + 1 < args.Length)
			((Config)UnityEngine.Object.FindObjectOfType(typeof(Config))).SetMACAddress(args[mac + 1]);
		string line;
		// Reads commands until quit is set or input ends.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Run(line.Trim());
	}

	public static void Run(string line)
	{
		// Splits only at the first space, so for "type hello world" the rest is "hello world".
		string[] words = line.Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			// Seconds are rounded to whole frames: 0.01 s is 0.6 frames and rounds to 1.
			case "wait": Frames((int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Frame)); break;
			// Down and up fall on separate frames, with one frame run after each.
			case "press": Input.Press(rest); Frames(1); Input.Release(rest); Frames(1); break;
			// hold and release run no frames. A following wait advances time.
			case "hold": Input.Press(rest); break;
			case "release": Input.Release(rest); break;
			case "click":
				string[] xy = rest.Split(' ');
				Input.Click(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
				Frames(2);
				break;
			case "type": Input.typed = rest; Frames(2); break;
			case "show": Console.WriteLine(Screen()); break;
			case "focus": Broadcast("OnApplicationFocus", rest == "on"); break;
			// Anything other than "pause" resumes. While paused, Frames runs nothing.
			case "app": appPaused = rest == "pause"; Broadcast("OnApplicationPause", appPaused); break;
			case "banner": if (rest == "on") new MessageBannerEnable(); else new MessageBannerDisable(); break;
			case "quit": Engine.quit = true; break;
			case "": break;
			default: Console.WriteLine("commands: wait S, press K, hold K, release K, click X Y, type TEXT, show, focus on|off, app pause|resume, banner on|off, quit"); break;
		}
	}

	public static void Frames(int n)
	{
		// Stops early on quit or pause. An n of 0 or less runs no frames.
		for (int i = 0; i < n && !Engine.quit && !appPaused; i++) Engine.Step(Frame);
	}

	static void Broadcast(string message, bool value)
	{
		// Sends the message to every MonoBehaviour that FindObjectsOfType returns.
		foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
			Engine.Invoke(mb, message, value);
	}

	// The screen as text: the game's state, the visible sprites and renderers, the playing sounds, the enabled GUI texts and textures, and the GUI controls of the last frame.
	public static string Screen()
	{
		// Either script may be absent. The checks below use Unity's object-to-bool test and print
		// 0 in its place.
		var rocket = (RocketControlScript)UnityEngine.Object.FindObjectOfType(typeof(RocketControlScript));
		var gui = (GameGuiScript)UnityEngine.Object.FindObjectOfType(typeof(GameGuiScript));
		Camera camera = Camera.main;
		var lines = new System.Collections.Generic.List<string>
		{
			$"level {Application.loadedLevelName}  time {Time.timeSinceLevelLoad:0.0}  score {GameGlobal.gameScore}  life {(rocket ? rocket.property.lifeCount : 0):0}/{GameGlobal.maxHPGage:0}" +
			$"  booster {GameGlobal.boosterGage:0}/{GameGlobal.maxBoosterGage:0}  speed {GameGlobal.speed:0.0}  combo {(gui ? gui.comboCount : 0)}  x{GameGlobal.scoreMultiply:0.#}" +
			(rocket ? $"  rocket {rocket.transform.position.x:0.00}, {rocket.transform.position.y:0.00}" : "") +
			(camera ? $"  camera {camera.transform.position.x:0.00}, {camera.transform.position.y:0.00}" : "")
		};
		lines.Add("digits: " + string.Join("  ", new MonoBehaviour[] { gui ? gui.gameScore.GetComponent<GameScoreScript>() : null, gui ? gui.comboObject.GetComponent<GameComboScript>() : null,
			gui ? gui.comboBonusText.GetComponent<ComboBonusTextScript>() : null, gui ? gui.rankTextObject.GetComponent<RankTextScript>() : null }
			.Where(script => script).Select(script => script.name + " " + Digits(script))));
		var shown = new System.Collections.Generic.List<string>();
		foreach (SpriteManager sprites in UnityEngine.Object.FindObjectsOfType(typeof(SpriteManager)))
			foreach (Sprite sprite in sprites.sprites)
				if (!sprite.hidden && sprite.client && sprite.client.activeInHierarchy && !shown.Contains(sprite.client.name)) shown.Add(sprite.client.name);
		lines.Add("sprites: " + string.Join(", ", shown));
		lines.Add("renderers: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType(typeof(Renderer)).Cast<Renderer>().Where(r => r.enabled)
			.Select(r => r.name + (r.material.mainTexture ? $" ({r.material.mainTexture.name})" : "") + (r.material.color != Color.white ? " " + r.material.color : ""))));
		lines.Add("audio: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(a => a.isPlaying)
			.Select(a => $"{a.name} {a.clip?.name} {a.volume:0.##}")));
		foreach (GUIText text in UnityEngine.Object.FindObjectsOfType(typeof(GUIText)))
			if (text.enabled && text.text != "") lines.Add($"text {text.name}: {text.text}");
		foreach (GUITexture texture in UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
		{
			Rect r = texture.screenRect;
			// screenRect counts y from the bottom. This flips it to count from the top. With a
			// height of 480 and a rect at y 10 with height 64, it prints y 406.
			if (texture.enabled) lines.Add($"texture {texture.name}: {texture.texture?.name} {new Rect(r.x, UnityEngine.Screen.height - r.y - r.height, r.width, r.height)}");
		}
		foreach (GUI.Control control in GUI.lastFrame)
			lines.Add(control.ToString());
		return string.Join(Environment.NewLine, lines);
	}

	// The digits a number script shows in its sprites, read back through its own numberUV table.
	public static string Digits(MonoBehaviour script)
	{
		var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		// Reads the private fields numberUV and numberSprite. A script lacking either makes
		// GetField return null and this line throw.
		var uv = (Vector2[])script.GetType().GetField("numberUV", flags).GetValue(script);
		var sprites = (Sprite[])script.GetType().GetField("numberSprite", flags).GetValue(script);
		string digits = "";
		foreach (Sprite sprite in sprites ?? new Sprite[0])
			if (!sprite.hidden) digits += Array.FindIndex(uv, v => v.x == sprite.lowerLeftUV.x && v.y == sprite.lowerLeftUV.y);
		return digits == "" ? "-" : digits;
	}
}
