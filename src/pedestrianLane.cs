/*
 * Builds cubic Bezier walking lanes from waypoint transforms, spawns pedestrians on them and moves
 * them each frame. Nothing runs until startBuilding is set; the next Update then calls Make once,
 * which fills the curves, ground heights, line renderers and pedestrians that Update uses from
 * then on. Pedestrians are tracked by parallel arrays holding lane index, curve parameter and
 * crossing state. Each one either follows its lane at ground height or walks across the road and
 * back.
 */
using UnityEngine;

public class pedestrianLane : MonoBehaviour 
{
	public CubicBezier[] cb;
	public Waypoints[] wp;

	public float speed = 1f;

	public Transform roadCrossingIndicator;

	public GameObject emptyPrefab;
	public GameObject midPrefab;
	public GameObject HumanPrefab;
	
	Transform[] Humans;
	float[] HumansParameter;
	int[] HumansWay;

	LineRenderer[] lineRen;
	
	public int noOfHumans = 10;

	public int lengthLine = 100;
	float ratio = 0.01f;

	/// <summary>
	/// Ground offset below each lane at t = j * 0.05 for j from 0 to 19; a positive value means the
	/// ground lies below the curve.
	/// </summary>
	float[,] heightMap;

	Vector3 crossDir;

	public Material lineMat;

	public float crossTime = 0.05f;

	public bool[] crossing;
	public bool[] returning;

	public Vector3[] crossInitPos;

	public bool updateLanes;

	public bool startBuilding = false;
	public bool built = false;

	void Make () {
		built = true;

		Humans = new Transform[noOfHumans];
		HumansParameter = new float[noOfHumans];
		HumansWay = new int[noOfHumans];

		lineRen = new LineRenderer[wp.Length];

		cb = new CubicBezier[wp.Length];

		heightMap = new float[wp.Length,20];

		crossing = new bool[noOfHumans * wp.Length];
		returning = new bool[noOfHumans * wp.Length];

		crossInitPos = new Vector3[noOfHumans * wp.Length];

		crossDir = roadCrossingIndicator.position - wp[0].startBez.position;
		
		for (int i = 0; i < wp.Length; i ++) {
			// Missing control points are created at the segment ends, so the first curve built is
			// a straight line; they then move to the midpoint, which is where straight lanes keep
			// them.
			if (wp[i].m1 == null) {
				wp[i].autoMid = true;
				GameObject automid = Instantiate(midPrefab, wp[i].startBez.position, transform.rotation) as GameObject;
				automid.name = "autoMid1_" + i;
				automid.transform.parent = wp[i].startBez;
				wp[i].m1 = automid.transform;
			}
			
			if (wp[i].m2 == null) {
				wp[i].autoMid = true;
				GameObject automid = Instantiate(midPrefab, wp[i].endBez.position, transform.rotation) as GameObject;
				automid.name = "autoMid2_" + i;
				automid.transform.parent = wp[i].endBez;
				wp[i].m2 = automid.transform;
			}
			
			
			GameObject lrO = Instantiate(emptyPrefab, transform.position, transform.rotation) as GameObject;
			lineRen[i] = lrO.AddComponent<LineRenderer>();
			lineRen[i].material = lineMat;
			
			cb[i] = new CubicBezier(wp[i].startBez.position, 
			                        wp[i].endBez.position, 
			                        wp[i].m1.position, 
			                        wp[i].m2.position);
			
			if (wp[i].autoMid) {
				wp[i].m1.position = 0.5f * (wp[i].startBez.position + wp[i].endBez.position);
				wp[i].m2.position = 0.5f * (wp[i].startBez.position + wp[i].endBez.position);
			}
		}
		
		// Curved auto lanes set each control point by mirroring a point of a connecting lane
		// through their own endpoint, which carries the tangent across the joint. Only the first
		// match is used, and earlier lanes have already been rebuilt, so the results depend on
		// lane order.
		for (int i = 0; i < wp.Length; i ++) {
			int[] nxt = new int[wp.Length]; int[] prv = new int[wp.Length];
			
			if (wp[i].autoMid && !wp[i].straight) {
				int j =0; 
				bool nxtFound = false;
				for (int k = 0; k < wp.Length; k ++) {
					if (wp[i].startNo == wp[k].endNo) {
						nxt[j] = k; j++; 
						nxtFound = true;
					}
				}
				j=0;
				bool prvFound = false;
				for (int k = 0; k < wp.Length; k ++) {
					if (wp[i].endNo == wp[k].startNo) {
						prv[j] = k; j++; 
						prvFound = true;
					}
				}
				
				float ratio1 = 0.9f;
				float ratio2 = 0.1f;
				
				// ratio1 and ratio2 carry over between passes, which refines where the neighbour
				// is sampled; for example, a speed ratio of 2 gives ratio1 = 1 - 0.2 = 0.8.
				for (int l = 0; l < 10; l ++) {
					if (nxtFound) {
						for (int n = 0; n < 2; n ++) {
							ratio1 = Mathf.Abs(cb[i].GetVelocity(0.1f).magnitude / cb[nxt[0]].GetVelocity(ratio1).magnitude);
							if (ratio1 > 10f) ratio1 = 10f;
							if (ratio1 < 1f) ratio1 = 1f;
							ratio1 = 1f - 0.1f * ratio1;
						}		
						wp[i].m1.position = wp[i].startBez.position + (wp[i].startBez.position - cb[nxt[0]].GetPosition(ratio1));		
					}
				
					if (prvFound) {
						for (int n = 0; n < 2; n ++) {
							ratio2 = Mathf.Abs(cb[i].GetVelocity(0.9f).magnitude / cb[prv[0]].GetVelocity(ratio2).magnitude);
							ratio2 = Mathf.Clamp(ratio2, 0f, 1f);
						}
						wp[i].m2.position = wp[i].endBez.position + (wp[i].endBez.position - cb[prv[0]].GetPosition(ratio2));
					}
				}
			}
			
			cb[i] = new CubicBezier(wp[i].startBez.position, 
			                        wp[i].endBez.position, 
			                        wp[i].m1.position, 
			                        wp[i].m2.position);
		}
		
		for (int i = 0; i < wp.Length; i ++) {
			for (int j = 0; j < 20; j ++) {
				Vector3 newPos = cb[i].GetPosition(j*0.05f);
				RaycastHit hit;
				// Casts down from 10 units above the curve point; subtracting 10 leaves the
				// ground's depth below that point. A miss records 0.
				if (Physics.Raycast(newPos + Vector3.up * 10f, -Vector3.up * 20f, out hit)) {
					heightMap[i, j] = hit.distance - 10f;
				} else {
					heightMap[i, j] = 0f;
				}
			}
		}
		
		// Makes up to 100 random picks until no placed pedestrian is within 4 units; if every pick
		// fails, the last one stands.
		for (int i = 0; i < noOfHumans; i ++) {
			Vector3 HumanPos = Vector3.zero;
			for (int j = 0; j < 100; j ++) {
				HumansWay[i] = Random.Range(0, wp.Length);
				HumansParameter[i] = Random.value;
				HumanPos = cb[HumansWay[i]].GetPosition(HumansParameter[i]);
				bool tooClose = false;
				for (int k = 0; k < i; k ++) {
					if ((Humans[k].position - HumanPos).magnitude < 4f) {
						tooClose = true;
						break;
					}
				}
				if (tooClose == false) break;
			}
			
			// For example, parameter 0.37 gives (int)(7.4 - 0.02), which is sample 7.
			int h = (int)(HumansParameter[i] / 0.05f - HumansParameter[i] % 0.05f);
			float dist = 0f;
			if (h < 19) {
				dist = (heightMap[HumansWay[i], h] + heightMap[HumansWay[i], h+1] * (HumansParameter[i] % 0.05f));
			} else {
				dist = 0f;
			}
			GameObject HumanO = Instantiate(HumanPrefab, HumanPos - Vector3.up * (dist - 1.5f), transform.rotation) as GameObject;
			HumanO.name = "human_" + i;
			HumanO.transform.parent = transform;
			Humans[i] = HumanO.transform;
		}
	}

	void Update() {
		if (startBuilding == true && built == false) {
			Make ();
		}
		
		if (built) {
			for (int l = 0; l < noOfHumans; l ++) {
				// Wraps to parameter 0 on the next lane index, following array order rather than
				// startNo/endNo links.
				if (HumansParameter[l] > 0.99f) {
					HumansParameter[l] = 0f;
					if (HumansWay[l] == wp.Length - 1) HumansWay[l] = 0;
					else HumansWay[l]++;
				}
				
				if (Time.time > 1f) {
					// After the first second, a walker starts crossing with chance deltaTime /
					// crossTime per frame, for example 0.016 / 0.05 = 0.32. It goes out along
					// crossDir at 1 unit per second for crossDir's length, then comes back to
					// within 3% of that length of its start. A ray 2 units ahead blocks the step
					// but not the turn.
					if (crossing[l] || (Time.deltaTime / crossTime > Random.value)) {
						if (crossing[l] == false) {
							crossing[l] = true;
							crossInitPos[l] = Humans[l].position;
						}
						if (!returning[l] && (Humans[l].position - crossInitPos[l]).magnitude < (crossDir).magnitude) {
							if (!Physics.Raycast(Humans[l].position, crossDir, 2f)) {
								Humans[l].position += crossDir.normalized * Time.deltaTime;
							}
							Humans[l].LookAt(Humans[l].position + crossDir);
						} else if (returning[l] == true) {
							if ((Humans[l].position - crossInitPos[l]).magnitude > crossDir.magnitude * 0.03f) {
								if (!Physics.Raycast(Humans[l].position, -crossDir, 2f)) {
									Humans[l].position -= crossDir.normalized * Time.deltaTime;
								}
								Humans[l].LookAt(Humans[l].position - crossDir);
							} else {
								crossing[l] = false;
								returning[l] = false;
							}
						} else returning[l] = true;
						continue;
					}
				}
				
				Vector3 newVel = cb[HumansWay[l]].GetVelocity(HumansParameter[l]);
				float velM = newVel.magnitude;
				
				// Dividing by the curve speed makes each step about speed * 0.003 world units,
				// however the curve is parameterised.
				HumansParameter[l] += speed * 0.003f / velM;
				
				Vector3 newPos = cb[HumansWay[l]].GetPosition(HumansParameter[l]);
				
				int h = (int)(HumansParameter[l] / 0.05f - HumansParameter[l] % 0.05f);
				
				float height = 0f;
				float height1 = heightMap[HumansWay[l], h];
				float height2 = 0f;
				if (h < 19) { 
					height2 = heightMap[HumansWay[l], h+1]; 
				} else {
					height2 = height1;
				}
				height = Mathf.Lerp(height1, height2, (HumansParameter[l] % 0.05f) / 0.05f);

				
				Humans[l].position = newPos - (Vector3.up * (height - 0.5f));
				Humans[l].LookAt(Humans[l].position + newVel);
			}
			
			float newlyStep = 0f;
			// Redraws each lane with points at t = j / lengthLine, so with 100 points the last one
			// is at 0.99. When updateLanes is set, the curves are first rebuilt from the moved
			// transforms.
			ratio = 1f / lengthLine;
			for (int i = 0; i < wp.Length; i ++) {
				if (updateLanes) cb[i] = new CubicBezier(wp[i].startBez.position, wp[i].endBez.position, wp[i].m1.position, wp[i].m2.position);
				if (lengthLine > 0)
					lineRen[i].SetVertexCount(lengthLine);
				for (int j = 0; j < lengthLine; j ++) {
					newlyStep = j * ratio;
					Vector3 newPos = cb[i].GetPosition(newlyStep);
					lineRen[i].SetPosition(j,newPos);
				}
			}
		}
	}
}
