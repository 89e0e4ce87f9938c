/*
 * Loads the pilot assist toggle from PlayerPrefs, defaulting to on, and keeps ClientSettings and
 * the saved value in step with the toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class Options_Gameplay_PilotAssist : MonoBehaviour
{
    public GameObject obj_toggle_pilotAssist;

    Toggle toggle_enablePilotAssist;

    int defaultSetting_toggle_enablePilotAssist = 1;

    private void Awake()
    {
        toggle_enablePilotAssist = obj_toggle_pilotAssist.GetComponent<Toggle>();

    }

    void Start()
    {
        // Setup on click event for toggle.
        toggle_enablePilotAssist.onValueChanged.AddListener(delegate { SetEnablePilotAssist(toggle_enablePilotAssist.isOn); });

        LoadSettings();
    }

    void LoadSettings()
    {
        toggle_enablePilotAssist.isOn = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_isEnablePilotAssist, defaultSetting_toggle_enablePilotAssist) > 0;

        ClientSettings.IS_ENABLE_PILOTASSIST = toggle_enablePilotAssist.isOn;
    }

    public void SetEnablePilotAssist(bool isEnablePilotAssist)
    {
        ClientSettings.IS_ENABLE_PILOTASSIST = isEnablePilotAssist;
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_isEnablePilotAssist, System.Convert.ToInt32(isEnablePilotAssist));
        Debug.Log("Options_Gameplay_PilotAssist SetEnablePilotAssist: " + isEnablePilotAssist.ToString());
    }

}
