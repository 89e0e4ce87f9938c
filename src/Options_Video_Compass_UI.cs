using UnityEngine;
using UnityEngine.UI;
using TMPro;


/// <summary>
/// Compass arrow size and opacity sliders: save the value, keep it in statics for the compass, and
/// update a live compass when present.
/// </summary>
public class Options_Video_Compass_UI : MonoBehaviour
{
    //  called:
    //  - when values are changed. (size SLIDER)
    //  display the new size values, and updates the corresponding shown sizes to the newly set size values.
    //  tell the Compass_UI to update its arrow sizes.
    public void OnValueChanged_slider_Size(float value)
    {
        //  save the size setting permanently.
        PlayerPrefs.SetFloat(FinalSettings.PlayerPrefKey_CompassArrow_UI_Size, value);

        //  display the new size value to the screen.
        text_slider_Size_value.text = alpha_slider_value_to_text(value);

        // Stored before the early returns, so a compass built later can read it even when none
        // exists now.
        STATIC_SIZE_PERCENTAGE = value;

        //  update the compass arrows to reflect the new size value.
        if(GameMaster.GM.getGameManager() == null) return;
        if(GameMaster.GM.getGameManager().inGameUIManager == null) return;
        if(GameMaster.GM.getGameManager().inGameUIManager.getCompass() == null) return;
        
        // Size is passed in directly, but opacity below is read from the static, so that static
        // must be set before setCompassArrowsOpacity.
        GameMaster.GM.getGameManager().inGameUIManager.getCompass().setCompassArrowsSize(value);
    }
    //  called:
    //  - when values are changed. (opacity SLIDER)
    //  display the new opacity values, and updates the corresponding shown opacities to the newly set opacity values.
    //  tell the Compass_UI to update their colors.
    public void OnValueChanged_slider_Opacity(float value)
    {
        //  save the opacity setting permanently.
        PlayerPrefs.SetFloat(FinalSettings.PlayerPrefKey_CompassArrow_UI_Opacity, value);

        //  display the new opacity value to the screen.
        text_slider_Opacity_value.text = alpha_slider_value_to_text(value);

        STATIC_OPACITY_PERCENTAGE = value;

        //  update the compass arrows to reflect the new opacity value.
        if(GameMaster.GM.getGameManager() == null) return;
        if(GameMaster.GM.getGameManager().inGameUIManager == null) return;
        if(GameMaster.GM.getGameManager().inGameUIManager.getCompass() == null) return;
        
        GameMaster.GM.getGameManager().inGameUIManager.getCompass().setCompassArrowsOpacity();

    }










    [SerializeField]
    private Slider slider_Size;                         // retrieved via unity editor.
    [SerializeField]
    private TMP_Text text_slider_Size_value;            // retrieved via unity editor.


    [SerializeField]
    private Slider slider_Opacity;                      // retrieved via unity editor.
    [SerializeField]
    private TMP_Text text_slider_Opacity_value;         // retrieved via unity editor.





    /// <summary>
    /// Percent values straight from the sliders; the defaults of 100 mean full size and full
    /// opacity.
    /// </summary>
    public static float STATIC_SIZE_PERCENTAGE;             // the percentage of the size of the compass.                   // set when slider value is changed.
    public static float STATIC_OPACITY_PERCENTAGE;          // the percentage of the opacity of the compass.                // set when slider value is changed.





    private float defaultSetting_size = 100;          // initial setting for size slider
    private float defaultSetting_opacity = 100;          // initial setting for opacity slider











    void Start()
    {
        slider_Size.onValueChanged.AddListener(OnValueChanged_slider_Size);
        slider_Opacity.onValueChanged.AddListener(OnValueChanged_slider_Opacity);

        // Listeners are added before loading, so each saved value also reaches the statics and a
        // live compass.
        LoadSettings();
    }


     //  load previous settings stored in prefs.
     //  update dependent values.
     private void LoadSettings()
     {
         //  set the slider values (based on what is stored in prefs)
         slider_Size.value = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_CompassArrow_UI_Size, defaultSetting_size);   // if no value is found, set to default
         //  call to update panel dependencies
         OnValueChanged_slider_Size(slider_Size.value);

         //  set the slider values (based on what is stored in prefs)
         slider_Opacity.value = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_CompassArrow_UI_Opacity, defaultSetting_opacity);   // if no value is found, set to default
         //  call to update panel dependencies
         OnValueChanged_slider_Opacity(slider_Opacity.value);
     }


    /// <summary>
    /// Cuts off the fraction rather than rounding: 99.6 shows "99%".
    /// </summary>
    public string alpha_slider_value_to_text (float value)
    {
        return ((int) value).ToString() + "%";
    }
}
