/*
 * Acts as the top-level controller for the multiplayer lobby screen. It holds serialized
 * references to each lobby sub-panel and hands them out through getters, so other code reaches
 * every panel through this one object. It also shows the lobby name taken from the Steam lobby
 * wrapper. It switches the advanced-settings label between its default and modified states, and it
 * shows or hides the whole screen through one CanvasGroup.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using pelverio;

public class MultiplayerLobbyUI : MonoBehaviour
{
    [SerializeField] MultiplayerLobbyManager multiplayerLobbyManager;
    [SerializeField] MultiplayerLobbyUI_Weapons multiplayerLobbyUI_Weapons;
    [SerializeField] MultiplayerLobbyUI_PlayerList_and_Teams multiplayerLobbyUI_PlayerList_and_Teams;
    [SerializeField] MultiplayerLobbyUI_MapSelecter_and_preview multiplayerLobbyUI_MapSelecter_and_preview;
    [SerializeField] MultiplayerLobbyUI_Ready_and_Start multiplayerLobbyUI_Ready_and_Start;
    [SerializeField] MultiplayerLobbyUI_Server multiplayerLobbyUI_ServerSettings;
    [SerializeField] MultiplayerLobbyUI_GameMode multiplayerLobbyUI_GameModeSettings;
    [SerializeField] MultiplayerLobbyUI_BotSettings multiplayerLobbyUI_BotSettings;
    [SerializeField] MultiplayerLobbyUI_Ship multiplayerLobbyUI_ShipSettings;
    [SerializeField] MultiplayerLobbyUI_PowerupArea multiplayerLobbyUI_PowerupArea;
    [SerializeField] MultiplayerLobbyUI_AdvancedWeaponSettings multiplayerLobbyUI_AdvancedWeaponSettings;

    [SerializeField] CanvasGroup canvasGroup;
    /// <summary>
    /// This records the last value given to setCanvasActive; the shown code only writes it.
    /// </summary>
    bool isCanvasActive;

    [SerializeField] TMP_Text tmp_lobbyName;
    [SerializeField] TMP_Text tmp_AdvancedSettingsModified;
    [SerializeField] Image img_AdvancedSettingsModified_yellowWarningSign;

    private void Start()
    {
        // The name is read once when the component starts, and nothing here refreshes it later.
        tmp_lobbyName.text = GameMaster.GM.getSteamManager().getSteamLobby_Heathen().getLobbyName();
    }

    public void setAdvancedSettingsModified(bool isModified)
    {
        // The modified state shows a yellow label with the modified term and the warning sign; the
        // default state shows a green label with the default term and no sign.
        if (isModified) {
            tmp_AdvancedSettingsModified.color = Color.yellow;
            // The text comes from the I2 Localize component on the label, so the term is set here
            // rather than the text itself.
            tmp_AdvancedSettingsModified.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.MULTIPLAYERLOBBY_SETTINGS_TITLE_ADVANCED_GAME_SETTINGS_MODIFIED);
            img_AdvancedSettingsModified_yellowWarningSign.enabled = true;
        } else {
            tmp_AdvancedSettingsModified.color = Color.green;
            tmp_AdvancedSettingsModified.GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.MULTIPLAYERLOBBY_SETTINGS_TITLE_ADVANCED_GAME_SETTINGS_DEFAULT);
            img_AdvancedSettingsModified_yellowWarningSign.enabled = false;
        }
    }

    /// <summary>
    /// The raycast and interactable flags follow alpha: when visible the group takes input and can
    /// be used, and when hidden it lets input through to the UI below.
    /// </summary>
    public void setCanvasActive(bool isCanvasActive)
    {
        this.isCanvasActive = isCanvasActive;
        if (isCanvasActive)
        {
            canvasGroup.alpha = 1;
            canvasGroup.blocksRaycasts = true;
            canvasGroup.interactable = true;
        }
        else if (!isCanvasActive)
        {
            canvasGroup.alpha = 0;
            canvasGroup.blocksRaycasts = false;
            canvasGroup.interactable = false;
        }
    }

    public void updateUI_On_Resolution_Changed()
    {
    }

    //Getters and Setters
    public MultiplayerLobbyUI_Weapons getMultiplayerLobbyUI_Weapons() {
        return multiplayerLobbyUI_Weapons;
    }

    public MultiplayerLobbyUI_MapSelecter_and_preview getMultiplayerLobbyUI_MapSelecter_and_preview()
    {
        return multiplayerLobbyUI_MapSelecter_and_preview;
    }

    public MultiplayerLobbyUI_PlayerList_and_Teams getMultiplayerLobbyUI_PlayerList_and_Teams()
    {
        return multiplayerLobbyUI_PlayerList_and_Teams;
    }

    public MultiplayerLobbyUI_Ready_and_Start getMultiplayerLobbyUI_Ready_and_Start()
    {
        return multiplayerLobbyUI_Ready_and_Start;
    }

    /// <summary>
    /// The getters for server, game mode and ship drop the "Settings" suffix that the matching
    /// field names carry.
    /// </summary>
    public MultiplayerLobbyUI_Server getMultiplayerLobbyUI_ServerSettings() {
        return multiplayerLobbyUI_ServerSettings;
    }

    public MultiplayerLobbyUI_GameMode getMultiplayerLobbyUI_GameMode() {
        return multiplayerLobbyUI_GameModeSettings;
    }

    public MultiplayerLobbyUI_BotSettings getMultiplayerLobbyUI_BotSettings() {
        return multiplayerLobbyUI_BotSettings;
    }

    public MultiplayerLobbyUI_Ship getMultiplayerLobbyUI_ShipSettings() {
        return multiplayerLobbyUI_ShipSettings;
    }

    public MultiplayerLobbyUI_PowerupArea getMultiplayerLobbyUI_PowerupArea() {
        return multiplayerLobbyUI_PowerupArea;
    }

    public MultiplayerLobbyUI_AdvancedWeaponSettings getMultiplayerLobbyUI_AdvancedWeaponSettings() {
        return multiplayerLobbyUI_AdvancedWeaponSettings;
    }
}
