/*
 * Forwards one Slide call to both assigned Wheel components so the two tires slide together.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
 
public class BikeTiresSlip : MonoBehaviour {


	public Wheel Tires1;
	public Wheel Tires2;

	public void Slide () {
		Tires1.SlideTires ();
		Tires2.SlideTires ();

	}
}
