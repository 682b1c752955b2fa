/*
 * Runs a paged info screen. ShowInfo hides the menu and shows only the first text, and each
 * ShowNext call moves one page forward. After the last page, ShowNext sets the shared game type to
 * Microsleep and loads a scene by name. nCounter is the index of the next page to show.
 */
using UnityEngine;
using DelayedResponsesMode;

public class MicrosleepInfo : MonoBehaviour
{
    public GameObject menu;
    public GameObject info;

    public GameObject[] texts;

    int nCounter = 0;
    void Start()
    {
        info.SetActive(false);
    }
    public void ShowInfo()
    {
        menu.SetActive(false);
        info.SetActive(true);
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].SetActive(false);
        }
        // texts needs at least one entry, or this index throws.
        texts[0].SetActive(true);
        nCounter = 1;
    }

    public void ShowNext()
    {
        if (nCounter < texts.Length)
        {
            texts[nCounter-1].SetActive(false);
            texts[nCounter].SetActive(true);
            nCounter++;
        }
        else
        {
            Configurations.selectedGameType = GameType.Microsleep;
            Application.LoadLevel("Εθνικη-delayed responses");
        }


    }

}
