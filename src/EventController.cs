/*
 * Judges how the player enters the highway through this trigger. At entry it records whether the
 * car's left flasher is on. Two seconds later it awards 5 points if the flasher was on and the car
 * has no crashes; otherwise it removes 50 points.
 */
using System.Collections;
using UnityEngine;

public class EventController : MonoBehaviour
{
    [Header("Enter Hightway")]
    public bool EntrerHighway;

    public bool FlahlighCheck;

    public bool PLayerIsIn;

    private void Start()
    {
    }

    public IEnumerator CheckEntrance(GameObject other)
    {
        yield return new WaitForSeconds(2f);
        if (this.FlahlighCheck && other.gameObject.GetComponent<CarDamage>().NumberOfCrashes == 0)
        {
            GameObject.Find("_Events").GetComponent<Playerpoints>().AddPoints(5, "ΑΣΦΑΛΗΣ ΕΙΣOΔΟΣ ΣΤΟΝ ΑΥΤΟΚΙΝΗΤΟΔΡΟΜΟ");
        }
        else
        {
            GameObject.Find("_Events").GetComponent<Playerpoints>().RemovePoints(50, "Μη ασφαλής είσοδος στον αυτοκινητόδρομο");
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && this.EntrerHighway && !this.PLayerIsIn)
        {
            // The flasher state is taken at entry, while the crash count is read two seconds
            // later.
            this.FlahlighCheck = other.gameObject.GetComponent<CarManager>().FlashLeft;
            base.StartCoroutine(this.CheckEntrance(other.gameObject));
            // Disabling the collider and setting PLayerIsIn ensure the player is judged only once.
            base.GetComponent<Collider>().enabled = false;
            this.PLayerIsIn = true;
        }
    }
}
