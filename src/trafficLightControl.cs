/*
 * Cycles three light objects in the order 0, 1, 2 and back to 0, keeping one active at a time;
 * each stays on for lightTime at its index, in seconds.
 */
using UnityEngine;

public class trafficLightControl : MonoBehaviour {
	public float[] lightTime;
	public Transform[] lightObjects;
	public float newTime;
	public float nextLightTime;
	public int lightState;
	
	void Start () {
		lightObjects[0].gameObject.SetActive(true);
		lightObjects[1].gameObject.SetActive(false);
		lightObjects[2].gameObject.SetActive(false);
		nextLightTime = lightTime[0];
	}
	
	void Update () {
		newTime += Time.deltaTime;
		
		if (newTime > lightTime[lightState]) {
			newTime = 0f;
			lightObjects[lightState].gameObject.SetActive(false);
			lightState ++;
			if (lightState > 2) lightState = 0;
			lightObjects[lightState].gameObject.SetActive(true);
			// Absolute time of the next switch; wheelAI subtracts Time.time from it to time a
			// stop.
			nextLightTime = Time.time + lightTime[lightState];
		}
	}
}
