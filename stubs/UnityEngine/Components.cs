// Stand-in for the Unity engine's built-in components and services: state only, nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android, IPodTouch }

	public class Texture2D : Object
	{
		/// <summary>
		/// Every texture reports 1024 by 1024 here, whatever its name. Unity's Texture2D gives the
		/// size of its actual image.
		/// </summary>
		public int width = 1024, height = 1024;
		public Texture2D(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture2D mainTexture;
		public Vector2 mainTextureOffset;
		/// <summary>
		/// Only the "_Color" property is kept and any other name is ignored, whereas Unity's
		/// SetColor sets whichever shader property is named.
		/// </summary>
		public void SetColor(string property, Color value) { if (property == "_Color") color = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public float startWidth, endWidth;
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class ParticleRenderer : Renderer { }

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minSize, maxSize, minEmission, maxEmission, minEnergy, maxEnergy;
	}

	public class ParticleAnimator : Component
	{
		public Vector3 force;
		// A one-shot effect: its object is destroyed once its particles have lived out (the emitter's maxEnergy seconds).
		public bool autodestruct;
		float since = -1;
		internal bool Expired()
		{
			if (since < 0) since = Time.time;
			ParticleEmitter e = GetComponent<ParticleEmitter>();
			return autodestruct && Time.time - since >= (e ? e.maxEnergy : 0);
		}
	}

	public class AnimationState
	{
		public string name;
		public int layer;
		public float speed = 1;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		public string playing;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name]
		{
			get { if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name }; return s; }
		}
		public bool Play() { playing = "default"; return true; }
		public bool Play(string name) { playing = name; return true; }
		/// <summary>
		/// Switches at once with no blend, so fadeLength is ignored. Unity fades over that many
		/// seconds.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { playing = name; }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
		/// <summary>
		/// Does nothing here, whereas Unity sets the animations' time back to their start.
		/// </summary>
		public void Rewind() { }
		public bool isPlaying => playing != null;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, even for a clip that is not looped, since nothing is
		/// really played. In Unity it turns false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Ignored here: no sound is played, unlike Unity.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedStep; }
		// A body at rest sleeps; a force or a velocity wakes it.
		public bool IsSleeping() => velocity == Vector3.zero;
		public void WakeUp() { }
	}

	// A box, tested in x and y (the game is side-on).
	public class Collider : Component
	{
		/// <summary>
		/// isTrigger starts true here, while a Unity collider starts with it false.
		/// </summary>
		public bool enabled = true, isTrigger = true;
		public Vector3 center, size = Vector3.one;

		internal Rect Bounds()
		{
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			for (int i = 0; i < 8; i++)
			{
				var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
				Vector3 p = transform.TransformPoint(center + Vector3.Scale(corner, size));
				minX = Math.Min(minX, p.x); maxX = Math.Max(maxX, p.x); minY = Math.Min(minY, p.y); maxY = Math.Max(maxY, p.y);
			}
			return new Rect(minX, minY, maxX - minX, maxY - minY);
		}

		internal static bool Overlaps(Rect a, Rect b) => a.x < b.x + b.width && b.x < a.x + a.width && a.y < b.y + b.height && b.y < a.y + a.height;
	}

	// An orthographic side-on camera: `orthographicSize` world units are half the screen's height.
	public class Camera : Behaviour
	{
		/// <summary>
		/// Starts at 7.5 here, while a new Unity camera starts at 5.
		/// </summary>
		public float orthographicSize = 7.5f;
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go && go.activeInHierarchy && go.tag == "MainCamera" && go.camera) return go.camera;
				return null;
			}
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float scale = Screen.height / (2 * orthographicSize);
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (p.x - c.x) * scale, Screen.height / 2f + (p.y - c.y) * scale, p.z - c.z);
		}
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1, realtimeSinceStartup;
		public static int frameCount;
		internal static float levelLoadTime;
		public static float timeSinceLevelLoad => time - levelLoadTime;
		// The physics step: the frame's scaled step.
		internal static float fixedStep => deltaTime;
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool fullScreen;
		public static void SetResolution(int w, int h, bool full)
		{
			width = w; height = h; fullScreen = full;
			Engine.Print($"[screen] {w}x{h} {(full ? "full screen" : "windowed")}");
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static string loadedLevelName = "";
		public static void OpenURL(string url) => Engine.Print("[url] " + url);
		public static void Quit() { Engine.Print("[quit]"); Engine.quit = true; }
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print("[log] " + message);
		public static void LogError(object message) => Engine.Print("[error] " + message);
	}

	// Kept in a file that survives a restart: PLAYERPREFS_PATH, else playerprefs.txt in the working folder.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt";

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(Path))
					foreach (string line in File.ReadAllLines(Path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
					}
				return values;
			}
		}

		// Forgets what is in memory, so the next read comes from the file (as at a restart).
		public static void Reload() { values = null; }
		static void Set(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(Path, Values.Select(p => p.Key + "\t" + p.Value.Replace("\n", "\\n")));
		}
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteAll() { Values.Clear(); File.Delete(Path); }
		public static void SetInt(string key, int value) => Set(key, value.ToString());
		public static void SetFloat(string key, float value) => Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
		public static float GetFloat(string key) => Values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : 0;
		public static string GetString(string key) => Values.TryGetValue(key, out string v) ? v : "";
	}
}
