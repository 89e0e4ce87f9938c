using UnityEngine;
using UnityEngine.UI;
using TMPro;



/// <summary>
/// Three aiming cone transparency sliders: each saves to PlayerPrefs, updates its label and
/// refreshes the live cone when a match is running.
/// </summary>
public class Options_Video_AimingConeUI : MonoBehaviour
{
     //  called:
     //  - when values are changed. (AIMING LINE SLIDER)
     //  display the new alpha values, and updates the aiming cone to the newly set values.
     public void OnValueChanged_Slider_alpha_AimingLine(float value)
     {
         //  save the alpha setting permanently.
         PlayerPrefs.SetFloat(FinalSettings.PlayerPrefKey_WeaponFixtuerAimingConeUI_AlphaValue_AimingLine, value);

         //  display the new alpha value to the screen.
         text_alphaValue_AimingLine.text = alpha_slider_value_to_text(value);

         //  update the aiming cone.
         if(GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.get_weaponFixture_WeaponAiming_UI_Manager() != null)
         {
             // The cone manager receives no value here; it is expected to read the new setting
             // from PlayerPrefs, so the save must come first.
             GameMaster.GM.getGameManager().inGameUIManager.get_weaponFixture_WeaponAiming_UI_Manager().updateAimingConeAlpha();
         }
     }
     //  called:
     //  - when values are changed. (OUTER LINES SLIDER)
     //  display the new alpha values, and updates the aiming cone to the newly set values.
     public void OnValueChanged_Slider_alpha_OuterLines(float value)
     {
         //  save the alpha setting permanently.
         PlayerPrefs.SetFloat(FinalSettings.PlayerPrefKey_WeaponFixtuerAimingConeUI_AlphaValue_OuterLines, value);

         //  display the new alpha value to the screen.
         text_alphaValue_OuterLines.text = alpha_slider_value_to_text(value);

         //  update the aiming cone.
         if(GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.get_weaponFixture_WeaponAiming_UI_Manager() != null)
         {
             GameMaster.GM.getGameManager().inGameUIManager.get_weaponFixture_WeaponAiming_UI_Manager().updateAimingConeAlpha();
         }
     }
     //  called:
     //  - when values are changed. (ARC SLIDER)
     //  display the new alpha values, and updates the aiming cone to the newly set values.
     public void OnValueChanged_Slider_alpha_Arc(float value)
     {
         //  save the alpha setting permanently.
         PlayerPrefs.SetFloat(FinalSettings.PlayerPrefKey_WeaponFixtuerAimingConeUI_AlphaValue_Arc, value);

         //  display the new alpha value to the screen.
         text_alphaValue_Arc.text = alpha_slider_value_to_text(value);

         //  update the aiming cone.
         if(GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.get_weaponFixture_WeaponAiming_UI_Manager() != null)
         {
             GameMaster.GM.getGameManager().inGameUIManager.get_weaponFixture_WeaponAiming_UI_Manager().updateAimingConeAlpha();
         }
     }









    [SerializeField]
    private Slider slider_alpha_AimingLine;                         // retrieved via unity editor.
    [SerializeField]
    private TMP_Text text_alphaValue_AimingLine;                 // retrieved via unity editor.


    [SerializeField]
    private Slider slider_alpha_OuterLines;                         // retrieved via unity editor.
    [SerializeField]
    private TMP_Text text_alphaValue_OuterLines;                 // retrieved via unity editor.


    [SerializeField]
    private Slider slider_alpha_Arc;                         // retrieved via unity editor.
    [SerializeField]
    private TMP_Text text_alphaValue_Arc;                 // retrieved via unity editor.





    /// <summary>
    /// Defaults sit on the same scale as the slider, which is shown as a whole percent, e.g. 20
    /// shows "20%".
    /// </summary>
    private float defaultSetting_alphaValue_AimingLine = 20;          // initial setting for Alpha slider 1
    private float defaultSetting_alphaValue_OuterLines = 20;          // initial setting for Alpha slider 2
    private float defaultSetting_alphaValue_Arc = 20;          // initial setting for Alpha slider 3


    /// <summary>
    /// Public static caps that other code can read; the sliders themselves are not bounded here.
    /// </summary>
    public static float MAX_ALPHA_aimingLine = 140;         // the maximum alpha allowed for panel alpha 1
    public static float MAX_ALPHA_outerLines = 80;          // the maximum alpha allowed for panel alpha 2
    public static float MAX_ALPHA_arc = 40;              // the maximum alpha allowed for panel alpha 3











    /// <summary>
    /// Listeners are added before loading, so setting a slider value below runs its handler, and
    /// then the direct call runs it a second time.
    /// </summary>
    void Start()
    {
        slider_alpha_AimingLine.onValueChanged.AddListener(OnValueChanged_Slider_alpha_AimingLine);

        slider_alpha_OuterLines.onValueChanged.AddListener(OnValueChanged_Slider_alpha_OuterLines);

        slider_alpha_Arc.onValueChanged.AddListener(OnValueChanged_Slider_alpha_Arc);

        LoadSettings();
    }


     //  load previous settings stored in prefs.
     //  update dependent values.
     private void LoadSettings()
     {
         //  set the slider values (based on what is stored in prefs)
         slider_alpha_AimingLine.value = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_WeaponFixtuerAimingConeUI_AlphaValue_AimingLine, defaultSetting_alphaValue_AimingLine);   // if no value is found, set to default
         //  call to update panel dependencies
         OnValueChanged_Slider_alpha_AimingLine(slider_alpha_AimingLine.value);

         //  set the slider values (based on what is stored in prefs)
         slider_alpha_OuterLines.value = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_WeaponFixtuerAimingConeUI_AlphaValue_OuterLines, defaultSetting_alphaValue_OuterLines);   // if no value is found, set to default
         //  call to update panel dependencies
         OnValueChanged_Slider_alpha_OuterLines(slider_alpha_OuterLines.value);

         //  set the slider values (based on what is stored in prefs)
         slider_alpha_Arc.value = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_WeaponFixtuerAimingConeUI_AlphaValue_Arc, defaultSetting_alphaValue_Arc);   // if no value is found, set to default
         //  call to update panel dependencies
         OnValueChanged_Slider_alpha_Arc(slider_alpha_Arc.value);
     }


    /// <summary>
    /// Cuts off the fraction rather than rounding: 19.9 shows "19%".
    /// </summary>
    public string alpha_slider_value_to_text (float value)
    {
        return ((int) value).ToString() + "%";
    }
}
