/*
 * Tests the tutorial and outfit scripts on the stub engine: each test rebuilds the example scene,
 * steps Host.Frame in fixed frames of 1/16 s, and presses Input between frames. Launch, Run and
 * Tap are the building blocks, and Play chains them to walk through a tutorial's hints. Saved
 * PlayerPrefs keys decide what a launch plays. A second Launch inside a test keeps the same file,
 * which lets a test see whether a key survives to the next launch.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>
/// Each test launches the example's scene on a clean engine with a fresh PlayerPrefs file, runs
/// frames of 1/16 s and taps. The engine's state is static, so the tests run one at a time.
/// </summary>
public class TutorialTests {

	Tutorialing tutorial;

	public TutorialTests () {
		// GetTempFileName creates an empty file, which Load reads as having no keys, so each test
		// starts with nothing saved.
		PlayerPrefs.path = Path.GetTempFileName ();
	}

	void Launch () {
		// Reset has to come before BuildScene, because AddComponent queues each new MonoBehaviour
		// in Host.starting and Reset clears that list. The following frame runs those behaviours'
		// Start.
		Host.Reset ();
		Program.BuildScene ();
		tutorial = Program.tutorial;
		Host.Frame (1 / 16f);
	}

	static void Run (float seconds) {
		// Since 1/16 adds up exactly in binary, Run (2.5f) runs 40 frames and Run (0.125f) runs 2.
		for (float time = 0; time < seconds; time += 1 / 16f) {
			Host.Frame (1 / 16f);
		}
	}

	/// <summary>Lets the hint's 2 s pass, taps and lets the next hint show.</summary>
	static void Tap () {
		Run (2.5f);
		// The press becomes anyKeyDown in the next frame only and is cleared by the frame after
		// it.
		Input.Press ();
		Run (0.5f);
	}

	string Talk {
		get { return tutorial.talk.GetComponent<TextMesh> ().text; }
	}

	float Dark {
		get { return tutorial.TutorialDark.GetComponent<SVGImporter.SVGRenderer> ().color.a; }
	}

	static bool On (GameObject target) {
		// An object's BoxCollider2D decides whether it counts as on when it has one; the scroll
		// parts have none, so their ScrollRect or Scrollbar decides.
		return (target.GetComponent<BoxCollider2D> () ?? target.GetComponent<Behaviour> ()).enabled;
	}

	/// <summary>
	/// Starts a tutorial after the title one is done and taps through its hints, checking each
	/// and the object the mark sits on; stops at the last hint.
	/// </summary>
	void Play (Action start, int hint, params string[] marks) {
		PlayerPrefs.SetString ("TitleTutorial", "1");
		Launch ();
		start ();
		Run (1);
		Assert.Equal ("Hint " + hint, Talk);
		Assert.Equal (new Vector3 (0, -3.4f, 0), tutorial.objTiyoko.transform.position);
		Assert.Equal (new Vector3 (2, 2, 1), tutorial.objTiyoko.transform.localScale);
		foreach (string mark in marks) {
			Tap ();
			// The increment happens before the text is built, so Play called with hint 4 expects
			// Hint 5 after the first tap, Hint 6 after the second, and so on.
			Assert.Equal ("Hint " + ++hint, Talk);
			Assert.Equal (mark, tutorial.TutorialMark.transform.parent.gameObject.name);
		}
	}

	[Fact]
	public void TitleTutorialPlaysOnTheFirstLaunchOnly () {
		Launch ();
		Run (2.5f);
		Assert.Equal ("Hint 0", Talk);
		Assert.Equal (0.2f, Dark);
		Tap ();
		Assert.Equal ("Hint 1", Talk);
		Tap ();
		Assert.Equal ("Hint 2", Talk);
		Tap ();
		Assert.Equal ("Hint 3", Talk);
		Assert.False (On (tutorial.ScreenshotButton));
		Tap ();
		Assert.Equal (0f, Dark);
		Assert.True (On (tutorial.ScreenshotButton));
		Assert.False (On (tutorial.gameObject));
		Assert.True (PlayerPrefs.HasKey ("TitleTutorial"));

		// This launch finds the TitleTutorial key saved above, and the text is still null three
		// seconds later.
		Launch ();
		Run (3);
		Assert.Null (Talk);
		Assert.False (On (tutorial.gameObject));
	}

	[Fact]
	public void DressupTutorialPointsAtTheDressUpControlsOnce () {
		Play (() => tutorial.DressupTutorial (), 4, "TabAccessorie", "ContentDevil", "SETUpButton");
		GameObject[] scrolls = { tutorial.DresssupTypeScrollView, tutorial.DresssupPartTab, tutorial.DresssupScrollbarHorizontal };
		Assert.DoesNotContain (scrolls, On);
		Tap ();
		Assert.All (scrolls, scroll => Assert.True (On (scroll)));
		Assert.True (PlayerPrefs.HasKey ("DressUpTutorial"));
		tutorial.DressupTutorial ();
		Assert.False (On (tutorial.gameObject));
	}

	[Fact]
	public void StampTutorialPointsAtTheStickerControls () {
		Play (() => {
			// The rotation is set before the tutorial starts, and the check after Play expects z
			// back at 0.
			tutorial.objTiyoko.transform.eulerAngles = new Vector3 (0, 0, 30);
			tutorial.StampTutorial ();
		}, 8, "objTiyoko", "Mintribbon", "Layerupbuttom");
		Assert.Equal (0f, tutorial.objTiyoko.transform.eulerAngles.z);
		Tap ();
		Assert.True (PlayerPrefs.HasKey ("StampTutorial"));
	}

	[Fact]
	public void PhotoTutorialPointsAtTheEffectControls () {
		Play (() => tutorial.PhotoTutorial (), 13, "Bloom", "Edittab");
		Assert.False (On (tutorial.EffectScrollView));
		Assert.False (On (tutorial.EffectScrollbarHorizontal));
		Tap ();
		Assert.True (On (tutorial.EffectScrollView));
		Assert.True (On (tutorial.EffectScrollbarHorizontal));
		Assert.True (PlayerPrefs.HasKey ("PhotoTutorial"));
	}

	/// <summary>
	/// Each line is the object, the method and the value of a SendMessage that found no receiver,
	/// in the order they are sent.
	/// </summary>
	const string Sent = @"Accessorie change accessorie2
Backhair change backhair2
Bangs change bangs2
Body change body2
Face change face2
Leftarm change leftarm2
Lefteye change eye2
Leftfoot change leftfoot2
Leftshoulder change leftshoulder2
Mouse change mouse2
Nose change nose2
Rightarm change rightarm2
Righteye change eye2
Rightfoot change rightfoot2
Rightshoulder change rightshoulder2
BackAccessorie change backaccessorie2
Wall change wall2
DressUpCanvas LoadAccessorie accessorie2
DressUpCanvas LoadBackhair backhair2
DressUpCanvas LoadBangs bangs2
DressUpCanvas LoadBody body2
DressUpCanvas LoadFace face2
DressUpCanvas LoadArm leftarm2
DressUpCanvas LoadEye eye2
DressUpCanvas LoadFoot leftfoot2
DressUpCanvas LoadShoulder leftshoulder2
DressUpCanvas LoadMouse mouse2
DressUpCanvas LoadNose nose2
DressUpCanvas LoadBackAccessorie backaccessorie2
DressUpCanvas LoadWall wall2
objTiyoko AccessorieCalculation accessorie2
objTiyoko BangsCalculation bangs2
objTiyoko BodyCalculation body2
objTiyoko FaceCalculation face2
objTiyoko ArmCalculation leftarm2
objTiyoko EyeCalculation eye2
objTiyoko FootCalculation leftfoot2
objTiyoko ShoulderCalculation leftshoulder2
objTiyoko MouseCalculation mouse2
objTiyoko NoseCalculation nose2
objTiyoko BackAccessorieCalculation backaccessorie2
objTiyoko WallCalculation wall2
objTiyoko LikesAndDislikesOnly
";

	[Fact]
	public void OutfitReachesEveryPartUnderBlur () {
		PlayerPrefs.SetString ("TitleTutorial", "1");
		Launch ();
		StringWriter console = new StringWriter ();
		// Redirecting the error stream captures the SendMessage error lines for comparison.
		Console.SetError (console);
		MotionBlur blur = Program.outfits [1].objmaincamera.GetComponent<MotionBlur> ();
		Program.outfits [1].PartsAllchange ();
		Assert.True (blur.enabled);
		// Nothing is sent during the call itself; the next frame sends every line.
		Assert.Equal ("", console.ToString ());
		Host.Frame (1 / 16f);
		// The regex turns each error line into "object method value", and the Replace removes the
		// trailing space left when a message carries no value.
		Assert.Equal (Sent, Regex.Replace (console.ToString (), @"SendMessage (\w+) has no receiver! \((\w+)(, )?(\w*)\)", "$2 $1 $4").Replace (" \n", "\n"));
		// Counting the first frame, three frames (0.1875 s) leave the blur on, and five frames
		// (0.3125 s) turn it off.
		Run (0.125f);
		Assert.True (blur.enabled);
		Run (0.125f);
		Assert.False (blur.enabled);
	}

	[Fact]
	public void HintsIgnoreTapsForTwoSecondsButNotARestingFinger () {
		Launch ();
		Run (2.5f);
		Input.Press ();
		Run (1);
		Assert.Equal ("Hint 0", Talk);
		// touchCount stays at 1 across frames until something resets it, unlike a single Press.
		Input.touchCount = 1;
		Run (1);
		Assert.Equal ("Hint 1", Talk);
	}

	[Fact]
	public void TutorialCutShortSavesNoKeyAndPlaysAgain () {
		Launch ();
		Run (2.5f);
		// Only one tap is made, so the tutorial stops at Hint 1 and saves no key.
		Tap ();
		Launch ();
		Assert.False (PlayerPrefs.HasKey ("TitleTutorial"));
		Run (2.5f);
		Assert.Equal ("Hint 0", Talk);
	}
}
