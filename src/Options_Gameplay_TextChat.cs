using UnityEngine;
using UnityEngine.UI;

public class Options_Gameplay_TextChat : MonoBehaviour
{
    public GameObject obj_toggle_muteAllPlayers;

    Toggle toggle_muteAllPlayers;


    private void Awake()
    {
        toggle_muteAllPlayers = obj_toggle_muteAllPlayers.GetComponent<Toggle>();

    }

    void Start()
    {
        // Loads before the listener is attached, so applying the saved value does not call
        // SetEnableMuteAllPlayers or write to PlayerPrefs.
        LoadSettings();

        // Setup on click event for toggle.
        toggle_muteAllPlayers.onValueChanged.AddListener(delegate { SetEnableMuteAllPlayers(toggle_muteAllPlayers.isOn); });
    }

    void LoadSettings()
    {
        // Default Text Chat is Unmuted, as it's good to show chat that everyone is talking to each other.
        toggle_muteAllPlayers.isOn = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_TextChat_isMuteAllPlayers, 0) > 0;

        ClientSettings.IS_MUTE_ALL_PLAYERS = toggle_muteAllPlayers.isOn;
    }

    public void SetEnableMuteAllPlayers(bool isMuteAllPlayers)
    {
        ClientSettings.IS_MUTE_ALL_PLAYERS = isMuteAllPlayers;
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_TextChat_isMuteAllPlayers, System.Convert.ToInt32(isMuteAllPlayers));
        Debug.Log("Options_Gameplay_TextChat SetEnableMuteAllPlayers: " + isMuteAllPlayers.ToString());
    }
}
