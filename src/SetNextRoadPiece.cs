/*
 * When a collider tagged Player enters this trigger, asks the RoadManager on _RoadManager to build
 * the next road piece.
 */
using UnityEngine;

public class SetNextRoadPiece : MonoBehaviour {


	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other) {

        if (other.tag == "Player")
        {

            GameObject.Find("_RoadManager").GetComponent<RoadManager>().MakeRoadPiece();

            Debug.Log("CALL NEXT PIECE");
        }
    
    }
}
