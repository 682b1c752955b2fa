/*
 * Tracks objects tagged "Car" inside this trigger. It tints the zone red while occupied and green
 * while empty, keeping the material's starting alpha, and sets FrontOccupite to match. Entering
 * and exit events switch between two repeating invokes, one for each state, at 60-second
 * intervals. On the defensive highway seminar, an entering car may also be sent slow-down and
 * box-throwing messages.
 */
using UnityEngine;
using System.Collections.Generic;

public class SafeDistance : MonoBehaviour
{
    /// <summary>
    /// Distinct cars currently inside. Destroyed cars compare equal to null and are purged in
    /// LateUpdate.
    /// </summary>
    List<GameObject> CarsIn = new List<GameObject>();
    public GameObject WarningImage;
    public float AlphaColor;
    public bool FrontOccupite;

    void KeepingSafeDistance()
    {
    }
    void NotKeepingSafeDistance()
    {
    }

    void Start()
    {
        // Renderer.material gives this renderer its own material instance; its alpha is kept for
        // every later tint.
        AlphaColor = GetComponent<Renderer>().material.color.a;

        if (!IsInvoking("NotKeepingSafeDistance"))
        {
            InvokeRepeating("NotKeepingSafeDistance", 60, 60);
        }
    }

    void LateUpdate()
    {
        // After RemoveAt, i is stepped back so the element shifted into slot i is not skipped.
        // When the list empties, the invokes switch back to the empty state.
        for (int i = 0; i < CarsIn.Count; i++)
        {
            if (CarsIn[i] == null)
            {
                CarsIn.RemoveAt(i);
                i = i - 1;
                if (CarsIn.Count == 0)
                {
                    CancelInvoke("KeepingSafeDistance");
                    if (!IsInvoking("NotKeepingSafeDistance"))
                        InvokeRepeating("NotKeepingSafeDistance", 60, 60);
                }
            }
        }

        if (CarsIn.Count > 0)
        {
            FrontOccupite = true;
            // Red is applied unless the first tracked object is tagged "Player".
            if(CarsIn[0].tag != "Player")
            gameObject.GetComponent<Renderer>().material.color = new Color(1.0f, 0.0f, 0.0f, AlphaColor);
        }
        else
        {
            FrontOccupite = false;
            gameObject.GetComponent<Renderer>().material.color = new Color(0.0f, 1.0f, 0.0f, AlphaColor);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // Duplicate entries of the same object are ignored.
        if (other.tag == "Car" & !CarsIn.Contains(other.gameObject))
        {
            Debug.LogWarning(other.name);
            CarsIn.Add(other.gameObject);

            if (RoadManager.MyRoad.SelectedTypeOfRoad == RoadManager.TypeOfRoads.Αυτοκινητοδρομος
                & RoadManager.MyRoad.SelectedSeminar == RoadManager.MainSeminars.ΑυτοκινητοδρομοςΑμυντικα)
            {
                // The roll is 0 to 99, so values 91 to 99 (9 in 100) send "SlowDownv", which
                // requires a receiver.
                int SlowDownChance = UnityEngine.Random.Range(0, 100);

                if (SlowDownChance > 90)
                {
                    int SlowDownRoll = UnityEngine.Random.Range(0, 100);
                    if(SlowDownRoll < 101)
                    
                    other.gameObject.SendMessage("SlowDownv");

                }

                // Values 0 to 39 (40 in 100) send "ThrowBoxes", which may have no receiver.
                int ThrowBoxesChance = UnityEngine.Random.Range(0, 100);

                if (ThrowBoxesChance < 40)
                {
                    other.gameObject.SendMessage("ThrowBoxes", SendMessageOptions.DontRequireReceiver);
                }
            }

            // The invoke switch and tint here only run when WarningImage is set; LateUpdate
            // recolours on every frame regardless.
            if(WarningImage)
            {
                if (IsInvoking("NotKeepingSafeDistance"))
                {
                    CancelInvoke("NotKeepingSafeDistance");
                }
                if(!IsInvoking("KeepingSafeDistance"))
                {
                    InvokeRepeating("KeepingSafeDistance", 60, 60);
                }
                gameObject.GetComponent<Renderer>().material.color = new Color(1.0f, 0.0f, 0.0f, AlphaColor);
            }
        }
    }

    /// <summary>
    /// Only the last car leaving switches back to the empty invoke and paints the zone green.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (CarsIn.Contains(other.gameObject))
        {
            CarsIn.Remove(other.gameObject);

            if (CarsIn.Count == 0)
            {
                if (IsInvoking("KeepingSafeDistance"))
                {
                    CancelInvoke("KeepingSafeDistance");
                }
                if (!IsInvoking("NotKeepingSafeDistance"))
                {
                    InvokeRepeating("NotKeepingSafeDistance", 60, 60);
                }
                gameObject.GetComponent<Renderer>().material.color = new Color(0.0f, 1.0f, 0.0f, AlphaColor);
            }
        } 

    }
    
}
