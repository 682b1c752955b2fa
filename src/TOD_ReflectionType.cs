/*
 * Reflection options: None is 0 and Cubemap is 1.
 */
using UnityEngine;

public enum TOD_ReflectionType
{
	None, Cubemap
}
