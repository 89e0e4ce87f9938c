/*
 * Shows a cursor-following info window for one directional movement stat, using the same fade
 * pattern as the block tooltip. On pointer enter it picks the localization term for the hovered
 * ThrusterPowerDirection and starts a coroutine. The coroutine waits 0.01 s of real time and then
 * fades the two backgrounds and the text in over 0.2 s. Pointer exit stops the fade and sets alpha
 * back to 0. The window is made transparent in Start, not Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShipBuilder_DirectionalMovementStats_InfoWindow : MonoBehaviour
{
    // Variables
    [SerializeField] private Image image_background_details;
    [SerializeField] private Image image_background;
    [SerializeField] private TMP_Text tmp_infoText;

    // fade-in
    private float fadeIn_waitTime_before_starting_to_fade_in = 0.01f;
    private float fadeIn_time = 0.2f;
    /// <summary>
    /// Background alpha stops at 0.9 while the text reaches full alpha.
    /// </summary>
    private float backgrounds_max_alpha = 0.9f;
    /// <summary>
    /// Capped at 1; the fade loop ends once it reaches 1.
    /// </summary>
    private float fadeIn_alpha = 0f;
    private Coroutine coroutine_fadeIn;

    // Methods
    void Start()
    {
        // Sets the window transparent on the first frame so it stays hidden until hovered.
        setBlockInfoTextObjectAlpha(0);
    }

    void Update()
    {
        // this ensures that the InfoText object follows the mouse on screen exactly
        transform.position = GameMaster.GM.cursorScreenPosition;
    }

    public void setPointerEnterMovementStats(ShipBody_ShipBuilder.ThrusterPowerDirection movementDirection)
    {
        Debug.Log("setPointerMovementStats() movementDirection: " + movementDirection);

        // Each of the six directions maps to one localization term. A value matching none of them
        // leaves the previous text in place.
        if (movementDirection == ShipBody_ShipBuilder.ThrusterPowerDirection.Forward)
        {
            tmp_infoText.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.SHIPBUILDER_SHIPSTATS_DIRECTIONAL_MOVEMENT_FORWARD_INFO);
        }
        else if (movementDirection == ShipBody_ShipBuilder.ThrusterPowerDirection.Reverse)
        {
            tmp_infoText.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.SHIPBUILDER_SHIPSTATS_DIRECTIONAL_MOVEMENT_REVERSE_INFO);
        }
        else if (movementDirection == ShipBody_ShipBuilder.ThrusterPowerDirection.StrafeRight)
        {
            tmp_infoText.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.SHIPBUILDER_SHIPSTATS_DIRECTIONAL_MOVEMENT_STRAFE_RIGHT_INFO);
        }
        else if (movementDirection == ShipBody_ShipBuilder.ThrusterPowerDirection.StrafeLeft)
        {
            tmp_infoText.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.SHIPBUILDER_SHIPSTATS_DIRECTIONAL_MOVEMENT_STRAFE_LEFT_INFO);
        }
        else if (movementDirection == ShipBody_ShipBuilder.ThrusterPowerDirection.RotateRight)
        {
            tmp_infoText.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.SHIPBUILDER_SHIPSTATS_DIRECTIONAL_MOVEMENT_ROTATE_RIGHT_INFO);
        }
        else if (movementDirection == ShipBody_ShipBuilder.ThrusterPowerDirection.RotateLeft)
        {
            tmp_infoText.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.SHIPBUILDER_SHIPSTATS_DIRECTIONAL_MOVEMENT_ROTATE_LEFT_INFO);
        }

        // The handle is kept for setPointerExitMovementStats, which stops only this latest
        // coroutine.
        coroutine_fadeIn =  StartCoroutine(Coroutine_FadeInBlockInfoTextObject());
    }

    private IEnumerator Coroutine_FadeInBlockInfoTextObject()
    {
        yield return new WaitForSecondsRealtime(fadeIn_waitTime_before_starting_to_fade_in);

        float time_startedToFadeIn = Time.time;

        while (fadeIn_alpha < 1)
        {
            float time_elapsed_since_fade_in_started = Time.time - time_startedToFadeIn;

            // For example, 0.05 s elapsed gives alpha 0.25 and background alpha 0.225. At 0.2 s or
            // later the stored alpha is capped at 1, which ends the loop.
            setBlockInfoTextObjectAlpha(time_elapsed_since_fade_in_started / fadeIn_time);

            yield return null;
        }
    }

    public void setBlockInfoTextObjectAlpha(float alpha)
    {
        fadeIn_alpha = alpha;
        if (fadeIn_alpha > 1) fadeIn_alpha = 1;

        image_background_details.color = new Color(image_background_details.color.r, image_background_details.color.g, image_background_details.color.b, alpha * backgrounds_max_alpha);
        image_background.color = new Color(image_background.color.r, image_background.color.g, image_background.color.b, alpha * backgrounds_max_alpha);

        tmp_infoText.color = new Color(tmp_infoText.color.r, tmp_infoText.color.g, tmp_infoText.color.b, alpha);
    }

    public void setPointerExitMovementStats()
    {
        // Stops the fade before resetting so the coroutine cannot raise the alpha again on a later
        // frame.
        StopCoroutine(coroutine_fadeIn);
        setBlockInfoTextObjectAlpha(0);
    }
}
