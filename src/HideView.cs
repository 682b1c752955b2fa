/*
 * Controls view overlay objects. When HideOnStart is set, the base and all three arrows start
 * hidden. The V key toggles the base on and off. EnabledArrow shows or hides one arrow chosen by a
 * numeric code.
 */
using UnityEngine;

public class HideView : MonoBehaviour
{
    public GameObject bASEhiDE;

    public GameObject LeftArrow;

    public GameObject RightArrow;

    public GameObject BackArrow;

    public bool HideOnStart;

    private void Start()
    {
        if (this.HideOnStart)
        {
            this.bASEhiDE.SetActive(false);
            this.LeftArrow.SetActive(false);
            this.RightArrow.SetActive(false);
            this.BackArrow.SetActive(false);
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.V))
        {
            // Toggles from activeSelf, so each press flips the base's own state.
            this.bASEhiDE.SetActive(!this.bASEhiDE.activeSelf);
        }
    }

    /// <summary>
    /// Codes: 0 hides and 1 shows the left arrow, 2 and 3 the right arrow, 5 and 6 the back arrow;
    /// 4 and any other value do nothing.
    /// </summary>
    public void EnabledArrow(int i)
    {
        if (i == 0)
        {
            this.LeftArrow.SetActive(false);
        }
        if (i == 1)
        {
            this.LeftArrow.SetActive(true);
        }
        if (i == 2)
        {
            this.RightArrow.SetActive(false);
        }
        if (i == 3)
        {
            this.RightArrow.SetActive(true);
        }
        if (i == 5)
        {
            this.BackArrow.SetActive(false);
        }
        if (i == 6)
        {
            this.BackArrow.SetActive(true);
        }
    }
}
