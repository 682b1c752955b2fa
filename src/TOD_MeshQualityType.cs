/*
 * Mesh quality levels: Low, Medium, High, numbered 0 to 2.
 */
using UnityEngine;

public enum TOD_MeshQualityType
{
	Low, Medium, High
}
