/*
 * A ship-slot button fades its label from white to black while hovered and shows a colored warning
 * icon for empty or rule-breaking ships. setIsHovered sets the fade direction. Update then
 * advances the fade in unscaled time until the multiplier reaches its target, repainting the label
 * each frame. The label is taken from child 0 and the warning icon from child 2. Disabling the
 * button clears the hover, and enabling it resets the label to white.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShipBuilder_ShipSelector_ShipButton : MonoBehaviour
{
    public byte shipStorageIndex;
    public bool isShipIntArrayEmpty = false;
    public bool isDisableButton = false;

    [SerializeField]
    private bool isHovered;
    [SerializeField]
    private float multiplier_isHovered = 0; // 0 = not isHovered | 1 = isHovered
    /// <summary>
    /// Fade duration in seconds. At 60 frames per second, each frame adds about 0.0167 / 0.1 ≈ 0.17
    /// to the lerp progress, so a full fade takes about six frames.
    /// </summary>
    private float time_for_lerp_to_go_from_0_to_1 = 0.1f;
    private float current_lerp_t;
    private float lerp_from_value;
    private float lerp_to_value;

    private TMP_Text tmp_buttonText;
    private Image image_warningSign;

    void Awake()
    {
        tmp_buttonText = transform.GetChild(0).GetComponent<TMP_Text>();
        image_warningSign = transform.GetChild(2).GetComponent<Image>();
    }

    void OnDisable()
    {
        setIsHovered(false);
    }

    void OnEnable()
    {
        multiplier_isHovered = 0f;
        updateHoveredLerpValues();
    }

    void Update()
    {
        // Is hovered lerp
        if (!isDisableButton)
        {
            // The fade stops once the multiplier equals its target exactly. This works because the
            // progress clamps at 1, and Lerp at 1 returns the target value.
            if ((isHovered && multiplier_isHovered != 1) || (!isHovered && multiplier_isHovered != 0))
            {
                updateLerp_time();
                multiplier_isHovered = Mathf.Lerp(lerp_from_value, lerp_to_value, current_lerp_t);
                updateHoveredLerpValues();
            }
        }

    }

    public void updateHoveredLerpValues()
    {
        // A multiplier of 0 gives white text (1,1,1) and 1 gives black text. A value of 0.5 gives
        // mid grey.
        tmp_buttonText.color = new Color(1 - multiplier_isHovered, 1 - multiplier_isHovered, 1 - multiplier_isHovered, 1);
    }

    public void updateLerp_time()
    {
        // Unscaled time keeps the fade running even when Time.timeScale is 0.
        current_lerp_t += Time.unscaledDeltaTime / time_for_lerp_to_go_from_0_to_1;
        if (current_lerp_t > 1f) current_lerp_t = 1;
    }

    public void setIsHovered(bool isHovered)
    {
        if (isDisableButton) { } // do nothing
        else
        {
            this.isHovered = isHovered;
            // Flipping the progress to 1 - t lets a reversal continue from the current shade. For
            // example, if the fade-in is at t = 0.3 (multiplier 0.3), leaving sets t to 0.7, and
            // Lerp(1, 0, 0.7) gives 0.3 again.
            current_lerp_t = 1 - current_lerp_t;

            if (isHovered)
            {
                lerp_from_value = 0f;
                lerp_to_value = 1f;
            }
            else
            {
                lerp_from_value = 1f;
                lerp_to_value = 0f;
            }
        }

    }

    public TMP_Text getTmp_buttonText()
    {
        return tmp_buttonText;
    }

    public void setShipConditions(bool isEmpty, bool isBreakingConditions)
    {
        // An empty ship shows a green icon and a rule-breaking ship a red one. When both flags are
        // set, empty wins and the icon is green.
        if (isEmpty || isBreakingConditions)
        {
            image_warningSign.enabled = true;
            if (isEmpty) image_warningSign.color = Color.green;
            else image_warningSign.color = Color.red;
        }
        else
        {
            image_warningSign.enabled = false;
        }
    }
}
