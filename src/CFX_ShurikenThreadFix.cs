/*
 * Delays every particle system under this object by one frame whenever it is enabled. Emission is
 * switched off for all of them in OnEnable. WaitFrame then turns it back on and restarts each one,
 * using the array collected in OnEnable.
 */
using System.Collections;
using UnityEngine;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
    private ParticleSystem[] systems;

    private void OnEnable()
    {
        this.systems = base.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < this.systems.Length; i++)
        {
            this.systems[i].enableEmission = false;
        }
        base.StartCoroutine("WaitFrame");
    }

    private IEnumerator WaitFrame()
    {
        // Resumes on the next frame, so the systems start one frame after enabling rather than on
        // it.
        yield return null;
        for (int i = 0; i < this.systems.Length; i++)
        {
            this.systems[i].enableEmission = true;
            this.systems[i].Play(true);
        }
        yield break;
    }
}
