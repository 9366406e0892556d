/*
 * Builds the game's whole scene inside Player.Load, then drives it. Run turns one text command
 * into input followed by fixed frames, and Show reports what is visible after them. Every builder
 * goes through Make, which records each object in built. The screen and button helpers also fill
 * screens and buttons, which Run and Show read later. Each link is made by reflection on a field
 * name given as a string, so that name must match a public field of the owner.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the Unity player's part: builds in code the scene that the scripts expect, with their
/// fields linked and blank art and sound, runs frames at a fixed step, turns commands into taps,
/// swipes, clicks and waiting, and tells what the screen shows.
/// </summary>
public class GameScene
{
	/// <summary>
	/// Every frame that Run advances lasts this long, so "wait 1" runs Math.Round(1 / (1/30f)) = 30
	/// frames and "wait 0.5" runs 15.
	/// </summary>
	public const float Step = 1 / 30f;
	/// <summary>
	/// Keyed by the part's field name, and a name used twice keeps only its last part; click looks
	/// names up here, so an unknown name throws KeyNotFoundException.
	/// </summary>
	public readonly Dictionary<string, tk2dUIItem> buttons = new Dictionary<string, tk2dUIItem> ();
	/// <summary>
	/// Kept in creation order; Build turns off all but the first, and Show lists only the ones
	/// active at the time.
	/// </summary>
	public readonly List<GameObject> screens = new List<GameObject> ();
	public GameObject lightning;
	/// <summary>
	/// Each object made by Make, which the AudioClip pass at the end of Build walks.
	/// </summary>
	readonly List<GameObject> built = new List<GameObject> ();
	/// <summary>
	/// Show's field line lists only root objects whose name is here, that is, live copies of these
	/// prefabs, since the prefabs themselves never count as live.
	/// </summary>
	readonly HashSet<string> prefabNames = new HashSet<string> ();

	/// <summary>
	/// Screen size and seed are set before Player.Load, so every Awake run during loading already
	/// sees them.
	/// </summary>
	public static GameScene Load (int width, int height, int seed)
	{
		UnityEngine.Screen.width = width;
		UnityEngine.Screen.height = height;
		UnityEngine.Random.seed = seed;
		var scene = new GameScene ();
		Player.Load (scene.Build);
		return scene;
	}

	void Build ()
	{
		var camera = Make ("Main Camera", null, 0, 0, "MainCamera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<tk2dCamera> ();
		camera.AddComponent<CameraController> ();
		var manager = Make ("Manager", null);
		var basic = manager.AddComponent<BasicButtonManager> ();
		var shop = manager.AddComponent<ShopButtonManager> ();

		// Made first, so it is the one screen the Skip(1) loop leaves active.
		var title = Screen ("title", basic, "titleUI");
		Buttons (basic, title, "title_help", "title_order", "title_start", "musicButton", "soundButton");
		Buttons (shop, title, "title_shopButton");
		Part<tk2dSlicedSprite> (basic, "MusicSprite", title, "anjianj_03");
		Part<tk2dSlicedSprite> (basic, "soundSprite", title, "anjian_05");

		var loading = Screen ("loading", basic, "loadingUI");
		var loadingCtrl = loading.AddComponent<loadingUICtrl> ();
		Part<tk2dClippedSprite> (loadingCtrl, "loadingBar", loading, "loading");
		// Fills the fields dian1 to dian3.
		for (int i = 1; i <= 3; i++) {
			Part<tk2dSprite> (loadingCtrl, "dian" + i, loading, "dian");
		}

		var help = Screen ("help", basic, "helpUI");
		var helpCtrl = help.AddComponent<helpUICtrl> ();
		Buttons (helpCtrl, help, "left_button", "right_button");
		Buttons (basic, help, "helpReturnTitle");
		for (int i = 1; i <= 5; i++) {
			Part<tk2dSprite> (helpCtrl, "help" + i, help, "help" + i);
		}

		var order = Screen ("order", basic, "orderUI");
		var orderCtrl = order.AddComponent<OrderUICtrl> ();
		for (int i = 1; i <= 3; i++) {
			Part<tk2dTextMesh> (orderCtrl, "Top" + i + "ScoreText", order);
		}
		Buttons (basic, order, "orderReturnTitle");

		// The game's root, so that its stage coroutine ends with the run.
		var main = Screen ("main", basic, "mainUI");
		var game = main.AddComponent<GameController> ();
		game.mainUI = main;
		for (int i = 1; i <= 5; i++) {
			Part<tk2dSprite> (game, "life" + i, main, "按钮5");
		}
		Part<tk2dTextMesh> (game, "scoreText", main);
		Part<tk2dTextMesh> (game, "bestScoreText", main);
		Buttons (basic, main, "pauseButton");
		Buttons (shop, main, "shopHomeButton", "effectProp_AddLife", "effectProp_RemoveAllEnemy", "effectProp_ReduceSpeed", "effectProp_DoubleScore");
		for (int i = 1; i <= 4; i++) {
			Part<tk2dTextMesh> (shop, "Item_" + i + "Text", main);
		}
		Screen ("main_end_ScoreUI", basic, "main_end_ScoreUI");

		var pause = Screen ("pause", basic, "pauseUI");
		Buttons (basic, pause, "paus_Continue", "pause_help", "pause_returnTitle");

		var end = Screen ("end", basic, "endUI");
		game.endUI = end;
		var endCtrl = end.AddComponent<endUICtrl> ();
		foreach (var text in new[] { "saveNumText", "dieNumText", "nowScoreText", "bestScoreText" }) {
			Part<tk2dTextMesh> (endCtrl, text, end);
		}
		Buttons (basic, end, "end_Resume", "end_ReturnTitle");

		var shopUI = Screen ("shop", shop, "shopUI");
		var shopCtrl = shopUI.AddComponent<shopUICtrl> ();
		var buy = new[] { "buy_AddLife_Prop", "buy_RemoveAllEnemy_Prop", "buy_ReduceSpeed_Prop", "buy_DoubleScore_Prop" };
		for (int i = 1; i <= 4; i++) {
			// Off the origin, so that their slide in shows.
			var panel = Make ("shop_" + i + "_UI", shopUI, 8, 2 - i);
			// Linked by the panel's name, so shopCtrl needs public fields shop_1_UI to shop_4_UI;
			// panel 1 sits at (8, 1) and panel 4 at (8, -2).
			Link (shopCtrl, panel.name, panel);
			Buttons (shop, panel, buy [i - 1]);
		}
		Buttons (shop, shopUI, "closeShopUI");
		Buttons (shop, Screen ("firstGet", shop, "firstGetUI"), "first_Get", "closeShopUI2");
		Buttons (shop, Screen ("newComer", shop, "newComerUI"), "newComer_Get", "closeShopUI3");
		// Player.loading is still set here, so SetActive only changes the flag; Player.Load then
		// wakes only the scripts still active.
		foreach (var screen in screens.Skip (1)) {
			screen.SetActive (false);
		}

		// The wrap positions x = ±2.8 sit clear of both borders.
		Box (Make ("border_left", null, -3.4f, 0, "border_left"), 0.2f, 20);
		Box (Make ("border_right", null, 3.4f, 0, "border_right"), 0.2f, 20);
		// Kept for Show, whose flash line reports this object and its visible parts.
		lightning = Make ("ShanDian", null, -2.4f, -1.5f, "ShanDian");
		var ring = lightning.AddComponent<UFOCtrl> ();
		Sprite (lightning, "shandian");
		Box (lightning, 0.6f, 1.2f);
		for (int i = 1; i <= 3; i++) {
			Part<tk2dSprite> (ring, "quan" + i, lightning, "quan" + i);
		}

		// A width of 0 gives the prefab no collider, as with Feng, the planes and the cloud.
		var feng = Prefab<Feng> ("Feng", "Untagged", 0, 0);
		var fish = Prefab<FishCtrl> ("Fish", "Fish", 1, 0.8f);
		var people = Prefab<PeopleController> ("People", "Player", 0.6f, 0.6f);
		// With an animator, Show reports this prefab's clip name rather than its sprite name.
		people.gameObject.AddComponent<tk2dSpriteAnimator> ();
		people.gameObject.AddComponent<Rigidbody2D> ();
		people.fishPrefab = fish;
		people.fengAnimastor = feng;
		game.plane1Prefab = Prefab<Plane1> ("Plane1", "Untagged", 0, 0);
		game.plane2Prefab = Prefab<Plane2> ("Plane2", "Untagged", 0, 0);
		game.plane3Prefab = Prefab<Plane3> ("Plane3", "Untagged", 0, 0);
		game.plane1Prefab.peoplePrefab = game.plane2Prefab.peoplePrefab = game.plane3Prefab.peoplePrefab = people;
		game.boad1Prefab = Prefab<Boad> ("Boad", "Boad", 2, 0.6f);
		game.boad2Prefab = Prefab<Boad2> ("Boad2", "Boad", 2, 0.6f);
		game.birdPrefab = Prefab<BirdCrtl> ("Bird", "Bird", 0.6f, 0.6f);
		game.ufoPrefab = Prefab<UFOCtrl2> ("UFO", "UFO", 1, 0.6f);
		game.cloudPrefab = Prefab<CloudCtrl2> ("Cloud", "Untagged", 0, 0);

		// Blank sound: every clip field gets a clip of its own name.
		foreach (var script in built.SelectMany (g => g.GetComponents<MonoBehaviour> ())) {
			foreach (var field in script.GetType ().GetFields ().Where (f => f.FieldType == typeof(AudioClip))) {
				field.SetValue (script, Resources.Load (field.Name));
			}
		}
	}

	/// <summary>
	/// The parent is set before the position, so x and y are world coordinates: a panel at (8, 1)
	/// under a screen at the origin gets localPosition (8, 1).
	/// </summary>
	GameObject Make (string name, GameObject parent, float x = 0, float y = 0, string tag = "Untagged")
	{
		var gameObject = new GameObject (name) { tag = tag };
		gameObject.transform.parent = parent == null ? null : parent.transform;
		gameObject.transform.position = new Vector3 (x, y, 0);
		built.Add (gameObject);
		return gameObject;
	}

	/// <summary>
	/// A screen is a root object, recorded in screens and linked into the owner's field.
	/// </summary>
	GameObject Screen (string name, MonoBehaviour owner, string field)
	{
		var screen = Make (name, null);
		screens.Add (screen);
		Link (owner, field, screen);
		return screen;
	}

	/// <summary>
	/// GetField finds only public fields; for a name with no such field it returns null, and the
	/// SetValue call then throws NullReferenceException.
	/// </summary>
	static void Link (object owner, string field, object value)
	{
		owner.GetType ().GetField (field).SetValue (owner, value);
	}

	void Buttons (MonoBehaviour owner, GameObject parent, params string[] names)
	{
		foreach (var name in names) {
			buttons [name] = Part<tk2dUIItem> (owner, name, parent);
		}
	}

	/// <summary>A child named after the owner's field, holding one part linked into that field.</summary>
	T Part<T> (MonoBehaviour owner, string field, GameObject parent, string sprite = null) where T : Component
	{
		// The child takes the field's name, which Show later prints.
		var child = Make (field, parent);
		var part = child.AddComponent<T> ();
		// Only sprite kinds get a Renderer and a sprite name; text meshes and UI items get
		// neither.
		if (part is tk2dBaseSprite) {
			Sprite (child, sprite);
		}
		Link (owner, field, part);
		return part;
	}

	/// <summary>
	/// Reuses a sprite the object already has, or adds a plain tk2dSprite; a null name leaves the
	/// sprite unset.
	/// </summary>
	static tk2dBaseSprite Sprite (GameObject gameObject, string sprite)
	{
		gameObject.AddComponent<Renderer> ();
		var shown = gameObject.GetComponent<tk2dBaseSprite> () ?? gameObject.AddComponent<tk2dSprite> ();
		if (sprite != null) {
			shown.SetSprite (sprite);
		}
		return shown;
	}

	static void Box (GameObject gameObject, float width, float height)
	{
		gameObject.AddComponent<BoxCollider2D> ().size = new Vector2 (width, height);
	}

	T Prefab<T> (string name, string tag, float width, float height) where T : MonoBehaviour
	{
		// Marked as a prefab before any script is added, so it never counts as live and never
		// runs.
		var prefab = Player.Prefab (Make (name, null, 0, 0, tag));
		prefabNames.Add (name);
		var script = prefab.AddComponent<T> ();
		Sprite (prefab, null);
		if (width > 0) {
			Box (prefab, width, height);
		}
		return script;
	}

	/// <summary>Runs a command: wait SECONDS, click BUTTON, tap X Y, swipe X1 Y1 X2 Y2 or key NAME.</summary>
	public void Run (string command)
	{
		// A blank command leaves words empty, so words[0] throws IndexOutOfRangeException.
		var words = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// The invariant culture makes "0.5" parse the same under any locale; a missing word throws
		// IndexOutOfRangeException and bad text throws FormatException.
		Func<int, float> number = i => float.Parse (words [i], CultureInfo.InvariantCulture);
		switch (words [0]) {
		case "wait":
			// Stops early once a script sets Player.quit.
			for (int frame = (int)Math.Round (number (1) / Step); frame > 0 && !Player.quit; frame--) {
				Player.Frame (Step);
			}
			break;
		case "click":
			buttons [words [1]].Click ();
			Player.Frame (Step);
			break;
		case "tap":
			// A tap takes two frames at one point, with the flags of the second call the reverse
			// of the first.
			Input.SetMouse (number (1), number (2), true, true, false);
			Player.Frame (Step);
			Input.SetMouse (number (1), number (2), false, false, true);
			Player.Frame (Step);
			break;
		case "swipe":
			Input.SetMouse (number (1), number (2), true, true, false);
			Player.Frame (Step);
			// Steps a quarter of the way each frame: swipe 0 0 100 40 passes (25, 10), (50, 20),
			// (75, 30) and (100, 40).
			for (int i = 1; i <= 4; i++) {
				Input.SetMouse (number (1) + (number (3) - number (1)) * i / 4, number (2) + (number (4) - number (2)) * i / 4, false, true, false);
				Player.Frame (Step);
			}
			Input.SetMouse (number (3), number (4), false, false, true);
			Player.Frame (Step);
			break;
		case "key":
			// Enum.Parse throws ArgumentException for a name KeyCode lacks.
			Input.SetKey (Enum.Parse<KeyCode> (words [1]));
			Player.Frame (Step);
			break;
		default:
			// Any other first word is rejected here.
			throw new FormatException (words [0]);
		}
	}

	/// <summary>What the screen shows: the active screens with their parts, the play field, the music, and the sounds since the last call.</summary>
	public string Show ()
	{
		var shown = new StringBuilder ();
		// Each line gives a screen's name, its position unless it sits at the origin, then its
		// visible parts.
		foreach (var screen in screens.Where (s => s.activeInHierarchy)) {
			shown.Append (screen.name).Append (Where (screen)).Append (':');
			foreach (var part in Parts (screen).Select (Describe).Where (d => d != null)) {
				shown.Append (' ').Append (part);
			}
			shown.AppendLine ();
		}
		shown.Append ("field:");
		// Every prefab got a sprite in Prefab, and copies keep their components, so the
		// GetComponent call finds one; an empty look adds nothing.
		foreach (var thing in Player.LiveObjects ().Where (g => g.transform.parent == null && prefabNames.Contains (g.name))) {
			var animator = thing.GetComponent<tk2dSpriteAnimator> ();
			var look = animator == null ? thing.GetComponent<tk2dBaseSprite> ().spriteName : animator.clipName;
			shown.Append (' ').Append (thing.name).Append (thing.transform.position).Append (look == "" ? "" : " " + look);
		}
		// Every one of these objects got a Renderer through Sprite, so the Renderer lookup finds
		// one.
		var flash = new[] { lightning }.Concat (Parts (lightning)).Where (g => g.GetComponent<Renderer> ().enabled).Select (g => g.name);
		shown.AppendLine ().Append ("flash: ").AppendLine (string.Join (" ", flash));
		var music = UnityEngine.Object.FindObjectsOfType (typeof(AudioSource)).Cast<AudioSource> ().Where (a => a.isPlaying);
		shown.Append ("music: ").AppendLine (string.Join (", ", music.Select (a => a.clip.name + " " + a.volume)));
		shown.Append ("sounds: ").AppendLine (string.Join (", ", AudioSource.heard));
		// Clearing here means the next call lists only sounds heard since this one.
		AudioSource.heard.Clear ();
		return shown.ToString ();
	}

	/// <summary>
	/// Depth first, each parent before its children; an inactive child is skipped together with its
	/// whole subtree.
	/// </summary>
	static IEnumerable<GameObject> Parts (GameObject root)
	{
		for (int i = 0; i < root.transform.childCount; i++) {
			var child = root.transform.GetChild (i).gameObject;
			if (child.activeInHierarchy) {
				yield return child;
				foreach (var part in Parts (child)) {
					yield return part;
				}
			}
		}
	}

	static string Where (GameObject gameObject)
	{
		var at = gameObject.transform.localPosition;
		// Empty at the local origin, so most parts print only their name.
		return at.x == 0 && at.y == 0 ? "" : at.ToString ();
	}

	static string Describe (GameObject part)
	{
		var text = part.GetComponent<tk2dTextMesh> ();
		var sprite = part.GetComponent<tk2dBaseSprite> ();
		// Checked first, so a button prints as [name] even if it also carries text or a sprite.
		if (part.GetComponent<tk2dUIItem> () != null) {
			return "[" + part.name + "]";
		}
		if (text != null) {
			return part.name + "=" + text.text;
		}
		if (sprite is tk2dClippedSprite clipped) {
			// A clipped sprite such as the loading bar prints its clip width to two decimals.
			return part.name + "=" + clipped.ClipRect.width.ToString ("0.00", CultureInfo.InvariantCulture);
		}
		// A sprite whose renderer is off is left out entirely.
		if (sprite != null && !part.GetComponent<Renderer> ().enabled) {
			return null;
		}
		// The sprite name appears only when it differs from the object's name: help1 showing help1
		// prints "help1", while MusicSprite prints "MusicSprite=anjianj_03".
		return part.name + (sprite == null || sprite.spriteName == part.name ? "" : "=" + sprite.spriteName) + Where (part);
	}
}
