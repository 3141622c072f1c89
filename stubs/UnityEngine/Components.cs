// Stand-in for the Unity engine (not Unity itself): renderers, sprites, text, 2D colliders, the camera and audio.
// Nothing is drawn or played: each keeps the state that the scripts read, and the host prints it.
using System;

namespace UnityEngine {
	// Missing art is a blank placeholder: a sprite is a name and a size in world units.
	public class Sprite : Object {
		public Vector2 size;
		public Sprite(string name, float width, float height) { this.name = name; size = new Vector2(width, height); }
	}

	public class Renderer : Component {
		bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public int sortingOrder;
		public string sortingLayerName = "Default";
		internal virtual Vector2 localSize { get { return Vector2.zero; } }
		// The box of the local size, scaled, turned and placed by the transform.
		public Bounds bounds { get { return Engine.worldBox(transform, Vector2.zero, localSize); } }
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
		internal override Vector2 localSize { get { return sprite == null ? Vector2.zero : sprite.size; } }
	}

	public class MeshRenderer : Renderer {
		internal override Vector2 localSize {
			get {
				TextMesh t = GetComponent<TextMesh>();
				return t == null || t.text == null ? Vector2.zero : new Vector2(t.text.Length * t.characterSize * 0.1f, t.characterSize * 0.15f);
			}
		}
	}

	public class TextMesh : Component {
		public string text = "";
		public float characterSize = 1f;
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 offset;
		internal virtual Vector2 localSize { get { return Vector2.zero; } }
		public Bounds bounds { get { return Engine.worldBox(transform, offset, localSize); } }
		public bool OverlapPoint(Vector2 point) { return bounds.Contains(point); }
	}

	// Its size is the sprite's when it is added to an object that shows one, as in the editor.
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 localSize { get { return size; } }
		internal override void onAdded() {
			SpriteRenderer r = GetComponent<SpriteRenderer>();
			if (r != null && r.sprite != null) size = r.sprite.size;
		}
	}

	// Orthographic, looking down +z, filling Screen.width x Screen.height.
	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public Vector3 ViewportToWorldPoint(Vector3 v) {
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x * 2f - 1f) * orthographicSize * aspect, p.y + (v.y * 2f - 1f) * orthographicSize, p.z + v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) {
			return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		}
		public Vector3 WorldToViewportPoint(Vector3 w) {
			Vector3 p = transform.position;
			return new Vector3((w.x - p.x) / (orthographicSize * aspect) / 2f + 0.5f, (w.y - p.y) / orthographicSize / 2f + 0.5f, w.z - p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 v = WorldToViewportPoint(w);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public static class Screen {
		public static int width = 640;
		public static int height = 1136;
	}

	// A blank placeholder clip: a name and a length in seconds.
	public class AudioClip : Object {
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	// Keeps the play state: a clip that doesn't loop stops when it has run its length (in unscaled time).
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		bool _playing;
		bool _paused;
		float _started;
		float _pausedAt;

		public void Play() { _playing = true; _paused = false; _started = Engine.realTime; }
		public void Stop() { _playing = false; _paused = false; }
		public void Pause() { if (isPlaying) { _paused = true; _pausedAt = Engine.realTime; } }
		public void UnPause() { if (_paused) { _paused = false; _started += Engine.realTime - _pausedAt; } }
		public float time {
			get { float t = (_paused ? _pausedAt : Engine.realTime) - _started; return clip == null || clip.length <= 0 ? t : t % clip.length; }
			set { _started = Engine.realTime - value; }
		}
		public bool isPlaying {
			get { return _playing && !_paused && (loop || clip == null || (Engine.realTime - _started) * Math.Abs(pitch) < clip.length); }
		}
	}
}
