// Stand-in for the Unity engine (not Unity itself): input fed by the host, time, logging, the application,
// PlayerPrefs kept in a file, and Resources giving blank placeholder clips.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum KeyCode {
		None = 0, Backspace = 8, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input {
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		internal static readonly bool[] button = new bool[3];
		internal static readonly bool[] buttonDown = new bool[3];
		internal static readonly bool[] buttonUp = new bool[3];

		public static Vector3 mousePosition;
		public static string inputString = "";

		public static bool GetMouseButtonDown(int b) { return buttonDown[b]; }
		public static bool GetMouseButtonUp(int b) { return buttonUp[b]; }
		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		public static bool GetKeyDown(string name) { return GetKeyDown(keyNamed(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(keyNamed(name)); }
		public static KeyCode keyNamed(string name) {
			KeyCode k;
			// An unknown key name gives KeyCode.None here, so the key reads as not pressed, while
			// Unity throws an ArgumentException for it.
			return Enum.TryParse(name, true, out k) ? k : KeyCode.None;
		}

		internal static void endFrame() {
			down.Clear();
			up.Clear();
			Array.Clear(buttonDown, 0, 3);
			Array.Clear(buttonUp, 0, 3);
			inputString = "";
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeSinceLevelLoad;
		public static float timeScale = 1f;
	}

	public static class Debug {
		public static void Log(object message) { Engine.output(message == null ? "Null" : message.ToString()); }
	}

	public enum RuntimePlatform { WebGLPlayer, IPhonePlayer, Android, WindowsWebPlayer, OSXEditor, WindowsEditor }

	public static class Application {
		// The host sets it from its platform argument.
		public static RuntimePlatform platform = RuntimePlatform.WebGLPlayer;
		public static int targetFrameRate;
		public static void LoadLevel(string name) { Engine.pendingScene = name; }
		public static void Quit() { Engine.output("Application.Quit()"); Engine.quitRequested = true; }
		static string _lastEval;
		// The page's script is printed once for a run of the same script, frame after frame.
		public static void ExternalEval(string script) {
			if (script != _lastEval) Engine.output("Application.ExternalEval: " + script);
			_lastEval = script;
		}
	}

	// Kept in a file (Engine.prefsPath) so that values last between runs.
	public static class PlayerPrefs {
		static Dictionary<string, string> _values;

		static Dictionary<string, string> values {
			get {
				if (_values == null) {
					_values = new Dictionary<string, string>();
					if (File.Exists(Engine.prefsPath)) {
						foreach (string line in File.ReadAllLines(Engine.prefsPath)) {
							int tab = line.IndexOf('\t');
							if (tab > 0) _values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return _values;
			}
		}
		internal static void reload() { _values = null; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; return values.TryGetValue(key, out v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(); save(); }
		public static void DeleteAll() { values.Clear(); save(); }
		static void save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "\t" + kv.Value);
			string dir = Path.GetDirectoryName(Path.GetFullPath(Engine.prefsPath));
			Directory.CreateDirectory(dir);
			File.WriteAllLines(Engine.prefsPath, lines);
		}
	}

	public static class Resources {
		// A blank placeholder clip named for its path, one second long.
		public static Object Load(string path) { return new AudioClip(path.Substring(path.LastIndexOf('/') + 1), 1f); }
	}
}
