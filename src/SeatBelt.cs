/*
 * H toggles SeatbeltIsOn and its icon. Until the check fires once, each frame looks at the
 * "Player" object's CarManager. If SeatbeltIsOn is true and the car is in a lane other than
 * EmergencyLane or Neutral, or SpeedC is above 10, it shows the error window, sets the time scale
 * to 0 and removes 10 points through the Playerpoints on "_Events". motoError chooses which of two
 * event texts is logged.
 */
using UnityEngine;

public class SeatBelt : MonoBehaviour
{
    public GameObject SeatBeltIcon;
    public bool SeatbeltIsOn;
    public GameObject WindowErroSeat;
    /// <summary>
    /// Set when the check fires, so the penalty and window happen at most once.
    /// </summary>
    bool CheckFinished;
    public bool motoError;

    void Start()
    {
        // Restores normal time in case a previous scene left the game frozen.
        Time.timeScale = 1;
        WindowErroSeat.SetActive(false);
        if (SeatbeltIsOn)
            SeatBeltIcon.SetActive(true);
        else
            SeatBeltIcon.SetActive(false);
    }

    void Update()
    {
            if(CheckFinished == false)
            {
                // The lane test is checked before speed, so when both hold, the lane branch
                // handles it.
                if(GameObject.FindGameObjectWithTag("Player").GetComponent<CarManager>().MyLane != LanesScript.Lane.EmergencyLane 
                    & GameObject.FindGameObjectWithTag("Player").GetComponent<CarManager>().MyLane != LanesScript.Lane.Neutral
                    & SeatbeltIsOn == true)
                {
                    CheckFinished = true;
                    WindowErroSeat.SetActive(true);
                    Time.timeScale = 0;

                    if (!motoError)
                    GameObject.Find("_Events").GetComponent<Playerpoints>().RemovePoints(10, "ΟΔΗΓΗΣΗ ΧΩΡΙΣ ΖΩΝΗ ΑΣΦΑΛΕΙΑΣ");

                    else
                    GameObject.Find("_Events").GetComponent<Playerpoints>().RemovePoints(10, "ΟΔΗΓΗΣΗ ΧΩΡΙΣ ΚΡΑΝΟΣ");
                }

                else if(GameObject.FindGameObjectWithTag("Player").GetComponent<CarManager>().SpeedC > 10 & SeatbeltIsOn == true)
                {
                    CheckFinished = true;
                    WindowErroSeat.SetActive(true);
                    Time.timeScale = 0;
                    if (!motoError)
                    GameObject.Find("_Events").GetComponent<Playerpoints>().RemovePoints(10, "ΟΔΗΓΗΣΗ ΧΩΡΙΣ ΖΩΝΗ ΑΣΦΑΛΕΙΑΣ");
                    else
                    GameObject.Find("_Events").GetComponent<Playerpoints>().RemovePoints(10, "ΟΔΗΓΗΣΗ ΧΩΡΙΣ ΚΡΑΝΟΣ");
                } 
            }

        // Update still runs while the time scale is 0, so the toggle keeps working after the
        // window appears.
        if(Input.GetKeyDown(KeyCode.H))
        {
            if (SeatbeltIsOn)
            {
                SeatbeltIsOn = false;
                SeatBeltIcon.SetActive(false);
            }
            else
            {
                SeatbeltIsOn = true;
                SeatBeltIcon.SetActive(true);
            }
        }
    }
}
