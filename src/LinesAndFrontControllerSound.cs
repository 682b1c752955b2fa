/*
 * Two public switches, both on by default, and no behaviour.
 */
using UnityEngine;

public class LinesAndFrontControllerSound : MonoBehaviour {
	public bool LinesEnabled = true;
	public bool EnableMech = true;
}
