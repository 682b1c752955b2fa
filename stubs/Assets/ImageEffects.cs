// Stand-in for the camera image effects (vignette, blur): plain components that keep the values
// the scripts set; nothing is rendered.
using UnityEngine;

public class Vignetting : MonoBehaviour {
	public float intensity;
}

namespace UnityStandardAssets.ImageEffects
{
	public class VignetteAndChromaticAberration : MonoBehaviour {
		public float intensity;
		public float blur;
		public float blurSpread;
	}
}
