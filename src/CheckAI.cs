/*
 * A trigger under a CarAi car that collects what lies ahead: cars in the same lane and direction,
 * the player, and accident objects. Each frame it drops destroyed entries and any over 100 units
 * away. While anything is tracked it holds the parent car at zero speed. Once the list is empty it
 * raises both speeds by 5 per second until curSpeed reaches InitialSpeed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckAI : MonoBehaviour {

	public float InitialSpeed;
	public bool PlayerIsIn;
	public List<GameObject> ColliderOther = new List<GameObject>(); 
	public int ColliderCounter;
	public bool Acceration;
	/// <summary>
	/// Waiting one second means InitialSpeed is read after CarAi's half-second SetSpeed call has
	/// set the lane speed.
	/// </summary>
	IEnumerator Start(){
		yield return new WaitForSeconds (1);

		InitialSpeed = transform.parent.GetComponent<CarAi> ().speed;
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Car") {
			// Other cars count only when both the lane and the Opposide flag match the parent's.
			// The player and accident-tagged objects count in any lane.
			if (other.GetComponent<CarAi> () && other.GetComponent<CarAi>().CarLane == transform.parent.GetComponent<CarAi> ().CarLane && other.GetComponent<CarAi> ().Opposide == transform.parent.GetComponent<CarAi> ().Opposide) {
				ColliderOther.Add (other.gameObject);
				PlayerIsIn = true;
				Debug.Log ("PLAYER IS INNNNNN");
			}
		} else if (other.tag == "Player" || other.tag == "accident") {
			ColliderOther.Add (other.gameObject);
			PlayerIsIn = true;
			Debug.Log ("PLAYER IS INNNNNN");
		}
	}
	public void OnTriggerExit(Collider other)
	{
		if (other.tag == "Car") {
			if (other.GetComponent<CarAi> () && other.GetComponent<CarAi>().CarLane == transform.parent.GetComponent<CarAi> ().CarLane && other.GetComponent<CarAi> ().Opposide == transform.parent.GetComponent<CarAi> ().Opposide) {
				ColliderOther.Remove (other.gameObject);
				// PlayerIsIn is cleared on any exit even if other entries remain. The speed logic
				// below uses the list count, not this flag.
				PlayerIsIn = false;
				Debug.Log ("PLAYER IS INNNNNN");
			}
		} else if (other.tag == "Player"|| other.tag == "accident") {
			ColliderOther.Remove (other.gameObject);
			PlayerIsIn = false;
			Debug.Log ("PLAYER IS INNNNNN");
		}
	}
	public void Update(){


		for (int i = 0; i < ColliderOther.Count; i++) {
			// i-- after RemoveAt makes the loop revisit the index that the next entry shifted
			// into.
			if (ColliderOther [i] == null) {
				ColliderOther.RemoveAt(i);
				i--;
				continue;
			}

			if (ColliderOther [i] != null) {
				float distance = Vector3.Distance (transform.position, ColliderOther [i].transform.position);
				if (distance > 100) {
					ColliderOther [i] = null;
					ColliderOther.RemoveAt (i);
					i--;
				}
			}
		}

		if (ColliderOther.Count > 0) {
			Acceration = true;
			// A negative curSpeed is raised toward zero at 3.5 per second. Otherwise both speeds
			// are forced to zero while anything is tracked.
			if (transform.parent.GetComponent<CarAi> ().curSpeed <0) {
				transform.parent.GetComponent<CarAi> ().curSpeed += 3.5f * Time.deltaTime;
				transform.parent.GetComponent<CarAi> ().speed += 3.5f * Time.deltaTime;
			} else {
				transform.parent.GetComponent<CarAi> ().curSpeed = 0;
				transform.parent.GetComponent<CarAi> ().speed = 0;
			}

		} else {
			// Example: with InitialSpeed 30 and curSpeed 0, recovery takes about six seconds at 5
			// per second, unless CarAi's reset to Startedspeed restores it sooner.
			if (transform.parent.GetComponent<CarAi> ().curSpeed < InitialSpeed && ColliderOther.Count == 0) {
				Acceration = false;
				transform.parent.GetComponent<CarAi> ().curSpeed += 5f * Time.deltaTime;
				transform.parent.GetComponent<CarAi> ().speed += 5f * Time.deltaTime;
			}
		}

	}
}
