/*
 * Removes a stopped object once the player has come near and left again. Checking starts two
 * seconds after Start. From then on, each frame measures the distance to the Player-tagged object,
 * latches PlayerIsIn once that distance falls below ReachDistance, and counts how long the
 * Rigidbody has been exactly motionless.
 */
using UnityEngine;

public class DestroyByDistance : MonoBehaviour
{

    public GameObject ObjectCheckDistance;

    public float ReachDistance;

    public float TimeToDestroy;

    public bool ByDistance;
    public bool BySpeed;
    public bool StartCheck;
    public bool PlayerIsIn;
    public float DistanceM;

    // Use this for initialization
    void Start()
    {
        Invoke("CheckIsOn", 2);
    }

    // Update is called once per frame
    void Update()
    {
        if (StartCheck)
        {
            CheckToDestroy();
        }

        // Example: ReachDistance 40, the player was once at 25 and is now at 45, and the body has
        // been still for 2.1 s, so the object is destroyed.
        if (TimeToDestroy > 2 && DistanceM > ReachDistance && PlayerIsIn)
        {
            Destroy(this.gameObject);
        }
    }

    public void CheckIsOn()
    {
        StartCheck = true;
    }

    public void CheckToDestroy()
    {
        DistanceM = Vector3.Distance(transform.position, GameObject.FindGameObjectWithTag("Player").transform.position);

        if(DistanceM < ReachDistance)
        {
            PlayerIsIn = true;
        }

        if (GetComponent<Rigidbody>().velocity == Vector3.zero)
        {
            TimeToDestroy += 1 * Time.deltaTime;
        }
        else
        {
            TimeToDestroy = 0;
        }
    }
}
