/*
 * Each frame, copies the Player-tagged object's x and z position onto this object while keeping
 * its own height.
 */
using UnityEngine;

public class FollowCarPosMap : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        base.transform.position = new Vector3(GameObject.FindWithTag("Player").transform.position.x, this.transform.position.y, GameObject.FindWithTag("Player").transform.position.z);
    }
}
