// Stand-in for the vehicle physics package: plain, no physics engine. The Drivetrain moves the car
// through its Rigidbody's velocity along transform.forward, Axles turns it by the steering of its
// gripping front wheels, AxisCarController feeds both from the input axes (late by
// DelayedResponsesMode.Configurations.InputDelay), DashBoard shows the speed of the car it is given.
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using DelayedResponsesMode;

namespace UnityStandardAssets.Vehicles.Car
{
	public class Wheel : MonoBehaviour {
		public float steering;
		public bool grip = true;

		public void SlideTires () {
			grip = false;
		}
	}
}

[System.Serializable]
public class Axle {
	public Wheel leftWheel;
	public Wheel rightWheel;
}

public class Axles : MonoBehaviour {
	public Axle frontAxle = new Axle ();
	public float turnRate = 2f; // degrees a second per m/s of speed at full lock

	void Update () {
		float steer = 0, count = 0;
		foreach (Wheel w in new Wheel[] { frontAxle.leftWheel, frontAxle.rightWheel }) {
			if (w == null) continue;
			count++;
			if (w.grip) steer += Mathf.Clamp (w.steering, -1f, 1f);
		}
		if (count == 0) return;
		float v = Vector3.Dot (GetComponent<Rigidbody> ().velocity, transform.forward);
		transform.Rotate (0, steer / count * turnRate * v * Time.deltaTime, 0);
	}
}

public class Drivetrain : MonoBehaviour {
	public float[] gearRatios = { -3.5f, 0f, 3.5f, 2.2f, 1.5f, 1.1f, 0.9f };
	public int gear = 2;
	public bool shifter = true, automatic, changingGear;
	public float shiftTime = 0.5f;
	public bool CanShiftAgain = true;
	public float ShiftDelay, TimeToShiftAgain;
	public float throttle, brake; // 0..1, set by AxisCarController
	public float topSpeed = 50f; // m/s at ratio 1: a gear tops out at topSpeed / |ratio|
	public float power = 1.2f; // m/s² per unit of ratio at full throttle from a standstill
	public float brakeDeceleration = 8f, rollDeceleration = 0.8f;
	public float idleRPM = 800f, maxRPM = 6500f, rpm;
	public float idleConsumption = 0.8f, maxConsumption = 20f, currentConsumption; // litres an hour
	float shiftEnd;

	public bool OnGround () {
		return true;
	}

	public void Shift (int newGear) {
		if (newGear < 0 || newGear >= gearRatios.Length || newGear == gear) return;
		gear = newGear;
		changingGear = true;
		shiftEnd = Time.time + shiftTime;
	}

	float Top (float ratio) {
		return ratio == 0 ? 0 : topSpeed / Mathf.Abs (ratio);
	}

	void Update () {
		if (changingGear && Time.time >= shiftEnd) changingGear = false;
		Rigidbody body = GetComponent<Rigidbody> ();
		float v = Vector3.Dot (body.velocity, transform.forward);
		if (automatic && !changingGear && gearRatios [gear] > 0) {
			int pick = gear; // the lowest forward gear whose top the speed is under, else the highest
			for (int i = 0; i < gearRatios.Length; i++) {
				if (gearRatios [i] <= 0) continue;
				pick = i;
				if (Mathf.Abs (v) < 0.9f * Top (gearRatios [i])) break;
			}
			if (pick > gear || Mathf.Abs (v) < 0.6f * Top (gearRatios [pick])) Shift (pick); // down only well below
		}
		float ratio = gearRatios [gear], top = Top (ratio), s = Mathf.Sign (ratio);
		float drive = changingGear ? 0 : throttle;
		bool driving = drive > 0 && ratio != 0 && v * s < top;
		if (driving) v += s * drive * power * Mathf.Abs (ratio) * Mathf.Clamp01 (1 - v * s / top) * Time.deltaTime;
		float slow = (brake * brakeDeceleration + (driving ? 0 : rollDeceleration)) * Time.deltaTime;
		v = Mathf.Abs (v) > slow ? v - Mathf.Sign (v) * slow : 0;
		body.velocity = transform.forward * v;
		rpm = idleRPM + (maxRPM - idleRPM) * Mathf.Clamp01 (ratio == 0 ? throttle : Mathf.Abs (v) / top);
		currentConsumption = idleConsumption + maxConsumption * throttle * rpm / maxRPM;
	}
}

public class AxisCarController : MonoBehaviour {
	Queue<(float time, float vertical, float horizontal)> inputs = new Queue<(float, float, float)> ();
	float vertical, horizontal;

	void Update () {
		bool allow = Configurations.AllowInput;
		inputs.Enqueue ((Time.time, allow ? Input.GetAxis ("Vertical") : 0, allow ? Input.GetAxis ("Horizontal") : 0));
		while (inputs.Count > 0 && inputs.Peek ().time <= Time.time - Configurations.InputDelay) {
			var i = inputs.Dequeue ();
			vertical = i.vertical;
			horizontal = i.horizontal;
		}
		Apply ();
	}

	void OnDisable () {
		inputs.Clear ();
		vertical = horizontal = 0;
		Apply ();
	}

	void Apply () {
		Drivetrain d = GetComponent<Drivetrain> ();
		if (d != null) {
			d.throttle = Mathf.Clamp01 (vertical);
			d.brake = Mathf.Clamp01 (-vertical);
		}
		Axles a = GetComponent<Axles> ();
		if (a == null) return;
		if (a.frontAxle.leftWheel != null) a.frontAxle.leftWheel.steering = Mathf.Clamp (horizontal, -1f, 1f);
		if (a.frontAxle.rightWheel != null) a.frontAxle.rightWheel.steering = Mathf.Clamp (horizontal, -1f, 1f);
	}
}

public class FuelTank : MonoBehaviour {
	public float _tankCapacity = 50f;
	public float _currentFuel;
}

// Reads its car each time it is asked, so the speed is never a frame late; the scene sets car.
public class DashBoard : MonoBehaviour {
	public Rigidbody car;

	public float digitalSpeedoVelo {
		get { return car == null ? 0f : car.velocity.magnitude * 3.6f; }
	}
}

public class CarDamage : MonoBehaviour {
	public int NumberOfCrashes;

	void OnCollisionEnter (Collision collision) {
		NumberOfCrashes++;
	}
}
