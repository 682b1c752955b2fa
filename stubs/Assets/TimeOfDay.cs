// Stand-in for the time-of-day sky package: TOD_Sky only holds the hour the scene sets (0-24);
// no sky is drawn and the hour does not advance by itself.
using UnityEngine;

[System.Serializable]
public class TOD_CycleParameters {
	public float Hour = 12f;
}

public class TOD_Sky : MonoBehaviour {
	public TOD_CycleParameters Cycle = new TOD_CycleParameters ();
}
