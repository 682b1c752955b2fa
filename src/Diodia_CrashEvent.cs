/*
 * Handles an accident scenario on a road section. Awake clears the DiodiaAccident preference and
 * looks up the two message windows under the Canvas. Update polls that preference each frame until
 * it reads 1, then, twenty seconds later and only once, shows the main message and hides CrashOpe.
 * Separately, the first time the player is inside the trigger with speed zero, the pre-message is
 * shown. Cars entering the trigger are destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Diodia_CrashEvent : MonoBehaviour
{

    public GameObject CrashOpe;
    public GameObject ShowMessage;
    public GameObject ShowPreMessage;

    public bool PlayerIsIn;
    bool PreMessageCall;
    bool MessageCall;
    void Awake()
    {
        PlayerPrefs.SetInt("DiodiaAccident", 0);
        ShowMessage = GameObject.Find("Canvas").transform.FindChild("DiodiaCrash").gameObject;
        ShowPreMessage = GameObject.Find("Canvas").transform.FindChild("DiodiaCrash-Pre").gameObject;
    }

    public void OnTriggerEnter(Collider Other)
    {
        if (Other.tag == "Player")
        {
            PlayerIsIn = true;
        }

        if (Other.tag == "Car")
        {
            Destroy(Other.gameObject);
        }
    }

    public void OnTriggerExit(Collider Other)
    {
        if (Other.tag == "Player")
        {
            PlayerIsIn = false;
        }
    }

    public void Update()
    {
        if(!MessageCall)
        {
            if (PlayerPrefs.GetInt("DiodiaAccident") == 1)
            {
                CallMesage();
                MessageCall = true;
            }
        }

        if(PlayerIsIn && GameObject.FindWithTag("Player").GetComponent<CarManager>().SpeedC == 0 && !PreMessageCall)
        {
            ShowPreMessage.SetActive(true);
            PreMessageCall = true;
        }
    }

    public void CallMesage()
    {
        // The delay runs in scaled time; CallOpenRoad performs the same two steps at once, without
        // waiting.
        Invoke("MessageEngineCall", 20);
    }

    public void MessageEngineCall()
    {
        ShowMessage.SetActive(true);
        CrashOpe.SetActive(false);
    }

    public void CallOpenRoad()
    {
        CrashOpe.SetActive(false);
        ShowMessage.SetActive(true);
    }
}
