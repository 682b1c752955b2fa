using UnityEngine;

public class DestroyCarsCity : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerExit(Collider Other)
    {
        if (Other.gameObject.tag == "Car")
        {
            Destroy(Other.gameObject);
        }
    }
}
