/*
 * Holds three Camera fields to be set from outside; it has no methods.
 */
using UnityEngine;

public class CamSwitcher : MonoBehaviour {
	public Camera MenuCam;
	public Camera CarCam1;
	public Camera CarCam2;
}
