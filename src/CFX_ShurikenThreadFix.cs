using System.Collections;
using UnityEngine;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
    private ParticleSystem[] systems;

    private void OnEnable()
    {
        // GetComponentsInChildren includes this object's own system; emission stays off for one
        // frame before every system replays.
        this.systems = base.GetComponentsInChildren<ParticleSystem>();
        ParticleSystem[] array = this.systems;
        for (int i = 0; i < array.Length; i++)
        {
            ParticleSystem particleSystem = array[i];
            particleSystem.enableEmission = false;
        }
        base.StartCoroutine("WaitFrame");
    }

    private IEnumerator WaitFrame()
    {
        // Waits exactly one frame, then restores emission and plays each system with its children.
        yield return null;
        ParticleSystem[] array = this.systems;
        for (int i = 0; i < array.Length; i++)
        {
            ParticleSystem ps = array[i];
            ps.enableEmission = true;
            ps.Play(true);
        }
        yield break;
    }
}
