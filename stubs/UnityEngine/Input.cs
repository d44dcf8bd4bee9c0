// Stand-in for the Unity engine's Input: the host sets keys, buttons, the click and typed text for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
		static bool reset;
		public static Vector3 mousePosition;
		// The frame's click in GUI coordinates (origin top-left), and text typed into the focused field.
		public static Vector2? click;
		public static string typed;

		public static void Press(string key) { held.Add(key); down.Add(key); }
		public static void Release(string key) => held.Remove(key);
		public static void Click(float x, float y)
		{
			click = new Vector2(x, y);
			mousePosition = new Vector3(x, Screen.height - y, 0);
			Press("mouse 0");
		}

		// At the end of a frame: what was pressed for one frame only is let go; held keys stay.
		internal static void EndFrame()
		{
			down.Clear();
			reset = false;
			typed = null;
			if (click != null) { click = null; held.Remove("mouse 0"); }
		}

		public static bool GetKey(string key) => !reset && held.Contains(key);
		public static bool GetKeyDown(string key) => !reset && down.Contains(key);
		public static bool GetMouseButtonDown(int button) => GetKeyDown("mouse " + button);
		public static bool GetButton(string name) => name == "Fire1" && (GetKey("mouse 0") || GetKey("left ctrl"));
		public static bool GetButtonDown(string name) => name == "Fire1" && (GetKeyDown("mouse 0") || GetKeyDown("left ctrl"));
		public static void ResetInputAxes() { reset = true; }
	}
}
