/*
 * Runs an engine-fault event for the player's car. After TimeToShow seconds, ErrorEngine shows the
 * fault icons, and Update counts the seconds the fault lasts. Stopping at zero speed in the
 * emergency, neutral or Ereisma lane before MakeSelection is set shows UIENDGAME. FixEngine and
 * DoNotFixEngine both hide the panels and set MakeSelection. Only FixEngine clears the fault, and
 * it awards points the first time it runs. Sixty seconds of fault freezes time and shows the fatal
 * panel.
 */
using UnityEngine;

public class EngineError : MonoBehaviour
{
    public GameObject EngineErrorIcon;

    public GameObject EngineErrorIconUI;

    public bool EngineHaveError;

    public int TimeToShow;

    public float Counter;

    public GameObject UIENDGAME;

    public GameObject EngineErrorIconUIFatal;

    private bool FixEngineDone;

    public bool MakeSelection;

    private void Start()
    {
        // Undoes the zero timeScale left by a fatal freeze when RestareStage reloads the scene.
        Time.timeScale = 1f;
        this.EngineErrorIcon.SetActive(false);
        this.EngineErrorIconUI.SetActive(false);
        this.UIENDGAME.SetActive(false);
        this.EngineErrorIconUIFatal.SetActive(false);
        // A TimeToShow of -1 stops ErrorEngine from being scheduled; it can still be called
        // directly.
        if (this.TimeToShow != -1)
        {
            base.Invoke("ErrorEngine", this.TimeToShow);
        }
    }

    public void ErrorEngine()
    {
        this.EngineHaveError = true;
        this.EngineErrorIcon.SetActive(true);
        this.EngineErrorIconUI.SetActive(true);
    }

    public void RestareStage()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    public void FixEngine()
    {
        if (!this.FixEngineDone)
        {
            // FixEngineDone limits the 10-point reward to the first repair, however often
            // FixEngine runs.
            GameObject.Find("_Events").GetComponent<Playerpoints>().AddPoints(10, "Η ΒΛΑΒΗ ΑΠΟΚΑΤΑΣΤΑΘΗΚΕ");
            this.FixEngineDone = true;
        }
        this.EngineHaveError = false;
        this.EngineErrorIcon.SetActive(false);
        this.EngineErrorIconUI.SetActive(false);
        this.EngineErrorIconUIFatal.SetActive(false);
        this.UIENDGAME.SetActive(false);
        this.MakeSelection = true;
    }

    public void DoNotFixEngine()
    {
        // The fault stays active here, so Counter keeps running toward the 60-second freeze.
        this.EngineHaveError = true;
        this.EngineErrorIcon.SetActive(false);
        this.EngineErrorIconUI.SetActive(false);
        this.EngineErrorIconUIFatal.SetActive(false);
        this.UIENDGAME.SetActive(false);
        this.MakeSelection = true;
    }

    public void Update()
    {
        if (this.EngineHaveError)
        {
            this.Counter += 1f * Time.deltaTime;
            if (GameObject.FindWithTag("Player").GetComponent<CarManager>().MyLane == LanesScript.Lane.EmergencyLane || GameObject.FindWithTag("Player").GetComponent<CarManager>().MyLane == LanesScript.Lane.Neutral || GameObject.FindWithTag("Player").GetComponent<CarManager>().MyLane == LanesScript.Lane.Ereisma)
            {
                // Once MakeSelection is true, stopping again no longer shows the panel.
                if (GameObject.FindWithTag("Player").GetComponent<CarManager>().SpeedC == 0f && !this.MakeSelection)
                {
                    this.UIENDGAME.SetActive(true);
                }
            }
            // For example, with TimeToShow 10 and no repair, the freeze comes about 70 seconds
            // after Start; disabling the component then ends these checks.
            if (this.Counter >= 60f)
            {
                Time.timeScale = 0f;
                this.UIENDGAME.SetActive(false);
                this.EngineErrorIconUIFatal.SetActive(true);
                base.enabled = false;
            }
        }
        else
        {
            // Any frame without a fault resets the count, so a later fault gets a full 60 seconds.
            this.Counter = 0f;
        }
    }
}
