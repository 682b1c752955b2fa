// Stand-in for the weather package's particle element base (of DustElement): no weather simulated;
// it initialises once, finds the scene's Light as SunLight when none is set, and fades its
// ParticleSystem in or out by turning emission on or off.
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
		ParticleSystem ps = GetComponent<ParticleSystem> ();
		if (ps == null) return;
		ps.enableEmission = fadeIn;
		if (fadeIn) ps.Play ();
	}

	public virtual void Reset () {
		ParticleSystem ps = GetComponent<ParticleSystem> ();
		if (ps != null) ps.Stop ();
	}
}
