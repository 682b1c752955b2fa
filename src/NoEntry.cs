/*
 * No-entry trigger: a car entering within 60 degrees of facing against the trigger's forward loses
 * 8 points, with a message.
 */
using UnityEngine;

public class NoEntry : MonoBehaviour {
    float Angle; 
	void OnTriggerEnter(Collider other)
	{
		if(other.GetComponent<CarManager>())
		{
			Quaternion RelativeRotation = Quaternion.Inverse(transform.rotation) * other.transform.rotation;
			Angle = (RelativeRotation.eulerAngles.y  - 180);
			Debug.Log(Angle);
			if(Angle >= -60 && Angle <= 60)
			{
				other.GetComponent<CarManager>().PointEvent.RemovePoints(8 , "ΠΕΡΑΣΕΣ ΑΠΑΓΟΡΕΥΜΕΝΗ ΠΕΡΙΟΧΗ");
			}
		}
	}
}
