/*
 * Ends the scenario at a highway exit. Start finds the result window under the Canvas and hides
 * it. Each time the player enters the trigger, the window text becomes TextShow, and fifty points
 * are added if isCorrect is set or removed otherwise. The game is then paused and the window
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndScenarioExitChecker : MonoBehaviour
{
    public string TextShow;

    public GameObject WindowTextShow;

    public bool isCorrect;

    // Use this for initialization
    void Start()
    {
        WindowTextShow = GameObject.Find("Canvas").transform.FindChild("OikoExitCheckHighWay").gameObject;
        WindowTextShow.SetActive(false);
    }


    void OnTriggerEnter(Collider Other)
    {
        if (Other.tag == "Player" && isCorrect)
        {
            WindowTextShow.transform.FindChild("Text").GetComponent<Text>().text = TextShow;
            GameObject.Find("_Events").GetComponent<Playerpoints>().AddPoints(50, "ΣΥΓΧΑΡΗΤΗΡΙΑ ΚΑΤΑΦΕΡΑΤΕ ΝΑ ΦΤΑΣΕΤΕ ΣΤΟΝ ΠΡΟΟΡΙΣΜΟΣ ΣΑΣ ΟΔΗΓΩΝΤΑΣ ΜΕ ΑΣΦΑΛΕΙΑ ");
        }

        if (Other.tag == "Player" && !isCorrect)
        {
            WindowTextShow.transform.FindChild("Text").GetComponent<Text>().text = TextShow;
            GameObject.Find("_Events").GetComponent<Playerpoints>().RemovePoints(50, "ΔΕΝ ΒΓΗΚΑΤΕ ΣΤΗΝ ΣΩΣΤΗ ΕΞΟΔΟ. ΤΑ ΚΑΥΣΙΜΑ ΔΕΝ ΕΠΑΡΚΟΥΝ ΓΙΑ ΝΑ ΦΤΑΣΕΤΕ ΣΤΟ ΕΠΟΜΕΝΟ ΒΕΝΖΙΝΑΔΙΚΟ");
        }

        // This runs after scoring, so the window appears on every player entry whatever the value
        // of isCorrect.
        if(Other.tag == "Player")
        {
            Time.timeScale = 0;
            WindowTextShow.SetActive(true);
        }
    }
}
