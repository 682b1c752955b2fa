/*
 * Spawns copies of ObjectToSpawn at this object's position and rotation, one every Interval
 * seconds, until NumObjects have been spawned.
 */
using UnityEngine;

public class SpawnObjects : MonoBehaviour {

	public GameObject ObjectToSpawn;
	public float Interval;
	public float NumObjects;

	private float SpawnTimer;
	private int SpawnCounter;

	// Use this for initialization
	void Start () {
		SpawnTimer = 0;
		SpawnCounter = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(SpawnCounter<NumObjects)
		{
			SpawnTimer -= Time.deltaTime;

			// The timer starts at zero, so the first spawn comes on the first frame.
			if(SpawnTimer<0)
			{
				Instantiate(ObjectToSpawn,transform.position,transform.rotation);
				SpawnTimer = Interval;
				SpawnCounter++;
			}

		}
	}
}
