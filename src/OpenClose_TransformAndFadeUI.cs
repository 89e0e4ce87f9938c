/*
 * Animates a panel open and closed by fading a CanvasGroup and moving and scaling a main transform
 * between a start point and its placed position. open and close only set the target state and
 * input blocking; Update then moves a progress value from 0 to 1 toward that state each frame and
 * applies it.
 */
using TMPro;
using UnityEngine;

public class OpenClose_TransformAndFadeUI : MonoBehaviour
{
    [SerializeField] float min_scale = 0f;
    [SerializeField] float time_to_openClose = .1f;

    [SerializeField] CanvasGroup canvasGroup_to_fadeInOut;
    [SerializeField] Transform transform_MAIN_to_scaleInOut;
    [SerializeField] Vector2 v2_transform_MAIN_position;
    [SerializeField] Transform t_scaleFromPosition;

    bool isOpen = false;
    float multiplier = 0f;

    void Start()
    {
        // The position set in the scene is captured once and used as the fully open position.
        v2_transform_MAIN_position = transform_MAIN_to_scaleInOut.localPosition;
    }

    void Update()
    {
        if (isOpen)
        {
            // Once fully open, Update does nothing until close is called.
            if (multiplier >= 1f)
                return;
            // Progress grows by Time.deltaTime / 0.2, so a full open takes about 0.2 seconds, and
            // it is clamped at 1.
            multiplier += Time.deltaTime / 0.2f;
            if (multiplier > 1)
                multiplier = 1f;

            updateFadeInOut_and_scale();
        }
        else
        {
            if (multiplier <= 0f)
                return;
            multiplier -= Time.deltaTime / 0.2f;
            if (multiplier < 0f)
                multiplier = 0f;

            updateFadeInOut_and_scale();
        }
    }

    public void updateFadeInOut_and_scale()
    {
        canvasGroup_to_fadeInOut.alpha = multiplier;
        // Moves in a straight line from t_scaleFromPosition to the open position: at 0.5, a start
        // x of 0 and an open x of 100 give 50.
        transform_MAIN_to_scaleInOut.localPosition = new Vector2(t_scaleFromPosition.localPosition.x + (v2_transform_MAIN_position.x - t_scaleFromPosition.localPosition.x) * multiplier, t_scaleFromPosition.localPosition.y + (v2_transform_MAIN_position.y - t_scaleFromPosition.localPosition.y) * multiplier);
        // Scale runs from min_scale at 0 to 1 at 1; with min_scale 0.5, halfway gives 0.75.
        transform_MAIN_to_scaleInOut.localScale = new Vector2(min_scale + (1f - min_scale) * multiplier, min_scale + (1f - min_scale) * multiplier);
    }

    public void open()
    {
        isOpen = true;
        // Input is turned on at once, before the fade finishes, and close turns it off at once so
        // a fading panel takes no clicks.
        canvasGroup_to_fadeInOut.interactable = true;
        canvasGroup_to_fadeInOut.blocksRaycasts = true;
    }

    public void close()
    {
        isOpen = false;
        canvasGroup_to_fadeInOut.interactable = false;
        canvasGroup_to_fadeInOut.blocksRaycasts = false;
    }
}
