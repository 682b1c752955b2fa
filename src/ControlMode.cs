/*
 * Input mode choice; simple is numbered 1, so touch follows as 2.
 */
using UnityEngine;

public enum ControlMode
{
	simple = 1,
	touch
}
