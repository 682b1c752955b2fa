using UnityEngine;

public class DestroyAfterTime : MonoBehaviour {
    
    public float TimeToDestroy;

	// Use this for initialization
	void Start () {
        Destroy(this.gameObject, TimeToDestroy);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
