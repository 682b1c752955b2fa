/*
 * Speed-limit sign trigger that sets a new limit on a car's CarManager. In random mode, Start
 * picks one of four textures and the limit is applied on entry. Otherwise the limit is applied
 * while the car stays inside and faces against the sign.
 */
using UnityEngine;

public class ChangeSpeedLimit : MonoBehaviour {
	float Angle;
	public float newSpeedLimit = 100;
	public bool RandomN;
	public Texture[] SpeedTex;
	public int RandomnUMBER ;
	public GameObject Sign;

	void Start()
	{
		if(Sign && Sign.GetComponent<Renderer>() && RandomN)
		{
			// Range(0, 4) yields 0 to 3, which matches the four SpeedTex indices read here.
			RandomnUMBER = Random.Range(0 , 4);
			Sign.GetComponent<Renderer>().material.mainTexture = SpeedTex[RandomnUMBER];
		}
		else
		{

		}
			}
	void OnTriggerEnter(Collider other)
	{
		if(other.GetComponent<CarManager>() && RandomN)
		{
			if(RandomnUMBER == 0)
			{
				other.GetComponent<CarManager>().ChengeSpeedLimit(130);
			}
			if(RandomnUMBER == 1)
			{
				other.GetComponent<CarManager>().ChengeSpeedLimit(130);
			}
			if(RandomnUMBER == 2)
			{
				other.GetComponent<CarManager>().ChengeSpeedLimit(130);
			}
			if(RandomnUMBER == 3)
			{
				Debug.Log("CHANGE SPEED");
				other.GetComponent<CarManager>().ChengeSpeedLimit(130);
			}
			
		}
		else if(other && other.tag == "Player")
		{
			other.GetComponent<CarManager>().ChengeSpeedLimit(130);
		}
	}
	void OnTriggerStay(Collider other)
	{
		if(!RandomN && other.GetComponent<CarManager>())
		{
			Quaternion RelativeRotation = Quaternion.Inverse(transform.rotation) * other.transform.rotation;
			// eulerAngles.y lies in 0 to 360, so Angle lies in -180 to 180. A relative yaw of 180
			// gives 0, which is inside the window, while 90 gives -90, which is outside.
			Angle = (RelativeRotation.eulerAngles.y  - 180);
			Debug.LogWarning(Angle);
			if(Angle >= -60 && Angle <= 60)
			{
				other.GetComponent<CarManager>().ChengeSpeedLimit(newSpeedLimit);
			}
		}



	}
}
