/*
 * When the player enters the trigger and QuestionShow is off, freezes time, adds 20 points and
 * ends the scenario through Playerpoints on "_Events"; with QuestionShow on, it asks the
 * TAXI_DIALOGUE object to show its question instead.
 */
using UnityEngine;

public class FinishScenarioCity : MonoBehaviour
{
    public bool QuestionShow;

    private void OnTriggerEnter(Collider Other)
    {
        if (Other.tag == "Player")
        {
            if (!this.QuestionShow)
            {
                Time.timeScale = 0f;
                GameObject.Find("_Events").GetComponent<Playerpoints>().AddPoints(20, "ΟΛΟΚΛΗΡΩΣΗ ΣΤΟΧΟΥ ΣΕΝΑΡΙΟΥ");
                GameObject.Find("_Events").GetComponent<Playerpoints>().EndScenario();
            }
            else
            {
                GameObject.Find("TAXI_DIALOGUE").GetComponent<DialogueController>().ShowQuestion();
            }
        }
    }
}
