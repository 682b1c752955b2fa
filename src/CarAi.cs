/*
 * Drives a highway AI car along a chain of road pieces from RoadManager, following one of three
 * HighwayLanes markers on each piece. Within a marker's DistanceCheck, the car moves to the next
 * piece, or the previous one when curSpeed is negative, and takes that piece's marker for its
 * lane. A forward raycast slows the car near other cars. The child CheckPLayer's CheckAI list
 * decides when the starting speed is restored, and a collision with the player or another car
 * stops the car.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarAi : MonoBehaviour {

	public float speed = 10.0f;
	public float Distance;

	public float curSpeed;
	public float Startedspeed;
	public LanesScript.Lane CarLane;
	public GameObject CurrentRoad;
	public GameObject CurrentLane;

	private bool AssignedRoad;
	RaycastHit hit;
	public bool ThrowBoxesCar;
	public GameObject BoxSpawner;
	public GameObject Spawning;
	float StartSpeedLocal;
	bool AccidentCrash; 
	public bool Opposide;


	public bool CustomCarSpawn;

	public Vector3 SpeedVelocityZ;
	// Use this for initialization
	void Start () {
		Startedspeed = speed;
		curSpeed = speed;
		// SetSpeed runs half a second after Start, so the CarLane value at that moment sets the
		// speed: Lane1 30, Lane2 24, Lane3 15. Any other lane keeps the inspector value.
		Invoke ("SetSpeed", .5f);
		// A yaw strictly between 120 and 250 degrees marks the car as Opposide. CheckAI compares
		// this flag when deciding which cars block this one.
		if (this.gameObject.transform.eulerAngles.y>120) {
			
			if (this.gameObject.transform.eulerAngles.y<250) {
				Opposide = true;
			}
	}
	}

	public void SetSpeed () {
		if (CarLane == LanesScript.Lane.Lane1) {
			Startedspeed = speed = curSpeed = 30;
		}
		if (CarLane == LanesScript.Lane.Lane2) {
			Startedspeed = speed = curSpeed = 24;
		}
		if (CarLane == LanesScript.Lane.Lane3) {
			Startedspeed = speed = curSpeed = 15;
		}
	}
	void AssignSpeed(float NewSpeed){
		curSpeed = NewSpeed;
	}
	void Move(){
		
	}
	/// <summary>
	/// Only the first road given is kept; later calls are ignored because AssignedRoad stays true.
	/// </summary>
	void AssignRoad (GameObject Road)
	{
		if (!AssignedRoad) {
			CurrentRoad = Road;
			AssignedRoad = true;
			Move ();
		}
	}
	void Update () {
		SpeedVelocityZ = GetComponent<Rigidbody> ().velocity;
		// Any object whose name contains OtherCarTruck is destroyed while it is in Lane1.
		if (gameObject.name.Contains ("OtherCarTruck")) {
			if (CarLane == LanesScript.Lane.Lane1) {
				Destroy (gameObject);
			}
		}
		if (!AccidentCrash) {
			if (!CustomCarSpawn) {
				if (AssignedRoad) {
					// When the road chain has run out, the car stops moving and is destroyed half
					// a second later.
					if (CurrentRoad == null) {
						Invoke ("DestroyCar", .5f);
						return;

					}
					// Mathf.Abs makes the car always move along its own forward axis. The sign of
					// curSpeed only picks the next or previous road piece.
					transform.position += transform.forward * Mathf.Abs (curSpeed) * Time.deltaTime; 
					if (CurrentLane != null && this.gameObject != null) {
						if (Vector3.Distance (transform.position, CurrentLane.transform.position) < CurrentLane.transform.parent.GetComponent<HighwayLanes> ().DistanceCheck) {	
							if (curSpeed > 0) {

								CurrentRoad = RoadManager.MyRoad.GetNextRoadPiece (CurrentRoad);
							} else {
								CurrentRoad = RoadManager.MyRoad.GetPreviousRoadPiece (CurrentRoad);
							}
							if (CurrentRoad == null) {
								Invoke ("DestroyCar", .5f);
								return;
							}
							if (Physics.Raycast (transform.position, transform.forward, out hit, 10f)) {
								if (hit.collider.GetComponent<CarAi> () || hit.collider.GetComponent<CarManager> ()) {
									// Speed scales with the gap to a car or player ahead: a hit 5
									// units away gives half of speed, and 1 unit gives a tenth. A
									// hit on anything else leaves curSpeed unchanged.
									curSpeed = speed * (Vector3.Distance (transform.position, hit.point) / 10);
								}
							} else {
								curSpeed = speed;
							}


							// The lane group's name is looked up as a child of the new piece, so
							// every piece needs a lane group with that same name.
							GameObject levelBlock = CurrentRoad.transform.FindChild (CurrentLane.transform.parent.name).gameObject;	
							int Randomss = Random.Range (0, 100);
							if (CarLane == LanesScript.Lane.Lane1) {
								CurrentLane = levelBlock.GetComponent<HighwayLanes> ().Lane1;
							} else if (CarLane == LanesScript.Lane.Lane2) {
								CurrentLane = levelBlock.GetComponent<HighwayLanes> ().Lane2;
							} else if (CarLane == LanesScript.Lane.Lane3) {
								CurrentLane = levelBlock.GetComponent<HighwayLanes> ().Lane3;
							}
						}
					}
				}
			} else {
				// Custom-spawned cars take the same steps without needing AssignRoad. When no next
				// piece exists they keep their current lane instead of being destroyed.
				transform.position += transform.forward * Mathf.Abs (curSpeed) * Time.deltaTime; 
				if (CurrentLane != null && this.gameObject != null) {
					if (Vector3.Distance (transform.position, CurrentLane.transform.position) < CurrentLane.transform.parent.GetComponent<HighwayLanes> ().DistanceCheck) {	
						if (curSpeed > 0) {

							CurrentRoad = RoadManager.MyRoad.GetNextRoadPiece (CurrentRoad);
						} else {
							CurrentRoad = RoadManager.MyRoad.GetPreviousRoadPiece (CurrentRoad);
						}
						if (Physics.Raycast (transform.position, transform.forward, out hit, 10f)) {
							if (hit.collider.GetComponent<CarAi> () || hit.collider.GetComponent<CarManager> ()) {
								curSpeed = speed * (Vector3.Distance (transform.position, hit.point) / 10);
							}
						} else {
							curSpeed = speed;
						}
						if (CurrentRoad && CurrentRoad.transform.FindChild (CurrentLane.transform.parent.name).gameObject) {
							GameObject levelBlock = CurrentRoad.transform.FindChild (CurrentLane.transform.parent.name).gameObject;	

							int Randomss = Random.Range (0, 100);
							if (CarLane == LanesScript.Lane.Lane1) {
								CurrentLane = levelBlock.GetComponent<HighwayLanes> ().Lane1;
							} else if (CarLane == LanesScript.Lane.Lane2) {
								CurrentLane = levelBlock.GetComponent<HighwayLanes> ().Lane2;
							} else if (CarLane == LanesScript.Lane.Lane3) {
								CurrentLane = levelBlock.GetComponent<HighwayLanes> ().Lane3;
							}
						}
					}
				}
			}
		}
		// This needs a child named CheckPLayer with a CheckAI. Whenever that child's list is
		// empty, both speeds are reset to Startedspeed every frame.
		if (transform.FindChild ("CheckPLayer").GetComponent<CheckAI> ().ColliderOther.Count == 0) {
			if (curSpeed != Startedspeed || speed != Startedspeed) {
				curSpeed = Startedspeed;
				speed = Startedspeed;

			}
		}
		
	}
	/// <summary>
	/// Spawns a single Spawning instance at BoxSpawner, and only for cars flagged ThrowBoxesCar.
	/// </summary>
	public void ThrowBoxes(){
		if (ThrowBoxesCar) {
			Instantiate (Spawning, BoxSpawner.transform.position, Quaternion.identity);
		}
	}
	void SlowDown(){
		StartCoroutine ("SlowingDown");
	}
	void SlowDownv(){
		StartSpeedLocal = Startedspeed;
		// Sets the cruising speed to 18% of the player's SpeedC (0.2 times 0.9) for two seconds,
		// then restores the saved value. For example, a SpeedC of 50 gives 9.
		Startedspeed = GameObject.FindWithTag ("Player").GetComponent<CarManager> ().SpeedC * .2f * .9f;
		Invoke ("IncreaseAfetSlowDown", 2f);
	}
	public void IncreaseAfetSlowDown()
	{
		Startedspeed = StartSpeedLocal;
	}
	IEnumerator SlowingDown(){
		// Each second curSpeed drops by a tenth of speed. For example, with speed 30 it loses 3
		// per step, so it reaches about zero in ten steps when curSpeed starts at speed.
		while (curSpeed > 0) {
			curSpeed -= speed / 10;
			yield return new WaitForSeconds (1);
		}
	}
	void MoveNormal(){
		curSpeed = speed;
	}
	void DestroyCar(){
		Destroy (gameObject);
	}
	public void OnCollisionEnter(Collision other){
		// Hitting the player or another car zeroes both speeds and sets AccidentCrash, which skips
		// all movement in Update. CarRestart is then scheduled ten seconds later.
		if (other.collider.tag == "Player" || other.collider.tag == "Car") {
			AccidentCrash = true;
			speed = 0;
			curSpeed = 0;
			Invoke ("CarRestart", 10);
			Debug.LogWarning ("player hit");
		}
		// A car hit by another car or by an accident object is retagged accident. CheckAI triggers
		// on other cars then count it as a blocker regardless of lane.
		if (other.collider.tag == "accident" || other.collider.tag == "Car") {
			AccidentCrash = true;
			gameObject.tag = "accident";
			speed = 0;
			curSpeed = 0;
			Debug.LogWarning ("accident hit");

		}

	}
	public void CarRestart(){
		if (transform.FindChild ("CheckPLayer").GetComponent<CheckAI> ().ColliderCounter == 0) {
		}
	}
}
