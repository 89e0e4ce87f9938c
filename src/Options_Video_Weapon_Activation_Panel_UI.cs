/*
 * Keeps three display settings for the weapon activation panel (size, opacity and a
 * center-of-screen flag) in step across the UI controls, PlayerPrefs and public static fields.
 * Start wires the slider and toggle listeners, then loads the saved values. Every change goes
 * through one handler per setting. That handler saves the value, mirrors it into a static field
 * and, when an in-game active weapons bar exists, tells the bar to reapply the setting.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Options_Video_Weapon_Activation_Panel_UI : MonoBehaviour
{
    /// <summary>
    /// Fallbacks used by LoadSettings when no key has been saved: full size, full opacity, and the
    /// center flag off (0).
    /// </summary>
    private float defaultSetting_size = 100;
    private float defaultSetting_opacity = 100;
    private int defaultSetting_set_position_to_center_of_screen = 0;

    [Header("Size")]
    [SerializeField] private Slider slider_Size;
    [SerializeField] private TMP_Text text_slider_Size_value;

    [Header("Opacity")]
    [SerializeField] private Slider slider_Opacity;
    [SerializeField] private TMP_Text text_slider_Opacity_value;

    [Header("Set position to center of screen")]
    [SerializeField] private Toggle toggle_set_position_to_center_of_screen;

    /***************************************************/




    /* Static variables  */
    public static float STATIC_SIZE_PERCENTAGE;
    /// <summary>
    /// Along with the size field above, these hold the last applied values. They are public static
    /// so they can be read without a reference to this component, and they stay at their type
    /// defaults until LoadSettings has run.
    /// </summary>
    public static float STATIC_OPACITY_PERCENTAGE;
    public static bool STATIC_IS_SET_POSITION_TO_CENTER_OF_SCREEN;

    /***************************************************/


    private void Start()
    {
        // Listeners are added before LoadSettings, so later user changes go through the same
        // handlers as the load.
        slider_Size.onValueChanged.AddListener(OnValueChanged_slider_Size);
        slider_Opacity.onValueChanged.AddListener(OnValueChanged_slider_Opacity);
        toggle_set_position_to_center_of_screen.onValueChanged.AddListener(Set_toggle_set_position_to_center_of_screen);

        LoadSettings();

    }

    /// <summary>
    /// Loads settings and sets the static variables to their correct values.
    /// </summary>
    private void LoadSettings()
    {

        // The handler is called directly after each assignment because Slider and Toggle only
        // raise onValueChanged when the value actually changes. If the stored value equals the
        // control's current value, the label and static field would otherwise stay unset.
        slider_Size.value = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_Weapon_Activation_Panel_UI_Size, defaultSetting_size);
        OnValueChanged_slider_Size(slider_Size.value);

        slider_Opacity.value = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_Weapon_Activation_Panel_UI_Opacity, defaultSetting_opacity);
        OnValueChanged_slider_Opacity(slider_Opacity.value);

        // The flag is stored as an int: any value above zero reads as on, and the handler writes
        // back 1 or 0.
        toggle_set_position_to_center_of_screen.isOn = (PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_Weapon_Activation_Panel_UI_Set_position_to_center_of_screen, defaultSetting_set_position_to_center_of_screen) > 0);
        Set_toggle_set_position_to_center_of_screen(toggle_set_position_to_center_of_screen.isOn);

    }



    /******************************************/

    public void OnValueChanged_slider_Size(float value)
    {
        PlayerPrefs.SetFloat(FinalSettings.PlayerPrefKey_Weapon_Activation_Panel_UI_Size, value);
        text_slider_Size_value.text = alpha_slider_value_to_text(value);
        STATIC_SIZE_PERCENTAGE = value;

        // These checks stop the push outside a match, where there is no game manager, in-game UI
        // manager or active weapons bar. The PlayerPrefs value, label and static field are updated
        // either way.
        if (GameMaster.GM.getGameManager() == null) return;
        if (GameMaster.GM.getGameManager().inGameUIManager == null) return;
        if (GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar() == null) return;

        //Update weapon activation panel values to match new setting.
        GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar().setWeaponActivationPanelSize();
    }

    public void OnValueChanged_slider_Opacity(float value)
    {
        PlayerPrefs.SetFloat(FinalSettings.PlayerPrefKey_Weapon_Activation_Panel_UI_Opacity, value);
        text_slider_Opacity_value.text = alpha_slider_value_to_text(value);
        STATIC_OPACITY_PERCENTAGE = value;

        if (GameMaster.GM.getGameManager() == null) return;
        if (GameMaster.GM.getGameManager().inGameUIManager == null) return;
        if (GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar() == null) return;

        //Update weapon activation panel values to match the new setting.
        GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar().setWeaponActivationPanelOpacity();
    }

    /// <summary>
    /// Unlike the sliders, a toggle change asks the weapons bar to redo both its position and its
    /// size.
    /// </summary>
    public void Set_toggle_set_position_to_center_of_screen(bool isOn)
    {
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_Weapon_Activation_Panel_UI_Set_position_to_center_of_screen, (isOn ? 1 : 0));
        STATIC_IS_SET_POSITION_TO_CENTER_OF_SCREEN = isOn;

        if (GameMaster.GM.getGameManager() == null) return;
        if (GameMaster.GM.getGameManager().inGameUIManager == null) return;
        if (GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar() == null) return;

        //Update weapon activation panel values to match new setting.
        GameMaster.GM.getGameManager().inGameUIManager.getActiveWeaponsBar().setPositionAndSize();

    }

    /******************************************/

    public string alpha_slider_value_to_text(float value)
    {
        // The cast truncates toward zero, so 99.7 shows as "99%". The same formatter serves both
        // the size label and the opacity label.
        return ((int)value).ToString() + "%";
    }
}
