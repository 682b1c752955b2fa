/*
 * Refuels a stopped car inside this trigger by having its CarManager call FillFuelPercent once a
 * second. Refuelling stops when the car moves or leaves.
 */
using UnityEngine;

public class FillFuel : MonoBehaviour {
	void OnTriggerStay(Collider other)
	{
		if(other.GetComponent<CarManager>() && other.GetComponent<CarManager>().enabled == true)
		{
			if(other.GetComponent<CarManager>().speed == 0)
			{
				// OnTriggerStay runs every physics step, and this IsInvoking check keeps it from
				// stacking repeat calls.
				if(!other.GetComponent<CarManager>().IsInvoking("FillFuelPercent"))
				{
					other.GetComponent<CarManager>().ModFilling = 2.5f/100;
				other.GetComponent<CarManager>().InvokeRepeating("FillFuelPercent" , 1 , 1);
				}
				


			}
			else if(other.GetComponent<CarManager>().IsInvoking("FillFuelPercent"))
				{
				other.GetComponent<CarManager>().CancelInvoke("FillFuelPercent");
				}

		}


	}
	void OnTriggerExit(Collider other)
	{
		if(other.GetComponent<CarManager>())
		{
			if(other.GetComponent<CarManager>().IsInvoking("FillFuelPercent"))
				{
				other.GetComponent<CarManager>().CancelInvoke("FillFuelPercent");
				}
		}
	}
}
