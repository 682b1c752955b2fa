/*
 * Moves a car that enters this trigger onto a turn point under the trigger's parent, chosen by the
 * car's lane: CarTurn for Lane1, CarTurn2 for Lane2 and CarTurn3 for Lane3. Only colliders tagged
 * Car are handled, and only when the parent is named LEFTTURNS or RIGHTTURN; both names send the
 * car to the same point.
 */
using UnityEngine;

public class TurnTrigger : MonoBehaviour {



	// Use this for initialization
	void Start () {





	}


	//detect when its entered trigger
	public void OnTriggerEnter(Collider other)
	{ 
		if (other.tag == "Car")
		{
			// Every Car-tagged object needs a CarAi component, since each lane check reads it
			// again.
			if(other.gameObject.GetComponent<CarAi>().CarLane == LanesScript.Lane.Lane1)
			{
				Debug.Log("CAR1");

				if(transform.parent.name == "LEFTTURNS")
				{
				

					// Only X and Z come from the turn point, so the car jumps across the ground
					// but keeps its own height.
					other.gameObject.transform.position = new Vector3(transform.parent.FindChild("CarTurn").position.x,other.gameObject.transform.position.y,transform.parent.FindChild("CarTurn").position.z);
					
					
				}
				if(transform.parent.name == "RIGHTTURN")
				{
				
					
					other.gameObject.transform.position = new Vector3(transform.parent.FindChild("CarTurn").position.x,other.gameObject.transform.position.y,transform.parent.FindChild("CarTurn").position.z);
					
					

					
					
				}
			}


			if(other.gameObject.GetComponent<CarAi>().CarLane == LanesScript.Lane.Lane2)
			{
				Debug.Log("CAR2");
				
				if(transform.parent.name == "LEFTTURNS")
				{
					
					 
					other.gameObject.transform.position = new Vector3(transform.parent.FindChild("CarTurn2").position.x,other.gameObject.transform.position.y,transform.parent.FindChild("CarTurn2").position.z);
					

					
				}
				if(transform.parent.name == "RIGHTTURN")
				{
					
					
					other.gameObject.transform.position = new Vector3(transform.parent.FindChild("CarTurn2").position.x,other.gameObject.transform.position.y,transform.parent.FindChild("CarTurn2").position.z);
					

				}
			}


			// A car in any other lane is left where it is.
			if(other.gameObject.GetComponent<CarAi>().CarLane == LanesScript.Lane.Lane3)
			{
				Debug.Log("CAR3");
				
				if(transform.parent.name == "LEFTTURNS")
				{

					other.gameObject.transform.position = new Vector3(transform.parent.FindChild("CarTurn3").position.x,other.gameObject.transform.position.y,transform.parent.FindChild("CarTurn3").position.z);
				
					
				}
				if(transform.parent.name == "RIGHTTURN")
				{
					
		
					other.gameObject.transform.position = new Vector3(transform.parent.FindChild("CarTurn3").position.x,other.gameObject.transform.position.y,transform.parent.FindChild("CarTurn3").position.z);
										
					
				}
			}
		}

	}
}
