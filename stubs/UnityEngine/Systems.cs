// Stand-in for the Unity engine's systems (UnityEngine): time, input, screen and camera, audio,
// plain 2D bodies and boxes, PlayerPrefs kept for the run, Resources, Application and Debug.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
		public static float unscaledDeltaTime;
		public static float realtimeSinceStartup;
	}

	public enum KeyCode
	{
		None,
		A,
		D,
		Escape
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		static bool down, held, up;
		internal static bool dragged;
		static KeyCode key;

		/// <summary>Sets the mouse for the next frame: pressed, held or released at a pixel position.</summary>
		public static void SetMouse (float x, float y, bool press, bool hold, bool release)
		{
			var position = new Vector3 (x, y, 0);
			dragged = held && hold && (position.x != mousePosition.x || position.y != mousePosition.y);
			mousePosition = position;
			down = press;
			held = hold;
			up = release;
		}

		/// <summary>Holds a key down for the next frame.</summary>
		public static void SetKey (KeyCode pressed)
		{
			key = pressed;
		}

		internal static void EndFrame ()
		{
			down = up = dragged = false;
			key = KeyCode.None;
		}

		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && up; }
		public static bool GetMouseButton (int button) { return button == 0 && held; }
		public static bool GetKey (KeyCode code) { return code != KeyCode.None && code == key; }
		public static bool GetKeyDown (KeyCode code) { return GetKey (code); }
	}

	public enum EventType
	{
		MouseDrag,
		Repaint
	}

	public class Event
	{
		public EventType type;
		public static Event current;
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>The camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				var tagged = GameObject.FindGameObjectWithTag ("MainCamera");
				return tagged == null ? null : tagged.GetComponent<Camera> ();
			}
		}

		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }

		/// <summary>Orthographic: the screen's height spans twice orthographicSize world units.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			float unitsPerPixel = 2 * orthographicSize / pixelHeight;
			var centre = transform.position;
			return new Vector3 (centre.x + (position.x - pixelWidth / 2) * unitsPerPixel, centre.y + (position.y - pixelHeight / 2) * unitsPerPixel, centre.z + position.z);
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>Stands in for the speaker: what plays, and at which volume, can be read back.</summary>
	public class AudioSource : Behaviour
	{
		/// <summary>Every one-shot played, as "clip volume", until the host clears it.</summary>
		public static readonly List<string> heard = new List<string> ();
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = clip != null;
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip oneShot)
		{
			heard.Add (oneShot.name + " " + volume);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);

		internal bool Overlaps (BoxCollider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return System.Math.Abs (a.x - b.x) < (size.x + other.size.x) / 2 && System.Math.Abs (a.y - b.y) < (size.y + other.size.y) / 2;
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key)
		{
			int value;
			return values.TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}
	}

	public static class Resources
	{
		/// <summary>No assets here: every load is a blank clip of that name.</summary>
		public static Object Load (string path)
		{
			return new AudioClip { name = path };
		}
	}

	public static class Application
	{
		public static string loadedLevelName {
			get { return "GameScene"; }
		}

		public static void Quit ()
		{
			Player.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			System.Console.WriteLine (message);
		}
	}
}
