using UnityEngine;

public class AutoRotationWheels : MonoBehaviour {



	public bool Xaxis;
	public bool Yaxis;
	public bool Zaxis;
	public float SpeedToRotate = 10;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Xaxis){
			transform.localEulerAngles += new Vector3(3, 0, 0);

		}
		if(Yaxis){
			transform.localEulerAngles += new Vector3(0, SpeedToRotate, 0);
		}
		if(Zaxis){
			transform.localEulerAngles += new Vector3(0, 0, SpeedToRotate);
		}
	}
}
