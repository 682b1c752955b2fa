using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;

    private float timeLeft;

    private void OnEnable()
    {
        // Every enable restarts the countdown, so reused effects stop again after effectDuration.
        this.timeLeft = this.effectDuration;
    }

    private void Update()
    {
        if (this.timeLeft > 0f)
        {
            this.timeLeft -= Time.deltaTime;
            // timeLeft crosses zero once per enable, so Stop runs once; CFX_Demo_Translate is disabled
            // too so motion halts.
            if (this.timeLeft <= 0f)
            {
                base.GetComponent<ParticleSystem>().Stop(true);
                CFX_Demo_Translate translate = base.gameObject.GetComponent<CFX_Demo_Translate>();
                if (translate != null)
                {
                    translate.enabled = false;
                }
            }
        }
    }
}
