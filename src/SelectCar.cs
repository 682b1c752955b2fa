/*
 * Activates one of two vehicle objects on Awake from the CarSmall and Track flags. If both flags
 * are set, Track wins because its check runs second.
 */
using UnityEngine;

public class SelectCar : MonoBehaviour {

    public bool CarSmall;
    public bool Track;

    public GameObject CarSmallO;
    public GameObject TrackO;

	// Use this for initialization
	void Awake () {
        if (CarSmall) {
            CarSmallO.SetActive(true);
            TrackO.SetActive(false);
        }

        if (Track)
        {
            CarSmallO.SetActive(false);
            TrackO.SetActive(true);
        }
    }
}
