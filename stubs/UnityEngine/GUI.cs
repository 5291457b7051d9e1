// A stand-in for the Unity engine: the immediate-mode GUI records what each OnGUI pass draws, and
// a left click in the frame goes to the first button or slider drawn that holds it.
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object { }

	public class Texture2D : Texture {
		readonly int width;
		readonly Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; pixels = new Color[width * height]; }
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
		public void Apply() { }
		// A 1x1 texture shows as its colour, any other as its name.
		public override string ToString() { return pixels.Length == 1 ? pixels[0].ToString() : name; }
	}

	public class GUISkin : Object { }

	public enum EventType { Layout, Repaint }

	// The event that the OnGUI pass under way handles.
	public class Event {
		public static readonly Event current = new Event();
		public EventType type;
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI {
		public class Drawn {
			public string kind, text;
			public Rect rect;
		}

		// What the last OnGUI pass drew, in order.
		public static readonly List<Drawn> drawn = new List<Drawn>();
		public static GUISkin skin;
		public static int depth;

		static void Record(string kind, Rect rect, string text) { drawn.Add(new Drawn { kind = kind, rect = rect, text = text }); }
		static string Show(Texture image) { return image == null ? "none" : image.ToString(); }

		// True once, for the first control drawn that holds this frame's left click.
		static bool Take(Rect rect) {
			if (Input.buttonDown != 0 || !rect.Contains(Input.mouse.x, Screen.height - Input.mouse.y)) return false;
			Input.buttonDown = -2;
			return true;
		}

		public static void Box(Rect position, string text) { Record("Box", position, "\"" + text + "\""); }
		public static void Label(Rect position, string text) { Record("Label", position, "\"" + text + "\""); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Record("Label", position, Show(image)); }
		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", position, Show(image)); }
		public static bool Button(Rect position, string text) { Record("Button", position, "\"" + text + "\""); return Take(position); }
		public static bool Button(Rect position, Texture image) { Record("Button", position, Show(image)); return Take(position); }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) {
			if (Take(position)) value = leftValue + (Input.mouse.x - position.x) / position.width * (rightValue - leftValue);
			Record("HorizontalSlider", position, value.ToString("0.##"));
			return value;
		}
	}
}
