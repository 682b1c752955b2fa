/*
 * Simulates impairment on a camera's vignette effect. At start it copies the inspector-chosen game
 * type into the shared Configurations, then picks a blur ceiling, a step size and an input delay
 * for that type. A first coroutine sets a fixed blur and the minimum spread, then waits five
 * seconds. After that, a second coroutine nudges the blur spread up or down at random every tenth
 * of a second, kept between MinBlur and the ceiling.
 */
using UnityEngine;
using System.Collections;
using DelayedResponsesMode;


public class DruggedController : MonoBehaviour
{
    private UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration vignette;

    public GameType TypeSet;
    float maxBlur;
    float blurSpeed;

    void Start()
    {
        StartDruggedEffect(GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>());

    }
    private const float MinBlur = 0.1f;

    public void StartDruggedEffect(UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration vignette)
    {
        float intensity = 0f;
        this.vignette = vignette;

        // The inspector value overwrites the shared game type, so any type chosen earlier is
        // replaced before the switch reads it.
        Configurations.selectedGameType = TypeSet;

        switch (Configurations.selectedGameType)
        {
            case GameType.Alcohol_3:
                maxBlur = 1f;
                blurSpeed = MinBlur;
                Configurations.InputDelay = 0.5f;
                break;

            case GameType.Alcohol_5:
                maxBlur = 2f;
                blurSpeed = 0.2f;
                Configurations.InputDelay = 1f;
                break;


            case GameType.Alcohol_8:
                maxBlur = 3f;
                blurSpeed = 0.3f;
                Configurations.InputDelay = 1.5f;
                break;


            case GameType.Drugged:
                maxBlur = 5f;
                blurSpeed = 0.5f;
                intensity = 10f;
                Configurations.InputDelay = 3f;
                break;
            // Normal and Microsleep leave maxBlur and blurSpeed at their default of zero and leave
            // InputDelay unchanged.
            default:
                break;
        }

        vignette.blurSpread = maxBlur / 2;
        // Only the Drugged case raises intensity; every other type sets it to zero.
        vignette.intensity = intensity;

        // A started coroutine runs up to its first yield at once, so InitiatingDizziness resets
        // blurSpread to MinBlur within this same call.
        StartCoroutine(InitiatingDizziness());
    }

    IEnumerator InitiatingDizziness()
    {

        vignette.blur = 1f;
        vignette.blurSpread = MinBlur;
        yield return new WaitForSeconds(5f);

        StartCoroutine(FeelingDizzy());
    }

    /// <summary>
    /// Equal-odds random walk. Range(0, 100) returns 0 to 99, so values below 50 shrink the spread
    /// by blurSpeed and the rest grow it, clamped to MinBlur..maxBlur. For example, with Alcohol_5
    /// a spread of 0.1 grows to 0.3, and it never goes past 2. It loops until the object is
    /// deactivated or destroyed.
    /// </summary>
    IEnumerator FeelingDizzy()
    {
        while (true)
        {

            int decision = UnityEngine.Random.Range(0, 100);

            if (decision < 50)
            {
                vignette.blurSpread -= blurSpeed;
                if (vignette.blurSpread < MinBlur)	//Not allowing the blur to become 0 or negative.
                {
                    vignette.blurSpread = MinBlur;
                }
            }
            else
            {
                vignette.blurSpread += blurSpeed;
                if (vignette.blurSpread > maxBlur)
                {
                    vignette.blurSpread = maxBlur;
                }
            }
            yield return new WaitForSeconds(0.1f);                
        }
    }
}
