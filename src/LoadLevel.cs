using UnityEngine;
using UnityEngine.UI;

public class LoadLevel : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Level is a scene build index, as listed in Build Settings.
	/// </summary>
	public void loadLevel(int Level){
		Application.LoadLevel(Level);
	}
}
