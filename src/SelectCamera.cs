/*
 * Switches between the cameras in cam with keys 1 to 3 and, for a truck, moves the driver's head
 * camera between two poses. ChangeCam enables one camera and disables the rest. HeadChangePos
 * reads the HeadIsIn and HeadIsOut flags, which Update sets just before each call, and tweens
 * cam[0] to the matching local pose.
 */
using UnityEngine;

public class SelectCamera : MonoBehaviour {

    public Camera[] cam;

    public GameObject PosHeadOut;
    public bool IsTruck;
    public Vector3 StartPosHeadCam;
    public Vector3 StartRotHeadCam;

    public bool HeadIsOut;
    public bool HeadIsIn;
	// Use this for initialization
	void Start () {
        ChangeCam(0);
        // This is read after ChangeCam(0), so the starting rotation comes from cam[0] as placed in
        // the scene.
        StartRotHeadCam = cam[0].transform.localEulerAngles;

	
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown(KeyCode.Alpha1)) {
            ChangeCam(0);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            ChangeCam(1);
            // On a truck, picking camera 2 or 3 also returns cam[0] to its starting pose, so it is
            // reset when the player switches back.
            if (IsTruck) {


                HeadIsOut = true;
                HeadIsIn = false;
                HeadChangePos();
            }
        }

        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            ChangeCam(2);
            if (IsTruck)
            {


                HeadIsOut = true;
                HeadIsIn = false;
                HeadChangePos();
            }
        }

        if(Input.GetKeyDown("b")){

            // The head toggle works only on a truck while cam[0] is the active camera.
            if (IsTruck && cam[0].isActiveAndEnabled)
            {

                if (HeadIsIn) {

                    HeadIsOut = true;
                    HeadIsIn = false;
                    HeadChangePos();


                    // Camera.main is the camera tagged MainCamera. With the head out, the far
                    // plane is 350, and with it in, 150.
                    Camera.main.farClipPlane = 350;
                }
                else
                {

                    HeadIsOut = false;
                    HeadIsIn = true;
                    HeadChangePos();


                    Camera.main.farClipPlane = 150;
                }

                

            }
        }
	
	}

    /// <summary>
    /// When HeadIsIn is set, cam[0] moves to PosHeadOut's local pose; otherwise it returns to
    /// StartPosHeadCam and StartRotHeadCam. Both moves take one second with cubic easing, in local
    /// space.
    /// </summary>
    public void HeadChangePos() {
        if (HeadIsIn) {

            HeadIsIn = true;
            // Stopping the running tweens first keeps a quick second press from clashing with a
            // move still in progress.
            iTween.Stop(cam[0].gameObject);

            iTween.MoveTo(cam[0].gameObject, iTween.Hash("position", PosHeadOut.transform.localPosition, "time", 1, "easetype", iTween.EaseType.easeInOutCubic, "islocal", true));
            iTween.RotateTo(cam[0].gameObject, iTween.Hash("rotation", PosHeadOut.transform.localEulerAngles, "time", 1, "easetype", iTween.EaseType.easeInOutCubic, "islocal", true));
        }
        else
        {

            HeadIsOut = true;
            iTween.Stop(cam[0].gameObject);
            iTween.MoveTo(cam[0].gameObject, iTween.Hash("position", StartPosHeadCam, "time", 1, "easetype", iTween.EaseType.easeInOutCubic, "islocal", true));
            iTween.RotateTo(cam[0].gameObject, iTween.Hash("rotation", StartRotHeadCam, "time", 1, "easetype", iTween.EaseType.easeInOutCubic, "islocal", true));
        
        }
    
    }

    /// <summary>
    /// Disables every camera and then enables only the one at index. An index of cam.Length or more
    /// leaves all cameras disabled.
    /// </summary>
    public void ChangeCam(int index) {

        for (int i = 0; i < cam.Length; i++)
        {
            cam[i].enabled = false;
        }
        if (index < cam.Length) {
            cam[index].enabled = true; 
        
        
        }
    
    }
}
