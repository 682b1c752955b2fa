using UnityEngine;

public class BumbRoad : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter (Collider Other)
	{
		if (Other.tag == "Player") {
			GameObject.Find ("_Events").GetComponent<Playerpoints> ().RemovePoints (2, "ΚΥΚΛΟΦΟΡΙΑ ΣΤΗΝ ΑΚΡΗ ΤΟΥ ΟΔΟΣΤΡΩΜΑΤΟΣ");
		}
	}
}
