/*
 * Toggles the player car's engine with the T key. Off means AxisCarController is disabled, all
 * audio is paused and muted, and the dashboard material turns black; on reverses each of these and
 * turns the dashboard white. Awake looks up the UI message and the controller and starts in the
 * off state.
 */
using UnityEngine;

public class StartEngine : MonoBehaviour {

    public bool EngineIsOn;

   public AxisCarController CarControl;

    public AudioSource CarAudio;

    public GameObject STARTENGINEMESSAGE;

    public Material TruchMaterialDashBoard;




   public void Awake () {
        AudioListener.volume = 0;
        // Expects a Canvas object with a child named STARTENGINEMESSAGE, and a Player-tagged
        // object carrying AxisCarController.
        STARTENGINEMESSAGE = GameObject.Find("Canvas").transform.FindChild("STARTENGINEMESSAGE").gameObject;
        CarControl = GameObject.FindWithTag("Player").GetComponent<AxisCarController>();
        EngineOff();
        EngineIsOn = false;
        
	
	}
	
	// Update is called once per frame
   public void Update () {
        if (Input.GetKeyDown(KeyCode.T)) {


            // The prompt is hidden on the first press and never shown again by this code.
            STARTENGINEMESSAGE.SetActive(false);
            EngineIsOn = !EngineIsOn;
            if (EngineIsOn)
            {
                EngineOn();
            }
            else if (!EngineIsOn)
            {
                EngineOff();
            }

        
        }
	
	}

    public void EngineOn() {
        AudioListener.pause = false;
        AudioListener.volume = 1;
        if (TruchMaterialDashBoard)
        {
            // This changes the Material asset itself, so every renderer sharing it changes colour
            // too.
            TruchMaterialDashBoard.color = Color.white;
        }
        CarControl.enabled = true;
      

    }

    public void EngineOff()
    {

        if (TruchMaterialDashBoard)
        {
            TruchMaterialDashBoard.color = Color.black;
        }
        // Guards against a missing controller, because Awake calls this right after the lookup.
        if (CarControl)
        {
          
            CarControl.enabled = false;
        }

          // AudioListener settings are global, so this silences every sound in the scene, not just
          // the engine.
          AudioListener.pause = true;
          AudioListener.volume = 0;

    }
}
