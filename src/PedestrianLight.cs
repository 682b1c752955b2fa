/*
 * Pedestrian crossing driven by two light states. EnableChecker shows green and may walk a
 * pedestrian across when the traffic light is red and no car is on the crossing. If a car is
 * already on the crossing, EnableChecker penalizes it instead. DisableChecker shows red. The
 * trigger callbacks track the car on the crossing, and Send limits each car to one 2-point penalty
 * per green phase or stay.
 */
using UnityEngine;

public class PedestrianLight : MonoBehaviour {

    public TrafficSystemTrafficLight TrafficLight;
    public GameObject Man;
    public GameObject PointA;
    public GameObject PointB;
    /// <summary>
    /// Which end the pedestrian was last sent to. GoToPointA and GoToPointB flip it.
    /// </summary>
    bool isAtPointA = true;
    public GameObject RedLight;
    public GameObject GreenLight;
    bool CarIn;
    bool Checking;
    int Chance;
    GameObject Player;
    bool Send;

	void EnableChecker()
	{
		Checking = true;
        RedLight.SetActive(false);
        GreenLight.SetActive(true);
        if (!CarIn)
        {
            if (Man && PointA && PointB)
            {
                if (TrafficLight.m_status == TrafficSystemTrafficLight.Status.RED)
                {
                    // Values 51 to 99 pass, so the pedestrian crosses on about half of these
                    // calls.
                    Chance = Random.Range(0, 100);
                    if (Chance > 50)
                    {
                        if (isAtPointA)
                        {
                            GoToPointB();
                        }
                        else
                        {
                            GoToPointA();
                        }
                    }
                }
            }
        }
        else
        {
            if (Player && !Send)
            {
                Quaternion RelativeRotation = Quaternion.Inverse(transform.rotation) * Player.transform.rotation;
                float Angle = (RelativeRotation.eulerAngles.y - 180);
                if (Angle >= -60 && Angle <= 60)
                {
                    Player.GetComponent<CarManager>().PointEvent.RemovePoints(2, "ΕΙΣΑΙ ΠΑΝΩ ΣΕ ΔΙΑΒΑΣΗ ΠΕΖΩΝ");
                    Send = true;
                }
            }
        }
           
	}

    void GoToPointA()
    {
        Man.transform.LookAt(PointA.transform.position);
        // The tween time equals the crossing length, so the walk runs at one unit per second. A
        // 6-unit crossing takes 6 seconds.
        iTween.MoveTo(Man, PointA.transform.position, Vector3.Distance(PointA.transform.position, PointB.transform.position));
        isAtPointA = true;
    }
    void GoToPointB()
    {
        Man.transform.LookAt(PointB.transform.position);
        iTween.MoveTo(Man, PointB.transform.position, Vector3.Distance(PointA.transform.position, PointB.transform.position));
        isAtPointA = false;
    }
    void DisableChecker()
	{
        Checking = false;
        RedLight.SetActive(true);
        GreenLight.SetActive(false);
        Send = false;
	}

    /// <summary>
    /// OnTriggerStay runs every physics step, so CarIn and Player stay current. The penalty needs
    /// Checking and the car facing against the trigger, as in EnableChecker.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if(other.GetComponent<CarManager>())
        {
            CarIn = true;
            Player = other.gameObject;
            if (Checking)
            {
                if (!Send)
                {
                    Quaternion RelativeRotation = Quaternion.Inverse(transform.rotation) * other.transform.rotation;
                    float Angle = (RelativeRotation.eulerAngles.y - 180);
                if(Angle >= -60 && Angle <= 60)
                    {
                    Player.GetComponent<CarManager>().PointEvent.RemovePoints(2, "ΕΙΣΑΙ ΠΑΝΩ ΣΕ ΔΙΑΒΑΣΗ ΠΕΖΩΝ");
                        Send = true;
                    }
                }

            }
        }
    }
    /// <summary>
    /// Leaving also clears Send, so a car that re-enters during the same green can be penalized
    /// again.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if(other.GetComponent<CarManager>())
        {
            CarIn = false;
            Player = null;
            Send = false;
        }
    }
}
