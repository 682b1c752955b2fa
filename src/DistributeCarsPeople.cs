/*
 * Places cars at random points on lane curves once the start delay has passed, then tells every
 * pedestrian lane to start spawning people. Each car gets up to 100 tries to find a spot at least
 * 10 units from the cars placed before it, and its wheelAI is then bound to that lane and curve
 * parameter.
 */
using UnityEngine;

public class DistributeCarsPeople : MonoBehaviour {

	public GameObject carPrefab;
	
	public GameObject[] cars;
	
	public Vector3[] carPos;
	
	public laneC laneScript;
	
	public bool getData;
	
	public int noOfCars=30;
	public int noOfPeoplePerLane=100;
	public float delay;
	
	void Make () {
		int numberOfLanes=laneScript.cb.Length;
		cars=new GameObject[noOfCars];
		carPos=new Vector3[noOfCars];
		for (int i=0;i<noOfCars;i++){
			cars[i]=Instantiate(carPrefab,new Vector3(0f,i*10+0f ,0f),transform.rotation) as GameObject;
		
			wheelAI wAI=cars[i].GetComponent<wheelAI>();
			
			bool avoid=false;
			int j=0;
			// Each try picks a random lane index and a random curve parameter between 0 and 1.
			while(j <100){
				avoid=false;
				int theWay=Random.Range(0,numberOfLanes);
			
				float parameter=Random.value;
				
				Vector3 tempPos=laneScript.cb[theWay].GetPosition(parameter);
				
				for(int k=0;k < i;k++){
					if((carPos[k]-tempPos).magnitude < 10){
						avoid =true;
						break;
					}
				}
				if(avoid==false){
					if(j>0){
						print(j);
					}
					carPos[i]=tempPos;
					wAI.laneScript=laneScript;
					wAI.currentWay=theWay;
					wAI.parameterL=parameter;
					// parameter is set 0.01 further along the same curve than parameterL.
					wAI.parameter=parameter+0.01f;
					break;
				}
				j++;
			}
			// All 100 tries failed, so this car is removed and fewer than noOfCars may remain.
			if(avoid==true){
				Destroy(cars[i]);
			}
		}
		
		
		
		pedestrianLane[] pedLane=FindObjectsOfType(typeof(pedestrianLane)) as pedestrianLane[];
		foreach (pedestrianLane obj in pedLane){
			obj.noOfHumans=noOfPeoplePerLane;
			obj.startBuilding=true;
		}

	}
	
	void Update(){
		if(Time.time >delay ){
			Make();
			
		  	// Removing the component stops Update, so Make runs only once.
		  	Destroy(this);
		}
	}

}
