/*
 * Trigger that removes two points from a player passing faster than 70. With EnableOils set, it
 * also makes the car slide, removes twenty more points and shows the crash window five seconds
 * later. AI cars entering it are destroyed.
 */
using UnityEngine;

public class CrashSpeedCheck : MonoBehaviour {

    public bool EnableOils;
    void OnTriggerEnter(Collider Other)
    {
        if(Other.tag == "Player" && Other.GetComponent<CarManager>().SpeedC > 70)
        {
            Debug.Log("PERASMA");
            GameObject.Find("_Events").GetComponent<Playerpoints>().RemovePoints(2, "ΠΕΡΑΣΜΑ ΑΠΟ ΑΤΥΧΗΜΑ ΜΕ ΥΠΕΡΒΟΛΙΚΗ ΤΑΧΥΤΗΤΑ");
            if (EnableOils)
            {
                Other.gameObject.SendMessage("Slide", SendMessageOptions.DontRequireReceiver);
                GameObject.Find("_Events").GetComponent<Playerpoints>().RemovePoints(20, "ΠΑΤΗΣΑΤΕ ΛΑΔΙΑ ΚΑΙ ΧΑΣΑΤΕ ΤΟΝ ΕΛΕΝΧΟ ΤΗΣ ΜΗΧΑΝΗΣ");
                // Invoke counts scaled time, so this delay stops while the game is paused.
                Invoke("SlipCrashPlayerEndScenario", 5);
            }            
        }
        if (Other.tag == "Car")
        {
            Destroy(Other.gameObject);
        }
    }

    public void SlipCrashPlayerEndScenario()
    {
        GameObject.Find("_Events").GetComponent<CrashPlayer>().PlayerIsCrashed();
    }
}
