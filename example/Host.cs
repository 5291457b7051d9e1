using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

// Does Unity's part: loads start_menu, runs frames, feeds the mouse and keys from typed commands
// and prints what the screen shows.
public static class Host {
	public static void Start(int seed) {
		// Fixes the culture so every number Screen prints uses a dot. This covers the colours and
		// rounded positions that are formatted without a culture of their own.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset(seed);
		Engine.ScreenText = Screen;
		Levels.Register();
		Engine.LoadLevel("start_menu");
	}

	public static void Main(string[] args) {
		// A first argument must be an integer seed, or int.Parse throws before any command runs.
		// Without one, the seed comes from the clock and runs differ.
		Start(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			// A failing command prints its message, and the loop goes on with the next line.
			try { Run(line); } catch (Exception e) { Console.Error.WriteLine(e.Message); }
		}
	}

	static float Arg(string[] words, int i, float otherwise) {
		return words.Length > i ? float.Parse(words[i], CultureInfo.InvariantCulture) : otherwise;
	}

	// One command of PROJECT.md; blank lines and # lines are skipped.
	public static void Run(string line) {
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		Vector3 mouse = Input.mousePosition;
		// Input.mousePosition counts y up from the bottom, while commands and Screen's output
		// count it down from the top.
		float x = mouse.x, y = UnityEngine.Screen.height - mouse.y;
		switch (w[0]) {
		case "wait":
			// Seconds are rounded to whole frames. Zero or negative waits run no frame, and a quit
			// ends the wait early.
			for (int i = (int)Math.Round(Arg(w, 1, 0f) / Engine.FrameTime); i > 0 && !Engine.QuitRequested; i--) Engine.Frame();
			return;
		case "move": Input.Feed(Arg(w, 1, x), Arg(w, 2, y), -1, KeyCode.None); break;
		case "click": Input.Feed(Arg(w, 1, x), Arg(w, 2, y), (int)Arg(w, 3, 0f), KeyCode.None); break;
		case "key": Input.Feed(x, y, -1, (KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
		case "orbit": Input.FeedAxis("Mouse X", Arg(w, 1, 0f)); Input.FeedAxis("Mouse Y", Arg(w, 2, 0f)); break;
		case "scroll": Input.FeedAxis("Mouse ScrollWheel", Arg(w, 1, 0f)); break;
		// Printing runs no frame, so it leaves time and input as they were.
		case "screen": Console.Write(Screen()); return;
		default: throw new ArgumentException("unknown command: " + line);
		}
		// Every input command is followed by exactly one frame, which is where the fed input gets
		// read.
		Engine.Frame();
	}

	static string Num(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

	// What the screen shows now, in PROJECT.md's form.
	public static string Screen() {
		StringBuilder s = new StringBuilder();
		s.AppendFormat("level {0}, time {1} s, paused {2}, cursor {3}, skybox {4}\n", Application.loadedLevelName, Num(Time.time),
			Time.timeScale == 0f ? "yes" : "no", UnityEngine.Screen.showCursor ? "shown" : "hidden", RenderSettings.skybox == null ? "none" : RenderSettings.skybox.name);
		foreach (GUI.Drawn d in GUI.drawn)
			s.AppendFormat("gui {0} ({1},{2} {3}x{4}) {5}\n", d.kind, Num(d.rect.x), Num(d.rect.y), Num(d.rect.width), Num(d.rect.height), d.text);
		GameObject[] live = Engine.LiveObjects().ToArray();
		foreach (GameObject go in live) {
			GUIText text = go.guiText;
			if (text != null && text.enabled) s.AppendFormat("text ({0},{1}) \"{2}\"\n", Num(go.transform.position.x), Num(go.transform.position.y), text.text);
		}
		Camera cam = Camera.main;
		foreach (GameObject go in live) {
			Renderer r = go.renderer;
			if (cam == null || r == null || !r.enabled) continue;
			Vector3 p = cam.WorldToScreenPoint(go.transform.position);
			if (p.z > 0f) s.AppendFormat("object {0} [{1}] at ({2},{3}) {4}\n", go.name, go.tag, Math.Round(p.x), Math.Round(UnityEngine.Screen.height - p.y), r.material.color);
		}
		foreach (GameObject go in live)
			if (go.light != null) s.AppendFormat("light {0} {1}\n", go.name, go.light.enabled ? "on" : "off");
		foreach (GameObject go in live)
			if (go.audio != null && go.audio.isPlaying) s.AppendFormat("sound {0}: {1} at volume {2}\n", go.name, go.audio.clip.name, Num(go.audio.volume));
		return s.ToString();
	}
}
