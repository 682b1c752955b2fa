/*
 * Pans the object in world space from the Horizontal and Vertical axes and raises it with the
 * Fire1 axis. It runs in LateUpdate, after the frame's Update calls.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
	
	public float speed = 3f;
	public float ZoomSpeed = 3f;
	void LateUpdate ()
	{
		var Horizontal = Input.GetAxis ("Horizontal");
		var Vertical = Input.GetAxis ("Vertical");
		var Zoom = Input.GetAxis ("Fire1");

		// Vertical input moves along world -X and Horizontal along +Z, regardless of the object's
		// rotation.
		transform.position += Vector3.left * Vertical * speed * Time.deltaTime;
		transform.position += Vector3.forward * Horizontal * speed * Time.deltaTime;
		transform.position += Vector3.up * Zoom * ZoomSpeed * Time.deltaTime;
	}
}
