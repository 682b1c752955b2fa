/*
 * Plays the default clip of AnimationHolder's Animation each time a Player-tagged collider enters
 * the trigger.
 */
using UnityEngine;

public class EnableAnimation : MonoBehaviour {

    public GameObject AnimationHolder;
	// Use this for initialization
	void Start () {
	
	}
	
    void OnTriggerEnter(Collider Other)
    {
        if(Other.tag == "Player")
        {
            AnimationHolder.GetComponent<Animation>().Play();
        }
    }
}
