/*
 * Spawns oncoming traffic for one lane on a random timer. SpawnCars rolls a car type from 0 to 3
 * and uses the lane to decide whether that roll produces a car. It then configures the car's CarAi
 * with lane, road and a negated speed. With AutoMove on, Update keeps the spawner at
 * StartedDistance ahead of the player along z.
 */
using UnityEngine;


public class SpawnCarsCustom : MonoBehaviour {

	public float Angle;

	public GameObject CurrentRoad;
	public GameObject CurrentLane;

	public Lanes MyLane;
	/// <summary>
	/// Converted to LanesScript.Lane by number, so the order of members here must match that enum.
	/// </summary>
	public enum Lanes
	{
		Lane1,
		Lane2,
		Lane3,
		Lane4,
		EmergencyLane

	};



	public int FromSpawnTime;
	public int ToSpawnTime;

	[HeaderAttribute("AutoMove")]
	public bool AutoMove;
	public float StartedDistance;

	// Update is called once per frame
	void Update () {

		if(AutoMove){
			transform.position=new Vector3(transform.position.x,transform.position.y,StartedDistance+GameObject.FindWithTag("Player").transform.position.z);


		}



	
	}



	void Start(){

		// The integer overload of Random.Range excludes the upper bound. The first call comes
		// after 2 to 9 seconds, and the interval runs from FromSpawnTime to ToSpawnTime minus 1.
		InvokeRepeating ("SpawnCars", Random.Range(2, 10), Random.Range(FromSpawnTime, ToSpawnTime));


	}
	public void SpawnCars(){

		GameObject tempCar=null;

		int rndVal=Random.Range(0,100);
		// Gives 0 to 3. Roll 0 spawns OtherCar in any lane, roll 1 spawns a truck only in Lane2,
		// and rolls 2 and 3 spawn trucks only in Lane3. For example, Lane1 spawns on one roll in
		// four, and every other roll produces nothing.
		int rndTypeOfCar=Random.Range(0,4);

		if(rndTypeOfCar==0){

			// The car is placed at a fixed height and rotated a further Angle degrees about y.
			tempCar=Instantiate(Resources.Load("OtherCar"),new Vector3(transform.position.x,0.3503078f,transform.position.z),transform.rotation) as GameObject ;
			tempCar.transform.eulerAngles+=new Vector3(0,Angle,0);
		}


		if(MyLane==Lanes.Lane2 && rndTypeOfCar==1){

			tempCar=Instantiate(Resources.Load("OtherCarTruck"),new Vector3(transform.position.x,0.3503078f,transform.position.z),transform.rotation) as GameObject ;
			tempCar.transform.eulerAngles+=new Vector3(0,Angle,0);

		}
		if (MyLane==Lanes.Lane3 && (rndTypeOfCar>1)){

			if(rndTypeOfCar==2){
				tempCar=Instantiate(Resources.Load("OtherCarTruck2"),new Vector3(transform.position.x,0.3503078f,transform.position.z),transform.rotation) as GameObject ;
				tempCar.transform.eulerAngles+=new Vector3(0,Angle,0);
			}

			if(rndTypeOfCar==3){
				tempCar=Instantiate(Resources.Load("OtherCarTruck3"),new Vector3(transform.position.x,0.3503078f,transform.position.z),transform.rotation) as GameObject ;
				tempCar.transform.eulerAngles+=new Vector3(0,Angle,0);
			}

		}

		// tempCar stays null when the roll does not match this lane, and then nothing is
		// configured.
		if(tempCar!=null){

			// Lanes 1 to 3 get speeds of 30, 20 and 10. Lane4 and EmergencyLane keep the prefab's
			// own speed.
			if(MyLane==Lanes.Lane1){
				tempCar.GetComponent<CarAi>().speed=30;
			}

			if(MyLane==Lanes.Lane2){
				tempCar.GetComponent<CarAi>().speed=20;
			}

			if(MyLane==Lanes.Lane3){
				tempCar.GetComponent<CarAi>().speed=10;
			}

			tempCar.GetComponent<CarAi>().CustomCarSpawn=true;
			tempCar.GetComponent<CarAi>().CarLane=(LanesScript.Lane)MyLane;
			// CarAi's CurrentRoad field is looked up by the object name "1", while AssignRoad
			// below receives this spawner's CurrentRoad.
			tempCar.GetComponent<CarAi>().CurrentRoad=GameObject.Find("1");
			tempCar.GetComponent<CarAi>().CurrentLane=this.CurrentLane;
			// The speed is negated before AssignSpeed sends it on, so for example Lane2's car
			// receives -20.
			tempCar.GetComponent<CarAi>().speed=-tempCar.GetComponent<CarAi>().speed;



			tempCar.GetComponent<CarAi>().SendMessage("AssignSpeed",tempCar.GetComponent<CarAi>().speed);
			tempCar.GetComponent<CarAi>().SendMessage("AssignRoad",CurrentRoad);

			if(AutoMove){
				tempCar.GetComponent<CarAi>().Opposide=true;
			}
		}

	}


}
