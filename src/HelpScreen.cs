/*
 * Shows or hides the HelpClone object through OpenWindow and cLOSEWindow.
 */
using UnityEngine;

public class HelpScreen : MonoBehaviour
{
    public GameObject HelpClone;

    public void OpenWindow()
    {
        this.HelpClone.SetActive(true);
    }

    public void cLOSEWindow()
    {
        this.HelpClone.SetActive(false);
    }

    private void Update()
    {
    }
}
