/*
 * Moon placement modes: OppositeToSun is 0 and Realistic is 1.
 */
using UnityEngine;

public enum TOD_MoonPositionType
{
	OppositeToSun,
	Realistic
}
