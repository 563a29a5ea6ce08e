// Stand-in for iTween: ValueTo, MoveTo, ScaleTo and RotateTo, tweened each frame by the
// component's Update, linear or easeInOutCubic.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { linear, easeInOutCubic }

	Hashtable args;
	string type;
	float elapsed;
	Vector3 from, to;

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) {
			hash [args [i]] = args [i + 1];
		}
		return hash;
	}

	/// <summary>Sends the value from "from" to "to" to the target's "onupdate" method.</summary>
	public static void ValueTo (GameObject target, Hashtable args) {
		Launch (target, args, "value");
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Launch (target, args, "position");
	}

	public static void ScaleTo (GameObject target, Hashtable args) {
		Launch (target, args, "scale");
	}

	public static void RotateTo (GameObject target, Hashtable args) {
		Launch (target, args, "rotation");
	}

	/// <summary>
	/// Tweens from the current value to "position" or, axis by axis, to "x", "y" and "z"; the
	/// axes not named keep their value.
	/// </summary>
	static void Launch (GameObject target, Hashtable args, string type) {
		iTween tween = target.AddComponent<iTween> ();
		tween.args = args;
		tween.type = type;
		tween.from = type == "value" ? new Vector3 (Float ("from", args), 0, 0) : tween.Get ();
		tween.to = type == "value" ? new Vector3 (Float ("to", args), 0, 0) : args.Contains ("position") ? (Vector3) args ["position"] : tween.from;
		if (args.Contains ("x")) {
			tween.to.x = Float ("x", args);
		}
		if (args.Contains ("y")) {
			tween.to.y = Float ("y", args);
		}
		if (args.Contains ("z")) {
			tween.to.z = Float ("z", args);
		}
	}

	static float Float (string key, Hashtable args) {
		return Convert.ToSingle (args [key]);
	}

	Vector3 Get () {
		return type == "position" ? transform.position : type == "scale" ? transform.localScale : transform.eulerAngles;
	}

	void Update () {
		elapsed += Time.deltaTime;
		float t = Math.Min (elapsed / Float ("time", args), 1);
		if (EaseType.easeInOutCubic.Equals (args ["easeType"])) {
			t = t < 0.5f ? 4 * t * t * t : 1 - (float) Math.Pow (2 - 2 * t, 3) / 2;
		}
		// Ends exactly on "to": from * 0 + to * 1.
		Vector3 value = from * (1 - t) + to * t;
		if (type == "value") {
			gameObject.SendMessage ((string) args ["onupdate"], value.x);
		} else if (type == "position") {
			transform.position = value;
		} else if (type == "scale") {
			transform.localScale = value;
		} else {
			transform.eulerAngles = value;
		}
		if (t >= 1) {
			enabled = false;
		}
	}
}
