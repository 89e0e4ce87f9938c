/*
 * Binds the minimap and map options (display toggle, size, three alpha sliders, instant-open
 * toggle) to player preferences and copies each value into a static field. Start attaches every
 * listener before LoadSettings, which reads each stored value or its default, assigns it to the
 * control and then calls the matching callback directly. The callbacks save the value, refresh a
 * percent label where there is one, set the static, and forward it to the in-game minimap manager
 * only when the game manager, its UI manager and the minimap manager all exist. The instant-open
 * toggle is saved and stored but not forwarded.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Video;

public class Options_Video_Map_and_minimap : MonoBehaviour
{
   
    [Header("Display minimap")]
    [SerializeField]
    private Toggle toggle_is_display_minimap;


    [Header("Minimap size")]
    [SerializeField]
    private Slider slider_minimapSize; 
    [SerializeField]
    private TMP_Text text_slider_minimapSize_value;

    [Header("Minimap background alpha")] 
    [SerializeField]
    private Slider slider_minimap_background_alpha; 
    [SerializeField]
    private TMP_Text text_slider_minimap_background_alpha_value;

    [Header("Minimap terrain alpha")] 
    [SerializeField]
    private Slider slider_minimap_terrain_alpha; 
    [SerializeField]
    private TMP_Text text_slider_minimap_terrain_alpha_value;

    [Header("Minimap spacecrafts radar range alpha")] 
    [SerializeField]
    private Slider slider_minimap_spacecraft_radar_range_alpha; 
    [SerializeField]
    private TMP_Text text_slider_minimap_spacecraft_radar_range_alpha_value;

    [Header("Open map instantly")]
    [SerializeField]
    private Toggle toggle_is_open_map_instantly;

    /*
        Static variables
    */

    public static bool STATIC_IS_DISPLAY_MINIMAP;
    /// <summary>
    /// Statics keep the latest values in slider units (percent for the alphas) so other code can
    /// read them without this component.
    /// </summary>
    public static float STATIC_MINIMAP_SIZE;
    public static float STATIC_MINIMAP_BACKGROUND_ALPHA;
    public static float STATIC_MINIMAP_TERRAIN_ALPHA;
    public static float STATIC_MINIMAP_SPACECRAFT_RADAR_RANGE_ALPHA;
    public static bool STATIC_IS_DISPLAY_MAP_INSTANTLY;
    

    private void Start()
    {
        /*
            Listen to asynchron events. 
            Setup callbacks
        */ 
        toggle_is_display_minimap.onValueChanged.AddListener(Set_toggle_is_display_minimap);  

        slider_minimapSize.onValueChanged.AddListener(OnValueChanged_slider_minimapSize);  

        slider_minimap_background_alpha.onValueChanged.AddListener(OnValueChanged_slider_minimap_background_alpha);  

        slider_minimap_terrain_alpha.onValueChanged.AddListener(OnValueChanged_slider_minimap_terrain_alpha);  

        slider_minimap_spacecraft_radar_range_alpha.onValueChanged.AddListener(OnValueChanged_slider_minimap_spacecraft_radar_range_alpha);  

        toggle_is_open_map_instantly.onValueChanged.AddListener(Set_toggle_is_open_map_instantly);    

       
        // Listeners are attached before loading, so any event fired by assigning a loaded value
        // already reaches the callbacks.
        LoadSettings();
    }

    /*
        Private variables
    */
    private int defaultSetting_is_display_minimap = 1; 
    private float defaultSetting_minimapSize = 100f;
    /// <summary>
    /// Alpha defaults are in percent; 80 becomes 0.8 when forwarded to the minimap manager.
    /// </summary>
    private float defaultSetting_minimap_background_alpha = 80f;
    private float defaultSetting_minimap_terrain_alpha = 80f;
    private float defaultSetting_minimap_spacecraft_radar_range_alpha = 10f;
    private int defaultSetting_is_open_map_instantly = 0;

    /*
        Private functions
    */
    private void LoadSettings()
    {
        // Any stored int above zero reads as on; zero or a negative value reads as off.
        toggle_is_display_minimap.isOn = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_Map_and_minimap_is_display_minimap, defaultSetting_is_display_minimap) > 0; 
        // Called directly because setting isOn to its current value fires no event, which would
        // leave the static unset.
        Set_toggle_is_display_minimap(toggle_is_display_minimap.isOn); 

        // Same load-then-call pattern as the toggle, so label and static are filled even when the
        // stored value matches the slider.
        slider_minimapSize.value = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_Map_and_minimap_minimapSize, defaultSetting_minimapSize);
        OnValueChanged_slider_minimapSize(slider_minimapSize.value);

        slider_minimap_background_alpha.value = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_Map_and_minimap_minimap_background_alpha, defaultSetting_minimap_background_alpha);
        OnValueChanged_slider_minimap_background_alpha(slider_minimap_background_alpha.value);

        slider_minimap_terrain_alpha.value = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_Map_and_minimap_minimap_terrain_alpha, defaultSetting_minimap_terrain_alpha);
        OnValueChanged_slider_minimap_terrain_alpha(slider_minimap_terrain_alpha.value);

        slider_minimap_spacecraft_radar_range_alpha.value = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_Map_and_minimap_minimap_spacecraft_radar_range_alpha, defaultSetting_minimap_spacecraft_radar_range_alpha);
        OnValueChanged_slider_minimap_spacecraft_radar_range_alpha(slider_minimap_spacecraft_radar_range_alpha.value);

        toggle_is_open_map_instantly.isOn = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_Map_and_minimap_is_open_map_instantly, defaultSetting_is_open_map_instantly) > 0; 
        Set_toggle_is_open_map_instantly(toggle_is_open_map_instantly.isOn); 
      
    }


       /*
        Callbacks
    */
    public void Set_toggle_is_display_minimap(bool isOn){
        // The bool is saved as 1 or 0, matching the greater-than-zero check in LoadSettings.
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_Map_and_minimap_is_display_minimap, isOn ? 1 : 0);   

        STATIC_IS_DISPLAY_MINIMAP = isOn; 
            
        // Each link is checked before use so this works from the menu with no game loaded; the
        // static still holds the choice for later.
        if(GameMaster.GM.getGameManager() == null) return;
        if(GameMaster.GM.getGameManager().inGameUIManager == null) return;
        if(GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() == null) return;
        
        GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().Set_toggle_is_display_minimap(isOn);
    }

    public void OnValueChanged_slider_minimapSize(float value){
        PlayerPrefs.SetFloat(FinalSettings.PlayerPrefKey_Map_and_minimap_minimapSize, value); 
        // The size label reuses the percent formatter, so 120 shows as "120%".
        text_slider_minimapSize_value.text = alpha_slider_value_to_text(value);
          
        
        STATIC_MINIMAP_SIZE = value; 
            
        if(GameMaster.GM.getGameManager() == null) return;
        if(GameMaster.GM.getGameManager().inGameUIManager == null) return;
        if(GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() == null) return;
        
        // Size is forwarded unchanged in slider units, unlike the alpha callbacks which divide by
        // 100.
        GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().OnValueChanged_slider_minimapSize(value);
    }

    public void OnValueChanged_slider_minimap_background_alpha(float value){
        PlayerPrefs.SetFloat(FinalSettings.PlayerPrefKey_Map_and_minimap_minimap_background_alpha, value);   
        text_slider_minimap_background_alpha_value.text = alpha_slider_value_to_text(value);
          
        
        STATIC_MINIMAP_BACKGROUND_ALPHA = value; 
            
        if(GameMaster.GM.getGameManager() == null) return;
        if(GameMaster.GM.getGameManager().inGameUIManager == null) return;
        if(GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() == null) return;
        
        // Converted to a fraction, e.g. 80 becomes 0.8.
        GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().OnValueChanged_slider_minimap_background_alpha(value / 100f);
    }

    public void OnValueChanged_slider_minimap_terrain_alpha(float value){
        PlayerPrefs.SetFloat(FinalSettings.PlayerPrefKey_Map_and_minimap_minimap_terrain_alpha, value);   
        text_slider_minimap_terrain_alpha_value.text = alpha_slider_value_to_text(value);
          
        
        STATIC_MINIMAP_TERRAIN_ALPHA = value; 
            
        if(GameMaster.GM.getGameManager() == null) return;
        if(GameMaster.GM.getGameManager().inGameUIManager == null) return;
        if(GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() == null) return;
        
        // Same percent-to-fraction conversion as the background alpha.
        GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().OnValueChanged_slider_minimap_terrain_alpha(value / 100f);
    }

    public void OnValueChanged_slider_minimap_spacecraft_radar_range_alpha(float value){
        PlayerPrefs.SetFloat(FinalSettings.PlayerPrefKey_Map_and_minimap_minimap_spacecraft_radar_range_alpha, value);   
        text_slider_minimap_spacecraft_radar_range_alpha_value.text = alpha_slider_value_to_text(value);
          
        
        STATIC_MINIMAP_SPACECRAFT_RADAR_RANGE_ALPHA = value; 
            
        if(GameMaster.GM.getGameManager() == null) return;
        if(GameMaster.GM.getGameManager().inGameUIManager == null) return;
        if(GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() == null) return;
        
        // Default 10 arrives as 0.1.
        GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().OnValueChanged_slider_minimap_spacecraft_radar_range_alpha(value / 100f);
    }


    /// <summary>
    /// Only saves the choice and sets the static; nothing is pushed to a running game here.
    /// </summary>
    public void Set_toggle_is_open_map_instantly(bool isOn){
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_Map_and_minimap_is_open_map_instantly, isOn ? 1 : 0);   

        STATIC_IS_DISPLAY_MAP_INSTANTLY = isOn; 
    } 
 
    /*
        Helper methods
    */
    public string alpha_slider_value_to_text(float value)
    {
        // The cast truncates toward zero, so 99.6 shows as "99%".
        return ((int) value).ToString() + "%";
    }

 
}
