/*
 * Cloud presets, from Custom at 0 to Overcast at 5.
 */
using UnityEngine;

public enum TOD_CloudType
{
	Custom, None, Few, Scattered, Broken, Overcast
}
