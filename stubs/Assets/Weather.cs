// Stand-in for the weather package's particle element base (of DustElement): no weather simulated;
// it initialises once and finds the scene's Light as SunLight when none is set.
using UnityEngine;

public class WeatherElement_LegacyParticle : MonoBehaviour {
	public Light SunLight;
	public bool IsInitialized;

	public virtual void Initialize () {
		IsInitialized = true;
		if (SunLight != null) return;
		Object[] lights = FindObjectsOfType (typeof (Light));
		if (lights != null && lights.Length > 0) SunLight = (Light)lights [0];
	}

	protected virtual void Start () {
		if (!IsInitialized) Initialize ();
	}

	protected virtual void Update () {
	}

	public virtual void Transition (bool fadeIn) {
	}

	public virtual void Reset () {
	}
}
