/*
 * Color range options: Auto, HDR or LDR, numbered 0 to 2.
 */
using UnityEngine;

public enum TOD_ColorRangeType
{
	Auto, HDR, LDR
}
