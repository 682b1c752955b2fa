/*
 * Moves an animated dog along the world negative X axis, running, walking or idling according to
 * its distance from the player.
 */
using UnityEngine;

public class DogController : MonoBehaviour {

    public float MoveSpeed;
    public float RunSpeed;
    public float DistanceToWalk;
    public float DistanceToRun;
    public Vector3 MovePos;
    public float DistanceS;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        DistanceS = Vector3.Distance(this.gameObject.transform.position, GameObject.FindWithTag("Player").transform.position);
        // Run is tested first, so walking happens only when the distance lies between
        // DistanceToRun and DistanceToWalk; for example, run 10, walk 20 and distance 15 gives a
        // walk.
        if (DistanceToRun > DistanceS)
        {
            transform.position -= new Vector3(RunSpeed, 0, 0) * Time.deltaTime;
            GetComponent<Animation>().Play("Run");
        }
        else if (DistanceToWalk > DistanceS)
        {
            transform.position -= new Vector3(MoveSpeed, 0, 0) * Time.deltaTime;
            GetComponent<Animation>().Play("Walk");
        }
        else
        {
            GetComponent<Animation>().Play("Idled");
        }
	}
}
