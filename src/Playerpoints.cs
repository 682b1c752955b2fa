/*
 * Keeps a running score. AddPoints and RemovePoints change Points, refresh the score text, append
 * a numbered coloured row under EventHolder, write the text into the Events slots, and record the
 * text and amount in the plus or minus lists. When UseTimeToEnd is set, Update counts MaxTime down
 * and calls EndScenario once it drops below zero. EndScenario reads those lists to fill the final
 * screen, then freezes the game until LoadScene restores the time scale. CustomInt turns integer
 * IDs into score changes or into changes on other components.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class Playerpoints : MonoBehaviour
{
    public Text textpoints;
    public float Points;
    public GameObject EventAuto;
    public GameObject EventHolder;
    /// <summary>
    /// Fixed-size text log filled by AddEvent and shifted by ResetEvent; it needs at least one
    /// element, because AddEvent always writes to some index.
    /// </summary>
    public Text[] Events;
    public Text TimeText;
    public bool UseTimeToEnd;
    public Text PointsFinal;
    public GameObject FinalScreen;
    /// <summary>
    /// Seconds left on the countdown, shown as mm:ss.
    /// </summary>
    public float MaxTime = 300f;
    /// <summary>
    /// Running number shown on each event row; it increases on every award and every penalty.
    /// </summary>
    public int Counter;
    public GameObject UserUI;
    public GameObject FinalTextPrefab;
    public GameObject CorrectHolder;
    public GameObject WrongHolder;
    public Text FinalPOints;
    public Text PlusPOints;
    public Text MinuslPOints;
    public AudioSource CrSound;
    /// <summary>
    /// Stops Update from calling EndScenario again on later frames once time has run out.
    /// </summary>
    bool Ended;
    bool ScenarioENDED;

    /// <summary>
    /// PLusTexts and PLusPointsTexts are appended together, one pair per award, and the minus lists
    /// likewise per penalty; EndScenario builds rows from the texts and totals from the amounts.
    /// </summary>
    public List<string> PLusTexts = new List<string>();
    public List<string> MinusTexts = new List<string>();

    public List<int> PLusPointsTexts = new List<int>();
    public List<int> MinusPOintsTexts = new List<int>();

    /// <summary>
    /// Parallel lists keyed by event text that hold the net amount for each distinct text; for
    /// example, two AddPoints(10, "X") calls leave one entry "X" holding 20.
    /// </summary>
    List<string> EachEventDescription = new List<string>();
    List<int> EachEventPoints = new List<int>();

    public void LoadScene(int i)
    {
        // EndScenario sets the time scale to 0, so it is reset before loading. The value 99
        // reloads the current level, and any other value is used as a build index.
        Time.timeScale = 1f;
        if (i == 99)
            Application.LoadLevel(Application.loadedLevelName);
        else
            Application.LoadLevel(i);
    }
    public void Update()
    {
        if (UseTimeToEnd)
        {
           if (TimeText)
            {
                // Time.deltaTime is scaled, so the countdown stops while the time scale is 0.
                // MaxTime only decreases while TimeText is assigned.
                MaxTime -= 1f * Time.deltaTime;

                // For example, MaxTime 125.7 gives 2 minutes and 5 seconds, which displays as
                // "02:05".
                TimeSpan timespan = TimeSpan.FromSeconds(MaxTime);
                TimeText.text = string.Format("{0:D2}:{1:D2}", timespan.Minutes, timespan.Seconds);
            }
            if (MaxTime < 0f & Ended == false)
            {
                EndScenario();
                Ended = true;
            }
        }
    }

    /// <summary>
    /// Picks a layout by the format key. Whole seconds are taken modulo 60, minutes come from
    /// dividing by 60, and the fractional digits come from scaling by 10, 100 or 1000. For example,
    /// 75.5 with "#0:00.00" gives "1:15.50", while "00.0" gives "15:5" because it has no minutes
    /// field. An unknown key returns "error".
    /// </summary>
    public string FloatToTime(float toConvert, string format)
    {
        switch (format)
        {
            case "00.0":
                return string.Format("{0:00}:{1:0}", Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 10) % 10));
            case "#0.0":
                return string.Format("{0:#0}:{1:0}", Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 10) % 10));
            case "00.00":
                return string.Format("{0:00}:{1:00}", Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 100) % 100));
            case "00.000":
                return string.Format("{0:00}:{1:000}", Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 1000) % 1000));
            case "#00.000":
                return string.Format("{0:#00}:{1:000}", Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 1000) % 1000));
            case "#0:00":
                return string.Format("{0:#0}:{1:00}", Mathf.Floor(toConvert / 60), Mathf.Floor(toConvert) % 60);
            case "#00:00":
                return string.Format("{0:#00}:{1:00}", Mathf.Floor(toConvert / 60), Mathf.Floor(toConvert) % 60);
            case "0:00.0":
                return string.Format("{0:0}:{1:00}.{2:0}", Mathf.Floor(toConvert / 60), Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 10) % 10));
            case "#0:00.0":
                return string.Format("{0:#0}:{1:00}.{2:0}", Mathf.Floor(toConvert / 60), Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 10) % 10));
            case "0:00.00":
                return string.Format("{0:0}:{1:00}.{2:00}", Mathf.Floor(toConvert / 60), Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 100) % 100));
            case "#0:00.00":
                return string.Format("{0:#0}:{1:00}.{2:00}", Mathf.Floor(toConvert / 60), Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 100) % 100));
            case "0:00.000":
                return string.Format("{0:0}:{1:00}.{2:000}", Mathf.Floor(toConvert / 60), Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 1000) % 1000));
            case "#0:00.000":
                return string.Format("{0:#0}:{1:00}.{2:000}", Mathf.Floor(toConvert / 60), Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 1000) % 1000));
            default:
                return "error";
        }
    }

    public void TimeBased()
    {

    }
    /// <summary>
    /// Builds the results screen. Each call instantiates a fresh set of rows from the plus and
    /// minus lists. Global audio is paused and muted, and the in-game UI is hidden, before the
    /// final screen is shown.
    /// </summary>
    public void EndScenario()
    {
        ScenarioENDED = true;
        AudioListener.pause = true;
        AudioListener.volume = 0;
        UserUI.SetActive(false);

        string Final = PointsFinal.text;

        PointsFinal.text = Final;
        FinalPOints.text = Points.ToString();

        // One green row under CorrectHolder for each award text, in the order the awards were
        // made.
        for (int i = 0; i < PLusTexts.Count; i++)
        {

            GameObject MyText = Instantiate(FinalTextPrefab) as GameObject;
            MyText.transform.SetParent(CorrectHolder.transform);
            // SetParent keeps the world transform by default, which can change the local scale
            // under a scaled canvas, so the scale is reset to one.
            MyText.transform.localScale = Vector3.one;
            MyText.GetComponent<Image>().color = new Color(0, 1, 0, 0.6f);
            MyText.transform.GetChild(0).GetComponent<Text>().text = PLusTexts[i];
        }

        for (int i = 0; i < MinusTexts.Count; i++)
        {

            GameObject MyText = Instantiate(FinalTextPrefab) as GameObject;
            MyText.transform.SetParent(WrongHolder.transform);
            MyText.transform.localScale = Vector3.one;
            MyText.GetComponent<Image>().color = new Color(1, 0, 0, 0.6f);
            MyText.transform.GetChild(0).GetComponent<Text>().text = MinusTexts[i];
            MyText.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        }

        // Both totals add the stored amounts, so MinusSum shows the penalties as a positive
        // number.
        int PlusSum = 0;

        for (int i = 0; i < PLusPointsTexts.Count; i++)
        {
            PlusSum = PlusSum + PLusPointsTexts[i];
        }

        int MinusSum = 0;

        for (int i = 0; i < MinusPOintsTexts.Count; i++)
        {
            MinusSum = MinusSum + MinusPOintsTexts[i];
        }

        PlusPOints.text = PlusSum.ToString();
        MinuslPOints.text = MinusSum.ToString();
        FinalScreen.SetActive(true);
        // A time scale of 0 stops physics and scaled timing; LoadScene sets it back to 1.
        Time.timeScale = 0;

    }
    private void AddEvent(string Text)
    {
        int i = 0;
        // Finds the first empty slot. If every slot before the last is filled, it stops at the
        // last slot and overwrites it. For example, with slots "A","B","", the text goes into
        // index 2.
        while (i < Events.Length - 1 && Events[i].text != string.Empty)
        {
            i++;
        }
        Events[i].text = Text;

    }
    private void ResetEvent()
    {
        Events[0].text = string.Empty;
        // Moves each entry up one slot, dropping the first entry, then clears the last slot.
        for (int i = 0; i < Events.Length - 1; i++)
        {
            Events[i].text = Events[i + 1].text;
        }
        Events[Events.Length - 1].text = string.Empty;
    }
    void Start()
    {

        textpoints.text = Points.ToString();
    }

    /// <summary>
    /// Each ID is tested on its own; IDs with no matching branch do nothing. IDs 2 and 1 need an
    /// object named "Kooper" that has a CarManager.
    /// </summary>
    public void CustomInt(int ID)
    {
        if(ID == 0)
        {
            AddPoints(10, "ΤΟ ΕΛΑΣΤΙΚΟ ΕΠΙΔΙΟΡΘΩΤΗΚΕ");
        }

        if (ID == 3)
        {
            AddPoints(10, "Η ΒΛΑΒΗ ΑΠΟΚΑΤΑΣΤΑΘΗΚΕ");
        }

        // ID 6 also needs a StartEngine component on this same object, and it only penalises when
        // the engine is on.
        if (ID == 6 && gameObject.GetComponent<StartEngine>().EngineIsOn == true)
        {
            RemovePoints(2, "ΔΕΝ ΣΒΗΣΑΤΕ ΤΗ ΜΗΧΑΝΗ ΟΣΟ ΠΕΡΙΜΕΝΑΤΕ");
        }

        if (ID == 5)
        {
            // PlayerPrefs keeps this flag beyond the current scene.
            PlayerPrefs.SetInt("DiodiaAccident", 1);
        }

        if (ID == 2)
        {
            AddPoints(10, "Η ΜΠΑΤΑΡΙΑ ΕΠΙΔΙΟΡΘΩΘΗΚΕ");
            GameObject.Find("Kooper").GetComponent<CarManager>().CarDamaged = false;
        }

        if (ID == 1)
        {
            GameObject.Find("Kooper").GetComponent<CarManager>().Multi += 30f;
        }
    }
    /// <summary>
    /// Adds the bonus, logs the text into Events, merges the amount into the per-text totals,
    /// spawns a green row, refreshes the score text, and records the pair for EndScenario.
    /// </summary>
    public void AddPoints(int bonus, string EventText)
    {
        Counter++;

        Points = Points + bonus;
        AddEvent(EventText);

        // IndexOf finds the first matching text; Contains guarantees there is a match.
        if (EachEventDescription.Contains(EventText))
        {
            EachEventPoints[EachEventDescription.IndexOf(EventText)] = EachEventPoints[EachEventDescription.IndexOf(EventText)] + bonus;
        }
        else
        {
            EachEventPoints.Add(bonus);
            EachEventDescription.Add(EventText);
        }

        GameObject EventItem = Instantiate(EventAuto) as GameObject;
        // Passing false keeps the prefab's local layout values under the UI parent.
        EventItem.transform.SetParent(EventHolder.transform, false);
        
        EventItem.GetComponent<Image>().color = new Color(0, 1, 0, 0.6f);
        // The row prefab must have its label as child 0 and its number as child 1.
        EventItem.transform.GetChild(0).GetComponent<Text>().text = EventText + " +" + bonus.ToString();
        EventItem.transform.GetChild(1).GetComponent<Text>().text = Counter.ToString() + ". ";

        textpoints.text = Points.ToString();

        PLusTexts.Add(EventText + " +" + bonus.ToString());

        PLusPointsTexts.Add(bonus);
    }
    /// <summary>
    /// Mirrors AddPoints with a red row. An existing text's total is reduced by the penalty, while
    /// a new text is stored with the penalty value exactly as passed in.
    /// </summary>
    public void RemovePoints(int penalty, string EventText)
    {
        Counter++;

        Points = Points - penalty;
        AddEvent(EventText);

        if (EachEventDescription.Contains(EventText))
        {
            EachEventPoints[EachEventDescription.IndexOf(EventText)] = EachEventPoints[EachEventDescription.IndexOf(EventText)] - penalty;
        }
        else
        {
            EachEventPoints.Add(penalty);
            EachEventDescription.Add(EventText);
        }

        GameObject EventItem = Instantiate(EventAuto) as GameObject;
        EventItem.transform.SetParent(EventHolder.transform, false);
        EventItem.GetComponent<Image>().color = new Color(1, 0, 0, 0.6f);
        EventItem.transform.GetChild(0).GetComponent<Text>().text = EventText + " -" + penalty.ToString();
        EventItem.transform.GetChild(1).GetComponent<Text>().text = Counter.ToString() + ". ";

        textpoints.text = Points.ToString();

        MinusTexts.Add(EventText + " -" + penalty.ToString());

        MinusPOintsTexts.Add(penalty);
    }


    IEnumerator Restart()
    {
        textpoints.text = "0";
        // Uses scaled time, so the wait does not finish while the time scale is 0.
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Public entry point to end the scenario; it goes straight to EndScenario and does not set
    /// Ended.
    /// </summary>
    public void ShowTheEnd()
    {
        EndScenario();
    }
}
