using UnityEngine;
using UnityEngine.UI;
using TMPro;


/// <summary>
/// Master volume slider: keeps AudioSettings.MASTER_VOLUME, PlayerPrefs and the percent label in
/// step.
/// </summary>
public class Options_Audio_VolumeControl : MonoBehaviour
{
    //  called:
    //  - when values are changed. (MASTER VOLUME SLIDER)
    //  stores the new master volume value and displays it.
    public void OnValueChanged_MasterVolume(float value)
    {
        // Slider events that fire before LoadSettings has run are ignored, so a slider default
        // cannot overwrite the saved volume.
        if (hasLoadedSettings == true)
        {
            //  store the new master volume value.
            AudioSettings.MASTER_VOLUME = value;

            //  save the master volume setting permanently.
            PlayerPrefs.SetFloat(FinalSettings.PlayerPrefKey_Audio_MasterVolume, value);

            //  display the new master volume value to the screen.
            setText_MasterVolumeValue();
        }
    }


    //  display the master volume percent to the screen.
    public void setText_MasterVolumeValue()
    {
        //  display the current percent value of the master volume value.
        tmp_MasterVolumeValue.text = ((int) (AudioSettings.MASTER_VOLUME*100)).ToString();
    }








    [SerializeField]
    private Slider slider_masterVolume;                     // retrieved via unity editor.


    [SerializeField]
    private TMP_Text tmp_MasterVolumeValue;                 // retrieved via unity editor.









    /// <summary>
    /// Set only by LoadSettings; until then slider changes are not stored.
    /// </summary>
    bool hasLoadedSettings = false;



    void Start()
    {
        LoadSettings();

        // Setting the value after loading fires OnValueChanged, which saves the same value again.
        slider_masterVolume.value = AudioSettings.MASTER_VOLUME;

        // Called directly because the slider fires no event if its value is already equal.
        setText_MasterVolumeValue();
    }

    //  load previous settings stored in prefs.
    private void LoadSettings()
    {
        //  load master volume settings from prefs.
        AudioSettings.MASTER_VOLUME = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_Audio_MasterVolume, 0.5f);    // if no value is found, set to default

        hasLoadedSettings = true;
    }

    
}
