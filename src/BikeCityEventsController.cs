/*
 * Runs a stop-point scenario. When the player's car stands still within 18 units, StartAnimation
 * is scheduled six seconds later; it turns a traffic light green and plays a truck animation. This
 * object's trigger marks a wrong area, and stopping inside it (speed below 1) is recorded. If that
 * stop was recorded, three seconds after the animation starts the game is frozen, ten points are
 * removed and the wrong ending is shown. Leaving the area without having stopped there awards ten
 * points instead.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class BikeCityEventsController : MonoBehaviour {
	public GameObject Player;
	public GameObject AnimateTruck;
	public GameObject tRAFFIClIGHT;
	public float CountDistance;
	bool animationPlayed;
	bool playerIsStopped;

	public bool PLayerIsWrongArea;
	public bool PLayerStoppedIsWrongArea;

	public GameObject EndScenarioWrong;
	public GameObject EndScenarioCorrect;
	public bool istruck;
	void OnDrawGizmos()
	{
		if (Player != null) {
			Gizmos.color = Color.red;
			Gizmos.DrawLine (transform.position, Player.transform.position);
		}
	}
	void Start () {
		
	}


	void Update () {
		if (Player == null) {
			Player = GameObject.FindWithTag ("Player");
		}
		if (Player != null) {
			CountDistance = Vector3.Distance (transform.position, Player.transform.position);
		}
		// The IsInvoking and animationPlayed checks keep a stationary player from scheduling
		// StartAnimation more than once.
		if (Player != null && CountDistance < 18 && Player.GetComponent<CarManager> ().SpeedC == 0 && !animationPlayed && !IsInvoking ("StartAnimation")) {
			Invoke ("StartAnimation",6f);
		}
		if (PLayerIsWrongArea) {
			if(Player.GetComponent<CarManager> ().SpeedC <1){
				
				PLayerStoppedIsWrongArea = true;
				Debug.Log ("WRONG AREA");
			}
		}
	}
	public void OnTriggerEnter(Collider Other){
		if (Other.tag == "Player") {
			Debug.Log ("Enter WRONG AREA");
			PLayerIsWrongArea = true;
		}
	}
	public void OnTriggerExit(Collider Other){
		if (Other.tag == "Player") {
			// PLayerStoppedIsWrongArea is not cleared on exit, so after one stop in the area no
			// later exit awards points.
			if(!PLayerStoppedIsWrongArea){
				GameObject.Find ("_Events").GetComponent<Playerpoints> ().AddPoints (10, "Σταματήσατε σε σωστό σημειο");
			}
			PLayerIsWrongArea = false;
		}
	}

	void StartAnimation(){
		tRAFFIClIGHT.GetComponent<EDTrafficLight> ().CallGreen ();
		AnimateTruck.GetComponent<Animation> ().Play ("truck2");
		animationPlayed = true;
		if (PLayerStoppedIsWrongArea) {
			
			Invoke ("WrongPos", 3f);
		}
	}
	void WrongPos(){
		// istruck only picks the message; both branches pause the game with timeScale 0 and show
		// the same ending object.
		if (!istruck) {
			Time.timeScale = 0;
			GameObject.Find ("_Events").GetComponent<Playerpoints> ().RemovePoints (10, "Σταματήσατε σε τυφλό σημειο");
			EndScenarioWrong.SetActive (true);
		} else {
			Time.timeScale = 0;
			GameObject.Find ("_Events").GetComponent<Playerpoints> ().RemovePoints (10, "Υπαρχει οχημα σε τυφλό σημειο");
			EndScenarioWrong.SetActive (true);
		}
	}
}
