/*
 * Lets the player switch the lights with the L key and pauses the game with an error window when
 * the lights are off in lanes 1 to 3. The night check runs only when neither checkCity nor
 * MotoCheckLight is set. When MotoCheckLight is set, the check applies at any hour and also takes
 * away 20 points. UserError is never reset, so the error fires at most once per component.
 */
using UnityEngine;

public class LightsController : MonoBehaviour {
	public GameObject LightsObject;
	public bool StartClosedLights;
	public GameObject LightObj;
	public GameObject ErrorWindow;

	bool UserError;

	public bool checkCity;

	public bool MotoCheckLight;

	// Use this for initialization
	void Start () {
		// AudioListener.pause is global, so this clears a pause left over from an earlier scene.
		AudioListener.pause = false;
		if(StartClosedLights){
		LightObj.SetActive (false);
		LightsObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(Input.GetKeyDown(KeyCode.L)){
			// Both objects follow LightsObject's state, so a LightObj that is out of step gets
			// resynced.
			if(LightsObject.activeSelf){
				LightsObject.SetActive(false);
				LightObj.SetActive (false);
			}else{
				LightsObject.SetActive(true);
				LightObj.SetActive (true);
			}
		}

		if(!checkCity && !MotoCheckLight){
		if(GameObject.FindGameObjectWithTag("Player").GetComponent<CarManager>().MyLane == LanesScript.Lane.Lane1 ||GameObject.FindGameObjectWithTag("Player").GetComponent<CarManager>().MyLane == LanesScript.Lane.Lane2 ||GameObject.FindGameObjectWithTag("Player").GetComponent<CarManager>().MyLane == LanesScript.Lane.Lane3){
			// For example, at hour 19 or later with LightObj inactive, time stops on the first
			// such frame.
			if(GameObject.Find("Sky Dome").GetComponent<TOD_Sky>().Cycle.Hour >= 19 && !LightObj.activeSelf && !UserError){
					Time.timeScale = 0;
					ErrorWindow.SetActive(true);
					UserError = true;
				}
			}
		}

		if(MotoCheckLight){
			if(GameObject.FindGameObjectWithTag("Player").GetComponent<CarManager>().MyLane == LanesScript.Lane.Lane1 ||GameObject.FindGameObjectWithTag("Player").GetComponent<CarManager>().MyLane == LanesScript.Lane.Lane2 ||GameObject.FindGameObjectWithTag("Player").GetComponent<CarManager>().MyLane == LanesScript.Lane.Lane3){
				if(!LightObj.activeSelf && !UserError){
					// Points are taken away before the pause.
					GameObject.Find("_Events").GetComponent<Playerpoints>().RemovePoints(20, "ΕΚΚΙΝΗΣΑΤΕ ΧΩΡΙΣ ΦΩΤΑ");
					Time.timeScale = 0;
					ErrorWindow.SetActive(true);
					UserError = true;
				}
			}
		}

		
	}
}
