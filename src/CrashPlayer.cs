/*
 * Shows the crash window and pauses the game via a zero time scale.
 */
using UnityEngine;

public class CrashPlayer : MonoBehaviour {

    public GameObject PlayerIsCrashedWindow;
	public void PlayerIsCrashed()
    {
        PlayerIsCrashedWindow.SetActive(true);
        Time.timeScale = 0;
    }
}
