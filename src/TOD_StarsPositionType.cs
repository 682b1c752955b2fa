/*
 * Star placement modes: Static is 0 and Rotating is 1.
 */
using UnityEngine;

public enum TOD_StarsPositionType
{
	Static,
	Rotating
}
