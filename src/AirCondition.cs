using UnityEngine;

public class AirCondition : MonoBehaviour {

	public GameObject AirC;
	public float FuelSpendMultiple;

	public bool IsOn;
	public float StartedFuelSpend;
	// Use this for initialization
	void Start () {
		AirC.SetActive (false);
		IsOn = false;
	}
	public void GetStartedValueFuel(){
	
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.I)){
			// Dividing by the same 1.3 undoes the earlier multiply, so on and off must stay
			// paired. For example, Multi goes 1 to 1.3 when switched on and back to 1 when
			// switched off.
			if (IsOn) {
				GameObject.FindWithTag ("Player").GetComponent<CarManager>().Multi = GameObject.FindWithTag ("Player").GetComponent<CarManager>().Multi/1.3f;
				AirC.SetActive (false);
				IsOn = false;
			} else {
				GameObject.Find ("_Events").GetComponent<Playerpoints> ().RemovePoints (2, "Ο ΚΛΙΜΑΤΙΣΜΟΣ ΑΥΞΑΝΕΙ ΤΗΝ ΚΑΤΑΝΑΛΩΣΗ ΚΑΥΣΙΜΟΥ");
				GameObject.FindWithTag ("Player").GetComponent<CarManager> ().Multi = GameObject.FindWithTag ("Player").GetComponent<CarManager>().Multi*1.3f;
				AirC.SetActive (true);
				IsOn = true;
			}
				
		}
	}
}
