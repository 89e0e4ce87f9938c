/*
 * Animates a material's _DissolveAmount between -0.1 and 1.1 and sets its _DissolveColor. init
 * must supply the material, and its owner must call update once per frame, since it is not Unity's
 * Update. startDissolve_fadeOut drives the amount up to 1.1 and reverseDissolve_fadeIn drives it
 * down to -0.1. Each recomputes the elapsed time from the current amount, so a reversal part-way
 * continues from where it was instead of jumping.
 */
using UnityEngine;
public class DissolveEffectController : MonoBehaviour
{
    #region Dissolve_Variables

    public Material material;

    public float dissolveAmount;
    private float dissolveAmount_max = 1.1f;
    private float dissolveAmount_min = -0.1f;


    bool isDissolving = false;
    float time_it_takes_to_fully_dissolve_in_seconds;
    float time_elapsed_dissolve_time;

    [ColorUsage(true, true)]
    public Color color_dissolve;


    #endregion




    public void init(Material material)
    {
        this.material = material;
    }

    public void update()
    {
        if (isDissolving)
        {
            if (dissolveAmount < dissolveAmount_max)
            {
                time_elapsed_dissolve_time = time_elapsed_dissolve_time + Time.deltaTime;

                // Linear in elapsed time: with a 2 second duration, 1 second gives 0.55 and 2
                // seconds reaches the 1.1 cap.
                dissolveAmount = dissolveAmount_max * (time_elapsed_dissolve_time / time_it_takes_to_fully_dissolve_in_seconds);
                if (dissolveAmount > dissolveAmount_max) dissolveAmount = dissolveAmount_max;
                material.SetFloat("_DissolveAmount", dissolveAmount);
            }
        }
        else
        {
            if (dissolveAmount > dissolveAmount_min)
            {
                time_elapsed_dissolve_time = time_elapsed_dissolve_time + Time.deltaTime;

                // Fades in from 1.0: with a 2 second duration, 1 second gives 0.45 and 2 seconds
                // gives -0.1, the minimum.
                dissolveAmount = 1.0f - (dissolveAmount_max * (time_elapsed_dissolve_time / time_it_takes_to_fully_dissolve_in_seconds));
                if (dissolveAmount < dissolveAmount_min) dissolveAmount = dissolveAmount_min;
                material.SetFloat("_DissolveAmount", dissolveAmount);
            }
        }
    }

    public void startDissolve_fadeOut(float time_it_takes_to_fully_dissolve_in_seconds, Color color, float bloom_intensity)
    {
        isDissolving = true;

        this.time_it_takes_to_fully_dissolve_in_seconds = time_it_takes_to_fully_dissolve_in_seconds;

        if (dissolveAmount < 0.0f)
        {
            dissolveAmount = 0.0f;
            time_elapsed_dissolve_time = 0.0f;
        }
        else
        {
            // Inverts the fade-out formula so the curve resumes: an amount of 0.55 with 2 seconds
            // gives elapsed 1.0.
            time_elapsed_dissolve_time = time_it_takes_to_fully_dissolve_in_seconds * (dissolveAmount / dissolveAmount_max);
        }

        // Bloom intensity is a power of two, so 3 scales the color by 8; the new Color has alpha
        // 1.
        float intensity = Mathf.Pow(2, bloom_intensity);
        color_dissolve = new Color(color.r * intensity, color.g * intensity, color.b * intensity);
        material.SetColor("_DissolveColor", color_dissolve);
        

    }

    public void reverseDissolve_fadeIn(float time_it_takes_to_fully_dissolve_in_seconds, Color color, float bloom_intensity)
    {
        isDissolving = false;

        this.time_it_takes_to_fully_dissolve_in_seconds = time_it_takes_to_fully_dissolve_in_seconds;


        if (dissolveAmount > 1.0f)
        {
            dissolveAmount = 1.0f;
            time_elapsed_dissolve_time = 0.0f;
        }
        else
        {
            // Inverts the fade-in formula: an amount of 0.45 with 2 seconds gives elapsed 1.0, so
            // the fade continues from 0.45.
            time_elapsed_dissolve_time = time_it_takes_to_fully_dissolve_in_seconds * ((1 - dissolveAmount) / dissolveAmount_max);
        }

        float intensity = Mathf.Pow(2, bloom_intensity);
        color_dissolve = new Color(color.r * intensity, color.g * intensity, color.b * intensity);
        material.SetColor("_DissolveColor", color_dissolve);
    }


    public void setInstantlyDissolved()
    {
        // A following fade-in clamps this 1.1 to 1.0 and starts its timer from zero.
        dissolveAmount = dissolveAmount_max;
        isDissolving = true;
        material.SetFloat("_DissolveAmount", dissolveAmount);
    }

}
