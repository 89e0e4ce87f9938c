/*
 * Runs the Steam server-list scene. On load it clears leftover game state, leaves any joined
 * lobby, recreates the network room manager and restores the last host settings. It then either
 * shows the list and starts a repeating lobby refresh or, in the demo, hosts at once or returns to
 * the main menu. Search results arrive through setSteamLobbyList, which updates, removes and adds
 * entries on the ServerListCanvas_Steam found among its children. Join and host attempts dim the
 * list and show a status panel until enableUI_after_attempting_to_connect_to_server runs.
 */
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using HeathenEngineering.SteamworksIntegration;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;

public class ServerListManager : MonoBehaviour
{

    /// <summary>
    /// Found in Awake among the children. It holds the displayed entries as a list and as a
    /// dictionary keyed by lobby ID, and setSteamLobbyList, updateLobbyData and the refresh timer
    /// all use it.
    /// </summary>
    private ServerListCanvas_Steam serverListCanvas;

    /// <summary>
    /// The highlighted entry and its lobby ID; the ID is 0 whenever nothing is selected.
    /// </summary>
    private ServerDetailsEntry_Steam selected_serverDetailsEntry;
    private ulong selected_lobbyID;

    [SerializeField] private UI_Button_ChangeColorOnPointerEnter UI_button_connect;
    [SerializeField] private UI_Button_ChangeColorOnPointerEnter UI_button_host;
    [SerializeField] private UI_Button_ChangeColorOnPointerEnter UI_button_connectToSteamID;
    [SerializeField] private UI_Button_ChangeColorOnPointerEnter UI_button_refresh;

    /// <summary>
    /// Spun one full turn each time a refresh request is sent.
    /// </summary>
    [SerializeField] private UnityEngine.UI.Image img_UI_button_refresh_Arrows;

    [SerializeField] private TMP_InputField tmp_InputField_serverName;
    [SerializeField] private TMP_Dropdown TMP_Dropdown_isServerPublic_Private_FriendsOnly;
    [SerializeField] private TMP_InputField tmp_InputField_connectToSteamID_SteamID;

    [SerializeField] private CanvasGroup canvasGroup_SceneButtons;
    [SerializeField] private CanvasGroup canvasGroup_ServerList;
    [SerializeField] private CanvasGroup canvasGroup_ConnectingToServer;

    [SerializeField] private TMP_Text tmp_ConnectingToServer_Text;

    [SerializeField] private pelverio.ServerList_Server_Info_Window serverList_Server_Info_Window;

    /************************************************/

    /* Static variables */

    private int server_name_max_string_length = 64;

    /************************************************/

    private void Awake()
    {
        // Registers this manager with GameMaster and clears state left from a previous game
        // (screen messages and the masked-sprite statics) before Start runs.
        GameMaster.GM.Do_when_exiting_a_game();

        if (GameMaster.GM != null) GameMaster.GM.checkIfCursorShouldShowOrHide();
        if (GameMaster.GM != null) GameMaster.GM.setServerListManager(this);

        serverListCanvas = transform.GetComponentInChildren<ServerListCanvas_Steam>();


        GameMaster.GM.getScreenMessagesUIManager().destroyAllScreenMessages();
        Terrain_MaskedSpriteManager.RESET_STATIC_VALUES();


        pelverio.Player_Input_Manager.player_Input_Manager.Set_Update_Action_Maps_On_Scene_Change();
    }


    private void Start()
    {

        Delete_TextChatManager();

        if (GameMaster.GM != null) GameMaster.GM.checkIfCursorShouldShowOrHide();
        if (!GameMaster.isRunningInBatchMode) //To avoid errors while running server in batchmode
        {
            GameMaster.GM.setSteamDisplay(FinalSettings.steamDiscplayStatus_AtServerList);
        }

        // Leaving any joined lobby and rebuilding the room manager gives each entry into this
        // scene fresh network state, including when a cancelled connection reloads the scene.
        if (GameMaster.GM.getSteamManager().getSteamLobby_Heathen() != null)
        {
            GameMaster.GM.getSteamManager().getSteamLobby_Heathen().leaveJoinedLobby(Enum_LeavingLobbyReason.LeavingLobbyReason_ServerListSceneStart);
        }

        GameMaster.GM.getNetworkMaster().startCoroutine_destroy_and_createNewNetworkRoomManagerExt(Enum_LeavingLobbyReason.LeavingLobbyReason_ServerListSceneStart);


        // Clearing the selection starts the Connect button disabled. The host and Steam-ID checks
        // below likewise set their buttons from the current field contents.
        setSelectedServerDetailsEntry(null);

        check_if_player_can_host_game();


        checkIf_ConnectToSteamID_fields_are_filled_properly();

        Set_localization_terms_to_dropdown_menus();


        // The saved visibility index is pushed into the server settings here, so a host started
        // without touching the dropdown still uses the last choice.
        loadPreviousServerSettings();


        // The demo build never leaves a browsable list on screen; see
        // Coroutine_Do_When_Player_is_Running_DEMO_APP for its two outcomes.
        if (pelverio.Static_SteamMethods.IsDemo())
        {
            Do_When_Player_is_Running_DEMO_APP();
        }
        else
        {
            Do_When_Player_is_Running_FULL_GAME();
        }


    }


    private void Do_When_Player_is_Running_FULL_GAME()
    {
        //Disable UI at start
        base.StartCoroutine(Coroutine_disableIU_at_scene_start());

        //Immediately close the loading screen so that the player can look at the server list
        GameMaster.GM.getLoadingScreenUI().setShowLoadingScreen(false);

    }

    private void Do_When_Player_is_Running_DEMO_APP()
    {

        //Disable UI at start
        base.StartCoroutine(Coroutine_Do_When_Player_is_Running_DEMO_APP());

        //Immediately close the loading screen so that the player can look at the server list
        bool close_screen_immediately = false;
        // Only the instant-host action closes the loading screen at once. In every other case the
        // screen stays up with main-menu info until the coroutine calls OnClick_Back, which loads
        // the main menu.
        if (pelverio.Static_SteamMethods.DEMO_APP_Do_When_Entering_ServerListScene_Action == pelverio.ENUM_DEMO_APP_ServerList_Action.INSTANTLY_HOST_GAME)
        {
            close_screen_immediately = true;
        }

        if (close_screen_immediately)
        {
            GameMaster.GM.getLoadingScreenUI().setShowLoadingScreen(false);
        }
        else //set the loading screen to keep the screen covered over while the application contacts steam server
        {
            GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_MainMenu, LoadingScreen_LoadingInfo.LoadingInfo_NoText);

        }
    }


    private void Delete_TextChatManager()
    {
        if (GameMaster.GM.getNetworkMaster() != null)
        {
            GameMaster.GM.getNetworkMaster().destroyTextChatManager();
        }
    }


    /// <summary>
    /// Dims the list for two physics steps, then restores it and sends the first lobby request.
    /// That first request also starts the repeating refresh timer.
    /// </summary>
    private IEnumerator Coroutine_disableIU_at_scene_start()
    {
        disableUI_while_attempting_to_connect_to_server(false, false);
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        enableUI_after_attempting_to_connect_to_server();

        OnClick_Refresh();

    }


    /// <summary>
    /// The action is reset to NOT_SET before hosting, so a later return to this scene takes the
    /// OnClick_Back branch instead of hosting again.
    /// </summary>
    private IEnumerator Coroutine_Do_When_Player_is_Running_DEMO_APP()
    {
        disableUI_while_attempting_to_connect_to_server(false, false);
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();

        if (pelverio.Static_SteamMethods.DEMO_APP_Do_When_Entering_ServerListScene_Action == pelverio.ENUM_DEMO_APP_ServerList_Action.INSTANTLY_HOST_GAME)
        {
            pelverio.Static_SteamMethods.DEMO_APP_Do_When_Entering_ServerListScene_Action = pelverio.ENUM_DEMO_APP_ServerList_Action.NOT_SET;
            OnClick_HostGame();
        }
        else
        {
            OnClick_Back();
        }


    }

    /// <summary>
    /// Missing keys give an empty name and index 0 (public).
    /// </summary>
    public void loadPreviousServerSettings()
    {
        tmp_InputField_serverName.text = PlayerPrefs.GetString(FinalSettings.PlayerPrefKey_lastServerNameUsed, "");
        TMP_Dropdown_isServerPublic_Private_FriendsOnly.value = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_lastPublicFriendsOnlyPrivate_valueUsed, 0);
        setServerPublic_Private_FriendsOnly(TMP_Dropdown_isServerPublic_Private_FriendsOnly.value);
    }



    /// <summary>
    /// Requires the dropdown to have at least three options, ordered public, friends only, private,
    /// to match the numbers setServerPublic_Private_FriendsOnly stores.
    /// </summary>
    public void Set_localization_terms_to_dropdown_menus()
    {
        TMP_Dropdown_isServerPublic_Private_FriendsOnly.options[0].text = LocalizationManager.GetTermTranslation(StringSettings.LOBBY_PUBLIC, true, 0, true, false, null, null, true);
        TMP_Dropdown_isServerPublic_Private_FriendsOnly.options[1].text = LocalizationManager.GetTermTranslation(StringSettings.LOBBY_FRIENDS_ONLY, true, 0, true, false, null, null, true);
        TMP_Dropdown_isServerPublic_Private_FriendsOnly.options[2].text = LocalizationManager.GetTermTranslation(StringSettings.LOBBY_PRIVATE, true, 0, true, false, null, null, true);
    }

    /// <summary>
    /// Merges a fresh search result into the displayed list and modifies the list passed in.
    /// Example: entries A and B are shown and B and C are received. B is re-initialised, flagged
    /// and dropped from the results. A stays unflagged and is destroyed. Only C is left to get a
    /// new prefab.
    /// </summary>
    public void setSteamLobbyList(List<LobbyData> list_receivedLobbies)
    {
        //Check if any of the lobbies that was earlier were displayed in the server list is now gone
        for (int i = 0; i < serverListCanvas.getList_entries().Count; i++)
        {
            serverListCanvas.getList_entries()[i].setDidReceiveUpdateFromServerList(false);
        }

        for (int i = 0; i < list_receivedLobbies.Count; i++)
        {
            if (serverListCanvas.getDictionary_entries().TryGetValue(list_receivedLobbies[i].SteamId.m_SteamID, out ServerDetailsEntry_Steam entry))
            {
                Debug.Log("Updating lobby: " + entry.getLobbyID().ToString());

                //Update entry
                entry.init(list_receivedLobbies[i]);
                entry.setDidReceiveUpdateFromServerList(true);

                // Removing matched lobbies leaves only new ones for
                // createServerListPrefabsFromList. Stepping i back keeps the element that shifts
                // into this index from being skipped.
                list_receivedLobbies.RemoveAt(i);
                i--;
            }
        }

        //Remove old
        for (int i = 0; i < serverListCanvas.getList_entries().Count; i++)
        {
            if (!serverListCanvas.getList_entries()[i].getDidReceiveUpdateFromServerList())
            {
                Debug.Log("Removing lobby: " + serverListCanvas.getList_entries()[i].getLobbyID().ToString());

                // Stepping i back relies on the destroy call removing this entry from the list,
                // which shifts the next entry into index i.
                serverListCanvas.destroy_and_removeEntryFromListAndDictionary(serverListCanvas.getList_entries()[i].getLobbyID());
                i--;
            }
        }

        serverListCanvas.createServerListPrefabsFromList(list_receivedLobbies);

    }




    public void updateLobbyData(HeathenEngineering.SteamworksIntegration.LobbyData lobby)
    {
        serverListCanvas.updateLobbyData(lobby);
    }


    public ulong getSelected_lobbyID()
    {
        return selected_lobbyID;
    }

    /// <summary>
    /// The previous entry is deselected before the new one is selected, so at most one entry is
    /// highlighted. Passing null clears the selection, sets the ID to 0 and disables Connect.
    /// </summary>
    public void setSelectedServerDetailsEntry(ServerDetailsEntry_Steam newSelected_serverDetailsEntry)
    {
        if (selected_serverDetailsEntry != null)
        {
            selected_serverDetailsEntry.setSelected(false);
        }


        selected_serverDetailsEntry = newSelected_serverDetailsEntry;

        if (newSelected_serverDetailsEntry != null)
        {
            selected_serverDetailsEntry.setSelected(true);
            selected_lobbyID = selected_serverDetailsEntry.getLobbyID();
            UI_button_connect.setDisableButton(false);
        }
        else
        {
            selected_lobbyID = 0;
            UI_button_connect.setDisableButton(true);
        }

    }


    public void OnClick_ConnectToSelectedServer()
    {
        Debug.Log("OnClick_ConnectToSelectedServer");

        // The null check matters because connectToSelectedLobby reads the selected entry without
        // checking it.
        if (selected_serverDetailsEntry != null)
        {
            connectToSelectedLobby();
        }
    }


    public void connectToSelectedLobby()
    {
        Debug.Log("[Heathens] connectToSelectedLobby()");

        // Joins with the entry's lobby object, then dims the list and shows the connecting
        // message.
        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().joinLobbyUsingSteamID(selected_serverDetailsEntry.getLobby());

        disableUI_while_attempting_to_connect_to_server(true, false);
    }


    public void OnClick_HostGame()
    {
        Debug.Log("OnClick_HostGame");


        // Checks run in order: disabled button, TelepathyTransport present, empty multiplayer ship
        // list, no maps. Each failure stops hosting, and the last two also show a screen message.
        if (!UI_button_host.getIsDisableButton())
        {
            if (GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().GetComponent<Mirror.TelepathyTransport>() != null)
            {
                return;
            }

            if (ShipsSelectedForCombatManager.STATIC_LOCAL_SHIPSTORAGE_MULTIPLAYER.getShipList().Count == 0)
            {
                GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.LobbyList_UnableToHostGame_Reason_No_Playable_Spacecrafts_Selected_For_Combat);
            }
            else if( ! MapStorageManager.STATIC_DOES_MAP_FOLDERS_CONTAIN_ANY_MAPS())
            {
                GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.LobbyList_UnableToHostGame_Reason_No_Playable_Maps_Available);
            }
            else
            {
                Debug.Log("Hosting game with FizzySteamworks Transport");
                GameMaster.GM.getSteamManager().getSteamLobby_Heathen().hostLobby();

                disableUI_while_attempting_to_connect_to_server(false, true);
            }


        }
    }


    public void OnClick_ConnectToSteamID()
    {
        Debug.Log("OnClick_ConnectToSteamID");

        // A Steam lobby is only joined when the room manager has no Mirror TelepathyTransport
        // component.
        if (GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().GetComponent<Mirror.TelepathyTransport>() != null)
        {
            return;
        }

        if (!UI_button_connectToSteamID.getIsDisableButton())
        {
            if (GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().GetComponent<Mirror.TelepathyTransport>() != null)
            {
                return;
            }


            // The button is enabled only while the formatted field holds exactly 17 characters, as
            // set by checkIf_ConnectToSteamID_fields_are_filled_properly.
            GameMaster.GM.getSteamManager().getSteamLobby_Heathen().joinLobbyUsingSteamID(UInt64.Parse(tmp_InputField_connectToSteamID_SteamID.text));
        }
    }


    public void OnClick_Refresh()
    {
        Debug.Log("OnClick_Refresh");
        if (!UI_button_refresh.getIsDisableButton())
        {

            // Stopping the previous timer first keeps a single refresh timer running, however
            // often this method is triggered.
            if (coroutine_DisableRefreshButton_EnableRefreshButtonAfterSeconds != null)
            {
                StopCoroutine(coroutine_DisableRefreshButton_EnableRefreshButtonAfterSeconds);
            }
            coroutine_DisableRefreshButton_EnableRefreshButtonAfterSeconds = Coroutine_DisableRefreshButton_EnableRefreshButtonAfterSeconds();
            StartCoroutine(coroutine_DisableRefreshButton_EnableRefreshButtonAfterSeconds);

            GameMaster.GM.getSteamManager().getSteamLobby_Heathen().requestLobbyList();

            float rotationTime = 3;
            // One clockwise turn over 3 seconds, the same span the button stays disabled.
            // FastBeyond360 makes the -360 target a full spin rather than no change.
            img_UI_button_refresh_Arrows.transform.DOLocalRotate(new Vector3(0f, 0f, -360), rotationTime, RotateMode.FastBeyond360).SetEase(Ease.InOutExpo);
        }
    }



    //isConnectingToServer is true if we are trying to join a game.
    //isStartingHost is true if we are hosting a server.
    public void disableUI_while_attempting_to_connect_to_server(bool isConnectingToServer, bool isStartingHost)
    {

        // Both groups drop to half alpha and stop taking input. With both flags false, as at scene
        // start, only this dimming happens. If both flags are true, the connecting message is
        // shown rather than the starting-server one.
        if (canvasGroup_SceneButtons != null)
        {
            canvasGroup_SceneButtons.alpha = 0.50f;
            canvasGroup_SceneButtons.blocksRaycasts = false;
            canvasGroup_SceneButtons.interactable = false;
        }

        if (canvasGroup_ServerList != null)
        {
            canvasGroup_ServerList.alpha = 0.50f;
            canvasGroup_ServerList.blocksRaycasts = false;
            canvasGroup_ServerList.interactable = false;
        }


        if (isConnectingToServer && canvasGroup_ConnectingToServer != null)
        {
            canvasGroup_ConnectingToServer.alpha = 1.00f;
            canvasGroup_ConnectingToServer.blocksRaycasts = true;
            canvasGroup_ConnectingToServer.interactable = true;

            tmp_ConnectingToServer_Text.GetComponent<Localize>().SetTerm(StringSettings.LOBBYLIST_CONNECTION_STATUS_CONNECTING_TO_SERVER);
        }
        else if (isStartingHost && canvasGroup_ConnectingToServer != null)
        {
            canvasGroup_ConnectingToServer.alpha = 1.00f;
            canvasGroup_ConnectingToServer.blocksRaycasts = true;
            canvasGroup_ConnectingToServer.interactable = true;


            tmp_ConnectingToServer_Text.GetComponent<Localize>().SetTerm(StringSettings.LOBBYLIST_CONNECTION_STATUS_STARTING_SERVER);
        }



    }

    /// <summary>
    /// Undoes the dimming and hides the status panel, whichever flags were used to show it.
    /// </summary>
    public void enableUI_after_attempting_to_connect_to_server()
    {
        if (canvasGroup_SceneButtons != null)
        {
            canvasGroup_SceneButtons.alpha = 1.00f;
            canvasGroup_SceneButtons.blocksRaycasts = true;
            canvasGroup_SceneButtons.interactable = true;
        }

        if (canvasGroup_ServerList != null)
        {
            canvasGroup_ServerList.alpha = 1.00f;
            canvasGroup_ServerList.blocksRaycasts = true;
            canvasGroup_ServerList.interactable = true;
        }

        if (canvasGroup_ConnectingToServer != null)
        {
            canvasGroup_ConnectingToServer.alpha = 0.0f;
            canvasGroup_ConnectingToServer.blocksRaycasts = false;
            canvasGroup_ConnectingToServer.interactable = false;
        }

    }



    /// <summary>
    /// Handle to the running refresh timer, kept so OnClick_Refresh can stop it before starting
    /// another.
    /// </summary>
    IEnumerator coroutine_DisableRefreshButton_EnableRefreshButtonAfterSeconds;
    /// <summary>
    /// After each refresh the button is locked for 3 s. Another refresh then fires 2 s later if the
    /// list is still empty, or 10 s later otherwise, so requests go out every 5 s or every 13 s
    /// while the scene is open.
    /// </summary>
    private IEnumerator Coroutine_DisableRefreshButton_EnableRefreshButtonAfterSeconds()
    {
        UI_button_refresh.setDisableButton(true);
        yield return new WaitForSeconds(3f);
        UI_button_refresh.setDisableButton(false);

        //Noticed that lobby search often gives empty result when there are live lobbies while you test this, so do another lobby search shortly after
        if (getServerListCanvas().getList_entries().Count == 0)
        {
            yield return new WaitForSeconds(2f);
            OnClick_Refresh();
        }
        else
        {
            yield return new WaitForSeconds(10f);
            OnClick_Refresh();
        }
    }

    public void OnClick_Back()
    {
        // Tears down networking and sets the loading text before the main menu scene loads.
        GameMaster.GM.getNetworkMaster().disconnectServerAndClient_and_destroyNetworkRoomManagerExt();
        GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_MainMenu, LoadingScreen_LoadingInfo.LoadingInfo_NoText);
        SceneManager.LoadScene(FinalSettings.sceneName_mainMenu);
    }


    /// <summary>
    /// Runs the name through the formatter with server_name_max_string_length (64) on every change
    /// and rechecks the host button. The name is saved to PlayerPrefs only in OnEndEdit.
    /// </summary>
    public void inputField_serverName_OnValueChanged()
    {
        string new_server_name = StaticMethods.formatString_removeCharactersThatIsntLetterOrDigit_removeWhiteSpaces_and_shorten(tmp_InputField_serverName.text, server_name_max_string_length);
        tmp_InputField_serverName.text = new_server_name;

        StaticServerSettings.serverName = new_server_name;
        check_if_player_can_host_game();
    }
    public void inputField_serverName_OnEndEdit()
    {
        string new_server_name = StaticMethods.formatString_removeCharactersThatIsntLetterOrDigit_removeWhiteSpaces_and_shorten(tmp_InputField_serverName.text, server_name_max_string_length);
        tmp_InputField_serverName.text = new_server_name;

        StaticServerSettings.serverName = new_server_name;
        check_if_player_can_host_game();

        PlayerPrefs.SetString(FinalSettings.PlayerPrefKey_lastServerNameUsed, new_server_name);
    }

    /// <summary>
    /// The Steam ID field is reformatted and revalidated both while typing and on end edit; it is
    /// never saved.
    /// </summary>
    public void inputField_connectToSteamID_SteamID_OnValueChanged()
    {
        string format_SteamID_removeUnwantedCharacters_and_shorten = StaticMethods.format_SteamID_removeUnwantedCharacters_and_shorten(tmp_InputField_connectToSteamID_SteamID.text);
        tmp_InputField_connectToSteamID_SteamID.text = format_SteamID_removeUnwantedCharacters_and_shorten;
        checkIf_ConnectToSteamID_fields_are_filled_properly();
    }
    public void inputField_connectToSteamID_SteamID_OnEndEdit()
    {
        string format_SteamID_removeUnwantedCharacters_and_shorten = StaticMethods.format_SteamID_removeUnwantedCharacters_and_shorten(tmp_InputField_connectToSteamID_SteamID.text);
        tmp_InputField_connectToSteamID_SteamID.text = format_SteamID_removeUnwantedCharacters_and_shorten;
        checkIf_ConnectToSteamID_fields_are_filled_properly();
    }

    public void OnDropdown_isServerPublic_Private_FriendsOnly_ValueChanged()
    {
        Debug.Log("OnDropdown_isServerPublic_Private_FriendsOnly_ValueChanged " + TMP_Dropdown_isServerPublic_Private_FriendsOnly.value);

        setServerPublic_Private_FriendsOnly(TMP_Dropdown_isServerPublic_Private_FriendsOnly.value);
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_lastPublicFriendsOnlyPrivate_valueUsed, TMP_Dropdown_isServerPublic_Private_FriendsOnly.value);
    }

    /// <summary>
    /// Only 0, 1 and 2 change the stored visibility; any other number leaves the previous value in
    /// place.
    /// </summary>
    public void setServerPublic_Private_FriendsOnly(int IsServerPublic_FriendsOnly_Private_number)
    {
        //Is public
        if (IsServerPublic_FriendsOnly_Private_number == 0)
        {
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Server.is_server_Public_FriendsOnly_Private = 0;
        }
        else if (IsServerPublic_FriendsOnly_Private_number == 1) //FriendsOnly
        {
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Server.is_server_Public_FriendsOnly_Private = 1;

        }
        else if (IsServerPublic_FriendsOnly_Private_number == 2) //Private
        {
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Server.is_server_Public_FriendsOnly_Private = 2;
        }
    }

    public void checkIf_ConnectToSteamID_fields_are_filled_properly()
    {
        bool fields_are_filled_properly = true;

        // Validation checks length only: exactly 17 characters enables the Steam-ID button. The
        // button state is changed only when it differs from the required state.
        if (!(tmp_InputField_connectToSteamID_SteamID.text.Length == 17))
        {
            fields_are_filled_properly = false;
        }

        if (fields_are_filled_properly)
        {
            if (UI_button_connectToSteamID.getIsDisableButton())
            {
                UI_button_connectToSteamID.setDisableButton(false);
            }
        }
        else
        {
            if (!UI_button_connectToSteamID.getIsDisableButton())
            {
                UI_button_connectToSteamID.setDisableButton(true);
            }
        }

    }



    /// <summary>
    /// Host is enabled only when at least one map exists and the server name has 3 or more
    /// characters.
    /// </summary>
    public void check_if_player_can_host_game()
    {
        if (MapStorageManager.STATIC_DOES_MAP_FOLDERS_CONTAIN_ANY_MAPS() && is_host_fields_filled_properly())
        {
            if (UI_button_host.getIsDisableButton())
            {
                UI_button_host.setDisableButton(false);
            }

        }
        else
        {
            if (!UI_button_host.getIsDisableButton())
            {
                UI_button_host.setDisableButton(true);
            }
        }
    }
    public bool is_host_fields_filled_properly()
    {
        bool fields_are_filled_properly = true;

        if (tmp_InputField_serverName.text.Length < 3)
        {
            fields_are_filled_properly = false;
        }



        return fields_are_filled_properly;
    }


    /// <summary>
    /// Reloading this scene reruns Awake and Start, which reset the selection, the lobby and the
    /// room manager.
    /// </summary>
    public void OnClick_CancelConnectionAttempt(UnityEngine.EventSystems.BaseEventData data)
    {
        GameMaster.GM.getNetworkMaster().disconnectServerAndClient_and_destroyNetworkRoomManagerExt();
        SceneManager.LoadScene(FinalSettings.sceneName_serverList);
    }

    public void inputField_connectToIP_serverPassword_OnValueChanged()
    {
    }
    public void inputField_connectToIP_serverPassword_OnEndEdit()
    {
    }

    public ServerListCanvas_Steam getServerListCanvas()
    {
        return serverListCanvas;
    }



    public pelverio.ServerList_Server_Info_Window Get_ServerList_Server_Info_Window()
    {
        return serverList_Server_Info_Window;
    }

}
