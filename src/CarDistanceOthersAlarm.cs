/*
 * Plays the alarm while the CheckRoadDistanceSafety object's material is red at SafeDistance's
 * current AlphaColor, and stops it otherwise.
 */
using UnityEngine;

public class CarDistanceOthersAlarm : MonoBehaviour {

	public GameObject Checker;
	public AudioClip AlarmSound;
	public AudioSource AlarmSoundSource;
	// Use this for initialization
	void Start () {
		Checker = GameObject.Find ("CheckRoadDistanceSafety");
	}

	void Update () {
		if (Checker.GetComponent<Renderer> ().material.color == new Color (1, 0, 0, Checker.GetComponent<SafeDistance> ().AlphaColor)) {
			// isPlaying keeps the clip from restarting every frame.
			if (!AlarmSoundSource.isPlaying)
				AlarmSoundSource.Play ();

		} else {
			AlarmSoundSource.Stop ();
		}
		
	}
}
