/*
 * Spawns traffic cars at random spawn points on a repeating timer while keeping the number of cars
 * under a limit. Awake gathers the objects tagged SpawnPointCar. Update recounts the objects
 * tagged Car every frame, so cars destroyed elsewhere free up room. SpawnCars checks EnableSpawn
 * and MaxNumberOfCars before it creates a car.
 */
using UnityEngine;

public class SpawnCarCustomCity : MonoBehaviour {

    public GameObject[] CarsToSpawn;

    public GameObject[] CarsSpawned;
    public GameObject[] SpawnPintsCars;

    public float SpawnTimeFrom;
    public float SpawnTimeT;
    public int MaxNumberOfCars;
    public int CurNumberOfCars;

    public bool EnableSpawn;
    // Use this for initialization
   public void Awake () {
        SpawnPintsCars = GameObject.FindGameObjectsWithTag("SpawnPointCar");
        CarsSpawned = GameObject.FindGameObjectsWithTag("Car");
	}

    public void Update() {

        CarsSpawned = GameObject.FindGameObjectsWithTag("Car");
        CurNumberOfCars = CarsSpawned.Length;
    
    
    }

    public void Start() {

        // The interval is drawn once, between SpawnTimeFrom and SpawnTimeT, and then stays fixed.
        // The first call runs at once.
        InvokeRepeating("SpawnCars", 0, Random.Range(SpawnTimeFrom, SpawnTimeT));

    }

    public void SpawnCars(){

        if (EnableSpawn && CurNumberOfCars < MaxNumberOfCars){

            int rndSpawnPoint = Random.Range(0, SpawnPintsCars.Length);
            GameObject tempCar;
            // Only CarsToSpawn[0] is used, and the car copies the chosen spawn point's position
            // and rotation.
            tempCar = Instantiate(CarsToSpawn[0], SpawnPintsCars[rndSpawnPoint].transform.position, Quaternion.identity) as GameObject;
            tempCar.transform.eulerAngles = SpawnPintsCars[rndSpawnPoint].transform.eulerAngles;
            tempCar.SetActive(true);
            // Update replaces this count with the tagged-object count on the next frame.
            CurNumberOfCars += 1;
        
        }

     }



}
