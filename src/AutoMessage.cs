/*
 * Shows one of two preset texts in a panel, then hides the panel after TimeToClose seconds through
 * a delayed CloseMessage call.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoMessage : MonoBehaviour {
	
	public string[] messages;
	public Text TextMessage;
	public float TimeToClose;
	public GameObject messageHolder;
	// Use this for initialization
	void Start () {
		messageHolder.SetActive (false);
	}

	/// <summary>
	/// Needs at least two entries in messages: SendMessageT1 reads index 0 and SendMessageT2 reads
	/// index 1.
	/// </summary>
	public void SendMessageT1(){
		TextMessage.text = messages [0];
		messageHolder.SetActive (true);
		Invoke ("CloseMessage", TimeToClose);
	}
	public void SendMessageT2(){
		TextMessage.text = messages [1];
		messageHolder.SetActive (true);
		Invoke ("CloseMessage", TimeToClose);
	}
	public void CloseMessage(){
		messageHolder.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
	}
}
