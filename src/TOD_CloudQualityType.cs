/*
 * Cloud quality levels, numbered 0 to 2 in declaration order.
 */
using UnityEngine;

public enum TOD_CloudQualityType
{
	Fastest,
	Density,
	Bumped
}
