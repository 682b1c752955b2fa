/*
 * Publishes its instance statically on Awake; shows SecondWindow when sent EnableSecondWindow.
 */
using UnityEngine;

public class MyUIController : MonoBehaviour {
	public static MyUIController UIController;

	public GameObject WarningImage;
	public GameObject SecondWindow;

	void Awake () {
		UIController = this;
	}

	void EnableSecondWindow () {
		SecondWindow.SetActive (true);
	}
}
