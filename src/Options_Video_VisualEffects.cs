/*
 * Binds two visual-effect toggles to player preferences and to the ClientSettings flags. Start
 * attaches the listeners, then LoadSettings assigns stored or default values to the toggles, which
 * reach the callbacks only through the toggles' change events. Turning terrain effects off also
 * clears existing long-lasting effects in a running game and raises a static event for
 * subscribers.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Video;

public class Options_Video_VisualEffects : MonoBehaviour
{

    [SerializeField]
    private Toggle toggle_isEnable_long_lasting_visual_effects_on_terrain;

    [SerializeField]
    private Toggle toggle_isEnable_grapplingHook_wave_effect;

    
    void Start()
    {
        /*
            Listen to asynchron events. 
            Setup callbacks
        */  
        toggle_isEnable_long_lasting_visual_effects_on_terrain.onValueChanged.AddListener(SetEnable_long_lasting_visual_effects_on_terrain_toggled); 
        toggle_isEnable_grapplingHook_wave_effect.onValueChanged.AddListener(SetEnable_grapplingHook_wave_effect); 

        LoadSettings();
    }

    /*
        Private variables
    */
    private int defaultSetting_isEnable_long_lasting_visual_effects_on_terrain = 1;
    private int defaultSetting_isEnable_grapplingHook_wave_effect = 1;

    /*
        Private functions
    */
    void LoadSettings()
    {
         
        // No callback is called directly here, so ClientSettings changes only if the loaded value
        // differs from the toggle's current state and fires its event.
        toggle_isEnable_long_lasting_visual_effects_on_terrain.isOn = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_VisualEffects_IS_ENABLE_LONG_LASTING_VISUAL_EFFECTS_ON_TERRAIN, defaultSetting_isEnable_long_lasting_visual_effects_on_terrain) > 0;
          
        toggle_isEnable_grapplingHook_wave_effect.isOn = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_VisualEffects_IS_ENABLE_GRAPPLING_HOOK_WIRE_WAVE_EFFECT, defaultSetting_isEnable_grapplingHook_wave_effect) > 0;
    }

    /*create callbacks*/

    public void SetEnable_long_lasting_visual_effects_on_terrain_toggled(bool isOn){
        // Stored as 1 or 0; LoadSettings treats any value above zero as on.
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_VisualEffects_IS_ENABLE_LONG_LASTING_VISUAL_EFFECTS_ON_TERRAIN, isOn ? 1 : 0);
        
        ClientSettings.IS_ENABLE_LONG_LASTING_VISUAL_EFFECTS_ON_TERRAIN = isOn;

        // Clear all long lasting visual effects such as burns effect, if the disable is shut down. If enabled, we don't need to add anything
        if(isOn == false && GameMaster.GM.getGameManager() != null)
        {
            GameMaster.GM.getGameManager().destroy_all_long_lasting_visualEffects_on_terrain_and_ships();
        }


        // notify listeners
        if (OnToggle_Enable_Long_Lasting_Visual_Effects_On_Terrain_Changed != null)
        {
            OnToggle_Enable_Long_Lasting_Visual_Effects_On_Terrain_Changed();
        }
    }

    public void SetEnable_grapplingHook_wave_effect(bool isOn){
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_VisualEffects_IS_ENABLE_GRAPPLING_HOOK_WIRE_WAVE_EFFECT, isOn ? 1 : 0);
        
        // Only saves and sets the flag; no existing effects are touched and no event is raised.
        ClientSettings.IS_ENABLE_GRAPPLING_HOOK_WIRE_WAVE_EFFECT = isOn;
 
    }

    /*
    EVENTS / DELEGATES: 

    Used so that clients can listen to asynchron events
     */ 

    public delegate void Toggle_Enable_Long_Lasting_Visual_Effects_On_Terrain_Changed();
    /// <summary>
    /// Static, so subscribers listen to every instance of this component without holding a
    /// reference to one.
    /// </summary>
    public static event Toggle_Enable_Long_Lasting_Visual_Effects_On_Terrain_Changed OnToggle_Enable_Long_Lasting_Visual_Effects_On_Terrain_Changed;

    
 

}
