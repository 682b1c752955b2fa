/*
 * Weather presets, from Custom at 0 to Fog at 4.
 */
using UnityEngine;

public enum TOD_WeatherType
{
	Custom,
	Clear,
	Storm,
	Dust,
	Fog
}
