/*
 * At start, gathers the child transforms whose names contain "Blinker" and toggles them every half
 * second, beginning half a second in. When Open is true the lights are hidden. OpenBlink shows
 * them all, but the repeating toggle keeps running.
 */
using UnityEngine;
using System.Collections.Generic;

public class blinkers : MonoBehaviour {

	public Transform[] Childs;
	public bool Open;
	public List<Transform> ChildsList=new List<Transform>();
	void Start () {
		// The list includes this object's own transform and, by default, only active children;
		// Contains is case-sensitive.
		Childs = gameObject.GetComponentsInChildren<Transform>();
		for(int i=0; i<Childs.Length; i++){
			if(Childs[i].name.Contains("Blinker")){
				ChildsList.Add(Childs[i]);
			}
		}

		InvokeRepeating("Blink",0.5f,0.5f);
	}

	public void Blink(){
		// Open starts false, so the first tick hides the lights.
		Open=!Open;
		// Blink
		if(Open){
			for(int i=0; i<ChildsList.Count; i++){
				ChildsList[i].gameObject.SetActive(false);
			}
			
		}
		// OpenBlink
		else{
			for(int i=0; i<ChildsList.Count; i++){
				ChildsList[i].gameObject.SetActive(true);
			}
		}
	}
	
	public void OpenBlink(){
		for(int i=0; i<ChildsList.Count; i++){
			ChildsList[i].gameObject.SetActive(true);
		}
	}

}
