// Stand-in for the Unity engine's GUI: immediate-mode controls are recorded for the host to print,
// and the frame's click (and typed text) is handed to the control under it. GUIText and GUITexture keep state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyle() { }
		public GUIStyle(string name) { this.name = name; }
		/// <summary>
		/// A string gives a new style that carries only that name, unlike Unity, which looks the
		/// style up in the current skin.
		/// </summary>
		public static implicit operator GUIStyle(string name) => new GUIStyle(name);
	}

	/// <summary>
	/// Holds no styles in this stub, unlike Unity's GUISkin.
	/// </summary>
	public class GUISkin : Object { }

	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material = new Material();
		public Vector2 pixelOffset;
	}

	public class GUITexture : Behaviour
	{
		public Texture2D texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		// The screen rectangle: the transform's viewport position plus the pixel inset.
		public Rect screenRect
		{
			get
			{
				Vector3 p = transform.position;
				return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			}
		}
		public bool HitTest(Vector3 screenPosition) => screenRect.Contains(screenPosition);
	}

	public static class GUI
	{
		public class Control
		{
			public string kind, text, style;
			public Rect rect;
			public MonoBehaviour owner;
			public override string ToString() => $"{kind} \"{text}\" [{style}] {rect}";
		}

		public static List<Control> controls = new List<Control>();
		public static List<Control> lastFrame = new List<Control>();
		public static GUISkin skin;
		public static Color color = Color.white;
		public static bool enabled = true;
		static Dictionary<MonoBehaviour, int> depths = new Dictionary<MonoBehaviour, int>();
		static MonoBehaviour owner;
		static int sequence;
		static Vector2 offset;
		static Stack<Vector2> groups = new Stack<Vector2>();
		static bool clickTaken;
		static (MonoBehaviour, int) focus;

		public static int depth
		{
			get => owner != null && depths.TryGetValue(owner, out int d) ? d : 0;
			set { if (owner != null) depths[owner] = value; }
		}

		internal static int DepthOf(MonoBehaviour mb) => depths.TryGetValue(mb, out int d) ? d : 0;

		internal static void BeginFrame() { controls = new List<Control>(); clickTaken = false; }
		internal static void EndFrame() { lastFrame = controls; owner = null; }

		internal static void Draw(MonoBehaviour mb)
		{
			owner = mb; sequence = 0; offset = new Vector2(0, 0); groups.Clear();
			skin = null; color = Color.white; enabled = true;
			Engine.Invoke(mb, "OnGUI", null);
			owner = null;
		}

		static bool Record(string kind, Rect r, string text, GUIStyle style)
		{
			var rect = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
			controls.Add(new Control { kind = kind, text = text ?? "", style = style?.name ?? "", rect = rect, owner = owner });
			sequence++;
			if (clickTaken || !enabled || kind == "Box" || kind == "Label" || Input.click == null || !rect.Contains(Input.click.Value)) return false;
			clickTaken = true;
			return true;
		}

		public static void BeginGroup(Rect r) { groups.Push(offset); offset = new Vector2(offset.x + r.x, offset.y + r.y); }
		public static void EndGroup() { if (groups.Count > 0) offset = groups.Pop(); }

		public static void Box(Rect r, string text, GUIStyle style) => Record("Box", r, text, style);
		public static void Label(Rect r, string text, GUIStyle style) => Record("Label", r, text, style);
		public static void Label(Rect r, string text) => Record("Label", r, text, null);
		public static void Label(Rect r, Texture2D image) => Record("Label", r, image ? image.name : "", null);
		public static bool Button(Rect r, string text, GUIStyle style) => Record("Button", r, text, style);
		public static bool Button(Rect r, string text) => Record("Button", r, text, null);
		public static bool Toggle(Rect r, bool value, string text) => Record("Toggle", r, (value ? "[x] " : "[ ] ") + text, null) ? !value : value;
		public static bool Toggle(Rect r, bool value, string text, GUIStyle style) => Record("Toggle", r, (value ? "[x] " : "[ ] ") + text, style) ? !value : value;

		public static float HorizontalSlider(Rect r, float value, float left, float right)
		{
			Rect rect = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
			if (Record("Slider", r, value.ToString("0.00"), null) && rect.width > 0)
				value = left + (right - left) * Mathf.Clamp01((Input.click.Value.x - rect.x) / rect.width);
			return value;
		}

		public static string TextField(Rect r, string text, GUIStyle style) => Field("TextField", r, text, text, style);
		public static string TextField(Rect r, string text) => Field("TextField", r, text, text, null);
		public static string PasswordField(Rect r, string text, char mask, int maxLength, GUIStyle style)
		{
			string typed = Field("PasswordField", r, text, new string(mask, (text ?? "").Length), style);
			return typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
		}

		static string Field(string kind, Rect r, string text, string shown, GUIStyle style)
		{
			var key = (owner, sequence);
			if (Record(kind, r, shown, style)) focus = key;
			if (focus == key && Input.typed != null)
			{
				text = (text ?? "") + Input.typed;
				Input.typed = null;
			}
			return text ?? "";
		}
	}
}
