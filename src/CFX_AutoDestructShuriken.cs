/*
 * Waits for the particle system on this object, including its children, to finish, then removes
 * the object. The coroutine starts on each enable and polls every half second. When nothing is
 * alive, it either deactivates the object (OnlyDeactivate) or destroys it, then stops.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    private void OnEnable()
    {
        base.StartCoroutine("CheckIfAlive");
    }

    private IEnumerator CheckIfAlive()
    {
        ParticleSystem ps = base.GetComponent<ParticleSystem>();
        while (ps != null)
        {
            yield return new WaitForSeconds(0.5f);
            // IsAlive(true) also counts child systems, so a still-running child keeps the whole
            // object around.
            if (!ps.IsAlive(true))
            {
                if (this.OnlyDeactivate)
                {
                    base.gameObject.SetActive(false);
                }
                else
                {
                    UnityEngine.Object.Destroy(base.gameObject);
                }
                break;
            }
        }
        yield break;
    }
}
