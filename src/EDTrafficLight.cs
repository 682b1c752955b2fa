/*
 * Drives a set of traffic lights through green, orange and red, with the pedestrian lights set
 * opposite to the car lights. Two coroutines hand off to each other: the green one waits
 * TimeStayGreen and starts the red one. The red one shows orange for TimeStayOrange, then red for
 * TimeStayRed, and starts the green one again. ColliderCars is enabled when red begins and
 * disabled when green begins. Start chooses which coroutine opens the cycle, and CallGreen and
 * CallRed restart the cycle at a given phase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EDTrafficLight : MonoBehaviour
{
    /// <summary>
    /// Off opens the cycle at orange, On at green.
    /// </summary>
    public StartStage StartStageEnum;
    /// <summary>
    /// Phase currently shown; it is set only by the two coroutines.
    /// </summary>
    public CurrentStage CurStage;

    public GameObject LightGreen1;
    public GameObject LightGreen2;
    public GameObject LightOrange1;
    public GameObject LightOrange2;
    public GameObject LightRed1;
    public GameObject LightRed2;

    public GameObject LightGreenPedestrian1;
    public GameObject LightGreenPedestrian2;

    public GameObject LightRedPedestrian1;
    public GameObject LightRedPedestrian2;

    public float TimeStayGreen;
    public float TimeStayOrange;
    public float TimeStayRed;

    public GameObject ColliderCars;

    // Use this for initialization
    void Start()
    {
        // Orange lasts at least 4 s; for example, green 10, orange 2 raised to 4 and red 15 give a
        // 29 s cycle.
        if (TimeStayOrange < 4) TimeStayOrange = 4;

        switch (StartStageEnum)
        {
            case StartStage.Off:
				StartCoroutine (RedLightCarOnCall ());
                break;

            case StartStage.On:
                StartCoroutine(GreenLightCarOnCall());
                break;
        }
    }

    public void CallGreen()
    {
        // Stopping every coroutine on this component first keeps a single chain running, since
        // each phase starts the next one before it ends.
        StopAllCoroutines();
        StartCoroutine(GreenLightCarOnCall());
    }

	public void CallRed()
	{
		StopAllCoroutines ();
		StartCoroutine (RedLightCarOnCall ());
	}
	//For green traffic lights
	public IEnumerator GreenLightCarOnCall ()
	{
		ColliderCars.GetComponent<Collider> ().enabled = false;
		OpenGreenCar ();
		CloseRedCar ();
		CloseOrangeCar ();
		OpenRedPedestrian();
		CloseGreenPedestrian();
		CurStage = CurrentStage.Green;
		// WaitForSeconds runs in scaled time, so the cycle halts while the game is paused.
		yield return new WaitForSeconds (TimeStayGreen);
		StartCoroutine(RedLightCarOnCall ());
	}

	public IEnumerator RedLightCarOnCall ()
	{
		CloseGreenCar ();
		CloseRedCar ();
        CloseGreenPedestrian();
        OpenRedPedestrian();
        // Pedestrians stay red during orange and turn green only once the cars see red.
        OpenOrangeCar ();
		CurStage = CurrentStage.Orange;
		yield return new WaitForSeconds (TimeStayOrange);
		CloseOrangeCar();
		CloseGreenCar ();
		OpenRedCar ();
        CloseRedPedestrian();
        OpenGreenPedestrian();
        CurStage = CurrentStage.Red;
		// The collider is switched on only after the orange phase, so coming from green it stays
		// off through orange.
		ColliderCars.GetComponent<Collider> ().enabled = true;
		yield return new WaitForSeconds (TimeStayRed);
		StartCoroutine(GreenLightCarOnCall ());
	}

    /// <summary>
    /// Each light helper checks both objects of its pair, so either one may be left unassigned.
    /// </summary>
    public void OpenRedCar()
    {
        if(LightRed1)
        {
            LightRed1.SetActive(true);
        }

        if(LightRed2)
        {
            LightRed2.SetActive(true);
        }
    }

    public void CloseRedCar()
    {
        if (LightRed1)
        {
            LightRed1.SetActive(false);
        }

        if (LightRed2)
        {
            LightRed2.SetActive(false);
        }
    }

    public void OpenGreenCar()
    {
        if (LightGreen1)
        {
            LightGreen1.SetActive(true);
        }

        if (LightGreen2)
        {
            LightGreen2.SetActive(true);
        }
    }

    public void CloseGreenCar()
    {
        if (LightGreen1)
        {
            LightGreen1.SetActive(false);
        }

        if (LightGreen2)
        {
            LightGreen2.SetActive(false);
        }
    }

    public void OpenOrangeCar()
    {
        if (LightOrange1)
        {
            LightOrange1.SetActive(true);
        }

        if (LightOrange2)
        {
            LightOrange2.SetActive(true);
        }
    }

    public void CloseOrangeCar()
    {
        if (LightOrange1)
        {
            LightOrange1.SetActive(false);
        }

        if (LightOrange2)
        {
            LightOrange2.SetActive(false);
        }
    }

    public void CloseGreenPedestrian()
    {
        if (LightGreenPedestrian1)
        {
            LightGreenPedestrian1.SetActive(false);
        }

        if (LightGreenPedestrian2)
        {
            LightGreenPedestrian2.SetActive(false);
        }
    }

    public void OpenGreenPedestrian()
    {
        if (LightGreenPedestrian1)
        {
            LightGreenPedestrian1.SetActive(true);
        }

        if (LightGreenPedestrian2)
        {
            LightGreenPedestrian2.SetActive(true);
        }
    }

    public void CloseRedPedestrian()
    {
        if (LightRedPedestrian1)
        {
            LightRedPedestrian1.SetActive(false);
        }

        if (LightRedPedestrian2)
        {
            LightRedPedestrian2.SetActive(false);
        }
    }

    public void OpenRedPedestrian()
    {
        if (LightRedPedestrian1)
        {
            LightRedPedestrian1.SetActive(true);
        }

        if (LightRedPedestrian2)
        {
            LightRedPedestrian2.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Red is the first member, so it is the value CurStage holds before any coroutine has run.
    /// </summary>
    public enum CurrentStage
    {
        Red,
        Orange,
        Green,
    }

    public enum StartStage
    {
        Off,
        On,
    }
}
