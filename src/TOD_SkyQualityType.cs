/*
 * Sky quality options: PerVertex is 0 and PerPixel is 1.
 */
using UnityEngine;

public enum TOD_SkyQualityType
{
	PerVertex,
	PerPixel
}
