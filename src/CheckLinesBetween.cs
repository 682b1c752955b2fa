/*
 * Detects a vehicle straddling two lane markers and penalises it. Trigger enter and exit keep
 * Lanes as a set of keys, one per touched lane marker, each built from the marker's LanesScript
 * lane value plus the name of its grandparent object. Update times how long more than one key is
 * present. After 0.1 s a warning sound repeats every 0.1 s, and after 3 s two points are removed
 * and the timer restarts. With fewer than two keys, the timer resets and the sound stops.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckLinesBetween : MonoBehaviour
{
    /// <summary>
    /// Seconds spent touching two or more lane markers at once.
    /// </summary>
    public float TimerReset;
    public List<string> Lanes = new List<string>();

    // Use this for initialization
    void Start()
    {

    }

    public void OnTriggerEnter(Collider Other)
    {
        if (Other.name.Contains("Line") || Other.name.Contains("EmergencyLane"))
        {
            // Building the key needs the collider's transform to have a parent and a grandparent;
            // the Contains check keeps one entry per key, so re-entering the same marker adds
            // nothing.
            if (Other.gameObject.GetComponent<LanesScript>() && !Lanes.Contains(Other.gameObject.GetComponent<LanesScript>().MyLane.ToString() + Other.gameObject.transform.parent.parent.name))
            {
                Lanes.Add(Other.gameObject.GetComponent<LanesScript>().MyLane.ToString() + Other.gameObject.transform.parent.parent.name);
            }
        }
    }


    public void OnTriggerExit(Collider Other)
    {
        if (Other.name.Contains("Line") || Other.name.Contains("EmergencyLane"))
        {
            // The key is rebuilt the same way, so it is removed only if the lane value and
            // grandparent name still match those used on entry.
            if (Other.gameObject.GetComponent<LanesScript>() && Lanes.Contains(Other.gameObject.GetComponent<LanesScript>().MyLane.ToString() + Other.gameObject.transform.parent.parent.name))
            {
                Lanes.Remove(Other.gameObject.GetComponent<LanesScript>().MyLane.ToString() + Other.gameObject.transform.parent.parent.name);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Lanes.Count > 1)
        {
            TimerReset += 1 * Time.deltaTime;
        }
        else
        {
            TimerReset = 0;
            CancelInvoke("PlaySOUND");
        }

        if (TimerReset > 0.1f)
        {
            if (!IsInvoking("PlaySOUND"))
            {
                InvokeRepeating("PlaySOUND", 0.0f, 0.1f);
            }
        }

        // Example: straddling for 3.02 s gives one two-point penalty and sets the timer to 0; if
        // still straddling, the next penalty comes after another 3 s.
        if (TimerReset > 3)
        {
            GameObject.Find("_Events").GetComponent<Playerpoints>().RemovePoints(2, "ΚΙΝΗΣΗ ΜΕΤΑΞΥ 2 ΛΩΡΙΔΩΝ ΚΥΚΛΟΦΟΡΙΑΣ");
            TimerReset = 0;
            CancelInvoke("PlaySOUND");
        }
    }

    public void PlaySOUND()
    {
        if (GameObject.Find("_Events").GetComponent<LinesAndFrontControllerSound>() && GameObject.Find("_Events").GetComponent<LinesAndFrontControllerSound>().LinesEnabled && GameObject.Find("_Events").GetComponent<LinesAndFrontControllerSound>().EnableMech)
        {
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("LinesBetween"), Camera.main.transform.position, 1.0f);
        }
    }
}
