using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;

    private float d;

    private void OnEnable()
    {
        // Every enable restarts the countdown, so reused effects stop again after effectDuration.
        this.d = this.effectDuration;
    }

    private void Update()
    {
        if (this.d > 0f)
        {
            this.d -= Time.deltaTime;
            // d crosses zero once per enable, so Stop runs once; CFX_Demo_Translate is disabled
            // too so motion halts.
            if (this.d <= 0f)
            {
                base.GetComponent<ParticleSystem>().Stop(true);
                CFX_Demo_Translate component = base.gameObject.GetComponent<CFX_Demo_Translate>();
                if (component != null)
                {
                    component.enabled = false;
                }
            }
        }
    }
}
