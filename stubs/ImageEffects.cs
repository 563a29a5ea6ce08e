// Stand-in for the Standard Assets image effects: the motion blur is switched on and off only.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {

	public class MotionBlur : MonoBehaviour {
	}
}
