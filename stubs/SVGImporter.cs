// Stand-in for SVG Importer: the renderer's tint, which the dark overlay fades.
using UnityEngine;

namespace SVGImporter {

	public class SVGRenderer : MonoBehaviour {
		public Color color;
	}
}
