/*
 * Extends Mirror's room manager with a server-side table of connected clients, keyed by connection
 * id, that holds each client's numeric player id. The local host's id comes from Steam, and remote
 * ids are parsed from the connection address. OnServerConnect screens each connection by free
 * slots and the join-in-progress setting, then registers it through
 * addClientConnectionToDictionary. That method kicks an older connection with the same id,
 * announces the join, may kick banned or late players, and adds the client to the networked lobby
 * list. OnServerDisconnect undoes the registration, and the room and game player factories copy
 * the stored id into each spawned player. The gameplay scene is started with ServerChangeScene,
 * either after a countdown coroutine in batch mode or from startGame or the GUI button otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Steamworks;
using HeathenEngineering.SteamworksIntegration;
using System.Linq;


[AddComponentMenu("")]
public class NetworkRoomManagerExt : NetworkRoomManager
{
    /// <summary>
    /// Assigned by NetworkRoomPlayerExt.OnStartLocalPlayer when the local room player starts, and
    /// read back through getLocalNetworkRoomPlayerExt.
    /// </summary>
    public NetworkRoomPlayerExt local_networkRoomPlayerExt;

    /// <summary>
    /// Kept so that OnRoomServerPlayersNotReady can stop the countdown that
    /// OnRoomServerPlayersReady started in batch mode; it stays null until the first all-ready
    /// event.
    /// </summary>
    IEnumerator coroutine_startGameCountdown;



    /// <summary>
    /// Filled only on server paths (OnServerConnect, and create_InGamePlayer when an entry is
    /// missing) and emptied in OnServerDisconnect; every player-id lookup and kick in this class
    /// scans it.
    /// </summary>
    private Dictionary<int, ConnectedClientInfo> dictionary_NetworkConnection_ConnectedClientInfo_ServerOnly = new Dictionary<int, ConnectedClientInfo>( );

    /// <summary>
    /// Counted in whole seconds: the countdown coroutine waits one real-time second per step, so 3
    /// gives three waits before the scene change.
    /// </summary>
    int countdownTime_from_all_players_ready_to_starting_game = 3;

    [SerializeField, Scene]
	private string scene_TestShipScene;

    [SerializeField, Scene]
    private string scene_ShipBuilder;

    /// <summary>
    /// Starts false, and the shown code only ever sets it to false, so the OnGUI start button is
    /// drawn only if something else turns it on.
    /// </summary>
    bool showStartButton = false;

    bool isPrintDebug = true;

    /// <summary>
    /// Mirror loads onlineScene once the host starts and offlineScene once it stops, so overwriting
    /// both before StartHost sends the host into the test ship scene and brings it back to the ship
    /// builder afterwards.
    /// </summary>
    public void hostTestShipScene()
    {
        onlineScene = scene_TestShipScene;
        offlineScene = scene_ShipBuilder;
        StartHost();
    }

    public override void Awake()
    {
        base.Awake();

        // Fills the address field with the value saved by the last pure-client connection; if the
        // key was never saved, PlayerPrefs returns its default.
        loadPreviousNetworkAddress();
        
        // Turns off Mirror's built-in room GUI, so only this class's own OnGUI button can start
        // the game from the immediate-mode GUI.
        showRoomGUI = false;
    }

    public void loadPreviousNetworkAddress()
    {
        networkAddress = PlayerPrefs.GetString("savedNetworkAddress");
    }

    public void saveNetworkAddress()
    {
        PlayerPrefs.SetString("savedNetworkAddress", networkAddress);
    }

    public override void OnStartClient()
    {
        base.OnStartClient();

        // only a pure client remembers the address it connected to
        if(!NetworkServer.active)
        {
            saveNetworkAddress();
        }
    }


    ///////////////////////////////////////////////////////// SERVER SCENES //////////////////////////////////////////////////////////

    public override void OnServerSceneChanged(string sceneName)
    {
        if(isPrintDebug) Debug.Log("[NetworkRoomManagerExt] OnServerSceneChanged() - sceneName: " + sceneName);

        // Saved map objects are spawned only when the server enters the gameplay scene and a map
        // is selected; the base callback still runs afterwards for every scene.
        if(sceneName == GameplayScene)
        {
            if(GameMaster.GM.GetMapStorageManager().getSelected_SavedMap_v4() != null)
            {
                if(isPrintDebug) Debug.Log("[NetworkRoomManagerExt] OnServerSceneChanged() creating map: " + GameMaster.GM.GetMapStorageManager().getSelected_SavedMap_v4().mapName);

                GameMaster.GM.getNetworkMaster().getInGameNetworkManager().getNetworkSpawner_MapObjects().create_and_Spawn_GameObjectsFrom_SavedMap_v4( GameMaster.GM.GetMapStorageManager().getSelected_SavedMap_v4() );
            }
            else
            {
                if(isPrintDebug) Debug.Log("[NetworkRoomManagerExt] OnServerSceneChanged() MAP IS NULL!");
            }
        }

        base.OnServerSceneChanged(sceneName);
    }

    #region Server System Callbacks

    public Dictionary<int, ConnectedClientInfo> getDictionary_NetworkConnection_ConnectedClientInfo_ServerOnly()
    {
        return dictionary_NetworkConnection_ConnectedClientInfo_ServerOnly;
    }

    /// <summary>
    /// Returns null only when this connection was already registered by create_InGamePlayer with
    /// the same player id, so the join is not announced twice. Otherwise it returns the new entry,
    /// even when the client is kicked during registration.
    /// </summary>
    public ConnectedClientInfo addClientConnectionToDictionary( NetworkConnectionToClient conn, bool was_added_to_dictionary_during_create_InGamePlayer )
    {
        if(isPrintDebug) Debug.Log($"[NetworkRoomManagerExt] addClientConnectionToDictionary() connectionID: {conn.connectionId}, conn.address: {conn.address}");

        ConnectedClientInfo connectedClientInfo = new ConnectedClientInfo();
        connectedClientInfo.connectionID = conn.connectionId;

        // The host's own in-process connection reports "localhost", so it takes the local Steam
        // user's id instead of parsing an address.
        if(conn.address == "localhost")
        {
            connectedClientInfo.playerID = SteamUser.GetSteamID().m_SteamID;
        }
        else
        {
            Debug.Log($"conn.address: {conn.address}");
            // Remote addresses must be a decimal unsigned number, for example "12345" becomes
            // player id 12345. Any other text makes UInt64.Parse throw before the entry is stored.
            connectedClientInfo.playerID = System.UInt64.Parse(conn.address);
        }

        connectedClientInfo.was_added_to_dictionary_during_create_InGamePlayer = was_added_to_dictionary_during_create_InGamePlayer;


        // An existing entry is skipped only if all three fields match; an entry for the same
        // connection that was not flagged by create_InGamePlayer falls through to the Add below.
        if( getDictionary_NetworkConnection_ConnectedClientInfo_ServerOnly().TryGetValue( conn.connectionId, out ConnectedClientInfo ClientInfo ) )
        {
            if( ClientInfo.connectionID == connectedClientInfo.connectionID
             && ClientInfo.playerID == connectedClientInfo.playerID
             && ClientInfo.was_added_to_dictionary_during_create_InGamePlayer == true )
            {
                // Client is already in the dictionary, from create_InGamePlayer(), which is called in the OnServerAddPlayer().
                // I don't want to send a Steam or Chat message here for the same player, so just return and change nothing

                return null;
            }
        }


        // remove_ClientConnection_From_Dictionary posts the leave message and lobby removal only
        // for entries with this flag, so it must be set before any kick path below can disconnect
        // the client.
        connectedClientInfo.hasIDandNameBeenSet = true;


        // Runs before the new entry is added, so the scan cannot match the joining connection
        // itself; it disconnects the first other connection that uses the same player id.
        checkIfSharingPlayerIDWithOtherConnections(connectedClientInfo.playerID);
        
        Debug.Log($"[NetworkRoomManagerExt] addClientConnectionToDictionary() connectionID: {connectedClientInfo.connectionID}, playerID: {connectedClientInfo.playerID}");

        // Dictionary.Add throws ArgumentException if the connection id is already a key, which
        // happens when an earlier entry for this connection did not pass the duplicate test above.
        dictionary_NetworkConnection_ConnectedClientInfo_ServerOnly.Add( connectedClientInfo.connectionID, connectedClientInfo );


        if(GameMaster.GM.getNetworkMaster().getTextChatManager() != null)
        {
            GameMaster.GM.getNetworkMaster().getTextChatManager().sendMessage_SystemMessage( Enum_TextChat_SystemMessage.PlayerJoinedTheGame, connectedClientInfo.playerID );
        }

        // the client has joined the game, but are they banned?
        if(GameMaster.GM.getMutedBannedPlayersManager().isPlayerBanned(connectedClientInfo.playerID))
        {
            // The entry is already stored and flagged, so the disconnect caused by this kick goes
            // through OnServerDisconnect, which removes the entry and posts the leave message that
            // pairs with the join message above.
            kickPlayer_by_connectionID(connectedClientInfo.connectionID);
            return connectedClientInfo;
        }
        

        // check if the client is allowed to join the game in progress
        if(SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame && Static_Local_ServerSettings.struct_Networked_ServerSettings_Server.who_can_join_game_in_progress == 1)
        {
            if(!MultiplayerLobbyManager.static_list_players_connected_on_game_start.Contains(connectedClientInfo.playerID))
            {
                kickPlayer_by_connectionID(connectedClientInfo.connectionID);
                return connectedClientInfo;
            }
            
        }

        // Add client to SyncList_MultiplayerLobbyPlayer
        if(GameMaster.GM.getMultiplayerLobbyManager() != null && GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobby_Networked() != null)
        {
            // Banned or refused clients return before this step, so only admitted players reach
            // the networked lobby list.
            GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobby_Networked().server_add_MultiplayerLobbyPlayer_to_SyncList(connectedClientInfo);
        }


        return connectedClientInfo;
    }

    /// <summary>
    /// The chat message and lobby-list removal depend on the chat manager existing and on
    /// hasIDandNameBeenSet, but the dictionary entry is removed in every case; removing an absent
    /// key does nothing.
    /// </summary>
    public void remove_ClientConnection_From_Dictionary( int connectionID )
    {
        if(isPrintDebug) Debug.Log($"[NetworkRoomManagerExt] removeClientConnectionFromDictionary() connectionID: {connectionID}");



        if(GameMaster.GM.getNetworkMaster().getTextChatManager() != null)
        {
            if(getDictionary_NetworkConnection_ConnectedClientInfo_ServerOnly().TryGetValue( connectionID, out ConnectedClientInfo connectedClientInfo ))
            {
                if(connectedClientInfo.hasIDandNameBeenSet)
                {
                    GameMaster.GM.getNetworkMaster().getTextChatManager().sendMessage_SystemMessage( Enum_TextChat_SystemMessage.PlayerLeftTheGame, connectedClientInfo.playerID );


                    // Remove client from SyncList_MultiplayerLobbyPlayer
                    if(GameMaster.GM.getMultiplayerLobbyManager() != null && GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobby_Networked() != null)
                    {
                        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobby_Networked().server_remove_MultiplayerLobbyPlayer_from_SyncList(connectedClientInfo.playerID);
                    }
                }
            }
        }



        dictionary_NetworkConnection_ConnectedClientInfo_ServerOnly.Remove( connectionID );
    }


    public void checkIfSharingPlayerIDWithOtherConnections(ulong playerID)
    {
        if(isPrintDebug) Debug.Log($"[NetworkRoomManagerExt] checkIfSharingPlayerIDWithOtherConnections() - playerID: {playerID}");

        // Stops at the first match, so at most one older connection is kicked per call.
        foreach(KeyValuePair<int, ConnectedClientInfo> kvp in getDictionary_NetworkConnection_ConnectedClientInfo_ServerOnly())
        {
            if(kvp.Value.playerID == playerID)
            {
                // sharing same Steam account in the same game
                Debug.Log($"[NetworkRoomManagerExt] checkIfSharingPlayerIDWithOtherConnections, kicking old connection for player {playerID}");
                kickPlayer_by_connectionID(kvp.Key);
                break;
            }
        }
    }

    public string checkIfSharingPlayer_Name_WithOtherConnections(string playerName)
    {
        // Returns the given name unchanged, so two players can end up with the same name.
        return playerName;
    }

    #endregion
    /////////////////////////////////////////////////////////// NOT ROOM LOBBY / GAMEPLAY ////////////////////////////////////////////////////////////////

    #region Room Client Callbacks

    public void kickPlayer_by_playerID( ulong playerID )
    {
        // Kicks only the first connection found with this id, in dictionary enumeration order.
        if(isPrintDebug) Debug.Log($"[NetworkRoomManagerExt] kickPlayer_by_playerID() - playerID: {playerID}");

        foreach(KeyValuePair<int, ConnectedClientInfo> kvp in getDictionary_NetworkConnection_ConnectedClientInfo_ServerOnly())
        {
            if(kvp.Value.playerID == playerID)
            {
                Debug.Log($"kickPlayer_by_playerID: {playerID}");
                kickPlayer_by_connectionID(kvp.Key);
                break;
            }
        }
    }

    public bool isPlayerID_connected_to_server_ServerOnly( ulong playerID )
    {
        // Linear scan over every registered connection; true as soon as any entry carries the id.
        foreach(KeyValuePair<int, ConnectedClientInfo> kvp in getDictionary_NetworkConnection_ConnectedClientInfo_ServerOnly())
        {
            if(kvp.Value.playerID == playerID)
            {
                return true;
            }
        }

        return false;
    }


    public void kickPlayer_by_connectionID( int connectionID )
    {
        // Connection ids that Mirror no longer knows are ignored silently; for known ones the
        // disconnect leads to OnServerDisconnect, which clears this class's entry.
        if(NetworkServer.connections.TryGetValue( connectionID, out NetworkConnectionToClient nctc ))
        {
            Debug.Log($"[NetworkRoomManagerExt] Kicking player with connectionID: {connectionID}");
            nctc.Disconnect();
        }
    }

    public override void OnServerConnect(NetworkConnectionToClient conn)
    {
        if(isPrintDebug) Debug.Log($"[NetworkRoomManagerExt] OnServerConnect() - conn.identity: {conn.identity}, conn.address: {conn.address}, conn.connectionId: {conn.connectionId}");

        // cannot have more players than slots
        if(numPlayers >= maxConnections)
        {
            if(isPrintDebug) Debug.Log($"[NetworkRoomManagerExt] OnServerConnect() numPlayers >= maxConnections. Disconnecting connection - conn.identity: {conn.identity}, conn.address: {conn.address}, conn.connectionId: {conn.connectionId}");
            conn.Disconnect();
            return;
        }

        // cannot join if in game
        if(Utils.IsSceneActive(RoomScene) == false)
        {
            if(canClientJoinGameInProgress() == false)
            {
                if(isPrintDebug) Debug.Log($"[NetworkRoomManagerExt] OnServerConnect() joining game in progress is disabled. Disconnecting connection - conn.identity: {conn.identity}, conn.address: {conn.address}, conn.connectionId: {conn.connectionId}");
                conn.Disconnect();
                return;
            }
        }

        base.OnServerConnect(conn);

        // Connections in any other scene get no entry here; create_InGamePlayer then adds one on
        // demand, except in the test ship scene.
        if(SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame || SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerLobby)
        {
            addClientConnectionToDictionary(conn, false);
        }
    }

    public override void OnServerReady(NetworkConnectionToClient conn)
    {
        if(isPrintDebug) Debug.Log($"[NetworkRoomManagerExt] OnServerReady() conn.address: {conn.address}, conn.connectionId: {conn.connectionId}");

        base.OnServerReady(conn);
    }

    public override void OnServerDisconnect(NetworkConnectionToClient conn)
    {
        if(isPrintDebug && conn != null) Debug.Log($"[NetworkRoomManagerExt] OnServerDisconnect() - conn.connectionId: {conn.connectionId}");

        // A null connection cannot be looked up by id, so instead every entry whose stored value
        // is null is purged.
        if(conn == null)
        {
            remove_all_ClientsConnections_that_are_null_from_From_Dictionary();
        }
        else
        {
            remove_ClientConnection_From_Dictionary(conn.connectionId);
        }

        base.OnServerDisconnect(conn);
    }

    private void remove_all_ClientsConnections_that_are_null_from_From_Dictionary()
    {
        // The keys are copied to an array first because remove_ClientConnection_From_Dictionary
        // removes entries, and changing a Dictionary while enumerating its Keys throws.
        int[] connectionIDs = dictionary_NetworkConnection_ConnectedClientInfo_ServerOnly.Keys.ToArray();

        for(int i = connectionIDs.Length - 1; i >= 0; i--)
        {
            if(getDictionary_NetworkConnection_ConnectedClientInfo_ServerOnly().TryGetValue( connectionIDs[i], out ConnectedClientInfo clientInfo ))
            {
                if(clientInfo == null)
                {
                    remove_ClientConnection_From_Dictionary(connectionIDs[i]);
                }
            }
        }
    }

    public bool canClientJoinGameInProgress()
    {
        // Settings 0 and 1 allow joining a running game and any other value refuses it; setting 1
        // is narrowed further in addClientConnectionToDictionary.
        if(Static_Local_ServerSettings.struct_Networked_ServerSettings_Server.who_can_join_game_in_progress == 0
        || Static_Local_ServerSettings.struct_Networked_ServerSettings_Server.who_can_join_game_in_progress == 1)
        {
            return true;
        }

        return false;
    }

    #endregion
    ///////////////////////////////////////////////////////// ROOM LOBBY / GAMEPLAYER //////////////////////////////////////////////////////////
    //	this is for between server and client even if the same computer is running both, like the editor
    //	this should be to change client GUI elements (like numbers that go up)

    #region Room Server System Callbacks

    /// <summary>
    /// Called just after GamePlayer object is instantiated and just before it replaces RoomPlayer object.
    /// This is the ideal point to pass any data like player name, credentials, tokens, colors, etc.
    /// into the GamePlayer object as it is about to enter the Online scene.
    /// </summary>
    /// <param name="conn">The connection of the player</param>
    /// <param name="roomPlayer">The room player object.</param>
    /// <param name="gamePlayer">The game player object.</param>
    /// <returns>False to not allow this player to replace the room player.</returns>
    public override bool OnRoomServerSceneLoadedForPlayer(NetworkConnectionToClient conn, GameObject roomPlayer, GameObject gamePlayer)
    {
        if(isPrintDebug) Debug.Log($"[NetworkRoomManagerExt] OnRoomServerSceneLoadedForPlayer() - conn.identity: {conn.identity}, conn.address: {conn.address}");

        // Returning true lets every room player be replaced by its game player; no per-player data
        // is passed here because create_InGamePlayer sets the player id itself.
        return true;
    }

    #endregion
    #region Room Client Callbacks

    public override void OnRoomStopClient()
    {
        if(isPrintDebug) Debug.Log("[NetworkRoomManagerExt] OnRoomStopClient()");

        // If this is a headless build, then don't try to move the NetworkManager game object
        if(gameObject.scene.name == "DontDestroyOnLoad" && !string.IsNullOrEmpty(offlineScene) && SceneManager.GetActiveScene().path != offlineScene)
            SceneManager.MoveGameObjectToScene(gameObject, SceneManager.GetActiveScene());

        // base runs after the move so that its own stop handling sees the manager in its new
        // scene.
        base.OnRoomStopClient();

        if(SceneManager.GetActiveScene().name == FinalSettings.sceneName_serverList)
        {
            // refresh the ServerList in this rare situation. The server kicks the player during the CreateCharacter() in NetworkInGamePlayer, which makes the player go back to the ServerList. And OnClientDisconnect() isn't ran
            GameMaster.GM.getSteamManager().getSteamLobby_Heathen().requestLobbyRefreshOnJoinedLobby();
        }
    }

    public override void OnRoomStopServer()
    {
        if(isPrintDebug) Debug.Log("[NetworkRoomManagerExt] OnRoomStopServer()");

        // If this is a headless build, then don't try to move the NetworkManager game object
        if(gameObject.scene.name == "DontDestroyOnLoad" && !string.IsNullOrEmpty(offlineScene) && SceneManager.GetActiveScene().path != offlineScene)
            SceneManager.MoveGameObjectToScene(gameObject, SceneManager.GetActiveScene());

        base.OnRoomStopServer();
    }

    public override void OnRoomServerPlayersReady()
    {
        Debug.Log("[NetworkRoomManagerExt] OnRoomServerPlayersReady()");

        // Batch mode has no one to press a start button, so the game starts itself after the
        // countdown; otherwise the lobby UI is only told that everyone is ready, and the game
        // starts when startGame is called.
        if(GameMaster.isRunningInBatchMode)
        {
            // The reference is stored first so that a later not-ready event can stop this exact
            // coroutine.
            coroutine_startGameCountdown = Coroutine_Countdown_to_StartGame();
            StartCoroutine(coroutine_startGameCountdown);
        }
        else
        {
            showStartButton = false;

            if(GameMaster.GM.getMultiplayerLobbyManager() != null)
            {
                GameMaster.GM.getMultiplayerLobbyManager().setAllPlayersReady(true);
            }
        }
    }


    public void startGame()
    {
		// Loads the gameplay scene on the server, which makes Mirror move every ready client there
		// as well.
		if(isPrintDebug) Debug.Log("[NetworkRoomManagerExt] startGame() GameplayScene");
    	
		// The call ServerChangeScene from the Start Game UI Button might have been done on any ready client including the host.
        // It needs to be called serverside only from a Client or Host, not a Dedicated Server.
        
        ServerChangeScene(GameplayScene);
    }

    public override void OnClientChangeScene(string newSceneName, SceneOperation sceneOperation, bool customHandling)
    {
        base.OnClientChangeScene(newSceneName, sceneOperation, customHandling);
    }

    public override void OnRoomServerPlayersNotReady()
    {
        Debug.Log("[NetworkRoomManagerExt] OnRoomServerPlayersNotReady()");

        if(GameMaster.isRunningInBatchMode)
        {
            // The null check covers a not-ready event that arrives before any countdown has
            // started.
            if(coroutine_startGameCountdown != null)
            {
                StopCoroutine( coroutine_startGameCountdown );
            }
        }
        else
        {
            if(GameMaster.GM.getMultiplayerLobbyManager() != null)
            {
                GameMaster.GM.getMultiplayerLobbyManager().setAllPlayersReady(false);
            }
        }
    }

    IEnumerator Coroutine_Countdown_to_StartGame()
    {
        // With a countdown of 3, this logs 3, 2, 1, each followed by a one-second real-time wait
        // that ignores Time.timeScale, and then loads the gameplay scene.
        for(int i = 0; i < countdownTime_from_all_players_ready_to_starting_game; i++)
        {
            Debug.Log($"[NetworkRoomManagerExt] setStartingGameCountdown: seconds_to_start {countdownTime_from_all_players_ready_to_starting_game - i}");
            yield return new WaitForSecondsRealtime(1);
        }


        Debug.Log("[NetworkRoomManagerExt] Coroutine_StartGame_after_Countdown() STARTING GAME");
        ServerChangeScene(GameplayScene);
    }

    public override void OnGUI()
    {
        base.OnGUI();

        // GUI.Button is evaluated last, so the button is drawn only when both flags are true; it
        // returns true on the frame it is clicked.
        if(allPlayersReady && showStartButton && GUI.Button(new Rect(150, 300, 120, 20), "START GAME"))
        {
            // set to false to hide it in the game scene
            showStartButton = false;

            ServerChangeScene(GameplayScene);
        }
    }

    public override void OnClientDisconnect()
    {
        Debug.Log($"[NetworkRoomManagerExt] OnClientDisconnect()");

        // Leaving the Steam lobby and tearing down the chat and networked settings happen only
        // when the network master exists, and always before the base disconnect handling.
        if(GameMaster.GM.getNetworkMaster() != null)
        {
            // Reset Heathen lobbyID
            if(GameMaster.GM.getSteamManager().getSteamLobby_Heathen() != null)
            {
                GameMaster.GM.getSteamManager().getSteamLobby_Heathen().leaveJoinedLobby(Enum_LeavingLobbyReason.LeavingLobbyReason_OnClientDisconnect);
            }


            GameMaster.GM.getNetworkMaster().destroyTextChatManager();
            GameMaster.GM.getNetworkMaster().destroyServerSettings_Networked();
        }
        

        base.OnClientDisconnect();
    }

    public NetworkRoomPlayerExt getLocalNetworkRoomPlayerExt()
    {
        return local_networkRoomPlayerExt;
    }


    public void returnToRoom()
    {
        if(isPrintDebug) Debug.Log("[NetworkRoomManagerExt] returnToRoom()");
        // Sends the server and all clients back to the room scene, where OnServerAddPlayer again
        // takes the base room-player path.
        ServerChangeScene( RoomScene );
    }


    [Server]
    public void setAllPlayersNotReady( int cancelReadyStatusReason )
    {
        Debug.Log($"[NetworkRoomManagerExt] setAllPlayersNotReady() - cancelReadyStatusReason: {cancelReadyStatusReason}");

        // cancelReadyStatusReason is only logged; every occupied slot is cleared the same way
        // whatever the reason.
        foreach (var player in roomSlots)
        {
            if(player != null)
            {
                Debug.Log("[NetworkRoomManagerExt] setAllPlayersNotReady() 2");
                // The ready state is changed directly on the server; the room is updated once after the loop.
                player.GetComponent<NetworkRoomPlayer>().readyToBegin = false;
            }
        }

        // A single recount after the loop lets the base room logic re-evaluate allPlayersReady
        // once, instead of once per player.
        ReadyStatusChanged();
    }


    public override GameObject OnRoomServerCreateRoomPlayer( NetworkConnectionToClient conn )
    {
        Debug.Log("[NetworkRoomManagerExt] OnRoomServerCreateRoomPlayer()");

        // The id is copied from the entry that OnServerConnect stored while in the lobby scene.
        GameObject newObject = Instantiate( roomPlayerPrefab.gameObject, Vector3.zero, Quaternion.identity);


        NetworkRoomPlayerExt newNetworkRoomPlayerExt = newObject.GetComponent<NetworkRoomPlayerExt>();


        // If the connection has no entry, only an error is logged, and the room player keeps its
        // initial synced id of 99.
        if(getDictionary_NetworkConnection_ConnectedClientInfo_ServerOnly().TryGetValue( conn.connectionId, out ConnectedClientInfo clientInfo ) == true)
        {
            newNetworkRoomPlayerExt.setSyncVar_playerID( clientInfo.playerID );
        }
        else
        {
            Debug.LogError($"[NetworkRoomManagerExt] OnRoomServerCreateRoomPlayer() - Unable to set playerID and playerName to NetworkRoomPlayerExt");
        }
        
        return newObject;
    }

    public override GameObject OnRoomServerCreateGamePlayer( NetworkConnectionToClient conn, GameObject roomPlayer )
    {
        Debug.Log("[NetworkRoomManagerExt] OnRoomServerCreateGamePlayer()");

        // Both the room-to-game swap and late joins during a game build their players through
        // create_InGamePlayer, so both set the player id the same way.
        GameObject newObject = create_InGamePlayer( conn );


        return newObject;
    }


    // Code runs on dedicated and host, but not client
    public override void OnServerAddPlayer( NetworkConnectionToClient conn )
    {
        if(isPrintDebug) Debug.Log($"[NetworkRoomManagerExt] OnServerAddPlayer() conn.connectionId: {conn.connectionId}, conn.address: {conn.address}");

        // In the room scene the base class creates a room player; during a game an in-game player
        // is spawned directly, and clientIndex is incremented here as the base path would have
        // done.
        if(Utils.IsSceneActive( RoomScene ))
        {
            base.OnServerAddPlayer( conn );
        }
        else
        {
            clientIndex++;

            GameObject newObject = create_InGamePlayer( conn );

            NetworkServer.AddPlayerForConnection( conn, newObject );
        }
    }

    private GameObject create_InGamePlayer(NetworkConnectionToClient conn)
    {
        GameObject newObject = Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);

        NetworkInGamePlayer newNetworkInGamePlayer = newObject.GetComponent<NetworkInGamePlayer>();


        // In the test ship scene every connection gets the local user's Steam id and name, no
        // matter which connection it is.
        if(SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
        {
            newNetworkInGamePlayer.setSyncVar_playerID( UserData.Me.SteamId );
            newNetworkInGamePlayer.set_playerName( UserData.Me.Name );
        }
        else
        {
            if(getDictionary_NetworkConnection_ConnectedClientInfo_ServerOnly().TryGetValue( conn.connectionId, out ConnectedClientInfo clientInfo ) == true)
            {
                newNetworkInGamePlayer.setSyncVar_playerID( clientInfo.playerID );
            }
            else
            {
                Debug.Log( $"[NetworkRoomManagerExt] low level ERROR? create_InGamePlayer() - Unable to set playerID and playerName to NetworkInGamePlayer [conn.connectionId: {conn.connectionId}]" );
                // Passing true flags the new entry, so a later addClientConnectionToDictionary
                // call for this connection with the same id returns null instead of announcing the
                // join again.
                ConnectedClientInfo newClientInGamePlayerInfo = addClientConnectionToDictionary(conn, true);

                newNetworkInGamePlayer.setSyncVar_playerID( newClientInGamePlayerInfo.playerID );
            }
        }

        // The connection id is added to the object name, for example "Player [connId=2]" for a
        // prefab named Player on connection 2.
        newObject.name = $"{playerPrefab.name} [connId={conn.connectionId}]";

        return newObject;
    }

    #endregion

}
