// Stand-in for the Unity engine's immediate-mode GUI. Each frame's controls are recorded in draw
// order (labels, buttons, text fields, textures) for the host to show; a button returns true in the
// frame after a press that names it, and a text field returns the text that was typed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor = Color.white;
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle button = new GUIStyle(), label = new GUIStyle(), box = new GUIStyle(), textField = new GUIStyle();
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static GUISkin skin = new GUISkin();
		static List<(string kind, string text)> frame = new List<(string, string)>();
		/// <summary>The controls of the last whole frame, in draw order.</summary>
		public static List<(string kind, string text)> Shown { get; private set; } = new List<(string, string)>();
		static string pressText;
		static int pressOrdinal, seen;
		static string typed;

		internal static void Reset() { frame.Clear(); Shown.Clear(); pressText = typed = null; }
		internal static void BeginFrame() { frame = new List<(string, string)>(); seen = 0; }
		internal static void EndFrame() { Shown = frame; }

		/// <summary>Presses the button with that caption (or texture name) in the next frame; false if none had it.</summary>
		public static bool Press(string caption)
		{
			pressText = caption;
			pressOrdinal = 0;
			return Shown.Any(c => c.kind.EndsWith("button") && c.text == caption);
		}
		/// <summary>Presses control number n of the last frame in the next frame; false if it is no button.</summary>
		public static bool Press(int n)
		{
			if (n < 0 || n >= Shown.Count || !Shown[n].kind.EndsWith("button"))
				return false;
			pressText = Shown[n].text;
			pressOrdinal = Shown.Take(n).Count(c => c.kind.EndsWith("button") && c.text == pressText);
			return true;
		}
		/// <summary>True while a press waits for its button.</summary>
		public static bool PressPending => pressText != null;
		public static void CancelPress() { pressText = null; }
		/// <summary>The next TextField returns this text.</summary>
		public static void Type(string text) { typed = text; }

		static bool Button(string caption)
		{
			bool green = skin != null && skin.button.normal.textColor.g > skin.button.normal.textColor.r + 0.3f;
			frame.Add((green ? "green button" : "button", caption));
			if (pressText == null || caption != pressText)
				return false;
			if (seen++ != pressOrdinal)
				return false;
			pressText = null;
			return true;
		}
		public static bool Button(Rect r, string text) => Button(text ?? "");
		public static bool Button(Rect r, Texture t) => Button(t == null ? "" : t.name);
		public static void Label(Rect r, string text) { frame.Add(("label", text ?? "")); }
		public static void Label(Rect r, string text, GUIStyle style) { Label(r, text); }
		public static void DrawTexture(Rect r, Texture t) { frame.Add(("image", t == null ? "" : t.name)); }
		public static void DrawTextureWithTexCoords(Rect r, Texture t, Rect coords) { DrawTexture(r, t); }
		public static string TextField(Rect r, string text)
		{
			if (typed != null)
			{
				text = typed;
				typed = null;
			}
			frame.Add(("field", text ?? ""));
			return text;
		}
	}
}
