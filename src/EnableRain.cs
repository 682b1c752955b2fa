/*
 * Turns the rain and thunder objects on immediately, after TimeToStart seconds, or both. One
 * second after Start it switches them off unless rain has already been turned on.
 */
using UnityEngine;

public class EnableRain : MonoBehaviour {

    public GameObject Rain;
    public GameObject Thunder;

    public bool EnableOnStart;
    public bool EnableAfterTime;
    public int TimeToStart;

    public bool RainIsOn;
	// Use this for initialization
	void Start () {
        Invoke("DisableEffets", 1);
        if(EnableOnStart)
        {
            EnableAfterTimeV();
        }
        if(EnableAfterTime)
        {
            Invoke("EnableAfterTimeV", TimeToStart);
        }
	}
	

    public void DisableEffets()
    {
        // RainIsOn keeps the delayed disable from undoing an earlier enable, including one made at
        // start.
        if (RainIsOn)
            return;
        Rain.SetActive(false);
        Thunder.SetActive(false);
    }

    public void EnableAfterTimeV()
    {
        RainIsOn = true;
        Rain.SetActive(true);
        Thunder.SetActive(true);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
