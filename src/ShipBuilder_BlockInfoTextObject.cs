/*
 * Shows a cursor-following tooltip for a hovered inventory block. On pointer enter it sets the
 * localized title and description terms through I2 Localize components and shows or hides the hp,
 * weight and thruster power rows depending on whether each value is null. It then starts a
 * coroutine that waits 0.2 s of real time and fades every background and text in over 0.2 s. On
 * pointer exit it stops that coroutine and hides the tooltip at once by setting alpha to 0. Alpha
 * is applied by rebuilding each color with its own RGB, and backgrounds reach at most 0.9 of the
 * text alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShipBuilder_BlockInfoTextObject : MonoBehaviour
{
    private ShipBuilderInventory shipBuilderInventory;

    [SerializeField] private Image image_background_details;
    [SerializeField] private Image image_background;
    [SerializeField] private Image image_title_background;
    [SerializeField] private TMP_Text tmp_title;
    [SerializeField] private TMP_Text tmp_description;

    [SerializeField] private TMP_Text tmp_description_hp;
    [SerializeField] private TMP_Text tmp_description_hp_value;

    [SerializeField] private TMP_Text tmp_description_weight;
    [SerializeField] private TMP_Text tmp_description_weight_value;

    [SerializeField] private TMP_Text tmp_description_thrusterPower;
    [SerializeField] private TMP_Text tmp_description_thrusterPower_value;

    [SerializeField] private GameObject obj_description;
    [SerializeField] private GameObject obj_description_hp_value;
    [SerializeField] private GameObject obj_description_weight_value;
    [SerializeField] private GameObject obj_description_thrusterPower_value;

    /// <summary>
    /// Delay before fading starts, measured with WaitForSecondsRealtime, so Time.timeScale does not
    /// affect it.
    /// </summary>
    private float fadeIn_waitTime_before_starting_to_fade_in = 0.2f;
    /// <summary>
    /// Fade length in seconds. The fade loop measures it with scaled Time.time.
    /// </summary>
    private float fadeIn_time = 0.2f;
    /// <summary>
    /// Backgrounds top out at 0.9 alpha while texts reach 1.
    /// </summary>
    private float backgrounds_max_alpha = 0.9f;
    /// <summary>
    /// Last applied alpha, capped at 1. The fade loop runs until this reaches 1.
    /// </summary>
    private float fadeIn_alpha = 0f;
    private Coroutine coroutine_fadeIn;

    void Awake()
    {
        shipBuilderInventory = transform.GetComponentInParent<ShipBuilderInventory>();
        // Starts fully transparent so nothing shows before the first hover.
        setBlockInfoTextObjectAlpha(0);
    }

    void Start()
    {
        
    }

    void Update()
    {
        // this ensures that the InfoText object follows the mouse on screen exactly
        transform.position = GameMaster.GM.cursorScreenPosition;
    }

    public void setPointerEnterInventoryBlock(string title_key, string description_key, string hp_value, string weight_value, string thrusterPower_value)
    {
        Debug.Log("setPointerEnterInventoryBlock() title: " + title_key + ", description: " + description_key + ", hp_value: " + hp_value + ", weight_value: " + weight_value + ", thrusterPower_value: " + thrusterPower_value);
        tmp_title.GetComponent<I2.Loc.Localize>().SetTerm(title_key);

        // Only null hides a row. Any other string, including an empty one, shows the row with that
        // text.
        if (description_key == null)
            obj_description.SetActive(false);
        else
        {
            obj_description.SetActive(true);
            tmp_description.GetComponent<I2.Loc.Localize>().SetTerm(description_key);
        }

        if (hp_value == null)
            obj_description_hp_value.SetActive(false);
        else
        {
            obj_description_hp_value.SetActive(true);
            tmp_description_hp_value.text = hp_value;
        }

        if (weight_value == null)
            obj_description_weight_value.SetActive(false);
        else
        {
            obj_description_weight_value.SetActive(true);
            tmp_description_weight_value.text = weight_value;
        }

        if (thrusterPower_value == null)
            obj_description_thrusterPower_value.SetActive(false);
        else
        {
            obj_description_thrusterPower_value.SetActive(true);
            tmp_description_thrusterPower_value.text = thrusterPower_value;
        }

        // The handle is kept so setPointerExitInventoryBlock can stop this fade. Exit stops only
        // the coroutine stored here.
        coroutine_fadeIn = StartCoroutine( Coroutine_FadeInBlockInfoTextObject() );
    }

    private IEnumerator Coroutine_FadeInBlockInfoTextObject()
    {
        // disable and re-enable the description game object to re-set the size, to prevent blow-out
        if (obj_description.activeSelf)
        {
            obj_description.SetActive(false);
            yield return null;
            obj_description.SetActive(true);
        }

        // The delay uses unscaled time, while the fade below uses scaled Time.time.
        yield return new WaitForSecondsRealtime(fadeIn_waitTime_before_starting_to_fade_in);

        float time_startedToFadeIn = Time.time;

        while (fadeIn_alpha <1)
        {
            float time_elapsed_since_fade_in_started = Time.time - time_startedToFadeIn;

            // Alpha is elapsed time divided by 0.2. For example, 0.1 s gives 0.5, so backgrounds
            // get 0.45. At 0.25 s the value is 1.25, fadeIn_alpha is capped at 1, and the loop
            // stops.
            setBlockInfoTextObjectAlpha( time_elapsed_since_fade_in_started/fadeIn_time );

            yield return null;
        }
    }

    /// <summary>
    /// Public so callers can hide the tooltip at once or set any level; the fade coroutine also
    /// calls it each frame.
    /// </summary>
    public void setBlockInfoTextObjectAlpha(float alpha)
    {
        fadeIn_alpha = alpha;
        if (fadeIn_alpha > 1) fadeIn_alpha = 1;

        // Backgrounds are multiplied by backgrounds_max_alpha, so alpha 1 gives 0.9. Every text
        // below uses alpha directly.
        image_background_details.color = new Color(image_background_details.color.r, image_background_details.color.g, image_background_details.color.b, alpha * backgrounds_max_alpha);
        image_background.color = new Color(image_background.color.r, image_background.color.g, image_background.color.b, alpha * backgrounds_max_alpha);
        image_title_background.color = new Color(image_title_background.color.r, image_title_background.color.g, image_title_background.color.b, alpha * backgrounds_max_alpha);
        tmp_title.color = new Color(tmp_title.color.r, tmp_title.color.g, tmp_title.color.b, alpha);
        tmp_description.color = new Color(tmp_description.color.r, tmp_description.color.g, tmp_description.color.b, alpha);

        tmp_description_hp.color = new Color(tmp_description_hp.color.r, tmp_description_hp.color.g, tmp_description_hp.color.b, alpha);
        tmp_description_hp_value.color = new Color(tmp_description_hp_value.color.r, tmp_description_hp_value.color.g, tmp_description_hp_value.color.b, alpha);

        tmp_description_weight.color = new Color(tmp_description_weight.color.r, tmp_description_weight.color.g, tmp_description_weight.color.b, alpha);
        tmp_description_weight_value.color = new Color(tmp_description_weight_value.color.r, tmp_description_weight_value.color.g, tmp_description_weight_value.color.b, alpha);

        tmp_description_thrusterPower.color = new Color(tmp_description_thrusterPower.color.r, tmp_description_thrusterPower.color.g, tmp_description_thrusterPower.color.b, alpha);
        tmp_description_thrusterPower_value.color = new Color(tmp_description_thrusterPower_value.color.r, tmp_description_thrusterPower_value.color.g, tmp_description_thrusterPower_value.color.b, alpha);
    }

    public void setPointerExitInventoryBlock()
    {
        // Stops the fade first so a running coroutine cannot raise the alpha again after it is
        // reset to 0.
        StopCoroutine(coroutine_fadeIn);
        setBlockInfoTextObjectAlpha(0);
    }
}
