using UnityEngine;

public class CheckCarRotatio : MonoBehaviour {
	public float RotationCheck;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
}
