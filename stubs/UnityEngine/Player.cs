// Stand-in for the Unity player's loop: loads a scene that a host builds in code, then runs one
// frame at a time with that frame's input: plain 2D physics and triggers, Start, Update, OnGUI,
// coroutines, then the frame's Destroy calls.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> destroyQueue = new List<Object> ();
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();
		static readonly Dictionary<(System.Type, string), (MethodInfo method, bool takesValue)> methods = new Dictionary<(System.Type, string), (MethodInfo, bool)> ();
		internal static bool loading;
		internal static int frameCount;
		public static bool quit;

		/// <summary>A fresh player: no objects, time at 0, empty PlayerPrefs.</summary>
		public static void Reset ()
		{
			objects.Clear ();
			destroyQueue.Clear ();
			touching.Clear ();
			frameCount = 0;
			quit = false;
			Time.time = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			PlayerPrefs.values.Clear ();
			Input.SetMouse (0, 0, false, false, false);
			AudioSource.heard.Clear ();
		}

		/// <summary>Builds the scene, then wakes every active object, each in place before the first Awake.</summary>
		public static void Load (System.Action build)
		{
			loading = true;
			build ();
			loading = false;
			foreach (var behaviour in Behaviours ()) {
				// An earlier Awake may have woken it, or turned its object off.
				if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy) {
					Wake (behaviour);
				}
			}
		}

		/// <summary>Marks an object as a prefab: it is copied by Instantiate and never runs itself.</summary>
		public static GameObject Prefab (GameObject gameObject)
		{
			gameObject.prefab = true;
			return gameObject;
		}

		public static IEnumerable<GameObject> LiveObjects ()
		{
			return objects.Where (g => g.activeInHierarchy);
		}

		static IEnumerable<MonoBehaviour> Behaviours ()
		{
			return LiveObjects ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		}

		/// <summary>Runs one frame of the given length with the input the host has set.</summary>
		public static void Frame (float step)
		{
			frameCount++;
			Time.unscaledDeltaTime = step;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += step;
			Physics ();
			foreach (var behaviour in Behaviours ().Where (b => !b.started)) {
				if (Runs (behaviour)) {
					behaviour.started = true;
					Call (behaviour, "Start");
				}
			}
			foreach (var behaviour in Behaviours ().Where (b => b.started)) {
				if (Runs (behaviour)) {
					Call (behaviour, "Update");
				}
			}
			Event.current = new Event { type = Input.dragged ? EventType.MouseDrag : EventType.Repaint };
			foreach (var behaviour in Behaviours ()) {
				if (Runs (behaviour)) {
					Call (behaviour, "OnGUI");
				}
			}
			foreach (var behaviour in Behaviours ()) {
				foreach (var coroutine in behaviour.coroutines.ToList ()) {
					if (behaviour.gameObject.activeInHierarchy && coroutine.Ready && !coroutine.Step ()) {
						behaviour.coroutines.Remove (coroutine);
					}
				}
			}
			Input.EndFrame ();
			while (destroyQueue.Count > 0) {
				var obj = destroyQueue [0];
				destroyQueue.RemoveAt (0);
				if (obj is GameObject gameObject) {
					Remove (gameObject);
				} else if (obj is Component component && !component.destroyed) {
					if (component is MonoBehaviour behaviour && component.gameObject.activeInHierarchy) {
						Sleep (behaviour);
					}
					component.destroyed = true;
					component.gameObject.components.Remove (component);
				}
			}
		}

		static bool Runs (MonoBehaviour behaviour)
		{
			return behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
		}

		static void Remove (GameObject gameObject)
		{
			if (gameObject.destroyed) {
				return;
			}
			if (gameObject.activeInHierarchy) {
				Toggle (gameObject, false, true);
			}
			foreach (var behaviour in gameObject.components.OfType<MonoBehaviour> ().Where (b => b.awoken).ToList ()) {
				Call (behaviour, "OnDestroy");
			}
			foreach (var child in gameObject.transform.children.ToList ()) {
				Remove (child.gameObject);
			}
			gameObject.destroyed = true;
			gameObject.components.ForEach (c => c.destroyed = true);
			gameObject.transform.parent = null;
			objects.Remove (gameObject);
		}

		/// <summary>Moves each body by its velocity, then sends OnTriggerEnter2D to both objects of each pair of boxes that begin to overlap.</summary>
		static void Physics ()
		{
			foreach (var body in LiveObjects ().Select (g => g.GetComponent<Rigidbody2D> ()).Where (b => b != null).ToList ()) {
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			}
			var boxes = LiveObjects ().SelectMany (g => g.components.OfType<BoxCollider2D> ()).Where (b => b.enabled).ToList ();
			var now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					if (!boxes [i].Overlaps (boxes [j])) {
						continue;
					}
					now.Add ((boxes [i], boxes [j]));
					if (!touching.Contains ((boxes [i], boxes [j]))) {
						boxes [i].gameObject.SendMessage ("OnTriggerEnter2D", boxes [j]);
						boxes [j].gameObject.SendMessage ("OnTriggerEnter2D", boxes [i]);
					}
				}
			}
			touching.Clear ();
			touching.UnionWith (now);
		}

		/// <summary>Wakes or stops the scripts of an object and its children that are active themselves.</summary>
		internal static void Toggle (GameObject gameObject, bool on, bool root)
		{
			if (!root && !gameObject.activeSelf) {
				return;
			}
			foreach (var behaviour in gameObject.components.OfType<MonoBehaviour> ().ToList ()) {
				if (on) {
					Wake (behaviour);
				} else {
					Sleep (behaviour);
				}
			}
			foreach (var child in gameObject.transform.children.ToList ()) {
				Toggle (child.gameObject, on, false);
			}
		}

		internal static void Wake (MonoBehaviour behaviour)
		{
			if (!behaviour.awoken) {
				behaviour.awoken = true;
				Call (behaviour, "Awake");
			}
			if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) {
				Call (behaviour, "OnEnable");
			}
		}

		static void Sleep (MonoBehaviour behaviour)
		{
			if (behaviour.awoken && behaviour.enabled) {
				Call (behaviour, "OnDisable");
			}
			behaviour.StopAllCoroutines ();
		}

		/// <summary>Calls a script's message by name, private ones too; an exception is logged, as Unity does, and play goes on.</summary>
		internal static void Call (MonoBehaviour behaviour, string name, object value = null)
		{
			var key = (behaviour.GetType (), name);
			(MethodInfo method, bool takesValue) found;
			if (!methods.TryGetValue (key, out found)) {
				var method = key.Item1.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				found = methods [key] = (method, method != null && method.GetParameters ().Length > 0);
			}
			if (found.method == null) {
				return;
			}
			try {
				found.method.Invoke (behaviour, found.takesValue ? new[] { value } : null);
			} catch (TargetInvocationException e) {
				System.Console.Error.WriteLine (e.InnerException);
			}
		}
	}
}
