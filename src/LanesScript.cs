/*
 * Lane triggers on a road piece that randomly spawn AI traffic and tell entering cars which lane
 * they are in. Start may roll a spawn of a car ahead of the player. SpawnCarCall starts a delayed
 * roll of its own. Either roll can yield a car, a truck or nothing, depending on the lane. Lanes
 * under LeftPart spawn oncoming cars. OnTriggerEnter reports the player's lane and heading to
 * CarManager and RoadManager. It also hands AI cars their lane and, if they have none, their road.
 */
using UnityEngine;
using System.Collections;

public class LanesScript : MonoBehaviour {
    /// <summary>
    /// The lane this trigger stands for. EmergencyLane and Neutral never spawn traffic, and the
    /// value is handed to every car that enters.
    /// </summary>
    public Lane MyLane;
    public float Angle;
    /// <summary>
    /// Set when the player's front collider or an AI car enters. Once set it stays set, and both
    /// spawn coroutines then skip spawning.
    /// </summary>
    bool SomethingIn;
    /// <summary>
    /// The road piece passed to RoadManager.CheckRoadPiece and given to roadless AI cars through
    /// AssignRoad.
    /// </summary>
    public GameObject MainParent;

    // Use this for initialization
    void Start () {
        // Values 0 to 39 out of 0 to 99 pass, so the front spawn roll starts here 40% of the time.
        int FrontSpawnChance = Random.Range(0, 100);
        if (FrontSpawnChance < 40)
        {
            SpawnCarCallfRONT();
        }
	}
    /// <summary>
    /// Starts the one-second delayed spawn roll. SpawnCarCallfRONT does the same with a stricter
    /// chance.
    /// </summary>
    public void SpawnCarCall()
    {
        Debug.Log("SPAWN CAR CALL");
        StartCoroutine(SpawnCar());
    }

    public void SpawnCarCallfRONT()
    {
        Debug.Log("SPAWN CAR CALL");
        StartCoroutine(SpawnCarfRONT());
    }

    IEnumerator SpawnCar()
    {
        yield return new WaitForSeconds(1);
        // Spawning is skipped when the road piece two levels up has a child named STROFI or
        // Accident.
        if (!transform.parent.parent.FindChild("STROFI") && !transform.parent.parent.FindChild("Accident"))
        {
            int SpawnChance = Random.Range(0, 100);
            // Values 46 to 99 pass, a 54% chance, and only while no car has entered this lane.
            if (SpawnChance > 45 && !SomethingIn)
            {
                if (MyLane != Lane.EmergencyLane)
                {
                    if (MyLane != Lane.Neutral)
                    {
                        // Range(0, 11) gives 0 to 10. 0 and 6 to 10 spawn OtherCar in any lane. 1,
                        // 3 and 4 spawn OtherCarTruck only in Lane2 or Lane3. 2 and 5 spawn
                        // OtherCarTruck2 or OtherCarTruck3 only in Lane3. Any other pairing, for
                        // example Lane1 with 3, leaves car null and nothing spawns.
                        int RandomCar = Random.Range(0 , 11);
                        GameObject car = null ;
                         if(RandomCar == 0 )
                        {
                            // The spawn keeps the lane's x and z but uses a fixed height.
                            car = Instantiate(Resources.Load("OtherCar"), new Vector3(transform.position.x, 0.3503078f, transform.position.z), transform.rotation) as GameObject;
                        }
                        if (RandomCar > 5)
                        {
                            car = Instantiate(Resources.Load("OtherCar"), new Vector3(transform.position.x, 0.3503078f, transform.position.z), transform.rotation) as GameObject;
                        }
                        if(RandomCar == 1 || RandomCar == 3 || RandomCar == 4)
						{
							if(MyLane == Lane.Lane2 || MyLane == Lane.Lane3)
							{
                        car = Instantiate(Resources.Load("OtherCarTruck"), new Vector3(transform.position.x, 0.3503078f, transform.position.z), transform.rotation) as GameObject;
							}
						}
						if(MyLane == Lane.Lane3)
						{
						if(RandomCar == 2)
                        {
                    car = Instantiate(Resources.Load("OtherCarTruck2"),  new Vector3(transform.position.x, 0.3503078f, transform.position.z), transform.rotation) as GameObject;
                        }
						if(RandomCar == 5)
                        {
                    car = Instantiate(Resources.Load("OtherCarTruck3"),  new Vector3(transform.position.x, 0.3503078f, transform.position.z), transform.rotation) as GameObject;
                        }
						}
                        // Lanes under a parent named LeftPart carry oncoming traffic. The car
                        // takes the road's yaw minus 180 and is flagged Opposide for CarAi, so a
                        // road at yaw 90 gives a car at yaw -90.
                        if (transform.parent.name == "LeftPart")
                        {

                            float RoadAngle = transform.parent.parent.eulerAngles.y  ;
                            if(car)
                            {
                              car.transform.eulerAngles = new Vector3(transform.parent.parent.eulerAngles.x, RoadAngle  -180, transform.parent.parent.eulerAngles.z);
                            car.GetComponent<CarAi>().Opposide = true;
                            }
                           
                        }
                        else
                        {
                            // The if (car) guards cover the rolls that produced no car.
                            if(car)
                            {
                                 car.transform.eulerAngles = transform.parent.parent.eulerAngles;
                            }
                        }

                    }

                }

            }
        }
    }


    IEnumerator SpawnCarfRONT()
    {
        yield return new WaitForSeconds(1);
        // Unlike SpawnCar, this looks for STROFI and Accident under the direct parent rather than
        // the grandparent.
        if (!transform.parent.FindChild("STROFI") && !transform.parent.FindChild("Accident"))
        {
            int SpawnChance = Random.Range(0, 100);
            // Values 71 to 99 pass, a 29% chance. Combined with the 40% roll in Start, about 12%
            // of lanes get a front car at start-up.
            if (SpawnChance > 70 && !SomethingIn)
            {
                if (MyLane != Lane.EmergencyLane)
                {
                    if (MyLane != Lane.Neutral)
                    {
                        int RandomCar = Random.Range(0, 11);
                        GameObject car = null;
                        if (RandomCar == 0)
                        {
                            car = Instantiate(Resources.Load("OtherCar"), new Vector3(transform.position.x, 0.3503078f, transform.position.z), transform.rotation) as GameObject;
                        }
                        if (RandomCar > 5)
                        {
                            car = Instantiate(Resources.Load("OtherCar"), new Vector3(transform.position.x, 0.3503078f, transform.position.z), transform.rotation) as GameObject;
                        }
                        if (RandomCar == 1 || RandomCar == 3 || RandomCar == 4)
                        {
                            if (MyLane == Lane.Lane2 || MyLane == Lane.Lane3)
                            {
                                car = Instantiate(Resources.Load("OtherCarTruck"), new Vector3(transform.position.x, 0.3503078f, transform.position.z), transform.rotation) as GameObject; 
                            }
                        }
                        if (MyLane == Lane.Lane3)
                        {
                            if (RandomCar == 2)
                            {
                                car = Instantiate(Resources.Load("OtherCarTruck2"), new Vector3(transform.position.x, 0.3503078f, transform.position.z), transform.rotation) as GameObject;
                            }
                            if (RandomCar == 5)
                            {
                                car = Instantiate(Resources.Load("OtherCarTruck3"), new Vector3(transform.position.x, 0.3503078f, transform.position.z), transform.rotation) as GameObject;
                            }
                        }
                        if (transform.parent.name == "LeftPart")
                        {

                            float RoadAngle = transform.parent.parent.eulerAngles.y;
                            if (car)
                            {
                                car.transform.eulerAngles = new Vector3(transform.parent.parent.eulerAngles.x, RoadAngle - 180, transform.parent.parent.eulerAngles.z);
                                car.GetComponent<CarAi>().Opposide = true;
                            }

                        }
                        else
                        {
                            if (car)
                            {
                                car.transform.eulerAngles = transform.parent.parent.eulerAngles;
                            }
                        }

                    }

                }

            }
        }
    }





	void OnTriggerEnter(Collider other)
	{
		// The collider tagged FrontCar belongs to an object whose parent carries the CarManager,
		// so that parent is used as GO.
		if(other.tag == "FrontCar")
		{
            // RoadManager is found by the _RoadManager object name and is given the name of the
            // road piece two levels up.
            GameObject.Find("_RoadManager").GetComponent<RoadManager>().CheckEvents(transform.parent.parent.name);
			GameObject GO = other.transform.parent.gameObject;
			SomethingIn = true;
			Quaternion RelativeRotation = Quaternion.Inverse(transform.rotation) * GO.transform.rotation;
			// Quaternion.Angle against identity gives the total turn between lane and car, 0 to
			// 180, on any axis. Above 120, for example a car turned 150 degrees from the lane, the
			// car counts as driving against the lane.
			Angle = Quaternion.Angle(Quaternion.identity, RelativeRotation);
			GO.GetComponent<CarManager>().ChangeLane(MyLane);
			if(Angle > 120)
			{
				if(!GO.GetComponent<CarManager>().GoingWrong)
				{
					GO.GetComponent<CarManager>().GoingWrong = true;
				}
			}
			else
			{
				Debug.Log(other.name + " " + Angle);
				GO.GetComponent<CarManager>().GoingWrong = false;
			}
             // CheckRoadPiece runs only when the static RoadManager.MyRoad is set and this lane
             // has a MainParent.
             if (RoadManager.MyRoad && MainParent)
             {
                 RoadManager.MyRoad.CheckRoadPiece(MainParent);
             }
		}
		if(other.tag == "Player")
		{
			// When the player enters any lane, the parent is asked through SendMessage to run
			// SpawnCars.
			transform.parent.SendMessage("SpawnCars");
		}
		if(other.GetComponent<CarAi>())
		{
            SomethingIn = true;
			other.GetComponent<CarAi>().CarLane = MyLane;
            other.GetComponent<CarAi>().CurrentLane = gameObject;
             // An AI car with no road yet has its speed negated. It is then given that speed and
             // this lane's road through AssignSpeed and AssignRoad, both sent by SendMessage to
             // the car.
             if (other.GetComponent<CarAi>().CurrentRoad == null)
             {
                 other.GetComponent<CarAi>().speed = -other.GetComponent<CarAi>().speed;
                 other.SendMessage("AssignSpeed", other.GetComponent<CarAi>().speed);
                 other.SendMessage("AssignRoad", MainParent);
             }
		}
	}
	public enum Lane
	{
		Lane1 , Lane2 , Lane3 , Lane4  ,EmergencyLane,Neutral , Opposite , Ereisma
	}
}
