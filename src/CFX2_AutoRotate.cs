/*
 * Spins this object every frame by speed degrees per second about its own local axes.
 */
using UnityEngine;

public class CFX2_AutoRotate : MonoBehaviour
{
    public Vector3 speed = new Vector3(0f, 40f, 0f);

    private void Update()
    {
        base.transform.Rotate(this.speed * Time.deltaTime);
    }
}
