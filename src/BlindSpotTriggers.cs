/*
 * Trigger zones with two modes. Normally they report AI cars entering or leaving the Left, Right
 * or Back zone to HideView as arrow codes. With BikeBlind set, they instead time how long the
 * player stays inside and deduct five points every two seconds once that stay passes three
 * seconds.
 */
using UnityEngine;

public class BlindSpotTriggers : MonoBehaviour
{

	public bool BikeBlind;
	public bool PlayerIsOn;
	public float TimeIsOver;
	void Awake()
	{
		// Hides the zone's mesh so it acts only as a trigger volume.
		GetComponent<Renderer> ().enabled = false;
	}

	void OnTriggerEnter (Collider other)
	{

		if (!BikeBlind) {
			if (other.tag == "Car" && gameObject.name == "Left") {
				// The zone is chosen by its GameObject name. Entry codes are 1, 3 and 6, and the
				// matching exit codes are 0, 2 and 5.
				GameObject.Find ("_Events").GetComponent<HideView> ().EnabledArrow (1);
			}
			if (other.tag == "Car" && gameObject.name == "Right") {
				GameObject.Find ("_Events").GetComponent<HideView> ().EnabledArrow (3);
			}
			if (other.tag == "Car" && gameObject.name == "Back") {
				GameObject.Find ("_Events").GetComponent<HideView> ().EnabledArrow (6);
			}
		} else {
			if (other.gameObject.tag == "Player") {
				PlayerIsOn = true;
			}
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (!BikeBlind) {

			if (other.tag == "Car" && gameObject.name == "Left") {
				GameObject.Find ("_Events").GetComponent<HideView> ().EnabledArrow (0);
			}
			if (other.tag == "Car" && gameObject.name == "Right") {
				GameObject.Find ("_Events").GetComponent<HideView> ().EnabledArrow (2);
			}
			if (other.tag == "Car" && gameObject.name == "Back") {
				GameObject.Find ("_Events").GetComponent<HideView> ().EnabledArrow (5);
			}
		} else {
			if (other.gameObject.tag == "Player") {
				PlayerIsOn = false;
			}
		}
	}


	public void Update(){
		if (PlayerIsOn) {
			TimeIsOver += 1*Time.deltaTime;
		}else {
			TimeIsOver = 0;
		}
			
		// Example: after three seconds inside, the repeating penalty is scheduled with a
		// two-second delay, so the first deduction comes about five seconds after entry. Leaving
		// resets the timer and cancels the penalty.
		if (TimeIsOver > 3f) {
			if (!IsInvoking ("BlindSpotTime")) {
				InvokeRepeating ("BlindSpotTime", 2, 2);
			}
		} else {
			CancelInvoke ("BlindSpotTime");
		}
	}

	public void BlindSpotTime(){
		GameObject.Find ("_Events").GetComponent<Playerpoints> ().RemovePoints (5,"ΠΑΡΑΜΟΝΗ ΣΕ ΤΥΦΛΟ ΣΗΜΕΙΟ");
	}
}
