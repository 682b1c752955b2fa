/*
 * DestroyCars collects every active object tagged Car into CarsAi and destroys each one; CarsAi
 * still holds those references afterwards.
 */
using UnityEngine;

public class DestroyAllAiCars : MonoBehaviour {

    public GameObject[] CarsAi;

    public void DestroyCars()
    {
        CarsAi = GameObject.FindGameObjectsWithTag("Car");
        for (int i = 0; i < CarsAi.Length; i++)
            {
                Destroy(CarsAi[i]);
            }
	}
	
    void Start()
    {

    }
	// Update is called once per frame
	void Update () {
	
	}
}
