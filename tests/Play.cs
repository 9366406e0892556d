using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

// The scripts keep their state in statics: one test at a time, each on a fresh scene.
[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

/// <summary>A fresh start of the game, as the example loads it, driven by the example's commands.</summary>
public abstract class Play
{
	protected GameScene scene;
	/// <summary>The game's statics as a new process has them, read before any play.</summary>
	static readonly (FieldInfo field, object value)[] initial = typeof(GameController).Assembly.GetTypes ()
		.Where (t => !t.IsDefined (typeof(CompilerGeneratedAttribute)) && !t.ContainsGenericParameters)
		.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where (f => !f.IsLiteral).Select (f => (f, f.GetValue (null))).ToArray ();

	protected Play ()
	{
		Load (640, 960);
	}

	/// <summary>Starts the player anew: the game's statics as at a start, empty PlayerPrefs but for the given ones.</summary>
	protected void Load (int width, int height, params (string key, int value)[] prefs)
	{
		foreach (var (field, value) in initial) {
			field.SetValue (null, value);
		}
		Player.Reset ();
		foreach (var (key, value) in prefs) {
			PlayerPrefs.SetInt (key, value);
		}
		scene = GameScene.Load (width, height, 1);
	}

	protected void Run (params string[] commands)
	{
		foreach (var command in commands) {
			scene.Run (command);
		}
	}

	/// <summary>From the title into stage 1, the newcomer gift claimed where it shows.</summary>
	protected void Start ()
	{
		Run ("click title_start", "wait 2.1");
		if (ShopButtonManager.isNewComer) {
			Run ("click newComer_Get");
		}
	}

	protected string Screen {
		get { return scene.Show (); }
	}

	protected static T[] All<T> () where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectsOfType (typeof(T)).Cast<T> ().ToArray ();
	}

	protected static GameController Game {
		get { return All<GameController> ().Single (); }
	}

	protected static T Spawn<T> (T prefab, float x, float y) where T : Component
	{
		return prefab.Spawn (new Vector3 (x, y, -1));
	}

	protected static PeopleController Skydiver (float x, float y)
	{
		return Spawn (Game.plane1Prefab.peoplePrefab, x, y);
	}
}
