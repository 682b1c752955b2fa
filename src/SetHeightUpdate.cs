using UnityEngine;

public class SetHeightUpdate : MonoBehaviour {
    public float SetHeight;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        transform.position = new Vector3(transform.position.x, SetHeight, transform.position.z);
	
	}
}
