/*
 * Runs the multiplayer lobby scene for both host and clients. On load it clears the in-game player
 * registries and shared statics, shows the HUD and chat, and registers itself with GameMaster so
 * other code can reach it. When the server starts it resets every connection's team and spawns the
 * networked lobby, chat and server-settings objects, skipping chat and settings when they already
 * exist. Team-join clicks are sent as commands through the local room player, while bot, map and
 * settings-reset handlers do nothing unless the server is active. checkIfHostCanStartGame enables
 * or blocks the start button. The countdown coroutine ends in hostStartGame, which copies the
 * lobby roster into static fields that survive the scene change before the room manager starts the
 * game.
 */
using System.Collections;
using System.Collections.Generic;
using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using pelverio;

/// <summary>
/// A NetworkBehaviour, so Mirror calls OnStartServer and OnStartClient on it. It registers with
/// GameMaster in Awake and clears that registration in OnDestroy, so the lookups through
/// GameMaster.GM.getMultiplayerLobbyManager() find this instance only while the lobby scene is
/// loaded.
/// </summary>
public class MultiplayerLobbyManager : NetworkBehaviour {
    
    /// <summary>
    /// Taken from the same GameObject in Awake. Many methods below use it with no null check, so
    /// that component must be present.
    /// </summary>
    private MultiplayerLobbyUI multiplayerLobbyUI;

    [SerializeField] private GameObject prefab_MultiplayerLobby_Networked = null;
    /// <summary>
    /// Set on the server by spawnMultiplayerLobby_Networked and elsewhere only through
    /// setMultiplayerLobby_Networked. It stays null until then, which is why the team-join handlers
    /// and checkIfHostCanStartGame test it first.
    /// </summary>
    private MultiplayerLobby_Networked multiplayerLobby_Networked;

    [SerializeField] private GameObject prefab_TextChat_Networked = null;
    
    [SerializeField] private GameObject prefab_ServerSettings_Networked = null;
    
    [SerializeField] private Options_Main options_main = null;
    
    [SerializeField] private MapStorageManager mapStorageManager = null;

    [SerializeField] private pelverio.MultiplayerLobby_DEMO_APP_Manager multiplayerLobby_DEMO_APP_Manager = null;
    
    /// <summary>
    /// Local copy of this client's ready flag, written by setLocalClientReadyState.
    /// hostMadeChangesToGameSettings_CancelReadyState acts only while it is true.
    /// </summary>
    private bool isLocalClientReadyState = false;

    /// <summary>
    /// Set when the start countdown begins and cleared by stopCoroutine_countdown_then_start_host.
    /// Because the stop method returns early when this is false, calling it again sends no
    /// duplicate chat message or cancel RPC.
    /// </summary>
    private bool isCountingDownToGameStart = false;

    /// <summary>
    /// Keeps the start button disabled for one real-time second after a cancelled countdown. The
    /// cooldown coroutine clears it, not the setter.
    /// </summary>
    private bool isPressingStartButtonOnCooldown = false;

    /// <summary>
    /// Changes only while the server is active, through the select and deselect handlers of the
    /// settings input fields.
    /// </summary>
    private bool isAnyInputFieldSettingsSelected = false;

    public static int floatStrings_maxLength = 4;

    /// <summary>
    /// Recreated empty in Awake, so each lobby load starts with no IDs. hostStartGame appends the
    /// player ID of every non-bot lobby entry.
    /// </summary>
    public static List<ulong> static_list_players_connected_on_game_start; //use when initializing game

    /// <summary>
    /// Emptied in Awake. checkIfAdvancedSettings_is_Modified treats the advanced settings as
    /// modified as soon as any entry reports getIsSettingModified.
    /// </summary>
    public List<Lobby_Setting_Modified_Methods> list_Lobby_Setting_Modified_Methods; //all main settings refer to this

    /// <summary>
    /// Static so they outlive the scene change. hostStartGame rebuilds all four: the team of each
    /// human player keyed by playerID, the human slot counts per team, and copies of the bot
    /// entries.
    /// </summary>
    public static Dictionary<ulong, byte> STATIC_dictionary_PlayerID_TeamNumber_serverOnly;
    /// <summary>
    /// Counts humans only; spectators and players with no team add to neither count. Nothing in
    /// this class resets these counts except hostStartGame, so after a match they still hold that
    /// match's values when the lobby reloads.
    /// </summary>
    public static int STATIC_count_number_of_slots_reserved_for_team1;
    public static int STATIC_count_number_of_slots_reserved_for_team2;
    public static List<Struct_MultiplayerLobbyPlayer> STATIC_list_Struct_MultiplayerLobbyPlayer_BOT_PLAYERS_at_game_start;

    /// <summary>
    /// Starts true and is cleared only once the automatic team assignment has actually run, so that
    /// assignment happens at most once for each lobby instance.
    /// </summary>
    private bool _do_host_need_to_be_assigned_to_team_after_map_has_been_selected_for_the_first_time_ServerOnly = true;

	
	
	private void Awake()
    {

	    // Runs the exit-from-game cleanup first, so arriving from a finished match and opening the
	    // lobby fresh go through the same reset.
	    GameMaster.GM.Do_when_exiting_a_game();

	    ClientSettings.IS_SHOW_SCREEN_HUD = true; //show hud

        if (GameMaster.GM != null) {
            GameMaster.GM.checkIfCursorShouldShowOrHide();
            GameMaster.GM.setMultiplayerLobbyManager(this);
        }


        multiplayerLobbyUI = transform.GetComponent<MultiplayerLobbyUI>();

        // Clears the in-game player dictionary and list so the lobby carries over no players from
        // a previous match.
        GameMaster.GM.getNetworkMaster().getDictionary_NetworkInGamePlayers().Clear();
        GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers().Clear();
        static_list_players_connected_on_game_start = new List<ulong>();

        // Creates a new list on each load, so entries from an earlier lobby instance are not
        // scanned.
        list_Lobby_Setting_Modified_Methods = new List<Lobby_Setting_Modified_Methods>();


        GameMaster.GM.getScreenMessagesUIManager().destroyAllScreenMessages();

        // Resets static terrain state that would otherwise persist across scene loads.
        Terrain_MaskedSpriteManager.RESET_STATIC_VALUES();

        Player_Input_Manager.player_Input_Manager.Set_Update_Action_Maps_On_Scene_Change(); 

    }

	// Start is called before the first frame update
	private void Start() {

		if (GameMaster.GM != null) GameMaster.GM.checkIfCursorShouldShowOrHide();

        // Batch mode means a dedicated server with no display, so the Steam status is set only on
        // a normal client or host.
        if (GameMaster.isRunningInBatchMode == false) { //is not dedicated server
            GameMaster.GM.setSteamDisplay(FinalSettings.steamDiscplayStatus_InGameLobby);
        }

        // Only the server publishes the lobby status, and only when a Steam lobby object exists.
        if (NetworkServer.active) {
            if (GameMaster.GM.getSteamManager().getSteamLobby_Heathen() != null) {
                GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setServerStatus(FinalSettings.ServerStatus_InLobby);
            }
        }

        if (GameMaster.GM.getNetworkMaster() != null && GameMaster.GM.getNetworkMaster().getTextChatManager() != null) {
            // The channel is switched to all-chat only when the chat manager reports it is ready.
            // The show, chat box and position calls run either way.
            if (GameMaster.GM.getNetworkMaster().getTextChatManager().getIsReadyToUse()) { 
                GameMaster.GM.getNetworkMaster().getTextChatManager().setMessagingChannel(Enum_TextChat_MessageType.Chat_All); 
            }
            GameMaster.GM.getNetworkMaster().getTextChatManager().setShow(true);
            GameMaster.GM.getNetworkMaster().getTextChatManager().setIsShowChatBox(true, false);
            GameMaster.GM.getNetworkMaster().getTextChatManager().setTextChatWindowPosition();
        }

        // The advanced-settings check is deferred instead of run here; the coroutine explains the
        // delay.
        StartCoroutine(Coroutine_WaitThenCheckIfAdvancedSettings_is_Modified());


	    // Hides the loading screen that was shown during the scene transition.
	    GameMaster.GM.getLoadingScreenUI().setShowLoadingScreen(false);

	}

    public override void OnStartServer() {
        base.OnStartServer();

        Debug.Log("[MultiplayerLobbyManager] OnStartServer()");

        // Teams are reset before anything is spawned, so every connection enters the lobby with no
        // team selected.
        resetTeamNumberForAllConnectedClients();

        spawnMultiplayerLobby_Networked();

        spawnTextChat_Networked();

        spawnServerSettings_Networked();
    }

    public override void OnStartClient() {
        base.OnStartClient();

        // A client may start before the server-settings object has arrived over the network, so
        // the UI refresh waits in a coroutine.
        StartCoroutine(Coroutine_update_All_multiplayer_lobby_UI_on_client_start());

    }

    /// <summary>
    /// Polls once per frame until both the network master and the networked server settings exist,
    /// then refreshes the whole lobby UI once. There is no timeout, so it keeps waiting for as long
    /// as the settings object is missing.
    /// </summary>
    private IEnumerator Coroutine_update_All_multiplayer_lobby_UI_on_client_start() {
        while (GameMaster.GM.getNetworkMaster() == null || GameMaster.GM.getNetworkMaster().getServerSettings_Networked() == null) {
            yield return null;
        }
        GameMaster.GM.getNetworkMaster().getServerSettings_Networked().updateMultiplayerLobbyUI_ALL();

    }

    /// <summary>
    /// Unlike the chat and settings spawners, this always instantiates a new object. It keeps a
    /// reference before spawning so the server can call the object's methods directly.
    /// </summary>
    public void spawnMultiplayerLobby_Networked() {

        GameObject netGameObject = Instantiate(prefab_MultiplayerLobby_Networked);
        multiplayerLobby_Networked = netGameObject.GetComponent<MultiplayerLobby_Networked>();

        // A null connection spawns the object with no client owner, leaving it under server
        // authority.
        NetworkServer.Spawn(netGameObject, null);

    }

    public void spawnTextChat_Networked() {

        if (GameMaster.GM.getNetworkMaster().getTextChat_Networked() == null) {
            GameObject netGameObject = Instantiate(prefab_TextChat_Networked);

            NetworkServer.Spawn(netGameObject, null);
        } else {
            //already spawned in gameScene
        }
    }

    public void spawnServerSettings_Networked() {
        if (GameMaster.GM.getNetworkMaster().getServerSettings_Networked() == null) {
            GameObject netGameObject = Instantiate(prefab_ServerSettings_Networked);

            NetworkServer.Spawn(netGameObject, null);
        } else {
            //already spawned in gameScene
        }

    }

    /// <summary>
    /// Writes the no-team value into every entry of the server-only client dictionary. The
    /// dictionary is keyed by an int connection key, while the lobby roster uses ulong player IDs.
    /// </summary>
    public void resetTeamNumberForAllConnectedClients() {
        foreach (KeyValuePair<int, ConnectedClientInfo> item in GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().getDictionary_NetworkConnection_ConnectedClientInfo_ServerOnly()) {

            item.Value.playerTeamNumber = FinalSettings.teamNumber_noTeamSelected;

        }

    }

    /// <summary>
    /// Recomputes the cached flag: it starts false and becomes true at the first modified entry,
    /// where the scan stops. An empty list leaves it false. The result goes to the lobby UI when
    /// present, and to the Steam lobby when this is the server and a Steam lobby exists.
    /// </summary>
    public void checkIfAdvancedSettings_is_Modified() {
        isAnyAdvancedSettingsModified = false;
        for (int i = 0; i < GameMaster.GM.getMultiplayerLobbyManager().list_Lobby_Setting_Modified_Methods.Count; i++) {
            if (GameMaster.GM.getMultiplayerLobbyManager().list_Lobby_Setting_Modified_Methods[i].getIsSettingModified()) {
                isAnyAdvancedSettingsModified = true;
                break;
            }
        }


        if (getMultiplayerLobbyUI() != null) {
            getMultiplayerLobbyUI().setAdvancedSettingsModified(isAnyAdvancedSettingsModified);
        }

        if (NetworkServer.active) {
            if (GameMaster.GM.getSteamManager().getSteamLobby_Heathen() != null) {
                GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setIsAdvancedSettingsModified(isAnyAdvancedSettingsModified);
            }
        }
    }

    /// <summary>
    /// Two frame yields let every object in the scene run Start and one Update first, so settings
    /// entries added during that time are included in the scan.
    /// </summary>
    private IEnumerator Coroutine_WaitThenCheckIfAdvancedSettings_is_Modified() {
        yield return null;
        yield return null;
        checkIfAdvancedSettings_is_Modified();
    }



    /// <summary>
    /// Holds the running countdown instance so the stop method can cancel exactly that coroutine.
    /// </summary>
    IEnumerator coroutine_countdown_then_start_host;
    /// <summary>
    /// Timeline in real seconds, ignoring timeScale: at 0 the three-second chat notice goes out; at
    /// 2 clients are told to prepare the loading screen; at 3 client pings stop and hostStartGame
    /// runs.
    /// </summary>
    IEnumerator Coroutine_countdown_then_start_host() {

        if (GameMaster.GM.getNetworkMaster().getTextChatManager() != null) {
            GameMaster.GM.getNetworkMaster().getTextChatManager().sendMessage_SystemMessage(Enum_TextChat_SystemMessage.MultiplayerLobby_GameStartingIn3Seconds, 0);
        }

        //3 seconds before starting
        yield return new WaitForSecondsRealtime(1);
        yield return new WaitForSecondsRealtime(1);


        // Sent one second before the start, so the clients' own one-second loading-screen delay
        // ends at about the moment the game starts.
        multiplayerLobby_Networked.Rpc_host_starting_game_in_1_second_show_loading_screen_on_clients();

        yield return new WaitForSecondsRealtime(1);

        // Pings stop before hostStartGame triggers the scene change.
        multiplayerLobby_Networked.Stop_Coroutine_Client_send_ping_every_x_seconds();

        hostStartGame();
    }

    IEnumerator coroutine_display_loadingScreen_after_1_second;
    /// <summary>
    /// Sets the in-game loading text after one real second.
    /// CANCEL_display_loadingScreen_after_1_second can stop it before it fires.
    /// </summary>
    IEnumerator Coroutine_display_loadingScreen_after_1_second() {
        yield return new WaitForSecondsRealtime(1);

        GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene, LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene_WaitingForServer);
    }

    /// <summary>
    /// Starts the countdown, raises the counting flag and relabels the start button with the cancel
    /// term, so a second click on the button can cancel.
    /// </summary>
    public void startCoroutine_countdown_then_start_host() {
        coroutine_countdown_then_start_host = Coroutine_countdown_then_start_host();
        StartCoroutine(coroutine_countdown_then_start_host);
        isCountingDownToGameStart = true;


        //Change UI text
        multiplayerLobbyUI.getMultiplayerLobbyUI_Ready_and_Start().getUI_Button_ChangeColorOnPointerEnter_StartGameButton().transform.GetComponentInChildren<TMPro.TMP_Text>().GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.MULTIPLAYERLOBBY_BUTTON_CANCEL_START);

    }

    public void stopCoroutine_countdown_then_start_host() {
        // Returns early when no countdown was ever started or none is running, so repeated calls
        // from checkIfHostCanStartGame have no side effects.
        if (coroutine_countdown_then_start_host == null || isCountingDownToGameStart == false) return;

        StopCoroutine(coroutine_countdown_then_start_host);
        isCountingDownToGameStart = false;

        //Change UI text
        multiplayerLobbyUI.getMultiplayerLobbyUI_Ready_and_Start().getUI_Button_ChangeColorOnPointerEnter_StartGameButton().transform.GetComponentInChildren<TMPro.TMP_Text>().GetComponent<I2.Loc.Localize>().SetTerm(StringSettings.MULTIPLAYERLOBBY_BUTTON_CLICK_TO_START);

        if (GameMaster.GM.getNetworkMaster().getTextChatManager() != null) {
            GameMaster.GM.getNetworkMaster().getTextChatManager().sendMessage_SystemMessage(Enum_TextChat_SystemMessage.MultiplayerLobby_GameStarting_Interrupted, 0);
        }

        // Tells clients to drop the pending loading screen they were sent two seconds into the
        // countdown.
        multiplayerLobby_Networked.Rpc_host_starting_game_in_1_second_show_loading_screen_on_clients_CANCELED();

        // The cooldown coroutine later calls checkIfHostCanStartGame, which decides whether to
        // enable the button again.
        setPressingStartButtonOnCooldown(true); //set cooldown on preventing host from starting game for one second
    }



    public void START_display_loadingScreen_after_1_second() {
        coroutine_display_loadingScreen_after_1_second = Coroutine_display_loadingScreen_after_1_second();
        StartCoroutine(coroutine_display_loadingScreen_after_1_second);
    }
    /// <summary>
    /// Stopping a coroutine that already finished is harmless. The loading screen is hidden whether
    /// or not the text was shown.
    /// </summary>
    public void CANCEL_display_loadingScreen_after_1_second() {
        if (coroutine_display_loadingScreen_after_1_second != null) {
            StopCoroutine(coroutine_display_loadingScreen_after_1_second);
        }
        GameMaster.GM.getLoadingScreenUI().setShowLoadingScreen(false);
    }

    /// <summary>
    /// Only true has an effect. Passing false does nothing, because the flag is cleared only by the
    /// coroutine one second later.
    /// </summary>
    public void setPressingStartButtonOnCooldown(bool isOnCooldown) {
        if (isOnCooldown) {
            isPressingStartButtonOnCooldown = isOnCooldown;
            StartCoroutine(Coroutine_PressingStartButtonCooldown());
        }
    }

    /// <summary>
    /// Disables the start button at once. After one real second it clears the flag and re-runs the
    /// start check, which enables the button only if every other condition still holds.
    /// </summary>
    private IEnumerator Coroutine_PressingStartButtonCooldown() {
        multiplayerLobbyUI.getMultiplayerLobbyUI_Ready_and_Start().getUI_Button_ChangeColorOnPointerEnter_StartGameButton().setDisableButton(true);
        yield return new WaitForSecondsRealtime(1);
        isPressingStartButtonOnCooldown = false;

        checkIfHostCanStartGame();  
    }

    /// <summary>
    /// Clears ready only when it is set, telling the local room player and posting a local system
    /// message that the host changed settings. When the client is not ready, nothing happens.
    /// </summary>
    public void hostMadeChangesToGameSettings_CancelReadyState() {
        if (isLocalClientReadyState) {
            GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().getLocalNetworkRoomPlayerExt().setClientReadyState(false);
            isLocalClientReadyState = false;

            if (GameMaster.GM.getNetworkMaster().getTextChatManager() != null) {
                GameMaster.GM.getNetworkMaster().getTextChatManager().createReceivedSystemMessage(Enum_TextChat_MessageType.System, 0, Enum_TextChat_SystemMessage.HostChangedGameSettings_CancelReadyStatus);
            }
        }
    }

    private void OnDestroy() {
        if (GameMaster.GM != null) {
            GameMaster.GM.setMultiplayerLobbyManager(null);
        }
    }

    /// <summary>
    /// Demo builds show a locked-feature message and return. Otherwise the Steam overlay invite
    /// dialog opens.
    /// </summary>
    public void OnClick_InviteFriends(BaseEventData baseEventData) {
        Debug.Log("[MultiplayerLobbyManager] OnClick_InviteFriends");


        if (Static_SteamMethods.IsDemo()) {
            GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.DEMO_APP_GameLobby_Multiplayer_is_Locked, null);
            return;
        } else


        GameMaster.GM.getSteamManager().getSteamEventCalls_OverlayManager().OpenInviteFriends();
    }

    /// <summary>
    /// Sets the loading text, then disconnects and destroys the room manager before loading the
    /// server list scene, so no network session continues into that scene.
    /// </summary>
    public void OnClick_LeaveLobby() {
        GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_LoadingServerListScene, LoadingScreen_LoadingInfo.LoadingInfo_NoText);

        GameMaster.GM.getNetworkMaster().disconnectServerAndClient_and_destroyNetworkRoomManagerExt();
        
        SceneManager.LoadScene(FinalSettings.sceneName_serverList);
    }

    public void OnClick_Settings() {
        options_main.setOpenOptions(true);
    }

    public Options_Main getOptions_Main() { 
        return options_main; 
    }

    /// <summary>
    /// Sends a join request with the team number to the server through the local room player's
    /// commands; the server decides whether to accept it. Nothing is sent before the networked
    /// lobby reference exists.
    /// </summary>
    public void OnClick_Join_Team1(BaseEventData baseEventData) {
        Debug.Log("[MultiplayerLobbyManager] OnClick_Join_Team1");
        if (getMultiplayerLobby_Networked() != null) {
            GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().local_networkRoomPlayerExt.getNetworkRoomPlayerExt_Commands().Cmd_MultiplayerLobby_client_clicked_to_join_teamNumber(FinalSettings.team1Number);
        }
    }
    public void OnClick_Join_Team2(BaseEventData baseEventData) {
        Debug.Log("[MultiplayerLobbyManager] OnClick_Join_Team2");
        if (getMultiplayerLobby_Networked() != null) {
            GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().local_networkRoomPlayerExt.getNetworkRoomPlayerExt_Commands().Cmd_MultiplayerLobby_client_clicked_to_join_teamNumber(FinalSettings.team2Number);
        }
        
    }
    public void OnClick_Join_TeamSpectator(BaseEventData baseEventData) {
        Debug.Log("[MultiplayerLobbyManager] OnClick_Join_TeamSpectator");
        if (getMultiplayerLobby_Networked() != null) {
            GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().local_networkRoomPlayerExt.getNetworkRoomPlayerExt_Commands().Cmd_MultiplayerLobby_client_clicked_to_join_teamNumber(FinalSettings.teamNumber_spectator);
        }
        
    }

    /// <summary>
    /// Host only. It refuses when team 1 already has at least the map's maximum. For example, with
    /// a maximum of 4, a count of 4 shows the team-full warning, while a count of 3 adds a bot at
    /// Normal difficulty.
    /// </summary>
    public void OnClick_Add_Bot_Team_1(BaseEventData baseEventData) {

        if (!NetworkServer.active) { 
            return;
        }

        Debug.Log("[MultiplayerLobbyManager] OnClick_Add_Bot_Team_1");

        if (getMultiplayerLobby_Networked().numberOfPlayersInTeam1 >= GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_GameMode().max_players_set_by_map_in_Team1) {

            GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.MultiplayerLobby_ADD_BOT_WARNING_TEAM_FULL, null);

            return;
        }

        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobby_Networked().server_ADD_MultiplayerLobbyPlayer_BOT_to_SyncList(FinalSettings.team1Number, ENUM_Bot_Difficulty_Setting.Normal);


    }
    /// <summary>
    /// Host only. Removing has no count check; what happens when the team has no bot is decided by
    /// the networked lobby.
    /// </summary>
    public void OnClick_Remove_Bot_Team_1(BaseEventData baseEventData) {

        if (!NetworkServer.active) {
            return;
        }

        Debug.Log("[MultiplayerLobbyManager] OnClick_Remove_Bot_Team_1");

        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobby_Networked().server_REMOVE_MultiplayerLobbyPlayer_BOT_from_SyncList(FinalSettings.team1Number);
    }
    public void OnClick_Add_Bot_Team_2(BaseEventData baseEventData) {

        if (!NetworkServer.active) {
            return;
        }

        Debug.Log("[MultiplayerLobbyManager] OnClick_Add_Bot_Team_2");

        if (getMultiplayerLobby_Networked().numberOfPlayersInTeam2 >= GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_GameMode().max_players_set_by_map_in_Team2) {

            GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.MultiplayerLobby_ADD_BOT_WARNING_TEAM_FULL, null);

            return;
        }

        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobby_Networked().server_ADD_MultiplayerLobbyPlayer_BOT_to_SyncList(FinalSettings.team2Number, ENUM_Bot_Difficulty_Setting.Normal);
    }
    public void OnClick_Remove_Bot_Team_2(BaseEventData baseEventData) {

        if (!NetworkServer.active) {
            return;
        }

        Debug.Log("[MultiplayerLobbyManager] OnClick_Remove_Bot_Team_2");

        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobby_Networked().server_REMOVE_MultiplayerLobbyPlayer_BOT_from_SyncList(FinalSettings.team2Number);
    }



    /// <summary>
    /// Only the host opens the map selecter, passing true and false to setOpenMapSelecter. Clients
    /// do nothing.
    /// </summary>
    public void OnClick_MapSelecter(BaseEventData baseEventData) {

        if (NetworkServer.active) {
            mapStorageManager.setOpenMapSelecter(true, false);
        } else {
            //also not going to check on client side, as it will check as host after client selects map from the selecter
        }
    }

    public MapStorageManager getMapStorageManager() { 
        return mapStorageManager; 
    }

    

    /// <summary>
    /// When a map is selected, it writes the map to the downloads folder, records its mapID in the
    /// list of local map IDs so the map counts as present, and marks it saved in the UI. With no
    /// map selected, nothing happens.
    /// </summary>
    public void OnClick_SaveMap(BaseEventData baseEventData) {

        if (GameMaster.GM.GetMapStorageManager().getSelected_SavedMap_v4() != null) {

            MapSaver_Map_v4.save_SavedMap_from_MultiplayerLobby_to_downloads_folder(GameMaster.GM.GetMapStorageManager().getSelected_SavedMap_v4(), false); //note - dont need to check if map exist as it not be checked out if save button shows

            GameMaster.GM.GetMapStorageManager().getList_mapIDs_UInt_in_all_Map_folders().Add(GameMaster.GM.GetMapStorageManager().getSelected_SavedMap_v4().mapID);

            setSelectedMap_as_Saved(true);
        }

    }


    //SERVER ONLY
    public void hostStartGame() {

        //Copy 'Struct_MultiplayerLobbyPlayer' (they refuse to be cleared after changing scene)
        STATIC_dictionary_PlayerID_TeamNumber_serverOnly = new Dictionary<ulong, byte>();
        STATIC_count_number_of_slots_reserved_for_team1 = 0;
        STATIC_count_number_of_slots_reserved_for_team2 = 0;
        STATIC_list_Struct_MultiplayerLobbyPlayer_BOT_PLAYERS_at_game_start = new List<Struct_MultiplayerLobbyPlayer>();
        // Splits the lobby roster. Bots are copied into the bot list, and humans go into the
        // dictionary, the per-team counts and the connected list. For example, two humans on team
        // 1, one spectator and one bot on team 2 give three dictionary entries, a team 1 count of
        // 2, a team 2 count of 0 and one bot copy. Dictionary.Add throws if the same playerID
        // appears twice.
        for (int i = 0; i < getMultiplayerLobby_Networked().getSyncList_Struct_MultiplayerLobbyPlayer().Count; i++) {
            if (getMultiplayerLobby_Networked().getSyncList_Struct_MultiplayerLobbyPlayer()[i].is_BOT) {
                STATIC_list_Struct_MultiplayerLobbyPlayer_BOT_PLAYERS_at_game_start.Add(Struct_MultiplayerLobbyPlayer.Copy_Struct_MultiplayerLobbyPlayer(getMultiplayerLobby_Networked().getSyncList_Struct_MultiplayerLobbyPlayer()[i]));
            } else { 
                STATIC_dictionary_PlayerID_TeamNumber_serverOnly.Add(getMultiplayerLobby_Networked().getSyncList_Struct_MultiplayerLobbyPlayer()[i].playerID, getMultiplayerLobby_Networked().getSyncList_Struct_MultiplayerLobbyPlayer()[i].playerTeamNumber);
                if (getMultiplayerLobby_Networked().getSyncList_Struct_MultiplayerLobbyPlayer()[i].playerTeamNumber == FinalSettings.team1Number) {
                    STATIC_count_number_of_slots_reserved_for_team1 += 1;
                } else if (getMultiplayerLobby_Networked().getSyncList_Struct_MultiplayerLobbyPlayer()[i].playerTeamNumber == FinalSettings.team2Number) {
                    STATIC_count_number_of_slots_reserved_for_team2 += 1;
                }
                static_list_players_connected_on_game_start.Add(getMultiplayerLobby_Networked().getSyncList_Struct_MultiplayerLobbyPlayer()[i].playerID);
            }
        }

        GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene, LoadingScreen_LoadingInfo.LoadingInfo_NoText);

        // Called only after the static snapshot is complete, because the game scene reads those
        // fields once it loads.
        GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().startGame();
    }


    
    /// <summary>
    /// Stores the flag and updates the ready display when the UI exists.
    /// </summary>
    public void setLocalClientReadyState(bool isReadyState) {

        isLocalClientReadyState = isReadyState;

        if (getMultiplayerLobbyUI() != null) {
            
            getMultiplayerLobbyUI().getMultiplayerLobbyUI_Ready_and_Start().setLocalPlayerReadyState(isLocalClientReadyState);
        }
    }

    /// <summary>
    /// Set from outside through setAllPlayersReady. On the server each change re-runs
    /// checkIfHostCanStartGame.
    /// </summary>
    private bool isAllPlayersReady = false;
    public void setAllPlayersReady(bool isAllPlayersReady) { 
        this.isAllPlayersReady = isAllPlayersReady;

        if (NetworkServer.active) {
            checkIfHostCanStartGame();
        }
    }

    /// <summary>
    /// Starts as allowed and clears the permission on any failing condition: cooldown active, not
    /// everyone ready, networked lobby missing, or a team above the map maximum. The team check is
    /// strictly greater, so 4 players with a maximum of 4 may start but 5 may not. Add-bot uses
    /// &gt;=, so bots stop at exactly the maximum.
    /// </summary>
    public void checkIfHostCanStartGame() {
        bool isHostAbleToStartGame = true;

        if (isPressingStartButtonOnCooldown) {
            isHostAbleToStartGame = false;
        }

        if (!isAllPlayersReady) {
            isHostAbleToStartGame = false;
        }

        if (getMultiplayerLobby_Networked() != null) {
            if (getMultiplayerLobby_Networked().numberOfPlayersInTeam1 > GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_GameMode().max_players_set_by_map_in_Team1) {
                isHostAbleToStartGame = false;
            }
            if (getMultiplayerLobby_Networked().numberOfPlayersInTeam2 > GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_GameMode().max_players_set_by_map_in_Team2) {
                isHostAbleToStartGame = false;
            }
        } else {
            isHostAbleToStartGame = false;
        }


        if (isHostAbleToStartGame) {
            multiplayerLobbyUI.getMultiplayerLobbyUI_Ready_and_Start().getUI_Button_ChangeColorOnPointerEnter_StartGameButton().setDisableButton(false);

        } else {
            multiplayerLobbyUI.getMultiplayerLobbyUI_Ready_and_Start().getUI_Button_ChangeColorOnPointerEnter_StartGameButton().setDisableButton(true);


            // If a player drops ready or a team overflows during the countdown, the start is
            // aborted here. This sets a new cooldown, and when that cooldown ends this method runs
            // again.
            stopCoroutine_countdown_then_start_host();
        }

    }


    public void OnClick_ResetAdvancedGameSettings(BaseEventData baseEventData) {

        // Requires an active server and the networked settings. The static defaults are applied
        // first, then copied into both the general and weapon networked settings, and only then is
        // the UI refreshed.
        if (NetworkServer.active && GameMaster.GM.getNetworkMaster().getServerSettings_Networked() != null) {

            StaticServerSettings.setStaticServerSettings_To_DefaultSettings_Advanced_Settings();

            GameMaster.GM.getNetworkMaster().getServerSettings_Networked().set_Networked_Settings_to_the_same_as_Static_Local_ServerSettings();
            GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().set_Networked_WeaponSettings_to_the_same_as_Static_Local_ServerSettings();

            GameMaster.GM.getNetworkMaster().getServerSettings_Networked().updateMultiplayerLobbyUI_AdvancedGameSettings();
        }
    }


    /// <summary>
    /// Mirror's Server attribute already makes the call return on non-servers; the
    /// NetworkServer.active test repeats that gate.
    /// </summary>
    [global::Mirror.Server]
    public void OnSelect_InputFieldSetting(string _string) {

        if (NetworkServer.active) {
            isAnyInputFieldSettingsSelected = true;
        }
    }

    [global::Mirror.Server]
    public void OnDeSelect_InputFieldSetting(string _string) {

        if (NetworkServer.active) {
            isAnyInputFieldSettingsSelected = false;
        }
    }

    /// <summary>
    /// Records whether the selected map exists locally. Written only by setSelectedMap_as_Saved.
    /// </summary>
    private bool isSelectedMapSaved_ClientOnly;

    /// <summary>
    /// Shows the save button or the saved label, never both. With auto-save on and the map unsaved,
    /// it calls OnClick_SaveMap, which calls back here with true. That second call does not save
    /// again, so the recursion stops after one level.
    /// </summary>
    [global::Mirror.Client]
    public void setSelectedMap_as_Saved(bool isSelectedMapSaved) {

        isSelectedMapSaved_ClientOnly = isSelectedMapSaved;

        multiplayerLobbyUI.getMultiplayerLobbyUI_MapSelecter_and_preview().obj_button_SaveMap_ClientOnly.SetActive(!isSelectedMapSaved);
        multiplayerLobbyUI.getMultiplayerLobbyUI_MapSelecter_and_preview().obj_text_MapSaved_ClientOnly.SetActive(isSelectedMapSaved);

        if (!isSelectedMapSaved && ClientSettings.IS_AUTO_SAVE_MAP) { 
            OnClick_SaveMap(null);
        }

    }




    /// <summary>
    /// Does nothing if assignment already happened, if no map or local room player commands exist
    /// yet, or if slots were reserved at a previous game start. Those early returns leave the flag
    /// set, so a later call retries. Otherwise it joins team 1 when the map has team 1 spawn
    /// points, else team 2, else spectators.
    /// </summary>
    public void check_if_needs_to_be_assigned_to_team_after_map_has_been_selected_for_the_first_time_ServerOnly() {

        if (!_do_host_need_to_be_assigned_to_team_after_map_has_been_selected_for_the_first_time_ServerOnly) {
            return;
        }

        if (mapStorageManager == null) {
            return;
        }

        if (mapStorageManager.getSelected_SavedMap_v4() == null) {
            return;
        }

        if (GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().local_networkRoomPlayerExt == null) {
            return;
        }

        if (GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().local_networkRoomPlayerExt.getNetworkRoomPlayerExt_Commands() == null) {
            return;
        }

        if (STATIC_count_number_of_slots_reserved_for_team1 > 0 || STATIC_count_number_of_slots_reserved_for_team2 > 0) {
            return;
        }


        if (mapStorageManager.getSelected_SavedMap_v4().numberOfTeam1SpawnPoints > 0) { 
            OnClick_Join_Team1(null);
        } else if (mapStorageManager.getSelected_SavedMap_v4().numberOfTeam2SpawnPoints > 0) { 
            OnClick_Join_Team2(null);
        } else  {
            OnClick_Join_TeamSpectator(null);
        }
        _do_host_need_to_be_assigned_to_team_after_map_has_been_selected_for_the_first_time_ServerOnly = false;

    }



    public MultiplayerLobby_Networked getMultiplayerLobby_Networked() {
        return multiplayerLobby_Networked;
    }

    /// <summary>
    /// The only way this reference is set outside the server's own spawn.
    /// </summary>
    public void setMultiplayerLobby_Networked(MultiplayerLobby_Networked multiplayerLobby_Networked) {
        this.multiplayerLobby_Networked = multiplayerLobby_Networked;
    }

    public MultiplayerLobbyUI getMultiplayerLobbyUI() {
        return multiplayerLobbyUI;
    }

    public bool getIsLocalClientReadyState() {
        return isLocalClientReadyState;
    }

    public bool getIsAnyInputFieldSettingsSelected() {
        return isAnyInputFieldSettingsSelected;
    }

    public bool getIsSelectedMapSaved_ClientOnly() {
        return isSelectedMapSaved_ClientOnly;
    }

    /// <summary>
    /// True only while the active scene is the multiplayer lobby scene.
    /// </summary>
    public bool isCanChangeLobbySetting() {

        if (SceneManager.GetActiveScene().name != FinalSettings.sceneName_multiplayerLobby) {
            return false;
        }


        return true;
    }

    public bool getIsCountingDownToGameStart() { 
        return isCountingDownToGameStart;
    }

    /// <summary>
    /// Cached result of the last checkIfAdvancedSettings_is_Modified pass.
    /// </summary>
    private bool isAnyAdvancedSettingsModified = false;


    public MultiplayerLobby_DEMO_APP_Manager Get_MultiplayerLobby_DEMO_APP_Manager() { 
        return multiplayerLobby_DEMO_APP_Manager;
    }
}
