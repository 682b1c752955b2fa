/*
 * Spawns highway traffic: each SpawnCars call picks one of three lane objects at random and sends
 * it a SpawnCarCall message.
 */
using System;
using UnityEngine;

public class HighwayLanes : MonoBehaviour
{
    public GameObject Lane1;

    public GameObject Lane2;

    public GameObject Lane3;

    public GameObject EmergencyLane;

    public float DistanceCheck = 1.5f;

    public void SpawnCars()
    {
        // roll is 0 to 99: 0–29 picks Lane1 (30%), 30–79 Lane2 (50%), 80–99 Lane3 (20%); exactly
        // one lane is asked per call.
        int roll = UnityEngine.Random.Range(0, 100);
        if (roll >= 0 && roll < 30)
        {
            // DontRequireReceiver lets the message pass without an error if the lane object has no
            // SpawnCarCall handler.
            this.Lane1.SendMessage("SpawnCarCall", SendMessageOptions.DontRequireReceiver);
        }
        if (roll >= 30 && roll < 80)
        {
            this.Lane2.SendMessage("SpawnCarCall", SendMessageOptions.DontRequireReceiver);
        }
        // The upper bound of 101 is never reached, since Range(0, 100) returns at most 99.
        if (roll >= 80 && roll < 101)
        {
            this.Lane3.SendMessage("SpawnCarCall", SendMessageOptions.DontRequireReceiver);
        }
    }
}
