/*
 * Enforces a stop sign. A traffic car entering the trigger is held while the player is within
 * DistanceCheck. The player must come to a full stop inside the trigger, and must not leave it
 * while a car is still held, or the game freezes and shows a game-over panel with a 20-point
 * penalty. OnTriggerEnter and LateUpdate set the flags that OnTriggerExit checks, and
 * ExecuteInEditMode also runs them in the editor.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class StopCheckSign : MonoBehaviour {
	public float DistanceCheck;
	/// <summary>
	/// Holds one traffic car at a time, and a later car entering replaces the reference.
	/// </summary>
	private GameObject CarIn;
	public bool CarIsStopped;
	public bool PlayerIsIn;
	public bool PlayerIsNear;
	public float PLayerSpeed;
	void OnTriggerEnter(Collider Other){
		if (Other.tag == "Car") {
			CarIn = Other.gameObject;
		}

        if (Other.tag == "Player")
        {
            PlayerIsIn = true;
            Other.GetComponent<CarManager>().IsNearStop = true; 
        
        }
	}

	public void OnTriggerExit(Collider Other){
		if (Other.tag == "Player") {

            // This fails if a traffic car is still held or the player never reached zero speed
            // inside the trigger.
            if (CarIn != null || !CarIsStopped)
            {

                // Setting timeScale to 0 freezes physics and timed updates. The early return
                // leaves PlayerIsIn and IsNearStop set.
                Time.timeScale = 0;
                GameObject.Find("_Events").GetComponent<Playerpoints>().RemovePoints(20, "ΠΑΡΑΒΙΑΣΗ STOP");
                Time.timeScale = 0;
                GameObject.Find("Canvas").transform.FindChild("CrashAccident").FindChild("Text").GetComponent<Text>().text = "ΔΕΝ ΣΤΑΜΑΤΗΣΑΤΕ ΓΙΑ ΝΑ ΕΛΕΓΞΕΤΕ ΣΤΗΝ ΠΙΝΑΚΙΔΑ STOP.\n ΘΕΣΑΤΕ ΣΕ  ΚΙΝΔΥΝΟ ΠΕΡΑΝ ΤΗΣ ΖΩΗΣ ΣΑΣ, \nΚΑΙ ΤΗ ΖΩΗ ΤΟΥ ΕΠΙΒΑΤΗ ΣΑΣ!\nΤΕΛΟΣ ΠΑΙΧΝΙΔΙΟΥ";
                GameObject.Find("Canvas").transform.FindChild("CrashAccident").FindChild("Text").GetComponent<Text>().fontSize = 31;
                GameObject.Find("Canvas").transform.FindChild("CrashAccident").gameObject.SetActive(true);
                return;

            }
		
		}
        // This runs for any collider leaving the trigger, not only the player.
        PlayerIsIn = false;
        if (Other.tag == "Player")
        {
            Other.GetComponent<CarManager>().IsNearStop = false; 
            CarIsStopped = false;
        
        }
	}

	void LateUpdate(){
        if (!GameObject.FindWithTag("Player"))
            return;
		float dist=Vector3.Distance(transform.position,GameObject.FindWithTag("Player").transform.position);
		if (dist < DistanceCheck){
			PlayerIsNear=true;
		}
		else{

			PlayerIsNear = false;
		}

		// A held car stops while the player is near and is released at speed 12 once the player
		// moves away.
		if (CarIn != null) {
			if (PlayerIsNear) {
				CarIn.GetComponent<CarAiCity> ().SpeedCar = 0;

			}
			else{
				CarIn.GetComponent<CarAiCity> ().SpeedCar = 12f;
				CarIn=null;
			}
		}

		if (PlayerIsIn) {
			PLayerSpeed=GameObject.FindWithTag("Player").GetComponent<CarManager>().SpeedC;
			// Only an exact speed of 0 counts as a stop.
			if(PLayerSpeed==0){
				CarIsStopped=true;
			}
		}

	}

	/// <summary>
	/// Draws the check radius as a translucent sphere and marks the sign with a unit cube.
	/// </summary>
	void OnDrawGizmos(){
		Gizmos.color = new Color (0, 1, 1, 0.5f);
		Gizmos.DrawSphere (transform.position,DistanceCheck);
		Gizmos.color = new Color (1, 0, 0, 0.7f);
		Gizmos.DrawCube (transform.position , Vector3.one);
	}
}
