/*
 * Waits for the player to press 1 or 2. It then enables that car's driving components, swaps the
 * menu camera and audio listener for that car's own, and shows the car's dashboard and the canvas.
 * The CamSwitcher on this same object holds the cameras.
 */
using UnityEngine;


public class CarSelector : MonoBehaviour {
	bool CarSelected;
	public GameObject Car1;
	public GameObject Car2;
	public GameObject Car1Dashboard;
	public GameObject Car2Dashboard;
	public GameObject Canvas;


	void Update () {

		// CarSelected latches after the first pick, so later key presses do nothing for the rest
		// of this component's life.
		if(!CarSelected)
		{
			if (Input.GetKeyDown(KeyCode.Alpha1))
			{

			Car1.GetComponent<Drivetrain>().enabled = true;
			Car1.GetComponent<CarManager>().enabled = true;
			CarSelected = true;

				GetComponent<CamSwitcher>().MenuCam.enabled = false;
                GetComponent<CamSwitcher>().CarCam1.enabled = true;

                Car1Dashboard.SetActive(true);
				Canvas.SetActive(true);
					
					// Only the listener moves across, so one AudioListener stays enabled.
					GetComponent<CamSwitcher>().MenuCam.GetComponent<AudioListener>().enabled = false;
                    GetComponent<CamSwitcher>().CarCam1.GetComponent<AudioListener>().enabled = true;


			}

			if (Input.GetKeyDown(KeyCode.Alpha2))
			{
			Car2.GetComponent<Drivetrain>().enabled = true;
			Car2.GetComponent<CarManager>().enabled = true;
			CarSelected = true;
			
			GetComponent<CamSwitcher>().MenuCam.enabled = false;
            GetComponent<CamSwitcher>().CarCam2.enabled = true;
            Car2Dashboard.SetActive(true);
			Canvas.SetActive(true);
					
				GetComponent<CamSwitcher>().MenuCam.GetComponent<AudioListener>().enabled = false;
                GetComponent<CamSwitcher>().CarCam2.GetComponent<AudioListener>().enabled = true;


            }

		}
	
	}
}
