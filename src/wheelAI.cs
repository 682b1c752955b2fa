/*
 * Drives a wheeled vehicle along the Bezier lanes of laneScript. Update tracks a short window of
 * the current curve from parameterL to parameter and moves on to a random connected lane at the
 * curve's end. It steers wheels 0 and 1 from lateral and heading error, and sets torque from
 * speed, obstacles ahead and any light stop. OnTriggerStay starts that stop when the car is in a
 * trigger under a traffic light in state 0.
 */
using UnityEngine;

public class wheelAI : MonoBehaviour 
{
	public WheelCollider[] wheel;
	
	public float maxTorque = 50f;
	public float maxSpeed = 10f;
	public float speedTweak = 0.5f;
	
	public float kDeviation = 0.5f; 
	public float kAngle = 3f;
	
	public float kDeltaAng = 0.2f;
	public float kDeltaDev = 0.5f;

	/// <summary>
	/// Reset every Update and summed from several checks; stopFactor brakes first, and slowFactor
	/// only applies above 20% of maxSpeed.
	/// </summary>
	float slowFactor = 0f;
	float stopFactor = 0f;
	
	public bool stop = false;

	public laneC laneScript;

	public int currentWay;
	int[] newWays;

	public float currentSteer = 0f;
	float oldSteer = 0f;
	
	float oldDev = 0f;
	
	bool lightProcedure = false;
	float stopTime;
	
	public float parameterL = 0f;
	public float parameter = 0.01f;
	public float stepSize = 0.01f;
	
	public float distCovered = 0f;
	
	Vector3 dirVec;
	
	Vector3 laneVec;
	public float laneVecM;
	
	public float laneSide = 1f;
	
	float laneTime = 0f;
	float laneChangeTime = 0f;
	
	float oldAng;
	
	public Vector3 stoppingLine;
	public Vector3 stoppingStraight;
	public Vector3 lightPos;

	void Start()  {
		newWays = new int[laneScript.wp.Length];
		
		transform.position = laneScript.cb[currentWay].GetPosition(parameterL) + Vector3.up * 2f;
		transform.rotation = Quaternion.LookRotation(laneScript.cb[currentWay].GetPosition(parameterL + 0.01f) - laneScript.cb[currentWay].GetPosition(parameterL), Vector3.up);
	}

	void Update() {
		slowFactor = 0f;
		stopFactor = 0f;

		// The next lane is drawn from those whose startNo equals this lane's endNo; with none,
		// stop is set, and this class never clears it.
		if ((parameter > 1f - stepSize) || parameter > 0.99f) {
			int j = 0;
			bool found = false;
			for (int k = 0; k < laneScript.wp.Length; k ++) {
				if (laneScript.wp[currentWay].endNo == laneScript.wp[k].startNo) {
					parameter = 0.01f;
					parameterL = 0f;
					
					newWays[j] = k;
					j ++;
					found = true;
				}
			}
			
			if (found) {
				currentWay = newWays[Random.Range(0,j)];
				if (laneScript.wp[currentWay].doubleLane) {
					if (Random.value < 0.5f) {
						laneSide = -1;
					}
				}
				
				// Aims at about 4 world units per step, for example a midpoint speed of 40 gives
				// 4/40 - 0.01 = 0.09, with a floor of 0.005.
				float currentSpeed = laneScript.cb[currentWay].GetVelocity(0.5f).magnitude;
				if (currentSpeed > 4f) {
					stepSize = 4f / currentSpeed - 0.01f;
				} else {
					stepSize = 0.1f;
				}
				if (stepSize < 0.005f) stepSize = 0.005f;
			} else stop = true;
		}
		
		if (parameter > 0.85f) {
			slowFactor += 10f;
		}
		
		RaycastHit hit;
		
		// A hit within 6 units adds maxTorque * 4 of braking; farther hits add maxTorque *
		// distance / 20, for example 25 at 10 units with maxTorque 50.
		if (Physics.SphereCast(transform.position + transform.up, 0.7f, 5f * transform.forward + Random.insideUnitSphere * 0.4f, out hit, 20f)) {
			if (hit.distance > 6) {
				slowFactor += maxTorque * hit.distance / 20f;
			} else if (hit.distance <= 6f)
				stopFactor += maxTorque * 4f;
		}

		Vector3 cLaneVec = Vector3.zero;
		
		if (laneScript.wp[currentWay].doubleLane) {
			float laneWidth = laneScript.wp[currentWay].laneWidth;

			// The Clamp01 ramp regrows the sideways offset from zero over 2 seconds after each
			// switch, so the car drifts through the centre line to the other side.
			cLaneVec = Vector3.Cross(laneScript.cb[currentWay].GetVelocity(parameter).normalized, Vector3.up).normalized;
			cLaneVec *= laneWidth * Mathf.Clamp01(laneTime * 0.5f);
			laneTime += Time.deltaTime;
			
			if (laneTime > laneChangeTime) 
				if (!Physics.Raycast(transform.position, (-cLaneVec + transform.forward * 2f) * laneSide, laneWidth * 1.4f) && !Physics.Raycast(transform.position, (-cLaneVec - transform.forward * 2f) * laneSide, laneWidth * 1.4f)) {
					laneChangeTime = Random.Range(5f,20f);
					laneTime = 0f;
					laneSide *= -1;
				}	
		}

		Vector3 startPos = laneScript.cb[currentWay].GetPosition(parameterL) + cLaneVec * laneSide;
		Vector3 endPos = laneScript.cb[currentWay].GetPosition(parameter) + cLaneVec * laneSide;

		startPos.y = transform.position.y;
		endPos.y = transform.position.y;

		laneVec = startPos - endPos;
		laneVecM = laneVec.magnitude;

		dirVec = startPos - transform.position;
		
		// Distance past startPos toward endPos; beyond the window length the window moves on by
		// stepSize, and below zero it steps back.
		distCovered = Vector3.Dot(dirVec, laneVec.normalized);
		
		if (distCovered > laneVecM) {
			parameterL = parameter;
			parameter += stepSize;
		} else if (distCovered < 0) {
			if (parameter > stepSize) {
				parameter = parameterL;
				parameterL -= stepSize;
			}
		}
		
		if (dirVec.magnitude > 200f) {
			if (Time.time > 10f) {
				stop = true;
			}
		}
		
		float dev = Vector3.Dot(dirVec, transform.right);
		float gtAngle = Vector3.Angle(-laneVec, transform.forward) * Mathf.Sign(Vector3.Dot(-laneVec, transform.right));
		float deltaGtAngle = gtAngle - oldAng;
		float deltaDev = dev - oldDev;
		
		// Cubic in the sideways error dev, for example dev = 1 gives 3.595; the sum below adds the
		// heading angle and both rates of change.
		float lockedDeviation = 3.20635f * dev + 0f * dev * dev + 0.388889f * Mathf.Pow(dev, 3);

		currentSteer = lockedDeviation * kDeviation + kAngle * gtAngle + kDeltaAng * deltaGtAngle / Time.deltaTime + kDeltaDev * deltaDev / Time.deltaTime;
		oldAng = gtAngle;
		
		if (currentSteer > 20f) currentSteer = 20f;
		else if (currentSteer < -20f) currentSteer = -20f;
		
		
		// Eases steering by deltaTime * 2 per frame, about 0.033 at 60 frames per second; slow
		// frames skip the easing.
		if (Time.deltaTime < 0.05f) {
			currentSteer = Mathf.Lerp(oldSteer, currentSteer, Time.deltaTime * 2f);
		}
		
		if (lightProcedure) {
			// Distance along the light's forward axis: within 5 units the car brakes, and farther
			// out it is slowed, until the light's remaining time runs out.
			float lightDistance = Vector3.Dot(stoppingStraight, transform.position - lightPos);
			
			stopTime -= Time.deltaTime;

			if (stopTime > 0 && lightDistance < 5f) {
				stopFactor += maxTorque * 2f;
			} else if (stopTime > 0 && lightDistance >= 5f) {
				slowFactor += maxTorque * 2f;
			} else {
				lightProcedure = false;
			}
		}
		
		if (stop == false) {
			for (int i = 0; i < 4; i ++) {
				if (i < 2) {
					wheel[i].steerAngle = currentSteer;
				} else {
					// For example, speedTweak 0.5, maxSpeed 10, speed 5 and maxTorque 50 give
					// 12.5; above maxSpeed the torque turns negative.
					float slowing = speedTweak * (-GetComponent<Rigidbody>().velocity.magnitude + maxSpeed) / maxSpeed;
					float moveForward = maxTorque * slowing;
					
					if (moveForward > maxTorque) moveForward = maxTorque;
					
					wheel[i].motorTorque = moveForward;
					
					if (stopFactor > 0f) {
					
						wheel[i].brakeTorque = stopFactor;
					} else if (GetComponent<Rigidbody>().velocity.magnitude > maxSpeed * 0.2f) {
						wheel[i].brakeTorque = slowFactor;
					} else {
						wheel[i].brakeTorque = 0f;
					}
				}
			}
		} else {
			for (int i = 0; i < 4; i ++) {
				wheel[i].brakeTorque = maxTorque * 3f;
			}
		}
		oldSteer = currentSteer;
		oldDev = dev;
	}

	void OnTriggerStay(Collider other) {
		trafficLightControl lightControl = other.transform.parent.gameObject.GetComponent<trafficLightControl>();
		
		if (lightControl != null) {
			if (lightControl.lightState == 0) {
				lightProcedure = true;
				lightPos = lightControl.transform.position;
				
				stoppingLine = lightControl.transform.right;
				stoppingStraight = lightControl.transform.forward;
				
				stopTime = lightControl.nextLightTime - Time.time;
			}
		}
	}
}
