/*
 * Animates a main-menu button between its normal and hovered look. A hover value from 0 to 1 moves
 * toward its target in Update over 0.1 seconds of unscaled time, and it drives the text colours
 * and the height of the main text. Pointer events set the target. Disabling freezes the value and
 * shows greyed text, and selecting pins the value at fully hovered.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_button_main_menu : MonoBehaviour
{
    [SerializeField] private bool isHovered;

    [SerializeField] private Image image_background;
    [SerializeField] private RectTransform rectTransform_text_main;
    [SerializeField] private TMP_Text text_main;
    [SerializeField] private TMP_Text text_info;

    public bool isDisableButton = false;
    [SerializeField] private bool canBeSelected = false;
    [SerializeField] private bool isSelected = false;

    [SerializeField] private float multiplier_isHovered = 0;
    /// <summary>
    /// Unscaled time is used, so the animation also runs while Time.timeScale is 0.
    /// </summary>
    private float time_for_lerp_to_go_from_0_to_1 = 0.1f;

    private float current_lerp_t;
    private float lerp_from_value;
    private float lerp_to_value;

    private float text_main_posYOffset_when_hovered = 7;

    private void Awake()
    {

    }
    private void Start()
    {
    }

    private void OnDisable() {
        setIsHovered(false);
    }

    private void OnEnable()
    {
        // Each enable starts from the unhovered look.
        multiplier_isHovered = 0;
        updateHoveredLerpValues();
    }

    private void Update()
    {
        if (!isDisableButton && !isSelected) {
            // Animation stops once the value reaches its target; the clamp in updateLerp_time lets
            // it land exactly on 0 or 1.
            if ((isHovered && multiplier_isHovered != 1) || (!isHovered && multiplier_isHovered != 0)) {
                updateLerp_time();
                multiplier_isHovered = Mathf.Lerp(lerp_from_value, lerp_to_value, current_lerp_t);
                updateHoveredLerpValues();
            }
        }
    }

    public void updateHoveredLerpValues()
    {
        // At 0 the main text is white and the info text invisible; at 1 the main text is black,
        // the info text is fully opaque, and the main text is raised by 7 units.
        text_main.color = new Color(1 - multiplier_isHovered, 1 - multiplier_isHovered, 1 - multiplier_isHovered, 1);
        text_info.color = new Color(1 - multiplier_isHovered, 1 - multiplier_isHovered, 1 - multiplier_isHovered, multiplier_isHovered);
        rectTransform_text_main.anchoredPosition = new Vector2(0, text_main_posYOffset_when_hovered * multiplier_isHovered);
    }

    public void updateLerp_time() {
        current_lerp_t += Time.unscaledDeltaTime / time_for_lerp_to_go_from_0_to_1;
        if (current_lerp_t > 1f) current_lerp_t = 1f;
    }

    public void setIsHovered(bool isHovered)
    {
        this.isHovered = isHovered;

        if (!isDisableButton) {
            // Mirroring t lets a reversal continue from the current value: hovering stopped at t
            // 0.3 gives a value of 0.3, and on exit t becomes 0.7, so Lerp(1, 0, 0.7) is again
            // 0.3.
            current_lerp_t = 1 - current_lerp_t;
            if (isHovered)
            {
                lerp_from_value = 0;
                lerp_to_value = 1;
            }
            else
            {
                lerp_from_value = 1;
                lerp_to_value = 0;
            }
        }
    }

    public void eventTrigger_OnPointerEnter()
    {
        setIsHovered(true);
    }

    public void eventTrigger_OnPointerExit()
    {
        setIsHovered(false);
    }

    public void setDisableButton(bool isDisable)
    {
        Debug.Log("setDisableButton " + isDisable);
        isDisableButton = isDisable;
        if (isDisable) {
            text_main.color = new Color(1, 1, 1, .5f);
            // The info text keeps its current visibility while the main text is shown at half
            // alpha.
            text_info.color = new Color(1, 1, 1, multiplier_isHovered);
        } else {
            // t is rebuilt from the current value, so the animation resumes from where disabling
            // left it instead of jumping.
            current_lerp_t = isHovered ? multiplier_isHovered : 1 - multiplier_isHovered;
            lerp_from_value = isHovered ? 0 : 1;
            lerp_to_value = isHovered ? 1 : 0;
            updateHoveredLerpValues();
        }
    }

    public void setSelected(bool isSelected)
    {
        this.isSelected = isSelected;
        if (isSelected) {
            // Update skips the animation while the button is selected, so it stays at full hover.
            multiplier_isHovered = 1;
            updateHoveredLerpValues();
        }
    }
}
