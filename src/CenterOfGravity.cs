/*
 * Overrides the attached Rigidbody's centre of mass with Cog once, at Start.
 */
using UnityEngine;

public class CenterOfGravity : MonoBehaviour {

    public Vector3 Cog;


	void Start () {
        GetComponent<Rigidbody>().centerOfMass = Cog;
	
	}
	
}
