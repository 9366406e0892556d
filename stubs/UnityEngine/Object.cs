// Stand-in for the Unity engine (UnityEngine, Unity 4 API as the game's scripts call it): engine
// objects, game objects with their components and hierarchy, script messages and coroutines.
// Written from the scripts' calls; it runs them, it is not Unity.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		internal virtual Object Copy ()
		{
			return (Object)MemberwiseClone ();
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy (Object obj)
		{
			Player.destroyQueue.Add (obj);
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			// One scene: nothing is ever unloaded.
		}

		public static Object FindObjectOfType (System.Type type)
		{
			return FindObjectsOfType (type).FirstOrDefault ();
		}

		public static Object[] FindObjectsOfType (System.Type type)
		{
			return Player.LiveObjects ().SelectMany (g => g.components).Where (type.IsInstanceOfType).ToArray ();
		}

		/// <summary>
		/// Copies the original's object with its children and components; a field that points
		/// inside the original points at the copy's part. The copy comes alive at once.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object> ();
			var copy = Clone (source, null, map);
			foreach (var component in map.Values.OfType<Component> ()) {
				for (var type = component.GetType (); type != typeof(Component); type = type.BaseType) {
					foreach (var field in type.GetFields (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)) {
						Object target;
						if (field.GetValue (component) is Object value && map.TryGetValue (value, out target)) {
							field.SetValue (component, target);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy) {
				Player.Toggle (copy, true, true);
			}
			return map [original];
		}

		static GameObject Clone (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject (source.name);
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			map [source] = copy;
			map [source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.rotation = source.transform.rotation;
			foreach (var component in source.components.Where (c => !(c is Transform))) {
				var part = (Component)component.Copy ();
				part.gameObject = copy;
				copy.components.Add (part);
				map [component] = part;
			}
			foreach (var child in source.transform.children) {
				Clone (child.gameObject, copy.transform, map);
			}
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelf = true;
		/// <summary>A prefab is an asset: it and its children never run.</summary>
		internal bool prefab;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Player.objects.Add (this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeInHierarchy {
			get { return !destroyed && activeSelf && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy && !Player.loading) {
				Player.Toggle (this, !was, true);
			}
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component
		{
			var component = (T)System.Activator.CreateInstance (typeof(T));
			component.gameObject = this;
			components.Add (component);
			if (component is MonoBehaviour behaviour && activeInHierarchy && !Player.loading) {
				Player.Wake (behaviour);
			}
			return component;
		}

		/// <summary>Calls the named method on every script of this object.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			// A name that no script defines is skipped silently here, unlike Unity, whose
			// SendMessage by default logs an error when no receiver has it.
			foreach (var behaviour in components.OfType<MonoBehaviour> ().ToList ()) {
				Player.Call (behaviour, methodName, value);
			}
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Player.LiveObjects ().FirstOrDefault (g => g.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName, object value = null)
		{
			gameObject.SendMessage (methodName, value);
		}

		// Unity 4's shortcuts to the object's own components.
		public Camera camera {
			get { return GetComponent<Camera> (); }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource> (); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer> (); }
		}

		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D> (); }
		}
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return _parent; }
			set {
				if (_parent != null) {
					_parent.children.Remove (this);
				}
				// localPosition stays as it was, so the world position moves with the new parent;
				// Unity's parent setter keeps the world position instead.
				_parent = value;
				if (value != null) {
					value.children.Add (this);
				}
			}
		}

		public Vector3 position {
			// Only the parent's position is added; Unity also applies the parent's rotation and
			// scale.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void Translate (Vector3 translation)
		{
			// Moves in world space, ignoring rotation; Unity's Translate(Vector3) moves along the
			// object's own axes by default.
			position += translation;
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) {
					return;
				}
				_enabled = value;
				if (this is MonoBehaviour behaviour && behaviour.awoken && gameObject.activeInHierarchy) {
					Player.Call (behaviour, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine> ();

		internal override Object Copy ()
		{
			var copy = (MonoBehaviour)base.Copy ();
			copy.coroutines = new List<Coroutine> ();
			return copy;
		}

		/// <summary>Runs the routine to its first yield; the frame loop resumes it.</summary>
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var coroutine = new Coroutine (routine);
			if (coroutine.Step ()) {
				coroutines.Add (coroutine);
			}
			return coroutine;
		}

		public void StopAllCoroutines ()
		{
			coroutines.Clear ();
		}

		public void Invoke (string methodName, float time)
		{
			// Runs as a coroutine, so StopAllCoroutines also drops a pending call; in Unity
			// StopAllCoroutines leaves Invoke calls alone and only CancelInvoke cancels them.
			StartCoroutine (InvokeLater (methodName, time));
		}

		IEnumerator InvokeLater (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Player.Call (this, methodName);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Coroutine
	{
		readonly IEnumerator routine;
		float resumeAt;
		int frame;

		internal Coroutine (IEnumerator routine)
		{
			this.routine = routine;
		}

		internal bool Ready {
			get { return Player.frameCount > frame && Time.time >= resumeAt; }
		}

		internal bool Step ()
		{
			if (!routine.MoveNext ()) {
				return false;
			}
			var wait = routine.Current as WaitForSeconds;
			resumeAt = wait == null ? 0 : Time.time + wait.seconds;
			frame = Player.frameCount;
			return true;
		}
	}

	/// <summary>Waits in scaled time, so a timeScale of 0 holds it.</summary>
	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
