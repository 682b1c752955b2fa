/*
 * Sits under an AI car and deducts two points when the player's car enters its trigger faster than
 * the AI car's speed times multiplyer. Further penalties are then ignored for two seconds.
 */
using UnityEngine;

public class CarAICheckUserOverSpeed : MonoBehaviour {

	bool PlayerIsIn;
	public float SpeedCar;
	public float multiplyer;
	public float TotalSpeed;
	public float TimeToEnableAgain;
	// Use this for initialization
	public bool ENableAgain;
	void Start () {
		
	}
	void OnTriggerEnter(Collider other) {
		if (!ENableAgain) {
			// Only non-trigger player colliders count. PlayerIsIn blocks a second penalty for the
			// same pass until the player leaves.
			if (other.tag == "Player" && other.GetComponent<CarManager> () && !other.isTrigger && !PlayerIsIn) {
				if (TotalSpeed < other.gameObject.GetComponent<CarManager> ().SpeedC) {
					GameObject.Find ("_Events").GetComponent<Playerpoints> ().RemovePoints (2, "ΠΡΟΣΠΕΡΑΣΗ ΑΠΟ ΤΑ ΔΕΞΙΑ");
					ENableAgain = true;	
					Invoke ("EnableAgainCheck", 2);
				}
				PlayerIsIn = true;
				

			}
		}
	}

	public void EnableAgainCheck(){
		ENableAgain = false;
	}

	void OnTriggerExit(Collider other) {
		if (other.tag == "Player" && other.GetComponent<CarManager>() && !other.isTrigger) {
			PlayerIsIn = false;
		}
	}

	// Update is called once per frame
	void Update () {
		// Reads the parent's CarAi every frame, so this object must be a child of a CarAi car.
		SpeedCar = transform.parent.GetComponent<CarAi> ().speed;
		TotalSpeed = SpeedCar * multiplyer;
	}
} 
