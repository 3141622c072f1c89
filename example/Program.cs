// The start: plays the host's part for the game's scripts. It builds the scenes (Scenes.cs), runs 60 frames
// a second of game time, feeds the typed commands to the engine stand-in as input and prints what it reports.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Host {
	// Starts the intro scene for a platform (web, android or ios); prefs is the PlayerPrefs file.
	public static void Start(string platform, string prefs, int seed) {
		Engine.Reset(prefs, seed);
		Application.platform = platform == "android" ? RuntimePlatform.Android : platform == "ios" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.WebGLPlayer;
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadScene(Scenes.INTRO);
	}

	public static void Wait(float seconds) {
		for (int i = Mathf.RoundToInt(seconds * 60f); i > 0; i--) Engine.Frame();
	}

	static void pointTo(float x, float y) {
		Engine.SetPointer(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
	}

	public static void Click(float x, float y) {
		pointTo(x, y);
		Engine.MouseButton(true);
		Engine.Frame();
		Engine.MouseButton(false);
		Engine.Frame();
	}

	public static void Drag(float x1, float y1, float x2, float y2) {
		pointTo(x1, y1);
		Engine.MouseButton(true);
		Engine.Frame();
		for (int i = 1; i <= 30; i++) {
			pointTo(x1 + (x2 - x1) * i / 30f, y1 + (y2 - y1) * i / 30f);
			Engine.Frame();
		}
		Engine.MouseButton(false);
		Engine.Frame();
	}

	public static void Key(string name) {
		KeyCode key = Input.keyNamed(name);
		Engine.Key(key, true);
		Engine.Frame();
		Engine.Key(key, false);
		Engine.Frame();
	}

	public static void Type(string text) {
		Engine.TypeText(text);
		Engine.Frame();
	}

	// The screen as text: each object whose renderer is on, then the sounds and music playing.
	public static string Show() {
		StringBuilder text = new StringBuilder();
		List<string> sounds = new List<string>();
		foreach (GameObject go in Engine.Live()) {
			Renderer r = go.GetComponent<Renderer>();
			if (r != null && r.enabled) {
				TextMesh t = go.GetComponent<TextMesh>();
				SpriteRenderer sr = r as SpriteRenderer;
				string shown = t != null ? "\"" + t.text + "\"" : sr != null && sr.sprite != null ? sr.sprite.name : "-";
				Vector3 p = go.transform.position;
				text.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} [{1}] {2:F2} {3:F2} {4}", go.name, go.tag, p.x, p.y, shown));
			}
			foreach (AudioSource a in go.GetComponentsInChildren<AudioSource>()) {
				if (a.transform == go.transform && a.isPlaying && a.clip != null) sounds.Add(a.clip.name + (a.loop ? " (loop)" : "") + (a.mute ? " (muted)" : ""));
			}
		}
		text.AppendLine("playing: " + (sounds.Count == 0 ? "-" : string.Join(", ", sounds)));
		return text.ToString();
	}

	// Runs one command line; false when it asks to quit.
	public static bool Run(string line) {
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w[0]) {
			case "wait": Wait(f(1)); break;
			case "click": Click(f(1), f(2)); break;
			case "drag": Drag(f(1), f(2), f(3), f(4)); break;
			case "key": Key(w[1]); break;
			case "type": Type(line.Trim().Substring(5)); break;
			case "background": Engine.ApplicationPause(true); break;
			case "foreground": Engine.ApplicationPause(false); break;
			case "show": Console.Write(Show()); break;
			case "quit": return false;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
		return !Engine.QuitRequested;
	}

	public static void Main(string[] args) {
		string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "arcade-standin", "PlayerPrefs.txt");
		Start(args.Length > 0 ? args[0] : "web", prefs, 1);
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				if (!Run(line)) break;
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine("bad command: " + line);
			}
		}
	}
}
