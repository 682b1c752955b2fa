/*
 * Fog options: None, Color or Directional, numbered 0 to 2.
 */
using UnityEngine;

public enum TOD_FogType
{
	None, Color, Directional
}
