/*
 * Trigger markers that set the heading of AI cars passing through. Plain markers copy their own
 * rotation onto the car. Exit-turn markers under LEFTTURNS or RIGHTTURN also snap the car onto the
 * marker's x and z position. OppositeSetup turns the marker 180 degrees at start.
 */
using UnityEngine;

public class CarAiRotation : MonoBehaviour {

	public bool ExitTurn;
	public bool OppositeSetup;
	public void Start()
	{
		if (OppositeSetup) {
			transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y - 180, transform.eulerAngles.z);
		}
	}
	public void OnTriggerEnter(Collider Other)
	{
		
		if (Other.tag == "Car") {

			if (ExitTurn) {
				if (transform.parent.name == "LEFTTURNS") {
					// A left exit points the car opposite the grandparent's yaw; for example, a
					// yaw of 90 gives -90.
					float LeftRotation = transform.parent.parent.eulerAngles.y;
					Other.transform.eulerAngles = new Vector3 (Other.transform.eulerAngles.x, (LeftRotation-180), Other.transform.eulerAngles.z);
					Other.transform.position = new Vector3 (transform.position.x , Other.transform.position.y, transform.position.z);
				}
				if (transform.parent.name == "RIGHTTURN") {
					// A right exit copies the rotation of the grandparent's NextPart child, which
					// must exist.
					Other.transform.eulerAngles = transform.parent.parent.FindChild ("NextPart").eulerAngles;
					Other.transform.position = new Vector3 (transform.position.x , Other.transform.position.y, transform.position.z);
				}

			} else {
				Other.transform.eulerAngles = transform.eulerAngles;
			}
		}
	}
}
