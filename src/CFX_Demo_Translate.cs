/*
 * Gives the object a random starting orientation, then moves it along its local axis at speed
 * units per second.
 */
using System;
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
    public bool gravity;

    public float speed = 30f;

    public Vector3 rotation = Vector3.forward;

    public Vector3 axis = Vector3.forward;

    private Vector3 dir;

    private void Start()
    {
        this.dir = new Vector3(UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f));
        // Scale multiplies component by component, so rotation works as a mask: the default
        // forward vector keeps only a random z angle and zeroes x and y.
        this.dir.Scale(this.rotation);
        base.transform.localEulerAngles = this.dir;
    }

    private void Update()
    {
        base.transform.Translate(this.axis * this.speed * Time.deltaTime, Space.Self);
    }
}
