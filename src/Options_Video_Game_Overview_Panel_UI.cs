/*
 * Binds a size slider and an opacity slider to player preferences and copies each value into a
 * static field and, when a game is running, onto the capture-the-point in-game UI. Start attaches
 * the listeners first and then LoadSettings pushes stored or default values through the same
 * callbacks, so labels, statics and live UI are all set at startup. Each callback saves the value,
 * updates its label and static, and reaches the live UI only if every link of the game manager
 * chain is non-null.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Video;  
 
public class Options_Video_Game_Overview_Panel_UI : MonoBehaviour
{
 
    [SerializeField]
    private Slider slider_Size; 
    [SerializeField]
    private TMP_Text text_slider_Size_value;


    [SerializeField]
    private Slider slider_Opacity;
    [SerializeField]
    private TMP_Text text_slider_Opacity_value;

    /*
        Static variables
    */
    public static float STATIC_SIZE;
    /// <summary>
    /// Latest slider values in slider units (100 by default), readable anywhere without a reference
    /// to this component.
    /// </summary>
    public static float STATIC_OPACITY_PERCENTAGE; 

    private void Start()
    {
        /*
            Listen to asynchron events. 
            Setup callbacks
        */ 
        slider_Size.onValueChanged.AddListener(OnValueChanged_slider_Size);  
        slider_Opacity.onValueChanged.AddListener(OnValueChanged_slider_Opacity); 


        LoadSettings();
    }

    /*
        Private variables
    */
    private float defaultSetting_size = 100f;
    private float defaultSetting_opacity = 100f; 

    /*
        Private functions
    */
    private void LoadSettings()
    {
        // Assigning the value may already fire the listener, but not when it equals the slider's
        // current value, so the explicit call guarantees label, static and UI are set.
        slider_Size.value = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_Game_Overview_UI_Size, defaultSetting_size);
        OnValueChanged_slider_Size(slider_Size.value);


        slider_Opacity.value = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_Game_Overview_UI_Opacity, defaultSetting_opacity);
        OnValueChanged_slider_Opacity(slider_Opacity.value);
    }
 
     /*
        Callbacks
    */
    public void OnValueChanged_slider_Size(float value){
        PlayerPrefs.SetFloat(FinalSettings.PlayerPrefKey_Game_Overview_UI_Size, value); 
        text_slider_Size_value.text = alpha_slider_value_to_text(value);
          
        STATIC_SIZE = value; 
            
        // Checked outermost first so the options menu works with no game running; the static above
        // still keeps the value for later.
        if(GameMaster.GM.getGameManager() == null) return;
        if(GameMaster.GM.getGameManager().inGameUIManager == null) return;
        if(GameMaster.GM.getGameManager().inGameUIManager.getCaptureThePoint_UI() == null) return;
        
        // The UI gets a fraction, e.g. a slider at 75 becomes 0.75.
        GameMaster.GM.getGameManager().inGameUIManager.getCaptureThePoint_UI().set_UI_Size(value / 100f);
    }

    public void OnValueChanged_slider_Opacity(float value){
        PlayerPrefs.SetFloat(FinalSettings.PlayerPrefKey_Game_Overview_UI_Opacity, value);   
        text_slider_Opacity_value.text = alpha_slider_value_to_text(value);
          
        STATIC_OPACITY_PERCENTAGE = value; 
            
        if(GameMaster.GM.getGameManager() == null) return;
        if(GameMaster.GM.getGameManager().inGameUIManager == null) return;
        if(GameMaster.GM.getGameManager().inGameUIManager.getCaptureThePoint_UI() == null) return;
        
        // No value is passed here, unlike size; the static set above is the only place this
        // callback stores it.
        GameMaster.GM.getGameManager().inGameUIManager.getCaptureThePoint_UI().set_UI_Opacity();
    } 

    /*
        Helper methods
    */
    public string alpha_slider_value_to_text(float value)
    {
        // The cast truncates, so 79.9 shows as "79%".
        return ((int) value).ToString() + "%";
    }

 
}
