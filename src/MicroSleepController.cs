/*
 * Simulates microsleep episodes on a camera's vignette effect through coroutines that start one
 * another in a chain. After five seconds it rolls once per second, and 30 out of 100 rolls keep
 * the view focused. Any other roll starts an episode: blur is forced high and the spread grows in
 * small steps. The episode ends either by waking or by a blackout. A blackout shows blackScreen
 * and clears the shared Configurations.AllowInput for one second, then restores both and goes back
 * to the focus rolls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DelayedResponsesMode;

public class MicroSleepController : MonoBehaviour
{

    private UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration vignette;

   

    /// <summary>
    /// Thresholds are compared with Range(0, 100), so each counts as a percent chance;
    /// DIZZY_BLACKOUT_LIMIT is a spread value, not a percent.
    /// </summary>
    const int STAY_FOCUSED = 30;
    const int BLACKOUT = 2;
    const int DIVE_TO_SLEEP = 90;
    const float DIZZY_BLACKOUT_LIMIT = 2.5f;

    public GameObject blackScreen;
    void Start()
    {
        StartMicroSleep(GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>());

    }

    public void StartMicroSleep(UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration vignette)
    {
        this.vignette = vignette;
        
     StartCoroutine(InitiatingDizziness());
    }

    IEnumerator InitiatingDizziness()
    {
        yield return new WaitForSeconds(5f);
        StartCoroutine(FeelingDizzy());
    }

    /// <summary>
    /// Each call rolls once: a roll below 30 waits one second and starts a fresh copy of itself,
    /// and any other roll starts an episode with no wait.
    /// </summary>
    IEnumerator FeelingDizzy()
    {

        int decision = UnityEngine.Random.Range(0, 100);
        if (decision < STAY_FOCUSED)
        {
            yield return new WaitForSeconds(1f);
            StartCoroutine(FeelingDizzy());
        }
        else
        {
            StartCoroutine(StartMicroSleep());
        }
    }

    IEnumerator StartMicroSleep()
    {
        vignette.blur = 100000f;
        vignette.blurSpread = 0f;

        while (true)
        {

            // Per step: 0 to 1 (2%) blacks out, 2 to 89 (88%) adds 0.05 spread and waits 0.1 s,
            // and 90 to 99 (10%) wakes. From zero, the spread passes 2.5 after about 50 deepening
            // steps, roughly five seconds.
            int decision = UnityEngine.Random.Range(0, 100);
            if (decision < BLACKOUT)
            {
                StartCoroutine(BlackOut());
                // Each exit starts the next coroutine before breaking, so this one ends after
                // handing off.
                break;
            }
            if (decision < DIVE_TO_SLEEP)
            {
                vignette.blurSpread += 0.05f;
                yield return new WaitForSeconds(0.1f);

                if (vignette.blurSpread > DIZZY_BLACKOUT_LIMIT)
                {
                    StartCoroutine(BlackOut());
                    break;
                }
            }
            else
            {
                // Waking clears blur and spread and returns to the focus rolls without blocking
                // input.
                vignette.blur = 0f;
                vignette.blurSpread = 0;
                StartCoroutine(FeelingDizzy());
                break;
            }
        }
    }

    /// <summary>
    /// Input stays blocked for the full second; the vignette is cleared before the screen and input
    /// come back.
    /// </summary>
    IEnumerator BlackOut()
    {
        blackScreen.SetActive(true);
        Configurations.AllowInput = false;

        yield return new WaitForSeconds(1);
        vignette.blur = 0f;
        vignette.blurSpread = 0;
        blackScreen.SetActive(false);
        Configurations.AllowInput = true;
        StartCoroutine(FeelingDizzy());

    }
}
