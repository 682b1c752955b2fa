/*
 * Moves a city AI car forward at SpeedCar and halts it while a car collider or the player is in
 * its trigger. ColliderObj is rechecked every frame, so if that collider gets disabled the car
 * resumes without waiting for an exit event.
 */
using UnityEngine;

public class CarAiCity : MonoBehaviour {

	// Use this for initialization
	public float SpeedCar;
	public float StartedSpeed;
	public bool StopMovement;

	public GameObject ColliderObj;
	void Start () {
		StartedSpeed = SpeedCar;
	}

	public void OnTriggerEnter(Collider Other)
	{
		// Only the latest entrant is stored. Any matching exit clears ColliderObj and the stop,
		// whichever object it was.
		if (Other.name == "CarCollider" || Other.name == "Car" || Other.tag == "Player") {
			ColliderObj = Other.gameObject;
			StopMovement = true;
		}
	}

	public void OnTriggerExit(Collider Other){
		if (Other.name == "CarCollider" || Other.name == "Car" || Other.tag == "Player") {
			ColliderObj = null;
			StopMovement = false;
		}
	}
	// Update is called once per frame
	void Update () {
		if (ColliderObj) {
			if (ColliderObj.GetComponent<Collider> ().enabled) {
				StopMovement = true;
			} else {
				StopMovement = false;
				ColliderObj = null;
			}
		} else {
			StopMovement = false;
		}
		if (!StopMovement) {
			transform.Translate (Vector3.forward * SpeedCar * Time.deltaTime);
		}
	}
}
