/*
 * Runs four one-shot guided tutorials as coroutines: the title one from Start, and the dress-up,
 * stamp and photo ones from their public methods. Each tutorial runs only while its PlayerPrefs
 * key is absent, and it writes that key only after its last step. Each one dims the screen through
 * ValueChange and shows TutorialMessage lines one by one in a speech bubble, waiting for a key
 * press or touch between lines. Meanwhile TutorialMark is moved under the UI element being
 * explained. Every other object is driven by SendMessage, so receivers are matched by method name
 * at run time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

public class Tutorialing : MonoBehaviour {

	/// <summary>
	/// Character that gets Canfalse and boolfalse when a tutorial starts and Cantrue and boolchange
	/// when it ends; the later three tutorials also tween it into place.
	/// </summary>
	public GameObject objTiyoko;
	/// <summary>
	/// Only its Animator is used; Start caches it for the Talk bool parameters.
	/// </summary>
	public GameObject nyuTiyoko;
	/// <summary>
	/// Speech bubble object that receives PopUp and PopDown around each line.
	/// </summary>
	public GameObject text;
	/// <summary>
	/// Its TextMesh text is replaced with the current TutorialMessage entry.
	/// </summary>
	public GameObject talk;

	public GameObject StampMG;
	public GameObject ScreenshotButton;
	/// <summary>
	/// Shared pointer marker: each step reparents it under the element being explained and zeroes
	/// its local position, so it needs a RectTransform.
	/// </summary>
	public GameObject TutorialMark;
	public GameObject TabAccessorie;
	public GameObject ContentDevil;
	public GameObject objAccessorie;
	public GameObject SETUpButton;
	public GameObject Mintribbon;
	public GameObject Layerupbuttom;
	public GameObject StampResetbuttom;
	public GameObject Bloom;
	public GameObject Edittab;
	/// <summary>
	/// Overlay whose SVGRenderer colour ValueChange rewrites; the alpha of that colour is the
	/// dimming level.
	/// </summary>
	public GameObject TutorialDark;

	/// <summary>
	/// The scroll components below are disabled while their tutorial runs and re-enabled at its
	/// end, so the list cannot move away from the marked items.
	/// </summary>
	public GameObject DresssupTypeScrollView;
	public GameObject DresssupPartTab;
	public GameObject DresssupScrollbarHorizontal;

	public GameObject StampScrollView;
	public GameObject StampScrollbarHorizontal;

	public GameObject EffectScrollView;
	public GameObject EffectScrollbarHorizontal;

	public GameObject UIHIDEButtom;

	private SVGImporter.SVGRenderer svgRenderer;
	private Animator TiyokoAnimator;

	/// <summary>
	/// Lines by index: 0–3 title, 4–7 dress-up, 8–11 stamp, 13–15 photo. The array needs at least
	/// 16 entries, or the photo tutorial throws IndexOutOfRangeException at its first line.
	/// </summary>
	public string[] TutorialMessage;

	/// <summary>
	/// Caches the Animator and renderer that every coroutine uses, so the public triggers must not
	/// run before Start has.
	/// </summary>
	void Start () {
		TiyokoAnimator = nyuTiyoko.GetComponent<Animator> ();
		svgRenderer = TutorialDark.GetComponent<SVGImporter.SVGRenderer> ();

		// Only the presence of the key is checked; the stored "1" is never read.
		if (PlayerPrefs.HasKey ("TitleTutorial") == false) {
			StartCoroutine (PlayTitleTutorial ());
		}
	}

	private IEnumerator PlayTitleTutorial() {
		// This object's collider stays enabled for the whole tutorial and is turned off again once
		// the tutorial ends.
		gameObject.GetComponent<BoxCollider2D>().enabled = true;

		UIHIDEButtom.SendMessage ("TutorialHide");

		objTiyoko.SendMessage ("Canfalse");
		objTiyoko.SendMessage ("boolfalse");

		yield return new WaitForSeconds (2f);

		// Fades the overlay from alpha 0 to 0.2 over 0.2 s. iTween calls ValueChange on this
		// object with each interpolated value, ending at 0.2.
		iTween.ValueTo (gameObject,iTween.Hash ("from",0,"to",0.2,"time",0.2f,"onupdate","ValueChange"));

		text.SendMessage ("PopUp");

		talk.GetComponent<TextMesh> ().text = TutorialMessage [0];
		TiyokoAnimator.SetBool ("Talk00", true);
		// Any press during this 2 s is ignored, because anyKeyDown is true only on the frame a
		// press begins, so each line stays up at least 2 s.
		yield return new WaitForSeconds (2f);

		// Polls once per frame. anyKeyDown catches new key or mouse presses, but touchCount > 0
		// holds for as long as a finger stays down, so a held touch advances as soon as the wait
		// ends.
		while (!Input.anyKeyDown) {
			
			yield return 0;
			if (Input.touchCount > 0) {
				break;
			}
		}

		// PopDown, a 0.1 s pause, then PopUp with the next line makes the bubble close and reopen
		// between lines.
		text.SendMessage ("PopDown");

		yield return new WaitForSeconds (0.1f);

		text.SendMessage ("PopUp");

		talk.GetComponent<TextMesh> ().text = TutorialMessage [1];
		TiyokoAnimator.SetBool ("Talk01", true);
		yield return new WaitForSeconds (2f);

		while (!Input.anyKeyDown) {

			yield return 0;
			if (Input.touchCount > 0) {
				break;
			}
		}

		text.SendMessage ("PopDown");

		yield return new WaitForSeconds (0.1f);

		text.SendMessage ("PopUp");

		talk.GetComponent<TextMesh> ().text = TutorialMessage [2];
		TiyokoAnimator.SetBool ("Talk03", true);
		yield return new WaitForSeconds (2f);

		while (!Input.anyKeyDown) {

			yield return 0;
			if (Input.touchCount > 0) {
				break;
			}
		}

		text.SendMessage ("PopDown");

		yield return new WaitForSeconds (0.1f);

		text.SendMessage ("PopUp");

		talk.GetComponent<TextMesh> ().text = TutorialMessage [3];
		TiyokoAnimator.SetBool ("Talk04", true);

		// The screenshot button's collider is off while ScreenshotButtomUp raises it for this
		// line, and is turned back on at the end.
		ScreenshotButton.GetComponent<BoxCollider2D>().enabled = false;

		UIHIDEButtom.SendMessage ("ScreenshotButtomUp");
		yield return new WaitForSeconds (2.3f);

		while (!Input.anyKeyDown) {

			yield return 0;
			if (Input.touchCount > 0) {
				break;
			}
		}

		text.SendMessage ("PopDown");

		// Reverse fade from 0.2 back to 0, started just before control returns to the character.
		iTween.ValueTo (gameObject,iTween.Hash ("from",0.2f,"to",0,"time",0.2f,"onupdate","ValueChange"));

		yield return new WaitForSeconds (0.1f);

		objTiyoko.SendMessage ("Cantrue");
		objTiyoko.SendMessage ("boolchange");

		UIHIDEButtom.SendMessage ("ScreenshotUp");

		ScreenshotButton.GetComponent<BoxCollider2D>().enabled = true;
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		// Written only after every step, so leaving the scene mid-tutorial replays the whole
		// tutorial next time.
		PlayerPrefs.SetString ("TitleTutorial","1");

	}

	/// <summary>
	/// Each call without the key starts a new coroutine, so two calls before the first run finishes
	/// play two copies at once.
	/// </summary>
	public void DressupTutorial() {
		if (PlayerPrefs.HasKey ("DressUpTutorial") == false) {
			StartCoroutine (PlayDressupTutorial ());
		}
	}

	private IEnumerator PlayDressupTutorial() {

		// StampMG is sent Reset before anything else in this tutorial.
		StampMG.SendMessage ("Reset");

		objTiyoko.SendMessage ("changetiyoko");
		gameObject.GetComponent<BoxCollider2D>().enabled = true;

		DresssupTypeScrollView.GetComponent<ScrollRect> ().enabled = false;
		DresssupPartTab.GetComponent<ScrollRect> ().enabled = false;
		DresssupScrollbarHorizontal.GetComponent<Scrollbar> ().enabled = false;

		objTiyoko.SendMessage ("Canfalse");
		objTiyoko.SendMessage ("boolfalse");

		// Moves the character to (0, -3.4, 0) and scales it to 2 over 0.5 s. The 0.5 s wait after
		// it lets the tween finish before the fade and first line begin.
		iTween.MoveTo (objTiyoko, iTween.Hash ("position", new Vector3(0,-3.4f,0), "time",0.5f,"easeType", iTween.EaseType.easeInOutCubic));
		iTween.ScaleTo (objTiyoko, iTween.Hash ("x",2,"y",2,"time", 0.5f,"easeType", iTween.EaseType.easeInOutCubic));

		yield return new WaitForSeconds (0.5f);

		iTween.ValueTo (gameObject,iTween.Hash ("from",0,"to",0.2,"time",0.2f,"onupdate","ValueChange"));

		text.SendMessage ("PopUp");

		talk.GetComponent<TextMesh> ().text = TutorialMessage [4];
		TiyokoAnimator.SetBool ("Talk00", true);
		yield return new WaitForSeconds (2f);

		while (!Input.anyKeyDown) {

			yield return 0;
			if (Input.touchCount > 0) {
				break;
			}
		}

		text.SendMessage ("PopDown");

		yield return new WaitForSeconds (0.1f);

		text.SendMessage ("PopUp");

		talk.GetComponent<TextMesh> ().text = TutorialMessage [5];
		TiyokoAnimator.SetBool ("Talk01", true);

		// Setting transform.parent keeps the world position, so the local position is zeroed to
		// put the marker on the tab's pivot.
		TutorialMark.transform.parent = TabAccessorie.transform;
		TutorialMark.GetComponent<RectTransform> ().localPosition = new Vector3 (0,0,0);
		TutorialMark.SendMessage ("OnChange");
		yield return new WaitForSeconds (2f);

		while (!Input.anyKeyDown) {

			yield return 0;
			if (Input.touchCount > 0) {
				break;
			}
		}

		// The marker is switched off before it is moved to the next target, and switched on again
		// after it is moved.
		TutorialMark.SendMessage ("OffChange");
		text.SendMessage ("PopDown");

		yield return new WaitForSeconds (0.1f);
		text.SendMessage ("PopUp");

		TutorialMark.transform.parent = ContentDevil.transform;
		TutorialMark.GetComponent<RectTransform> ().localPosition = new Vector3 (0,0,0);
		TutorialMark.SendMessage ("OnChange");

		talk.GetComponent<TextMesh> ().text = TutorialMessage [6];
		TiyokoAnimator.SetBool ("Talk03", true);
		yield return new WaitForSeconds (2f);

		while (!Input.anyKeyDown) {

			yield return 0;
			if (Input.touchCount > 0) {
				break;
			}
		}

		TutorialMark.SendMessage ("OffChange");
		text.SendMessage ("PopDown");

		yield return new WaitForSeconds (0.1f);
		text.SendMessage ("PopUp");

		TutorialMark.transform.parent = SETUpButton.transform;
		TutorialMark.GetComponent<RectTransform> ().localPosition = new Vector3 (0,0,0);
		TutorialMark.SendMessage ("OnChange");

		talk.GetComponent<TextMesh> ().text = TutorialMessage [7];
		TiyokoAnimator.SetBool ("Talk02", true);
		yield return new WaitForSeconds (2f);

		while (!Input.anyKeyDown) {

			yield return 0;
			if (Input.touchCount > 0) {
				break;
			}
		}

		TutorialMark.SendMessage ("OffChange");
		text.SendMessage ("PopDown");

		iTween.ValueTo (gameObject,iTween.Hash ("from",0.2f,"to",0,"time",0.2f,"onupdate","ValueChange"));

		yield return new WaitForSeconds (0.1f);

		objTiyoko.SendMessage ("Cantrue");
		objTiyoko.SendMessage ("boolchange");

		// Restores input: this object's collider goes off, the screenshot collider and dress-up
		// scrolling go back on, and the done key is written last.
		ScreenshotButton.GetComponent<BoxCollider2D>().enabled = true;
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		DresssupTypeScrollView.GetComponent<ScrollRect> ().enabled = true;
		DresssupPartTab.GetComponent<ScrollRect> ().enabled = true;
		DresssupScrollbarHorizontal.GetComponent<Scrollbar> ().enabled = true;
		PlayerPrefs.SetString ("DressUpTutorial","1");

	}

	/// <summary>
	/// Same pattern as DressupTutorial, keyed on "StampTutorial".
	/// </summary>
	public void StampTutorial() {
		if (PlayerPrefs.HasKey ("StampTutorial") == false) {
			StartCoroutine (PlayStampTutorial ());

		}
	}

	private IEnumerator PlayStampTutorial() {
		gameObject.GetComponent<BoxCollider2D>().enabled = true;
		StampScrollView.GetComponent<ScrollRect> ().enabled = false;
		StampScrollbarHorizontal.GetComponent<Scrollbar> ().enabled = false;

		// checke0 goes out before the other messages; its counterpart checke1 is sent only after
		// the last line.
		objTiyoko.SendMessage ("checke0");
		objTiyoko.SendMessage ("Canfalse");
		objTiyoko.SendMessage ("boolfalse");

		iTween.MoveTo (objTiyoko, iTween.Hash ("position", new Vector3(0,-3.4f,0), "time",0.5f,"easeType", iTween.EaseType.easeInOutCubic));
		iTween.ScaleTo (objTiyoko, iTween.Hash ("x",2,"y",2,"time", 0.5f,"easeType", iTween.EaseType.easeInOutCubic));
		// Unlike the dress-up tutorial, this one also rotates the character back to z = 0 during
		// the 0.5 s move.
		iTween.RotateTo (objTiyoko, iTween.Hash ("z",0,"time", 0.5f,"easeType", iTween.EaseType.easeInOutCubic));

		yield return new WaitForSeconds (0.5f);

		iTween.ValueTo (gameObject,iTween.Hash ("from",0,"to",0.2,"time",0.2f,"onupdate","ValueChange"));

		text.SendMessage ("PopUp");

		talk.GetComponent<TextMesh> ().text = TutorialMessage [8];
		TiyokoAnimator.SetBool ("Talk02", true);

		yield return new WaitForSeconds (2f);

		while (!Input.anyKeyDown) {

			yield return 0;
			if (Input.touchCount > 0) {
				break;
			}
		}

		text.SendMessage ("PopDown");

		yield return new WaitForSeconds (0.1f);

		text.SendMessage ("PopUp");

		// Here the marker is parented to the character itself rather than to a UI element.
		TutorialMark.transform.parent = objTiyoko.transform;
		TutorialMark.GetComponent<RectTransform> ().localPosition = new Vector3 (0,0,0);
		TutorialMark.SendMessage ("OnChange");
		talk.GetComponent<TextMesh> ().text = TutorialMessage [9];
		TiyokoAnimator.SetBool ("Talk03", true);
		yield return new WaitForSeconds (2f);

		while (!Input.anyKeyDown) {

			yield return 0;
			if (Input.touchCount > 0) {
				break;
			}
		}

		TutorialMark.SendMessage ("OffChange");
		text.SendMessage ("PopDown");

		yield return new WaitForSeconds (0.1f);

		text.SendMessage ("PopUp");

		TutorialMark.transform.parent = Mintribbon.transform;
		TutorialMark.GetComponent<RectTransform> ().localPosition = new Vector3 (0,0,0);
		TutorialMark.SendMessage ("OnChange");

		talk.GetComponent<TextMesh> ().text = TutorialMessage [10];
		TiyokoAnimator.SetBool ("Talk00", true);
		yield return new WaitForSeconds (2f);

		while (!Input.anyKeyDown) {

			yield return 0;
			if (Input.touchCount > 0) {
				break;
			}
		}

		TutorialMark.SendMessage ("OffChange");
		text.SendMessage ("PopDown");

		yield return new WaitForSeconds (0.1f);

		text.SendMessage ("PopUp");
		TutorialMark.transform.parent = Layerupbuttom.transform;
		TutorialMark.GetComponent<RectTransform> ().localPosition = new Vector3 (0,0,0);
		TutorialMark.SendMessage ("OnChange");

		talk.GetComponent<TextMesh> ().text = TutorialMessage [11];
		TiyokoAnimator.SetBool ("Talk01", true);
		yield return new WaitForSeconds (2f);

		while (!Input.anyKeyDown) {

			yield return 0;
			if (Input.touchCount > 0) {
				break;
			}
		}

		// Sent after the last line's input, before the bubble closes and the fade-out starts.
		objTiyoko.SendMessage ("checke1");

		TutorialMark.SendMessage ("OffChange");
		text.SendMessage ("PopDown");
		iTween.ValueTo (gameObject,iTween.Hash ("from",0.2f,"to",0,"time",0.2f,"onupdate","ValueChange"));

		yield return new WaitForSeconds (0.1f);

		objTiyoko.SendMessage ("Cantrue");
		objTiyoko.SendMessage ("boolchange");

		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		StampScrollView.GetComponent<ScrollRect> ().enabled = true;
		StampScrollbarHorizontal.GetComponent<Scrollbar> ().enabled = true;
		PlayerPrefs.SetString ("StampTutorial","1");

	}

	/// <summary>
	/// Same pattern, keyed on "PhotoTutorial".
	/// </summary>
	public void PhotoTutorial() {
		if (PlayerPrefs.HasKey ("PhotoTutorial") == false) {
			StartCoroutine (PlayPhotoTutorial ());

		}
	}

	private IEnumerator PlayPhotoTutorial() {
		// StampMG receives Layertouch with -1 before the character is switched and input is
		// locked.
		StampMG.SendMessage ("Layertouch",-1);
		objTiyoko.SendMessage ("changetiyoko");
		gameObject.GetComponent<BoxCollider2D>().enabled = true;

		EffectScrollView.GetComponent<ScrollRect> ().enabled = false;
		EffectScrollbarHorizontal.GetComponent<Scrollbar> ().enabled = false;

		objTiyoko.SendMessage ("Canfalse");
		objTiyoko.SendMessage ("boolfalse");

		iTween.MoveTo (objTiyoko, iTween.Hash ("position", new Vector3(0,-3.4f,0), "time",0.5f,"easeType", iTween.EaseType.easeInOutCubic));
		iTween.ScaleTo (objTiyoko, iTween.Hash ("x",2,"y",2,"time", 0.5f,"easeType", iTween.EaseType.easeInOutCubic));
		iTween.RotateTo (objTiyoko, iTween.Hash ("z",0,"time", 0.5f,"easeType", iTween.EaseType.easeInOutCubic));

		yield return new WaitForSeconds (0.5f);

		iTween.ValueTo (gameObject,iTween.Hash ("from",0,"to",0.2,"time",0.2f,"onupdate","ValueChange"));

		text.SendMessage ("PopUp");

		// Photo lines start at index 13 and run to 15.
		talk.GetComponent<TextMesh> ().text = TutorialMessage [13];
		TiyokoAnimator.SetBool ("Talk04", true);
		yield return new WaitForSeconds (2f);

		while (!Input.anyKeyDown) {

			yield return 0;
			if (Input.touchCount > 0) {
				break;
			}
		}

		text.SendMessage ("PopDown");

		yield return new WaitForSeconds (0.1f);

		text.SendMessage ("PopUp");

		TutorialMark.transform.parent = Bloom.transform;
		TutorialMark.GetComponent<RectTransform> ().localPosition = new Vector3 (0,0,0);
		TutorialMark.SendMessage ("OnChange");
		talk.GetComponent<TextMesh> ().text = TutorialMessage [14];
		TiyokoAnimator.SetBool ("Talk01", true);
		yield return new WaitForSeconds (2f);

		while (!Input.anyKeyDown) {

			yield return 0;
			if (Input.touchCount > 0) {
				break;
			}
		}

		TutorialMark.SendMessage ("OffChange");
		text.SendMessage ("PopDown");

		yield return new WaitForSeconds (0.1f);

		text.SendMessage ("PopUp");

		TutorialMark.transform.parent = Edittab.transform;
		TutorialMark.GetComponent<RectTransform> ().localPosition = new Vector3 (0,0,0);
		TutorialMark.SendMessage ("OnChange");

		talk.GetComponent<TextMesh> ().text = TutorialMessage [15];
		TiyokoAnimator.SetBool ("Talk03", true);
		yield return new WaitForSeconds (2f);

		while (!Input.anyKeyDown) {

			yield return 0;
			if (Input.touchCount > 0) {
				break;
			}
		}

		TutorialMark.SendMessage ("OffChange");
		text.SendMessage ("PopDown");
		iTween.ValueTo (gameObject,iTween.Hash ("from",0.2f,"to",0,"time",0.2f,"onupdate","ValueChange"));

		yield return new WaitForSeconds (0.1f);
		objTiyoko.SendMessage ("Cantrue");
		objTiyoko.SendMessage ("boolchange");

		// Ends like the stamp tutorial but unlocks the effect scroll view instead.
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		EffectScrollView.GetComponent<ScrollRect> ().enabled = true;
		EffectScrollbarHorizontal.GetComponent<Scrollbar> ().enabled = true;
		PlayerPrefs.SetString ("PhotoTutorial","1");

	}

	/// <summary>
	/// Called by iTween on each update. Red, green and blue stay 0, so the overlay is always black
	/// and only its alpha changes.
	/// </summary>
	void ValueChange(float alpha){
		svgRenderer.color = new Color(0, 0, 0, alpha);
	}

}
