/*
 * Applies one set of part type strings to the whole character at once while a camera motion blur
 * is on. PartsAllchange enables the blur and starts ChangeUnderBlur. That coroutine sends each
 * type to its part object, then to DressUpCanvas, then to objchiyoko, and turns the blur off 0.2 s
 * later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class TypeAllChange : MonoBehaviour {

	/// <summary>
	/// typeEye goes to both eye objects. For the canvas and calculation messages only the left arm,
	/// foot and shoulder types are used; the right-side types reach only their own part objects.
	/// </summary>
	public string typeAccessorie;
	public string typeBangs;
	public string typeBackhair;
	public string typeBody;
	public string typeFace;
	public string typeLeftarm;
	public string typeEye;
	public string typeLeftfoot;
	public string typeLeftshoulder;
	public string typeMouse;
	public string typeNose;
	public string typeRightarm;
	public string typeRightfoot;
	public string typeRightshoulder;
	public string typeBackAccessorie;
	public string typeWall;

	public GameObject Accessorie;
	public GameObject Backhair;
	public GameObject Bangs;
	public GameObject Body;
	public GameObject Face;
	public GameObject Leftarm;
	public GameObject Lefteye;
	public GameObject Leftfoot;
	public GameObject Leftshoulder;
	public GameObject Mouse;
	public GameObject Nose;
	public GameObject Rightarm;
	public GameObject Righteye;
	public GameObject Rightfoot;
	public GameObject Rightshoulder;
	public GameObject BackAccessorie;
	public GameObject Wall;

	public GameObject DressUpCanvas;
	public GameObject objmaincamera;
	public GameObject objchiyoko;

	/// <summary>
	/// Calling this again within 0.2 s starts a second coroutine, and the first one to finish turns
	/// the blur off while the second is still running.
	/// </summary>
	public void PartsAllchange()  {

		objmaincamera.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur> ().enabled = true;

		StartCoroutine (ChangeUnderBlur ());

	}

	private IEnumerator ChangeUnderBlur() {

		// Moves the part swaps to a later frame than the one that enabled MotionBlur.
		yield return new WaitForSeconds(0.001f);

		// SendMessage requires a receiver by default: a target with no matching method logs an
		// error, but the remaining sends still run.
		Accessorie.SendMessage ("change",typeAccessorie);
		Backhair.SendMessage ("change",typeBackhair);
		Bangs.SendMessage ("change",typeBangs);
		Body.SendMessage ("change",typeBody);
		Face.SendMessage ("change",typeFace);
		Leftarm.SendMessage ("change",typeLeftarm);
		Lefteye.SendMessage ("change",typeEye);
		Leftfoot.SendMessage ("change",typeLeftfoot);
		Leftshoulder.SendMessage ("change",typeLeftshoulder);
		Mouse.SendMessage ("change",typeMouse);
		Nose.SendMessage ("change",typeNose);
		Rightarm.SendMessage ("change",typeRightarm);
		Righteye.SendMessage ("change",typeEye);
		Rightfoot.SendMessage ("change",typeRightfoot);
		Rightshoulder.SendMessage ("change",typeRightshoulder);
		BackAccessorie.SendMessage ("change",typeBackAccessorie);

		Wall.SendMessage ("change",typeWall);

		// Canvas loads use the same type strings, one message per part group.
		DressUpCanvas.SendMessage ("LoadAccessorie",typeAccessorie);
		DressUpCanvas.SendMessage ("LoadBackhair",typeBackhair);
		DressUpCanvas.SendMessage ("LoadBangs",typeBangs);
		DressUpCanvas.SendMessage ("LoadBody",typeBody);
		DressUpCanvas.SendMessage ("LoadFace",typeFace);
		DressUpCanvas.SendMessage ("LoadArm",typeLeftarm);
		DressUpCanvas.SendMessage ("LoadEye",typeEye);
		DressUpCanvas.SendMessage ("LoadFoot",typeLeftfoot);
		DressUpCanvas.SendMessage ("LoadShoulder",typeLeftshoulder);
		DressUpCanvas.SendMessage ("LoadMouse",typeMouse);
		DressUpCanvas.SendMessage ("LoadNose",typeNose);
		DressUpCanvas.SendMessage ("LoadBackAccessorie",typeBackAccessorie);
		DressUpCanvas.SendMessage ("LoadWall",typeWall);
	
		// Each part type is passed to its own calculation message. LikesAndDislikesOnly is sent
		// after all of them.
		objchiyoko.SendMessage ("AccessorieCalculation", typeAccessorie);
		objchiyoko.SendMessage ("BangsCalculation", typeBangs);
		objchiyoko.SendMessage ("BodyCalculation", typeBody);
		objchiyoko.SendMessage ("FaceCalculation", typeFace);
		objchiyoko.SendMessage ("ArmCalculation", typeLeftarm);
		objchiyoko.SendMessage ("EyeCalculation", typeEye);
		objchiyoko.SendMessage ("FootCalculation", typeLeftfoot);
		objchiyoko.SendMessage ("ShoulderCalculation", typeLeftshoulder);
		objchiyoko.SendMessage ("MouseCalculation", typeMouse);
		objchiyoko.SendMessage ("NoseCalculation", typeNose);

		objchiyoko.SendMessage ("BackAccessorieCalculation", typeBackAccessorie);
		objchiyoko.SendMessage ("WallCalculation", typeWall);

		objchiyoko.SendMessage ("LikesAndDislikesOnly");

		yield return new WaitForSeconds (0.2f);

		// The blur stays on for 0.2 s after the swaps, then is switched off.
		objmaincamera.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur> ().enabled = false;

	}



}
