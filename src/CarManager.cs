/*
 * Scores the player car against driving rules and keeps its dashboard state current. Each frame,
 * Update reads the DashBoard speed, the lane, the steering, rain and lights. It then starts or
 * cancels named InvokeRepeating timers that add or remove points through the Playerpoints
 * component on the _Events object. Indicator and hazard blinking run as coroutines that share the
 * FlashLeft, FlashRight and Alarm flags. Fuel drains once a second, and FuelBar shows the level.
 * Start must run first, because it caches the Drivetrain, Axles and Playerpoints references that
 * almost every other method uses.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CarManager : MonoBehaviour {
	/// <summary>   
	/// 
	/// all My propertis and components
	/// 
	/// </summary>
	/// 

	public FuelTank MyTank;

	/// <summary>
	/// Fill amount mirrors current fuel over capacity; Update treats a value of 0 or below as an
	/// empty tank and uses 0.4 and 0.2 as colour thresholds.
	/// </summary>
	public Image FuelBar;

	/// <summary>
	/// Stretched along z in Update to the computed stopping distance, and hidden whenever the
	/// rounded speed is 0.
	/// </summary>
	public GameObject SafeAreaObject;

	public Collider BrakeCollider;

	public float wheelDiameter;

	/// <summary>
	/// Only the front axle's left wheel steering value is read, and its sign decides left or right
	/// turning.
	/// </summary>
	Axles MyAxles;

	/// <summary>
	/// Whatever is assigned in the inspector is replaced in Start by the Playerpoints found on
	/// _Events.
	/// </summary>
	public Playerpoints PointEvent;

	public bool StartAlarmOnsTART;

	/// <summary>
	/// Created from the Resources asset "LinesChecker" in Start and parented to this car, unless
	/// DontSpawnLineChecker is set.
	/// </summary>
	GameObject linesChecker;

	public bool DontSpawnLineChecker;

	/// <summary>
	/// While true, ChangeLane schedules no emergency-lane, shoulder or truck-lane penalties; when
	/// true at standstill, Update may open the second window.
	/// </summary>
	public bool CarDamaged;

	/// <summary>
	/// Update only opens the second window and scores the stopping place while this is false.
	/// </summary>
	public bool MadeChoice;

	/// <summary>   
	/// 
	/// ALARM
	/// </summary>
	/// 
	public GameObject LeftFlash;
	public GameObject RightFlash;

	List<GameObject> CarsIn = new List<GameObject> ();

	public bool FlashLeft;
	public bool FlashRight;
	public bool Alarm;

	/// <summary>
	/// Scales both the fuel drained per LosingFuel tick and the consumption figure shown;
	/// IncreaseFuelLoss doubles it.
	/// </summary>
	public float Multi = 1000;

	/// <summary>
	/// Fraction of tank capacity added by FillFuelPercent, so 0.1 adds a tenth of a full tank.
	/// </summary>
	public float ModFilling = 0.1f;

	/// <summary>
	/// Length in seconds of each on and each off phase of a blink; 0.5 gives one full blink per
	/// second.
	/// </summary>
	public float DelayTime = 0.5f;

	Drivetrain MyDriveTrain;

	public float speed;

	/// <summary>
	/// Tyre-road coefficient used in the braking distance formula in Update.
	/// </summary>
	public float friction = 0.66f;


	public GameObject WarningImage;

	public float SpeedLimit = 60;

	/// <summary>
	/// Seconds of continuous steering to one side, reset when steering returns to 0 or flips to the
	/// other side.
	/// </summary>
	float TurningLeftTime = 0;
	float TurningRightTime = 0;

	/// <summary>
	/// Seconds of straight driving, reset whenever an indicator is switched on.
	/// </summary>
	float movingforwardTime = 0;


	Text SpeedLimitText;


	public KeyCode LeftFlashKey = KeyCode.Z;
	public KeyCode RightFlashKey = KeyCode.C;
	public KeyCode AlarmKey = KeyCode.X;

	public KeyCode IncreaseGearKey = KeyCode.E;
	public KeyCode DecreaseGearKey = KeyCode.Q;


	//myUi

	public Text Consumption;


	/// <summary>
	/// Set only by ChangeLane; CheckingForRightLanes polls it.
	/// </summary>
	public LanesScript.Lane MyLane;

	public bool GoingWrong;


	public bool IngoreCheckStopAlarm;

	public bool IgnoreLaneCheckTruck;

	public GameObject[] LightControllers;

	public bool TruckCheckManual;

	/// <summary>
	/// Rounded speed copied from speed each frame and compared with Speedl, the copy of SpeedLimit.
	/// </summary>
	public float SpeedC; 
	public float Speedl;

	bool PassedSpeedLimit;

	public float SpeedRigx;
	public float SpeedRigz;

	/// <summary>
	/// Latch so the empty-tank penalty and pause happen only once.
	/// </summary>
	bool FuelEnd;


	/// <summary>
	/// Furthest z the car has reached; Update pauses the game once the car falls more than
	/// MaxDistanceDriveBack behind it.
	/// </summary>
	public float MaxZ;

	public float MaxDistanceDriveBack;

	public GameObject DangerousDriveMessage;

	public bool GameIsStopped;



	/// <summary>
	/// Order matters: the drivetrain and axles must be cached before ChangeAutomatic and before the
	/// first Update, and the tank is filled before LosingFuel first runs at time 0.
	/// </summary>
	private void Start(){
		LightControllers = GameObject.FindGameObjectsWithTag ("LightController");
		if (DontSpawnLineChecker == false) {
			linesChecker = Instantiate (Resources.Load ("LinesChecker")) as GameObject;
			linesChecker.transform.SetParent (transform, false);
		}




		MaxZ = transform.position.z;

		ChengeSpeedLimit (SpeedLimit);
		MyDriveTrain = GetComponent<Drivetrain> ();

		MyAxles = GetComponent<Axles> ();

		// FillFuel adds a full capacity and then clamps, so the tank always starts full whatever
		// _currentFuel held.
		FillFuel (MyTank._tankCapacity);


		InvokeRepeating ("LosingFuel", 0f, 1f);
		// ChangeAutomatic flips shifter and sets automatic to its opposite, so a drivetrain
		// starting with shifter false and automatic true ends with shifter true and automatic
		// false.
		if (MyDriveTrain.automatic) {

			ChangeAutomatic ();
		}

		PointEvent = GameObject.Find ("_Events").GetComponent<Playerpoints>();


		if (StartAlarmOnsTART)
			TurnOnAlarm ();

	}


	void BatteryDamaged(){
		// Started by string name, so it can only be stopped through the string overload of
		// StopCoroutine.
		StartCoroutine ("CheckingForRightLanes");
	}

	/// <summary>
	/// Polls once per second until the car is in Lane1 or Lane2, then shows the UI warning image
	/// once and ends.
	/// </summary>
	IEnumerator CheckingForRightLanes(){
		while (MyLane != LanesScript.Lane.Lane1 && MyLane != LanesScript.Lane.Lane2) {
			yield return new WaitForSeconds (1f);
		}

		MyUIController.UIController.WarningImage.SetActive (true);
	}

	void LosingFuel(){
		if (MyDriveTrain && GameObject.Find ("_Events").GetComponent<StartEngine> ().EngineIsOn == true) {
			// Example: speed 100 and currentConsumption 7.2 give 0.001 + 7.2/3600 = 0.003, which
			// Multi 1000 turns into 3 fuel units per second; the 0.001 drains fuel even at
			// standstill while the engine is on.
			float FuelUsed = (0.001f + (((speed / 100) * MyDriveTrain.currentConsumption) / 3600));
			MyTank._currentFuel -= FuelUsed * Multi;
			if (!FuelBar == false)
				FuelBar.fillAmount = MyTank._currentFuel / MyTank._tankCapacity;
		}
	}

	void IncreaseFuelLoss(){
		// Doubles the drain rate, revives the drivetrain and this component, and clears the damage
		// flag. It then starts a 2-point penalty every 60 seconds and ends the run after a random
		// 200 to 600 seconds.
		Multi = Multi * 2;
		MyDriveTrain.enabled = true;

		GetComponent<CarManager> ().enabled = true;
		MyUIController.UIController.WarningImage.SetActive (false);
		CarDamaged = false;
		InvokeRepeating ("DamageRemovePointsEngine", 0, 60);
		Invoke ("EndIt", UnityEngine.Random.Range (200f, 600f));
	}

	void DamageRemovePointsEngine(){
		PointEvent.RemovePoints (2, "ΒΛΑΒΗ ΣΤΟΝ ΚΙΝΗΤΗΡΑ");
	}


	void EndIt(){
		// Disables driving and this component, so Update stops running before the end screen is
		// shown.
		MyDriveTrain.enabled = false;
		GetComponent<CarManager> ().enabled = false;
		PointEvent.ShowTheEnd ();
	}

	/// <summary>
	/// Clamps only at capacity; a negative AddFuel is not bounded below.
	/// </summary>
	void FillFuel(float AddFuel){
		MyTank._currentFuel += AddFuel;

		if (MyTank._currentFuel > MyTank._tankCapacity)
			MyTank._currentFuel = MyTank._tankCapacity;
		if (FuelBar != false)
			FuelBar.fillAmount = MyTank._currentFuel / MyTank._tankCapacity;
	}

	void FillFuelPercent(){
		
		// Example: capacity 50 with ModFilling 0.1 adds 5 units, capped at 50.
		MyTank._currentFuel += MyTank._tankCapacity * ModFilling;

		if (MyTank._currentFuel > MyTank._tankCapacity)
			MyTank._currentFuel = MyTank._tankCapacity;
		if (FuelBar != false)
			FuelBar.fillAmount = MyTank._currentFuel / MyTank._tankCapacity;
	}

	void FillFuelMax(){
		MyTank._currentFuel = MyTank._tankCapacity;
		if (FuelBar != false)
			FuelBar.fillAmount = MyTank._currentFuel / MyTank._tankCapacity;
	}





	/// <summary>
	/// Stops every blink first so that only one blink coroutine runs, and does nothing if the left
	/// indicator is already flagged on.
	/// </summary>
	void TurnOnLeftFlash(){
		if (FlashLeft == false) {
			movingforwardTime = 0;
			TurnOffLeftFlash ();
			TurnOffRightFlash ();
			TurnOffAlarm ();
			StartCoroutine ("TurnOnLeftFlashCoroutine");
		}
	}

	void TurnOnRightFlash(){
		if (FlashRight == false) {
			movingforwardTime = 0;
			TurnOffLeftFlash ();
			TurnOffRightFlash ();
			TurnOffAlarm ();
			StartCoroutine ("TurnOnRightFlashCoroutine");
		}
	}

	void TurnOnAlarm(){
		if (Alarm == false) {
			TurnOffLeftFlash ();
			TurnOffRightFlash ();
			TurnOffAlarm ();
			StartCoroutine ("TurnOnAlarmCoroutine");
		}
	}

	/// <summary>
	/// StopCoroutine may interrupt the on phase, so the lamp is switched off explicitly.
	/// </summary>
	void TurnOffLeftFlash(){
		FlashLeft = false;
		StopCoroutine ("TurnOnLeftFlashCoroutine");
		LeftFlash.SetActive (false);
	}

	void TurnOffRightFlash(){
		FlashRight = false;
		StopCoroutine ("TurnOnRightFlashCoroutine");
		RightFlash.SetActive (false);
	}

	/// <summary>
	/// Hazard uses both lamps, so both are hidden when it is stopped.
	/// </summary>
	void TurnOffAlarm(){
		Alarm = false;
		StopCoroutine ("TurnOnAlarmCoroutine");
		LeftFlash.SetActive (false);
		RightFlash.SetActive (false);
	}

	/// <summary>
	/// The flag is set inside the coroutine, and the do-while gives at least one blink; clearing
	/// the flag ends the loop after the current off phase.
	/// </summary>
	IEnumerator TurnOnLeftFlashCoroutine(){
		FlashLeft = true;
		do {
			LeftFlash.SetActive (true);


			yield return new  WaitForSeconds (DelayTime);

			LeftFlash.SetActive (false);

			yield return new WaitForSeconds (DelayTime);

		} while (FlashLeft == true);
	}

	IEnumerator TurnOnRightFlashCoroutine(){
		FlashRight = true;
		do {
			RightFlash.SetActive (true);
			yield return new  WaitForSeconds (DelayTime);

			RightFlash.SetActive (false);

			yield return new WaitForSeconds (DelayTime);

		} while (FlashRight == true);
	}

	IEnumerator TurnOnAlarmCoroutine(){
		Alarm = true;
		do {
			LeftFlash.SetActive (true);
			RightFlash.SetActive (true);


			yield return new  WaitForSeconds (DelayTime);

			LeftFlash.SetActive (false);
			RightFlash.SetActive (false);

			yield return new WaitForSeconds (DelayTime);

		} while (Alarm == true);
	}





	/// <summary>
	/// While the hazard runs, pressing only records the flag without blinking, so PressAlarm can
	/// resume this indicator when the hazard is turned off.
	/// </summary>
	public void PressLeftFlash(){

		if (FlashLeft == false) {
			if (Alarm == false) {
				TurnOnLeftFlash ();
				TurnOffRightFlash ();
			} else {
				FlashLeft = true;
			}
		} else {
			TurnOffLeftFlash ();
		}

	}

	public void PressRightFlash(){
		if (FlashRight == false) {
			if (Alarm == false) {
				TurnOffLeftFlash ();
				TurnOnRightFlash ();
			} else {
				FlashRight = true;
			}
		} else {
			TurnOffRightFlash ();
		}

	}

	/// <summary>
	/// TurnOnAlarm clears both indicator flags through the TurnOff helpers, so they are saved first
	/// and restored afterwards. When the hazard goes off, left is resumed in preference to right.
	/// </summary>
	public void PressAlarm(){
		if (Alarm == false) {
			StopCoroutine ("TurnOnLeftFlashCoroutine");
			StopCoroutine ("TurnOnRightFlashCoroutine");
			bool left = FlashLeft, right = FlashRight;
			TurnOnAlarm ();
			FlashLeft = left;
			FlashRight = right;

		} else {
			TurnOffAlarm ();

			if (FlashLeft) {
				StartCoroutine ("TurnOnLeftFlashCoroutine");
			} else if (FlashRight) {
				StartCoroutine ("TurnOnRightFlashCoroutine");
			}
		}
	}

	public void IncreaseGear(){
		// Needs manual shifting, a gear index below gearRatios.Length and no shift in progress;
		// the cooldown restarts on each such press even when the shift itself is refused because
		// the cooldown is still running or the car is not on the ground.
		if (MyDriveTrain.shifter == true && MyDriveTrain.gear < MyDriveTrain.gearRatios.Length && MyDriveTrain.changingGear == false) {
			if (MyDriveTrain.CanShiftAgain == true && MyDriveTrain.OnGround () == true)
				MyDriveTrain.Shift (MyDriveTrain.gear + 1);
			MyDriveTrain.CanShiftAgain = false;
			MyDriveTrain.ShiftDelay = Time.time;
		}
	}

	public void DecreaseGear(){
		if (MyDriveTrain.shifter == true && MyDriveTrain.gear > 0 && MyDriveTrain.changingGear == false) {
			if (MyDriveTrain.CanShiftAgain == true && MyDriveTrain.OnGround () == true)
				MyDriveTrain.Shift (MyDriveTrain.gear - 1);
			MyDriveTrain.CanShiftAgain = false;
			MyDriveTrain.ShiftDelay = Time.time;
		}
	}



	/// <summary>
	/// Does nothing until Start has cached the drivetrain; each call swaps between manual and
	/// automatic.
	/// </summary>
	public void ChangeAutomatic(){
		if (MyDriveTrain) {
			MyDriveTrain.shifter = !MyDriveTrain.shifter;
			if (MyDriveTrain.shifter)
				MyDriveTrain.automatic = false;
			else
				MyDriveTrain.automatic = true;
		}
	}

	public void ChengeSpeedLimit(float newLimit){
		SpeedLimit = newLimit;
		// The text object named "SpeedLimit" is looked up once and then reused.
		if (SpeedLimitText == null) {
			SpeedLimitText = GameObject.Find ("SpeedLimit").GetComponent<Text> ();
		}
		if (SpeedLimitText != null) {
			SpeedLimitText.text = newLimit.ToString ();
		}
	}




	public void ChangeLane(LanesScript.Lane NewLane){

		// Re-entering the same lane changes nothing, including the timers below.
		if (MyLane == NewLane)
			return;
		LanesScript.Lane PreviousLane = MyLane;

		Debug.Log(PreviousLane.ToString() + " TO " + NewLane.ToString() + " " + FlashLeft.ToString() + " " + FlashRight.ToString());


		MyLane = NewLane;

			// Pairs in this list cost 1 point without FlashRight, and pairs in the next list cost
			// 1 point without FlashLeft; any other lane pair skips both checks.
			if (PreviousLane == LanesScript.Lane.Lane1 && NewLane == LanesScript.Lane.Lane2 ||
			    PreviousLane == LanesScript.Lane.Lane2 && NewLane == LanesScript.Lane.Lane3 ||
			    PreviousLane == LanesScript.Lane.Lane3 && NewLane == LanesScript.Lane.Lane4 ||
				PreviousLane == LanesScript.Lane.Lane3 && NewLane == LanesScript.Lane.EmergencyLane || 
				PreviousLane == LanesScript.Lane.Lane2 && NewLane == LanesScript.Lane.Neutral || 
				PreviousLane == LanesScript.Lane.Lane2 && NewLane == LanesScript.Lane.Ereisma) {
	
			if (FlashRight == false) {
				
				PointEvent.RemovePoints (1, "ΑΛΛΑΓΗ ΣΕ ΔΕΞΙΑ ΛΩΡΙΔΑ ΧΩΡIΣ ΦΛΑΣ");
			}

		} else if (PreviousLane == LanesScript.Lane.Lane2 && NewLane == LanesScript.Lane.Lane1 ||
			PreviousLane == LanesScript.Lane.Lane3 && NewLane == LanesScript.Lane.Lane2 ||
		    PreviousLane == LanesScript.Lane.Lane4 && NewLane == LanesScript.Lane.Lane3 ||
			PreviousLane == LanesScript.Lane.Neutral && NewLane == LanesScript.Lane.Lane3 ||
		   PreviousLane == LanesScript.Lane.EmergencyLane && NewLane == LanesScript.Lane.Lane3 ||
			PreviousLane == LanesScript.Lane.Ereisma && NewLane == LanesScript.Lane.Lane2) {
			if (FlashLeft == false) {
				
				PointEvent.RemovePoints (1, "ΑΛΛΑΓΗ ΣΕ ΑΡΙΣΤΕΡΗ ΛΩΡΙΔΑ ΧΩΡIΣ ΦΛΑΣ");
			}

		}

		// Entering Lane1 to Lane3 from Neutral scores 8 down or 5 up depending on FlashLeft;
		// Neutral to Lane3 also matches the list above, so with no left signal it costs 1 and then
		// 8.
		if (PreviousLane == LanesScript.Lane.Neutral && NewLane == LanesScript.Lane.Lane1 ||
		    PreviousLane == LanesScript.Lane.Neutral && NewLane == LanesScript.Lane.Lane2 ||
		    PreviousLane == LanesScript.Lane.Neutral && NewLane == LanesScript.Lane.Lane3) {
			if (FlashLeft == false) {
				
				GameObject.Find ("_Events").GetComponent<Playerpoints> ().RemovePoints (8, "ΜΗ ΑΣΦΑΛΗΣ ΕΙΣOΔΟΣ ΣΤΟΝ ΑΥΤΟΚΙΝΗΤΟΔΡΟΜΟ");
		

			} else {
				GameObject.Find ("_Events").GetComponent<Playerpoints> ().AddPoints (5, "ΑΣΦΑΛΗΣ ΕΙΣOΔΟΣ ΣΤΟΝ ΑΥΤΟΚΙΝΗΤΟΔΡΟΜΟ");
			}
		}

		// The IsInvoking guard stops duplicate timers; the first penalty comes 2 seconds after
		// entry and then every 10 seconds until any other lane change cancels it.
		if (NewLane == LanesScript.Lane.EmergencyLane && CarDamaged == false) {
			if (!IsInvoking ("IsEmergLaneCheck")) {
				InvokeRepeating ("IsEmergLaneCheck", 2f, 10f);

			}
		} else {
			CancelInvoke ("IsEmergLaneCheck");
		}

		if (NewLane == LanesScript.Lane.Ereisma && CarDamaged == false) {
			if (!IsInvoking ("IsEmergLaneCheckERISMA")) {
				InvokeRepeating ("IsEmergLaneCheckERISMA", 2f, 10f);

			}
		} else {
			CancelInvoke ("IsEmergLaneCheckERISMA");
		}




		// Applies only to the object named exactly "SC Truck", with a penalty every 2 seconds
		// while it stays in Lane1 or Lane2.
		if (IgnoreLaneCheckTruck == false) {
			if ((NewLane == LanesScript.Lane.Lane1 || NewLane == LanesScript.Lane.Lane2) && CarDamaged == false && gameObject.name == "SC Truck") {
				if (!IsInvoking ("iSWWRONGLANETRUCK")) {
					InvokeRepeating ("iSWWRONGLANETRUCK", 2f, 2f);

				}
			} else {
				CancelInvoke ("iSWWRONGLANETRUCK");
			}
		}

		// Every lane change restarts the timer, and only Lane1 lets Update accumulate it.
		if (NewLane == LanesScript.Lane.Lane1) {
			isIn3rdlane = true;
			TimeDrivein3rdlane = 0;
		} else {
			isIn3rdlane = false;
			TimeDrivein3rdlane = 0;
		}
	}

	[ContextMenu ("StopCarAlarm2")]
	void StopCarAlarm2(){
		// Refreshes the cached LightController objects on demand from the inspector context menu.
		LightControllers = GameObject.FindGameObjectsWithTag ("LightController");
	}

	[ContextMenu ("DriveOn3rdlane")]
	void DriveOn3rdlane(){
		PointEvent.RemovePoints (2, "Η ΑΡΙΣΤΕΡΗ ΛΩΡΙΔΑ ΣΤΟΝ ΑΥΤΟΚΙΝΙΤΟΔΡΟΜΟ ΕΙΝΑΙ ΜΟΝΟ ΓΙΑ ΠΡΟΣΠΕΡΑΣΗ");
	}
	
	[ContextMenu ("StopCarAlarm")]

	void StopCarAlarm()
	{
		
		
		PointEvent.RemovePoints (2, "ΔΕΝ ΕΝΕΡΓΟΠΟΙΗΣΑΤΕ ΤΑ ΦΩΤΑ ΕΚΤΑΤΗΣ ΑΝΑΓΚΗΣ");

	}





	void iSWWRONGLANETRUCK(){
		
		PointEvent.RemovePoints (1, "ΚΥΚΛΟΦΟΡΙΑ ΣΕ ΛΑΘΟΣ ΛΩΡΙΔΑ");

	}




	[ContextMenu ("IsEmergLaneCheckERISMA")]
	void IsEmergLaneCheckERISMA(){
	
		PointEvent.RemovePoints (2, "ΟΔΗΓΗΣΗ ΣΤΟ ΕΡΕΙΣΜΑ");


	}	
	
	[ContextMenu ("RainLightOff")]
	void RainLightOff()
	{
		PointEvent.RemovePoints (2, "ΟΔΗΓΗΣΗ ΜΕ ΒΡΟΧΗ ΧΩΡΙΣ ΦΩΤΑ");
	}
	
	[ContextMenu ("IsEmergLaneCheck")]
	void IsEmergLaneCheck(){
			// When _Events has an EngineError component, the penalty is skipped while the engine
			// reports an error; without that component it always applies.
			if(GameObject.Find ("_Events").GetComponent<EngineError>()){
				if (GameObject.Find ("_Events").GetComponent<EngineError>().EngineHaveError == false) {
				
					PointEvent.RemovePoints (3, "ΚΥΚΛΟΦΟΡΙΑ ΣΤΗ Λ.Ε.Α");

				}
			}else{
			
				PointEvent.RemovePoints (3, "ΚΥΚΛΟΦΟΡΙΑ ΣΤΗ Λ.Ε.Α");
			
		
			}
	
	}



	[ContextMenu ("IsOverTheSpeedLimit")]
	void IsOverTheSpeedLimit(){
		// TruckCheckManual suppresses both speed-limit penalties and rewards.
		if (TruckCheckManual == false) {
		PointEvent.RemovePoints (2, "ΠΑΡΑΒΙΑΣΗ ΟΡΙΟΥ ΤΑΧΥΤΗΤΑΣ");
		}
	}

	[ContextMenu ("IsUnderTheSpeedLimit")]
	void IsUnderTheSpeedLimit(){
		if (TruckCheckManual == false) {
			PointEvent.AddPoints(3,"ΕΝΤΟΣ ΟΡΙΟΥ ΤΑΧΥΤΗΤΑΣ");
	}
}







	public float TimeDrivein3rdlane;
	public bool isIn3rdlane;
	/// <summary>
	/// While true, Update does not schedule the engine-left-running penalty at standstill.
	/// </summary>
	public bool IsNearStop;

	void Update(){

		// Rain with the lights object inactive costs 2 points every 3 seconds, starting 3 seconds
		// after the condition begins.
		if (GameObject.Find ("_Events").GetComponent<EnableRain> ().RainIsOn && GameObject.Find ("_Events").GetComponent<LightsController> ().LightsObject.activeSelf == false) {
			if (!IsInvoking ("RainLightOff")) {
				InvokeRepeating ("RainLightOff", 3f, 3f);

			}
		} else {
			CancelInvoke ("RainLightOff");
		}

	


		if (isIn3rdlane) {
			TimeDrivein3rdlane += 1 * Time.deltaTime;
		}

		SpeedRigx = GetComponent<Rigidbody> ().velocity.x;
		SpeedRigz = GetComponent<Rigidbody> ().velocity.z;

			

		if (transform.position.z > MaxZ) {
			MaxZ = transform.position.z;
		}


		// Example: MaxZ 100 with MaxDistanceDriveBack 20 pauses the game and shows the message
		// once z drops below 80.
		if (transform.position.z < MaxZ - MaxDistanceDriveBack) {
			if (GameIsStopped == false) {
				Time.timeScale = 0;
				DangerousDriveMessage.SetActive (true);
				GameIsStopped = true;
			}
		}


		// More than 3 seconds in Lane1 starts a 2-point penalty every 2 seconds.
		if (TimeDrivein3rdlane > 3) {
			if (!IsInvoking ("DriveOn3rdlane")) {
				InvokeRepeating ("DriveOn3rdlane", 2f, 2f);

			}
		} else {
			CancelInvoke ("DriveOn3rdlane");
		}



		if (SpeedC > 20 && Alarm == true) {
			if (!IsInvoking ("DriveWithlIGHToN")) {
				InvokeRepeating ("DriveWithlIGHToN", 2f, 4f);

			}
		} else {
			CancelInvoke ("DriveWithlIGHToN");
		}


	

		// Standing at speed 2 or less without the hazard costs points after 4 seconds and every 5
		// seconds after that.
		if (SpeedC <= 2 && Alarm == false) {
			if (!IsInvoking ("StopCarAlarm")) {
				InvokeRepeating ("StopCarAlarm", 4f, 5f);

			}
		} else {
			CancelInvoke ("StopCarAlarm");
		}





		if (SpeedC > 20 && Alarm == true) {
			if (!IsInvoking ("DriveWithlIGHToN")) {
				InvokeRepeating ("DriveWithlIGHToN", 2f, 4f);

			}
		} else {
			CancelInvoke ("DriveWithlIGHToN");
		}

	
		// Uses the previous frame's SpeedC, because speed is refreshed further down in this
		// method.
		if (SpeedC < 1  && GameObject.Find ("_Events").GetComponent<StartEngine> ().EngineIsOn == true && IsNearStop == false) {
			if (!IsInvoking ("EngineStayOpenError")) {
				
				InvokeRepeating ("EngineStayOpenError", 3f, 3f);

			}

		} else {
			CancelInvoke ("EngineStayOpenError");
		}


		if (FuelBar != false) {
			// Runs once per run because of FuelEnd: 50 points are removed, the game is paused and
			// the Canvas child "Gas" is shown.
			if (FuelBar.fillAmount <= 0 && FuelEnd == false) {
				
				PointEvent.RemovePoints (50, "ΜΗ ΟΙΚΟΛΟΓΙΚΗ ΟΔΗΓΗΣΗ");
				Time.timeScale = 0;
				GameObject.Find ("Canvas").transform.FindChild ("Gas").gameObject.SetActive (true);
				FuelEnd = true;
			}



			if (FuelBar.fillAmount >= 0.4f) {
				if (GameObject.Find ("Fuel"))
				GameObject.Find ("Fuel").GetComponent < Image > ().color = Color.green;
			}

			if (FuelBar.fillAmount < 0.4f && FuelBar.fillAmount >= 0.2f) {
				if (GameObject.Find ("Fuel"))
				GameObject.Find ("Fuel").GetComponent < Image > ().color = new Color (1f, 0.5f, 0f);
			}

			if (FuelBar.fillAmount < 0.2f) {
				if (GameObject.Find ("Fuel"))
				GameObject.Find ("Fuel").GetComponent < Image > ().color = Color.red;
			}
		}


		if (Input.GetKeyDown(LeftFlashKey)) {

			PressLeftFlash ();


		}
		if (Input.GetKeyDown (AlarmKey)) {
			PressAlarm ();

		}

		if (Input.GetKeyDown (RightFlashKey)) {
			PressRightFlash ();

		}

		if (MyDriveTrain) {
			// Consumption is rounded to one decimal and scaled by Multi/100; for example 7.23 with
			// Multi 1000 shows 72 lt/h.
			Consumption.text = (Mathf.Round(MyDriveTrain.currentConsumption*10f)/10f * (Multi/100)).ToString () + "lt/h";
			if (MyDriveTrain.shifter == true) {
				if (MyDriveTrain.CanShiftAgain == false) {
					// The cooldown lasts 1.5 times shiftTime; with shiftTime 0.4, progress reaches
					// 1 after 0.6 seconds.
					MyDriveTrain.TimeToShiftAgain = Mathf.Clamp01 ((Time.time - MyDriveTrain.ShiftDelay) / (MyDriveTrain.shiftTime + MyDriveTrain.shiftTime / 2));
					if (MyDriveTrain.TimeToShiftAgain >= 1) {
						MyDriveTrain.CanShiftAgain = true;

					}
				}

				if (Input.GetKeyDown (DecreaseGearKey)) {
					DecreaseGear ();

				}

				if (Input.GetKeyDown (IncreaseGearKey)) {
					IncreaseGear ();

				}

			}





			speed = Mathf.Round( GameObject.Find ("DashBoard").GetComponent<DashBoard> ().digitalSpeedoVelo);
			SpeedC = speed;
			Speedl = SpeedLimit;
			// Above the limit, the reward timer is cancelled and a penalty runs every 3 seconds.
			// Between 5 and the limit, a reward runs every 10 seconds. From 1 to 5 the running
			// timer is kept, and only exactly 0 cancels both.
			if (SpeedC > Speedl) {
				if (IsInvoking ("IsUnderTheSpeedLimit")) {
					CancelInvoke ("IsUnderTheSpeedLimit");
				}
				if (!IsInvoking ("IsOverTheSpeedLimit")) {
					InvokeRepeating ("IsOverTheSpeedLimit", 3f, 3f);

				}



				PassedSpeedLimit = true;
			} else {
				if (SpeedC > 5) {
					if (IsInvoking ("IsOverTheSpeedLimit")) {
						CancelInvoke ("IsOverTheSpeedLimit");
					}
					if (!IsInvoking ("IsUnderTheSpeedLimit")) {
						InvokeRepeating ("IsUnderTheSpeedLimit", 10f, 10f);
					}
					PassedSpeedLimit = false;
				} else {
					if (SpeedC == 0) {
						CancelInvoke ("IsOverTheSpeedLimit");
						CancelInvoke ("IsUnderTheSpeedLimit");
					}
				}
			}

		
			if (speed == 0) {
				SafeAreaObject.SetActive (false);
	
				// Only for a damaged car on the ΑυτοκινητοδρομοςΑμυντικα seminar that has not yet
				// chosen: driving stops, the per-frame timers are cancelled, and the stop is
				// scored by whether the car is in EmergencyLane.
				if (CarDamaged == true && MadeChoice == false && RoadManager.MyRoad.SelectedSeminar == RoadManager.MainSeminars.ΑυτοκινητοδρομοςΑμυντικα) {
					MyUIController.UIController.SendMessage ("EnableSecondWindow");
					MyDriveTrain.enabled = false;
					GetComponent<CarManager> ().enabled = false;
					CancelInvoke ("EngineStayOpenError");
					CancelInvoke ("StopCarAlarm");
					CancelInvoke ("RainLightOff");
					CancelInvoke ("DriveOn3rdlane");
					if (MyLane != LanesScript.Lane.EmergencyLane) {
						
						PointEvent.RemovePoints (10, "ΣΤΑΜΑΤΗΣΕΣ ΠΑΡΑΝΟΜΑ");
					} else {
						PointEvent.AddPoints (10, "ΣΤΑΜΑΤΗΣΕΣ ΣΕ ΝΟΜΙΜΟ ΣΗΜΕΙΟ");

					}

				}
			} else {
				SafeAreaObject.SetActive (true);
			}






			// Steering checks run only while moving with a gear index other than 0.
			if (speed != 0 && MyDriveTrain.gear != 0) {
				if (MyAxles.frontAxle.leftWheel.steering == 0) {
					movingforwardTime += Time.deltaTime * 1f;
					if (TurningRightTime > 1 || movingforwardTime > 2) {
						if (FlashRight == true) {
						}
					}

					if (TurningLeftTime > 1 || movingforwardTime > 2) {
						if (FlashLeft == true) {
						}
					}
					TurningRightTime = 0;
					TurningLeftTime = 0;
				} else {
					movingforwardTime = 0;
				}
				// Accumulation stops once the time passes 1 second, so the penalty fires on
				// exactly one frame per turn; a hazard that is on counts as not signalling.
				if (MyAxles.frontAxle.leftWheel.steering < 0 && TurningLeftTime < 1) {
					TurningLeftTime += Time.deltaTime * 1f;
					TurningRightTime = 0;
					if (TurningLeftTime > 1) {
						if (Alarm || FlashLeft == false) {
							PointEvent.RemovePoints (4, "ΣΤΡΟΦΗ ΧΩΡΙΣ FLASH"); 
						}	
					}
				}
				if (MyAxles.frontAxle.leftWheel.steering > 0 && TurningRightTime < 1) {
					TurningRightTime += Time.deltaTime * 1f;
					TurningLeftTime = 0;
					if (TurningRightTime > 1) {
						if (Alarm || FlashRight == false) {
							PointEvent.RemovePoints (4, "ΣΤΡΟΦΗ ΧΩΡΙΣ FLASH"); 
						}		
					}

				}
			}


			// STOPING DISTANCE

			if (MyDriveTrain.gear != 0) {
				// Speed arrives in km/h, and a 1.5-second reaction time is assumed. Example: at 90
				// km/h, V is 25 m/s, braking is 625/(2×0.66×9.81) ≈ 48.3 and reaction is 37.5, for
				// a total of about 85.8.
				float V = speed/3.6f;

				float BrakingDistance = Mathf.Pow (V, 2) / (2 * friction * 9.81f);
				float ReactionDistance = V * 1.5f;
				float Total = BrakingDistance + ReactionDistance;

				SafeAreaObject.transform.localScale = new Vector3 (SafeAreaObject.transform.localScale.x, SafeAreaObject.transform.localScale.y, Total);
				// Centring the box at 2 + Total/2 puts its near end 2 units ahead of the car for a
				// mesh one unit long along z.
				SafeAreaObject.transform.localPosition = new Vector3 (SafeAreaObject.transform.localPosition.x, SafeAreaObject.transform.localPosition.y, 2 + Total / 2);
			} else {
				SafeAreaObject.transform.localScale = new Vector3 (SafeAreaObject.transform.localScale.x, SafeAreaObject.transform.localScale.y, 0);
				SafeAreaObject.transform.localPosition = new Vector3 (SafeAreaObject.transform.localPosition.x, SafeAreaObject.transform.localPosition.y, 2);

			}

		}
	}






	
	void DriveWithlIGHToN()
	{
		// Scheduled by Update every 4 seconds while the hazard is on above speed 20.
		PointEvent.RemovePoints (2,"ΟΔΗΓΗΣΗ ΜΕ ΑΝΑΜΜΕΝΑ ALARM");
	}
	





	[ContextMenu ("EngineStayOpen")]
	public void EngineStayOpenError(){
		
	GameObject.Find ("_Events").GetComponent<Playerpoints>().RemovePoints (2, "ΜΗ ΚΛΕΙΣΙΜΟ ΜΗΧΑΝΗΣ");
		}

	[ContextMenu("Pezodromio")]
	public void PezoError(){
		GameObject.Find ("_Events").GetComponent<Playerpoints>().RemovePoints (10, "ΠΑΤΗΣΕΣ ΠΕΖΟΔΡΟΜΙΟ");
		
	}

	[ContextMenu("RedLight")]
	public void RedLight(){
		// The pause comes before scoring and ending the scenario, so the scene stays frozen on the
		// end state.
		Time.timeScale = 0;
		GameObject.Find ("_Events").GetComponent<Playerpoints>().RemovePoints (20, "ΠΕΡΑΣΕΣ ΜΕ ΚΟΚΚΙΝΟ");
		GameObject.Find ("_Events").GetComponent<Playerpoints>().EndScenario();
	}                                 


	public void OnTriggerExit (Collider Other){
		// Fires when this Player-tagged car leaves any trigger named CarCollider.
		if (Other.name == "CarCollider" && gameObject.GetComponent<CarManager>() != false && gameObject.tag == "Player") {
			RedLight ();
			Debug.Log ("PASS WITH RED");

		}
	}

		public float RotateDifference;


	public void OnTriggerEnter(Collider Other ){

		if (Other.name == "Pezodromio" && gameObject.GetComponent<CarManager>()  != false && gameObject.tag == "Player") {
			PezoError ();
			Debug.Log ("PEZO ON");

		}

		if (Other.tag == "RotationCheck") {
			float a = Other.GetComponent<CheckCarRotatio>().RotationCheck;
			float b = gameObject.transform.eulerAngles.y;
			// Difference between the trigger's stored angle and the car's yaw; for example 180 and
			// 10 give 170, which exceeds 100 and is only logged.
			RotateDifference = a-b;
			Debug.Log (RotateDifference);
			if (RotateDifference > 100) {
				Debug.Log ("OPPOSIDE");
			}
		}
	}
}
