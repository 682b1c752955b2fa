/*
 * Inside the trigger, adds up the time a CarManager vehicle spends at speed 10 or less while
 * facing within 60 degrees of the sign's reversed forward direction. On exit, a car that faced the
 * sign and stayed still for less than MinTimeStill loses 3 points through its PointEvent.
 */
using UnityEngine;

public class StopSign : MonoBehaviour
{
    bool CarisIn;
    public float timeStill;
    public float MinTimeStill = 3;
    float Angle;

    bool CarIn;

    void OnTriggerStay(Collider other)
    {
            if (other.GetComponent<CarManager>())
            {             
                Quaternion q = Quaternion.Inverse(transform.rotation) * other.transform.rotation;
                // eulerAngles.y is 0 to 360, so Angle runs from -180 to 180; for example, a
                // relative yaw of 200 gives 20, which counts as facing the sign.
                Angle = q.eulerAngles.y - 180;

            if (Angle >= -60 & Angle <= 60)
            {
                    CarIn = true;

                if (other.GetComponent<CarManager>().speed <= 10)
                {
                    // timeStill is a single field on the sign, so all cars inside add to the same
                    // total.
                    timeStill += 1f * Time.deltaTime;
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<CarManager>())
        {
            Debug.LogWarning(other.gameObject.name + " is Out at " + timeStill);

            if (timeStill < MinTimeStill && CarIn == true)
            {
                other.GetComponent<CarManager>().PointEvent.RemovePoints(3, "ΠΑΡΑΒΙΑΣΗ STOP");
                CarIn = false;
            }
            
            // The total is reset on every exit, whether or not a penalty was given.
            timeStill = 0;
            CarIn = false;
        }
    }
}
