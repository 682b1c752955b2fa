// Stand-in for the traffic system package's traffic light: m_status cycles GREEN, YELLOW, RED over
// the set durations in scaled time. On turning RED it sends "EnableChecker", on leaving RED
// "DisableChecker", to the scripts on its object and its children (a PedestrianLight under it).
using UnityEngine;

public class TrafficSystemTrafficLight : MonoBehaviour {
	public enum Status { GREEN, YELLOW, RED }

	public Status m_status = Status.GREEN;
	public float m_greenDuration = 10f, m_yellowDuration = 3f, m_redDuration = 10f;
	float timer;

	void Start () {
		Tell (transform, m_status == Status.RED ? "EnableChecker" : "DisableChecker");
	}

	void Update () {
		timer += Time.deltaTime;
		float duration = m_status == Status.GREEN ? m_greenDuration : m_status == Status.YELLOW ? m_yellowDuration : m_redDuration;
		if (timer < duration) return;
		timer -= duration;
		m_status = m_status == Status.GREEN ? Status.YELLOW : m_status == Status.YELLOW ? Status.RED : Status.GREEN;
		if (m_status != Status.YELLOW) Tell (transform, m_status == Status.RED ? "EnableChecker" : "DisableChecker");
	}

	static void Tell (Transform t, string message) {
		t.gameObject.SendMessage (message, SendMessageOptions.DontRequireReceiver);
		foreach (Transform child in t) Tell (child, message);
	}
}
