/*
 * Models driver fatigue with a UI fill bar that starts full. Each frame the bar drains while the
 * player's car moves and refills ten times faster while it is stopped in the Neutral lane. Its
 * colour tracks the level, a vignette pulse loops while it is below 0.2, and at zero the scenario
 * ends with a thirty-point penalty.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DriverRest : MonoBehaviour
{

    public Image ImageBar;
    public Image Black;
    public float AlphaC;
    public float tiredP;
    public float speed;
    public Vignetting vig;

    float t;

    bool ItweenStart;
    bool Finished;
    public GameObject FinalWindow;

    int counterS;

    // Use this for initialization
    void Start()
    {
        ImageBar.fillAmount = 1;
        Black.color = Color.clear;
    }

    void changeMotionBlur(float newValue)
    {
        vig.intensity = newValue;       
    }

	
	// Update is called once per frame
	void Update () {

        // Example with tiredP 0.01: a full bar empties after 100 s of driving and refills from
        // empty in 10 s parked in Neutral; stopped in another lane, the bar holds its level.
        if (GameObject.FindGameObjectWithTag("Player").GetComponent<CarManager>().MyLane
            == LanesScript.Lane.Neutral && GameObject.FindGameObjectWithTag("Player").GetComponent<CarManager>().SpeedC == 0)
        {
            ImageBar.fillAmount += tiredP * 10 * Time.deltaTime;
        }
        else if(GameObject.FindGameObjectWithTag("Player").GetComponent< CarManager>().SpeedC != 0)
        {
            ImageBar.fillAmount -= tiredP * Time.deltaTime;
        }

        
        if (ImageBar.fillAmount >= 0.5f)
        {
            ImageBar.GetComponent<Image>().color = Color.green;
        }
        if (ImageBar.fillAmount < 0.5f && ImageBar.fillAmount >= 0.4f)
        {
            ImageBar.GetComponent<Image>().color = new Color(1, 0.5f, 0);//Orange
        }
        if(ImageBar.fillAmount < 0.4f)
        {
            ImageBar.GetComponent<Image>().color = Color.red;
        }

        if (ImageBar.fillAmount < 0.2f)
        {
            // ItweenStart lets the loop start only once; VigUp and VigDown then call each other,
            // rising to 350 over 4 s and falling back over 8 s.
            if (!ItweenStart)
            {
                ItweenStart = true;
                VigUp();
            }
        }
        else
        {
            // Recovering to 0.2 or above stops the tween loop and clears both the vignette and the
            // black overlay.
            vig.intensity = 0;
            iTween.Stop(this.gameObject);
            ItweenStart = false;
            Black.color = Color.clear;
        }

        // Finished guards against ending twice; the zero time scale also freezes the bar because
        // deltaTime becomes zero.
        if(ImageBar.fillAmount <= 0 && !Finished)
        {
            GameObject.Find("_Events").GetComponent<Playerpoints>().RemovePoints(30, "ΥΠΕΡΒΟΛΙΚΗ ΚΟΠΩΣΗ");
            GameObject.Find("_Events").GetComponent<Playerpoints>().EndScenario();
            FinalWindow.SetActive(true);
            Time.timeScale = 0;
            Finished = true;
        }
	}

    public void VigUp()
    {
        Hashtable hash = iTween.Hash("from", 0f, "to", 350f, "time", 4f, "onupdate", "changeMotionBlur",
            "easetype", iTween.EaseType.easeInOutCirc, "oncomplete", "VigDown", "oncompletetarget", this.gameObject);
        iTween.ValueTo(this.gameObject, hash);
    }

    public void VigDown()
    {
        Hashtable hash = iTween.Hash("from", 350f, "to", 0f, "time", 8f, "onupdate", "changeMotionBlur",
            "easetype", iTween.EaseType.easeInOutCirc, "oncomplete", "VigUp", "oncompletetarget", this.gameObject);
        iTween.ValueTo(this.gameObject, hash);
    }
}
