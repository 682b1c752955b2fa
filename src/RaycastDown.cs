using UnityEngine;

public class RaycastDown : MonoBehaviour {


	// Use this for initialization
	void Start () {
        RaycastHit groundhit;
        bool ground = Physics.Raycast(transform.position, -Vector3.up, out groundhit);

        if (ground)
        {

            transform.position -= Vector3.up * groundhit.distance;
        }
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
