// Stand-in for iTween: MoveTo and MoveBy run as a component on the moved object, linearly over
// their time after their delay (unscaled with ignoretimescale), then send oncomplete. A move ends
// with its object.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	Hashtable args;
	bool relative, moving;
	float elapsed;
	Vector3 from, to;

	public static Hashtable Hash (params object[] keysAndValues)
	{
		var hash = new Hashtable ();
		for (int i = 0; i + 1 < keysAndValues.Length; i += 2) {
			hash [keysAndValues [i]] = keysAndValues [i + 1];
		}
		return hash;
	}

	public static void MoveTo (GameObject target, Vector3 position, float time)
	{
		MoveTo (target, Hash ("position", position, "time", time));
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		target.AddComponent<iTween> ().args = args;
	}

	public static void MoveBy (GameObject target, Hashtable args)
	{
		var move = target.AddComponent<iTween> ();
		move.args = args;
		move.relative = true;
	}

	float Number (string key, float otherwise)
	{
		return args.ContainsKey (key) ? System.Convert.ToSingle (args [key]) : otherwise;
	}

	void Update ()
	{
		elapsed += Equals (args ["ignoretimescale"], true) ? Time.unscaledDeltaTime : Time.deltaTime;
		float delay = Number ("delay", 0), time = Number ("time", 1);
		if (elapsed < delay) {
			return;
		}
		if (!moving) {
			moving = true;
			from = transform.position;
			to = relative ? from + (Vector3)args ["amount"] : (Vector3)args ["position"];
		}
		float done = time > 0 ? Mathf.Clamp01 ((elapsed - delay) / time) : 1;
		// Moves at an even rate whatever easetype the hash holds, unlike iTween, whose moves
		// default to the easeOutExpo curve.
		transform.position = from + (to - from) * done;
		if (done < 1) {
			return;
		}
		enabled = false;
		Destroy (this);
		if (args ["oncomplete"] is string method) {
			((args ["oncompletetarget"] as GameObject) ?? gameObject).SendMessage (method);
		}
	}
}
