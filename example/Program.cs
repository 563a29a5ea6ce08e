// The host's part, which Unity does in the game: builds the scene the Inspector would, runs
// frames in real time, turns typed lines into taps and button presses and prints what changes.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Program {

	public static Tutorialing tutorial;
	public static TypeAllChange[] outfits;
	/// <summary>The tutorial's and the screenshot button's colliders, then the scroll parts.</summary>
	public static GameObject[] switches;

	/// <summary>
	/// One object per Inspector field, named as the field. The two outfit buttons share the part
	/// objects, the canvas, the camera and the character; their types end in 1 and 2.
	/// </summary>
	public static void BuildScene () {
		tutorial = new GameObject ("Tutorial").AddComponent<Tutorialing> ();
		tutorial.gameObject.AddComponent<BoxCollider2D> ().enabled = false;
		Fill (tutorial, null);
		tutorial.ScreenshotButton.AddComponent<BoxCollider2D> ().enabled = false;
		tutorial.nyuTiyoko.AddComponent<Animator> ();
		tutorial.talk.AddComponent<TextMesh> ();
		tutorial.TutorialMark.AddComponent<RectTransform> ();
		tutorial.TutorialDark.AddComponent<SVGImporter.SVGRenderer> ();
		GameObject[] views = { tutorial.DresssupTypeScrollView, tutorial.DresssupPartTab, tutorial.StampScrollView, tutorial.EffectScrollView };
		GameObject[] bars = { tutorial.DresssupScrollbarHorizontal, tutorial.StampScrollbarHorizontal, tutorial.EffectScrollbarHorizontal };
		foreach (GameObject view in views) {
			view.AddComponent<ScrollRect> ();
		}
		foreach (GameObject bar in bars) {
			bar.AddComponent<Scrollbar> ();
		}
		switches = new[] { tutorial.gameObject, tutorial.ScreenshotButton }.Concat (views).Concat (bars).ToArray ();
		tutorial.TutorialMessage = Enumerable.Range (0, 16).Select (i => "Hint " + i).ToArray ();

		outfits = new TypeAllChange[2];
		for (int n = 0; n < 2; n++) {
			outfits [n] = new GameObject ("Outfit" + (n + 1)).AddComponent<TypeAllChange> ();
			Fill (outfits [n], n == 0 ? null : outfits [0]);
			foreach (FieldInfo field in typeof (TypeAllChange).GetFields ().Where (f => f.FieldType == typeof (string))) {
				field.SetValue (outfits [n], field.Name.Substring (4).ToLower () + (n + 1));
			}
		}
		outfits [0].objchiyoko = outfits [1].objchiyoko = tutorial.objTiyoko;
		outfits [0].objmaincamera.AddComponent<MotionBlur> ().enabled = false;
	}

	/// <summary>Gives each GameObject field the shared script's object, or a new one.</summary>
	static void Fill (MonoBehaviour script, MonoBehaviour shared) {
		foreach (FieldInfo field in script.GetType ().GetFields ().Where (f => f.FieldType == typeof (GameObject))) {
			field.SetValue (script, shared == null ? new GameObject (field.Name) : field.GetValue (shared));
		}
	}

	public static string Status () {
		Transform mark = tutorial.TutorialMark.transform;
		Transform chiyoko = tutorial.objTiyoko.transform;
		string[] keys = { "TitleTutorial", "DressUpTutorial", "StampTutorial", "PhotoTutorial" };
		return "talk \"" + tutorial.talk.GetComponent<TextMesh> ().text + "\""
			+ " | dark " + tutorial.TutorialDark.GetComponent<SVGImporter.SVGRenderer> ().color.a.ToString ("0.0", CultureInfo.InvariantCulture)
			+ " | mark on " + (mark.parent == null ? "nothing" : mark.parent.gameObject.name)
			+ " | objTiyoko at " + chiyoko.position + " scale " + chiyoko.localScale + " z " + chiyoko.eulerAngles.z.ToString ("0", CultureInfo.InvariantCulture)
			+ " | on: " + string.Join (" ", switches.Where (o => (o.GetComponent<BoxCollider2D> () ?? o.GetComponent<Behaviour> ()).enabled).Select (o => o.name))
			+ " | blur " + (outfits [0].objmaincamera.GetComponent<MotionBlur> ().enabled ? "on" : "off")
			+ " | saved: " + string.Join (" ", keys.Where (PlayerPrefs.HasKey));
	}

	/// <summary>
	/// An empty line taps; dressup, stamp, photo, outfit1 and outfit2 press the buttons; quit or
	/// the end of the input stops.
	/// </summary>
	public static void Main () {
		BuildScene ();
		ConcurrentQueue<string> lines = new ConcurrentQueue<string> ();
		Thread reader = new Thread (() => {
			string line;
			while ((line = Console.ReadLine ()) != null) {
				lines.Enqueue (line.Trim ());
			}
			lines.Enqueue ("quit");
		});
		reader.IsBackground = true;
		reader.Start ();
		Stopwatch clock = Stopwatch.StartNew ();
		float last = 0;
		string shown = null;
		while (true) {
			string line;
			while (lines.TryDequeue (out line)) {
				switch (line) {
				case "": Input.Press (); break;
				case "dressup": tutorial.DressupTutorial (); break;
				case "stamp": tutorial.StampTutorial (); break;
				case "photo": tutorial.PhotoTutorial (); break;
				case "outfit1": outfits [0].PartsAllchange (); break;
				case "outfit2": outfits [1].PartsAllchange (); break;
				case "quit": return;
				}
			}
			float now = (float) clock.Elapsed.TotalSeconds;
			Host.Frame (now - last);
			last = now;
			string status = Status ();
			if (status != shown) {
				Console.WriteLine (shown = status);
			}
			Thread.Sleep (33);
		}
	}
}
