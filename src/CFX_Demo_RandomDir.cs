/*
 * On Awake, sets a random world rotation, drawing each Euler angle between min and max on its
 * axis; the defaults vary only yaw (0 to 360).
 */
using System;
using UnityEngine;

public class CFX_Demo_RandomDir : MonoBehaviour
{
    public Vector3 min = Vector3.zero;

    public Vector3 max = new Vector3(0f, 360f, 0f);

    private void Awake()
    {
        base.transform.eulerAngles = new Vector3(UnityEngine.Random.Range(this.min.x, this.max.x), UnityEngine.Random.Range(this.min.y, this.max.y), UnityEngine.Random.Range(this.min.z, this.max.z));
    }
}
