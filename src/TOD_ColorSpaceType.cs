/*
 * Color space options: Auto, Linear or Gamma, numbered 0 to 2.
 */
using UnityEngine;

public enum TOD_ColorSpaceType
{
	Auto, Linear, Gamma
}
