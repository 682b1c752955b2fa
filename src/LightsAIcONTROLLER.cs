using UnityEngine;

public class LightsAIcONTROLLER : MonoBehaviour {
    public GameObject lightss;

	public bool LightsOn;
		// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Only hours 19 to 23 count as dark; after midnight the lights switch off.
		if(GameObject.Find("Sky Dome").GetComponent<TOD_Sky>().Cycle.Hour >= 19){
			LightsOn =  true;
			lightss.SetActive(true);
		}else{
			LightsOn = false;
			lightss.SetActive(false);
		}

	}

}
