using UnityEngine;
using System.Collections;
using DelayedResponsesMode;


public class DruggedController : MonoBehaviour
{
    private UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration vigniette;

    public GameType TypeSet;
    float maxBlur;
    float blurSpeed;

    void Start()
    {
        StartDruggedEffect(GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>());

    }
    private const float MinBlur = 0.1f;

    public void StartDruggedEffect(UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration vigniette)
    {
        float mIntensity = 0f;
        this.vigniette = vigniette;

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
                mIntensity = 10f;
                Configurations.InputDelay = 3f;
                break;
            default:
                break;
        }

        vigniette.blurSpread = maxBlur / 2;
        vigniette.intensity = mIntensity;

        StartCoroutine(InitiatingDizziness());
    }

    IEnumerator InitiatingDizziness()
    {

        vigniette.blur = 1f;
        vigniette.blurSpread = MinBlur;
        yield return new WaitForSeconds(5f);

        StartCoroutine(FeelingDizzy());
    }

    IEnumerator FeelingDizzy()
    {
        while (true)
        {

            int decision = UnityEngine.Random.Range(0, 100);

            if (decision < 50)
            {
                vigniette.blurSpread -= blurSpeed;
                if (vigniette.blurSpread < MinBlur)	//Not allowing the blur to become 0 or negative.
                {
                    vigniette.blurSpread = MinBlur;
                }
            }
            else
            {
                vigniette.blurSpread += blurSpeed;
                if (vigniette.blurSpread > maxBlur)
                {
                    vigniette.blurSpread = maxBlur;
                }
            }
            yield return new WaitForSeconds(0.1f);                
        }
    }
}
