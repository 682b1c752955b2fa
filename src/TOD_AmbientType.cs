/*
 * Ambient options: None, Color, Gradient, Spherical, numbered 0 to 3.
 */
using UnityEngine;

public enum TOD_AmbientType
{
	None, Color, Gradient, Spherical
}
