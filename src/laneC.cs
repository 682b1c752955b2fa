/*
 * Builds lane curves from waypoint transforms and draws them. Each Waypoints entry gives start,
 * end and two handle transforms, and CubicBezier turns these into a curve. At Start, laneC numbers
 * the shared endpoints so that connected lanes can be found. Missing handles are then fitted so
 * that each curve carries on smoothly from the lane before it and into the lane after it. Update
 * can rebuild the curves from the transforms and renders each one with a LineRenderer.
 */
using UnityEngine;

[System.Serializable]
public class CubicBezier{

	public Vector3 startPoint;
	public Vector3 endPoint;
	public Vector3 midPoint1;
	public Vector3 midPoint2;
	
	public CubicBezier (Vector3 startPoint,Vector3 endPoint,Vector3 midPoint1,Vector3 midPoint2){
		this.startPoint=startPoint;
		this.endPoint=endPoint;
		this.midPoint1=midPoint1;
		this.midPoint2=midPoint2;
	}
	
	/// <summary>
	/// Bernstein form: (1-t)^3·start + 3(1-t)^2·t·mid1 + 3(1-t)·t^2·mid2 + t^3·end. At t=0 this
	/// gives startPoint, and at t=1 it gives endPoint.
	/// </summary>
	public Vector3 GetPosition(float t){
		float dynT=1-t;
	
		return dynT*dynT*dynT*startPoint+3*dynT*dynT*t*midPoint1+3*dynT*t*t*midPoint2+t*t*t*endPoint;
	}
	
	/// <summary>
	/// The derivative of GetPosition. At t=0 it equals 3·(midPoint1-startPoint), and at t=1 it
	/// equals 3·(endPoint-midPoint2).
	/// </summary>
	public Vector3 GetVelocity(float t){
		return (-3*startPoint + 9*midPoint1 - 9*midPoint2 + 3*endPoint)*t*t + (6*startPoint - 12*midPoint1 + 6*midPoint2)*t - 3*startPoint + 3*midPoint1;
	}
}

[System.Serializable]   
public class Waypoints{
	
	public Transform startBez;
	public Transform m1;
	public Transform m2;
	public Transform endBez;
	
	/// <summary>
	/// Node ids for the endpoints, with -1 meaning not yet assigned. Lanes whose ids match are
	/// treated as connected.
	/// </summary>
	public int startNo;
	public int endNo;
	
	public bool straight;
	public bool autoMid;
	public bool doubleLane;
	public float laneWidth;
	
	public Waypoints(Transform startBez,Transform m1,Transform m2,Transform endBez,int startNo, int endNo){
		this.startBez=startBez;
		if(m1==null){
			this.m1=null;
		}
		else{
			this.m1=m1;
		}
		
		if(m2==null){
			this.m2=null;
		}
		else{
			this.m2=m2;
		}
			
		this.endBez=endBez;
		this.startNo=startNo;
		this.endNo=endNo;
	}
}


public class laneC : MonoBehaviour
{

    public CubicBezier[] cb;
    public Waypoints[] wp;

   


    public GameObject emptyPrefab;
    public GameObject midPrefab;
    public GameObject waypointPrefab;
    private LineRenderer[] lineRen;
    public Material lineMat;
    public int lengthLine = 100;
    /// <summary>
    /// Step between sampled curve parameters, recomputed each Update as 1/lengthLine.
    /// </summary>
    private float ratio = .01f;

    public bool drawLanes = true;
    public bool updateLanes;


    public int lastNo;
    public GUIStyle g1;
	/// <summary>
	/// Waypoints is a class, so writing through tempWP updates the array entry. An entry's startNo
	/// is assigned before its endNo.
	/// </summary>
	void CheckStartEndNo(){
		for (int i=0; i < wp.Length ; i++) {
			Waypoints tempWP=wp[i];
			if(tempWP.startNo==-1){
				tempWP.startNo=FindStartEnd(tempWP.startBez);
			}
			if(tempWP.endNo==-1){
				tempWP.endNo=FindStartEnd(tempWP.endBez);
			}
		}
	}
	
	
	/// <summary>
	/// Returns the id already given to this transform by any entry, or else issues lastNo+1. For
	/// example, with lastNo 0 and wp[0] A→B, wp[1] B→C, all -1: wp[0] gets 1 and 2, and wp[1]
	/// reuses 2 for B and gets 3 for C.
	/// </summary>
	int FindStartEnd(Transform wT){
		for(int j=0;j < wp.Length ;j++){
			if(wT==wp[j].startBez && wp[j].startNo!=-1){
				return wp[j].startNo;
			}
			if(wT==wp[j].endBez && wp[j].endNo!=-1){
				return wp[j].endNo;
			}
		}
		
				
		lastNo=lastNo+1;
		return lastNo;
	}
	
    void Start()
    {
        // cb must be filled before the second loop, which reads neighbouring curves.
        cb = new CubicBezier[wp.Length];
		CheckStartEndNo();
        lineRen = new LineRenderer[wp.Length];
        for (int i = 0; i < wp.Length; i++)
        {


            // A missing handle is made as a child of its endpoint, and autoMid marks the entry for
            // fitting.
            if (wp[i].m1 == null)
            {
                wp[i].autoMid = true;
                GameObject newMid = Instantiate(midPrefab, wp[i].startBez.position, transform.rotation) as GameObject;
                newMid.name = "autoMid1_" + i;
                newMid.transform.parent = wp[i].startBez;
                wp[i].m1 = newMid.transform;
            }

            if (wp[i].m2 == null)
            {
                wp[i].autoMid = true;
                GameObject newMid2 = Instantiate(midPrefab, wp[i].endBez.position, transform.rotation) as GameObject;
                newMid2.name = "autoMid2_" + i;
                newMid2.transform.parent = wp[i].endBez;
                wp[i].m2 = newMid2.transform;
            }

            GameObject emptyObj = Instantiate(emptyPrefab, transform.position, transform.rotation) as GameObject;
           
            lineRen[i] = emptyObj.AddComponent<LineRenderer>();
            lineRen[i].material = lineMat;
            // Built before the auto handles move, so an auto-handled curve starts as a straight
            // segment from start to end. The fitting loop reads its speed from this.
            cb[i] = new CubicBezier(wp[i].startBez.position, wp[i].endBez.position, wp[i].m1.position, wp[i].m2.position);

            if (wp[i].autoMid)
            {
                // Both handles are first placed at the midpoint. The fit below moves them only if
                // a neighbouring lane is found.
                wp[i].m1.position = 0.5f * (wp[i].startBez.position + wp[i].endBez.position);
                wp[i].m2.position = 0.5f * (wp[i].startBez.position + wp[i].endBez.position);
            }
        }
        for (int i = 0; i < wp.Length; i++)
        {
            // Sized to wp.Length, so the counts below cannot run past the arrays.
            int[] startInWay = new int[wp.Length];
            int[] endInWay = new int[wp.Length];
            // Entries marked straight keep their midpoint handles and the straight curve built
            // above.
            if (wp[i].autoMid && !wp[i].straight)
            {
                int startCount = 0;
                bool foundStart = false;

                for (int j = 0; j < wp.Length; j++)
                {

                    // Lanes ending at this lane's start node come before it. Only the first one
                    // found, startInWay[0], is used.
                    if (wp[i].startNo == wp[j].endNo)
                    {
                        startInWay[startCount] = j;
                       
                        startCount++;
                        foundStart = true;
                    }

                }
                int endCount = 0;
                bool foundEnd = false;
                for (int j = 0; j < wp.Length; j++)
                {

                    if (wp[i].endNo == wp[j].startNo)
                    {
                        endInWay[endCount] = j;
                        
                        endCount++;
                        foundEnd = true;
                    }

                }
         
                float tip=0.9f;
                float tip2=0.1f;
                // Ten passes refine the handles. cb[i] is rebuilt only after the passes, while
                // lower-index neighbours have already been refit in this loop, so results depend
                // on array order.
                for (int t = 0; t < 10; t++)
                {
   
                    if (foundStart)
                    {
                        for (int xt = 0; xt < 2; xt++)
                        {
                            // Compares this curve's speed near its start with the previous lane's
                            // speed at tip, clamped to 1..10. It then maps the result to a
                            // parameter between 0 and 0.9. For example, a ratio of 2 gives tip =
                            // 0.8.
                            tip = Mathf.Abs(cb[i].GetVelocity(0.1f).magnitude / cb[startInWay[0]].GetVelocity(tip).magnitude);
                            if (tip > 10)
                            {
                                tip = 10;
                            }
                            if (tip < 1)
                            {
                                tip = 1;
                            }
                            tip = 1 - 0.1f * tip;
                        }

                        // Reflects the previous lane's point at tip through startBez. This lines
                        // the incoming tangent up with the previous lane's direction.
                        wp[i].m1.position = wp[i].startBez.position + (wp[i].startBez.position - cb[startInWay[0]].GetPosition(tip));
                    }
                    if (foundEnd)
                    {
                        for (int yt = 0; yt < 2; yt++)
                        {
                            // The ratio of speeds at the end of this curve and at tip2 on the next
                            // lane, clamped to 0..1, gives the next lane's parameter directly.
                            tip2 = Mathf.Abs(cb[i].GetVelocity(0.9f).magnitude / cb[endInWay[0]].GetVelocity(tip2).magnitude);
                            tip2 = Mathf.Clamp(tip2, 0, 1);

                        }
                        // Reflects the next lane's point at tip2 through endBez to place the
                        // second handle.
                        wp[i].m2.position = wp[i].endBez.position + (wp[i].endBez.position - cb[endInWay[0]].GetPosition(tip2));
                    }

                }

                cb[i] = new CubicBezier(wp[i].startBez.position, wp[i].endBez.position, wp[i].m1.position, wp[i].m2.position);

            }
        }
    }

    void Update()
    {
        float t = 0;
        ratio = (1f / lengthLine);
        for (int i = 0; i < wp.Length; i++)
        {
            if (updateLanes)
            {
                // With updateLanes set, the curves follow the transforms every frame. Otherwise
                // the curves from Start stay in use.
                cb[i] = new CubicBezier(wp[i].startBez.position, wp[i].endBez.position, wp[i].m1.position, wp[i].m2.position);
            }

            if (drawLanes)
            {
                if (lengthLine > 0)
                {
                    lineRen[i].SetVertexCount(lengthLine);
                }
                lineRen[i].SetWidth(1, 1);

                for (int j = 0; j < lengthLine; j++)
                {

                    // t runs from 0 to (lengthLine-1)/lengthLine. With 100 vertices the last one
                    // is at t = 0.99, just short of endBez.
                    t = j * ratio;

                    lineRen[i].SetPosition(j, cb[i].GetPosition(t));





                }
            }
        }

    }
}
