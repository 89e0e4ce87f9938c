/*
 * Links one connected player's network object in the game scene to its Player object, and routes
 * that player's commands, controls, aim cursor and loading steps. On the server, OnStartServer
 * registers the object, clears this player ID from the ship storages marked for removal, then
 * creates the Player and its aim cursor. On the owning client, OnStartAuthority builds the
 * controls and asks the server to start loading game data. setHasReceivedAllShipStoragesOnConnect
 * and setClientLoadedEverythingAndCanStartPlaying then finish the load. Each frame, LateUpdate
 * drives the controls and ping for the owned instance and the cursor for remote ones. The stop and
 * destroy callbacks remove the object from the network master's list and dictionary.
 */
using UnityEngine;
using Mirror;
using System;
using Cinemachine;

/// <summary>
/// Networked Player Class, will only exist in the game scene, is created after scene load and is seperate from the Player.cs class.
/// The main reason for seperation between Local and Other players, is because all the networking stuff needs to be in a central place, NetworkInGamePlayer_Manager
/// For easy access. 
/// </summary>
public class NetworkInGamePlayer : NetworkBehaviour
{
    /// <summary>
    /// Found in Awake on the same GameObject, and the path for every command this class sends, so
    /// Awake must run before any method here uses it.
    /// </summary>
    public NetworkInGamePlayer_Commands network_commands;
    /// <summary>
    /// Created only in OnStartAuthority, so it stays null on remote copies and server-only copies;
    /// its null checks gate both control and cursor updates.
    /// </summary>
    public NetworkInGamePlayer_Controls_Manager controls_InGame;
    /// <summary>
    /// Not assigned in this class; each use checks it for null.
    /// </summary>
    public NetworkInGamePlayer_AimCursor player_aimCursor;


    /// <summary>
    /// Set to true in setClientLoadedEverythingAndCanStartPlaying, before the ready and team
    /// commands are sent.
    /// </summary>
    [SyncVar] public bool hasClientLoadedEverythingAndCanStartPlaying = false;
    [SyncVar] private uint syncVar_Player_netId;



    /// <summary>
    /// Written on the server by setSyncVar_playerID; clients receive it and run the hook below.
    /// </summary>
    [SyncVar(hook = nameof(hook_PlayerID_Changed))]
    private ulong syncVar_playerID = 0; //SteamID

    /// <summary>
    /// Written only through setHasReceivedAllShipStoragesOnConnect.
    /// </summary>
    private bool hasReceivedAllShipStoragesOnConnect = false;

    /// <summary>
    /// Placeholder until set_playerName runs; setPlayer copies whatever value is here into the
    /// Player, so a Player assigned before the name arrives shows this text.
    /// </summary>
    private string playerName = "***";
    /// <summary>
    /// Set only in OnStartAuthority and read through getIsLocalPlayer.
    /// </summary>
    private bool isNetworkInGamePlayer_local = false;
   
    /// <summary>
    /// Null until setPlayer runs, which is why callers null-check getPlayer.
    /// </summary>
    private Player assigned_Player;



    /// <summary>
    /// Seconds, measured against unscaled time so a changed time scale does not change how often
    /// pings are sent.
    /// </summary>
    private float time_between_ping_updates = 3;
    /// <summary>
    /// Starts at 0, so the first ping goes out once unscaled time reaches 3 seconds.
    /// </summary>
    private float time_last_time_updated_ping;



    private void OnEnable()
    {
        // Removing first means a second OnEnable can never leave two subscriptions calling the
        // handler twice.
        CinemachineCore.CameraUpdatedEvent.RemoveListener(OnCameraPositionUpdate);
        CinemachineCore.CameraUpdatedEvent.AddListener(OnCameraPositionUpdate);
    }

    private void OnDisable()
    {
        CinemachineCore.CameraUpdatedEvent.RemoveListener(OnCameraPositionUpdate);
    }

    /// <summary>
    /// Runs after Cinemachine has moved the camera, so cursor world positions come from that
    /// frame's final camera. Only the owning instance has controls_InGame, so only it gets past the
    /// first check.
    /// </summary>
    private void OnCameraPositionUpdate(CinemachineBrain cinemachineBrain)
    {
        if (controls_InGame == null) return; //dont update the cursor positions if they dont exist yet

        controls_InGame.updateCursorPositions();
        if (player_aimCursor != null)
        {
            // Reads the static cursor world position that updateCursorPositions has just set.
            player_aimCursor.updateCursorPositionAndSpriteScale_localPlayer(NetworkInGamePlayer_Controls_Manager.cursorWorldPosition);
        }
    }


    public void hook_PlayerID_Changed(ulong old_value, ulong new_value)
    {
        // Only the owning client logs; other copies still receive the new value.
        if(isOwned == true)
        {
            Debug.Log("NetworkInGamePlayer.hook_PlayerID_Changed() " + old_value + " -> " + new_value);
        }
    }


    private void Awake()
    {
        network_commands = this.transform.GetComponent<NetworkInGamePlayer_Commands>();
        // Gives the commands component a back-reference to this player before any network callback
        // runs.
        network_commands.setNetworkInGamePlayer(this);
    }

    private void LateUpdate()
    {
        if (isOwned == true)
        {
           
            if (controls_InGame != null)
            {
                controls_InGame.update();
            }

            // Ping is measured and sent only by the owning client, never by remote copies.
            updateClientPing();
        }
        else
        {
            if (player_aimCursor != null)
            {
                player_aimCursor.updateCursorPositionAndSpriteScale_others();
            }
        }
    }


    public void updateClientPing()
    {
        // Example: after a send at 10.0 s, 12.9 s gives 2.9 and nothing is sent; 13.0 s gives 3.0,
        // so a ping is sent and the timer resets to 13.0.
        if(Time.unscaledTime - time_last_time_updated_ping >= time_between_ping_updates)
        {
            // Round-trip time in seconds becomes whole milliseconds rounded up, e.g. 0.0421 s
            // becomes 42.1, which rounds to 43.
            short ping = (short)System.Math.Ceiling(NetworkTime.rtt * 1000);
            network_commands.Cmd_SendClientPingToServer(ping);
            time_last_time_updated_ping = Time.unscaledTime;
        }
    }





    public override void OnStartServer()
    {
        Debug.Log("NetworkInGamePlayer OnStartServer() - netID: " + this.netId);
        base.OnStartServer();
        // Registration happens before the Player is created, so the registry already holds this
        // object during creation.
        addNetworkInGamePlayer_to_Dictionary();

        createPlayer_after_receiving_name_and_ID_ServerOnly();
    }

    [Server]
    public void createPlayer_after_receiving_name_and_ID_ServerOnly()
    {
        // Runs before createPlayer, using whatever player ID is synced at this moment.
        GameMaster.GM.getGameManager().getGameSyncVars().removeMarkedShipStorageForRemoval_from_syncList(syncVar_playerID);

        //create the player object, overwrite if there is one and the client is rejoining
        GameMaster.GM.getGameManager().playerManager.createPlayer(this, ENUM_PLAYER_TYPE.REAL_PLAYER);


        //create the player cursor
        GameMaster.GM.getNetworkMaster().getInGameNetworkManager().getNetworkSpawner_Players().createPlayerAimCursor(this);
    }



    public override void OnStartClient()
    {
        Debug.Log("NetworkInGamePlayer OnStartClient() - netid: " + this.netId);
        base.OnStartClient();

        //set playerName locally
        set_playerName(SteamLobbyManager_Heathen.Get_Player_Name_by_steamID(syncVar_playerID));



        // On a host, both OnStartServer and OnStartClient run for the same object, so this
        // registration call happens twice there.
        addNetworkInGamePlayer_to_Dictionary(); //this dosent exist on host or new players joining until OnStartClient is called..
    }



    public override void OnStartAuthority()
    {
        Debug.Log("NetworkInGamePlayer OnStartAuthority() - netID: " + this.netId);
        base.OnStartAuthority();

        isNetworkInGamePlayer_local = true; //assing the bool to local

        // Controls are built before the game manager is told the local player loaded, so they
        // already exist for that call.
        controls_InGame = new NetworkInGamePlayer_Controls_Manager(this); //only local player does controls

        GameMaster.GM.getGameManager().setLocalPlayerLoadedIn(this);


        if (GameMaster.GM.getNetworkMaster().getTextChatManager() != null)
        {
            GameMaster.GM.getNetworkMaster().getTextChatManager().setUpTextChat_After_Creating_PlayerObject();
        }

        // Sent last, after local setup, to ask the server to begin sending game data.
        network_commands.Cmd_Client_tells_Server_it_is_ready_to_start_loading_game_data();
    }



    public void addNetworkInGamePlayer_to_Dictionary()
    {
        GameMaster.GM.getNetworkMaster().add_NetworkInGamePlayer_to_list_and_dictionary(this);
    }

    public override void OnStopClient()
    {
        base.OnStopClient();
        Debug.Log("NetworkSpawner_Players OnStopClient() netId: " + this.netId);
        // Removes only this object; the block below clears every remaining entry when the local
        // player stops, so no remote entries outlive leaving.
        GameMaster.GM.getNetworkMaster().remove_NetworkInGamePlayer_from_list_and_dictionary(this);


        if (this.isLocalPlayer)
        {
            GameMaster.GM.getNetworkMaster().getDictionary_NetworkInGamePlayers().Clear();
            GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers().Clear();
        }
    }

    public override void OnStopServer()
    {
        base.OnStopServer();
        Debug.Log("NetworkSpawner_Players OnStopServer() netId: " + this.netId);

        // Marks the Player as disconnected only when its scene is still loaded, which skips a
        // Player whose scene is being unloaded.
        if(this.getPlayer() != null && this.getPlayer().gameObject.scene.isLoaded == true)
        {
            this.getPlayer().syncVar_isDisconnected = true;
            this.getPlayer().setPlayerDisconnected();

        }



        GameMaster.GM.getNetworkMaster().remove_NetworkInGamePlayer_from_list_and_dictionary(this);


        if (NetworkServer.active)
        {

            //Delete the player object if the disconnected player still had a ship, and the game mode says it should instantly get respawned / deleted
            if (this.getPlayer() != null 
                && this.getPlayer().syncVar_isDisconnected == true
                && this.getPlayer().getActiveShip() == null
                && GameSettingsManager.getCurrentGameSettings().onPlayerDisconnect_isKickPlayerAfterShipSelfDestruct == true)
            {
                if(this.getPlayer() != null)
                {
                    this.getPlayer().kickPlayer();
                }
            }


        }
    }


    public string getPlayerName()
    {
        return this.playerName;
    }

    /// <summary>
    /// SteamID/ClientID
    /// </summary>
    /// <returns></returns>
    public ulong getPlayerID()
    {
        return this.syncVar_playerID;
    }


    private void OnDestroy()
    {
        Debug.Log("NetworkSpawner_Players OnDestroy()");

        // Removes by netId key and by reference, covering objects destroyed without a stop
        // callback having cleaned up.
        GameMaster.GM.getNetworkMaster().getDictionary_NetworkInGamePlayers().Remove(this.netId);
        GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers().Remove(this);
    }




    public void setHasReceivedAllShipStoragesOnConnect(bool hasReceivedAllShipStoragesOnConnect)
    {
        this.hasReceivedAllShipStoragesOnConnect = hasReceivedAllShipStoragesOnConnect;

        // Every instance stores the flag, but only the owning instance acts on it, and only when
        // the value is true.
        if(isOwned == false)
        {
        }
        else
        {
            if (hasReceivedAllShipStoragesOnConnect == true)
            {
                Debug.Log("LOCAL NETWORK PLAYER HasReceivedAllShipStoragesOnConnect!");
                GameMaster.GM.getGameManager().setUpStuffAfterReceivingGameDataFromServer();
            }
        }
       
    }

    public bool getHasReceivedAllShipStoragesOnConnect()
    {
        return hasReceivedAllShipStoragesOnConnect;
    }



    public void setClientLoadedEverythingAndCanStartPlaying()
    {
        //Disable loading screen UI, and only if we are in the game scene
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
        {
            GameMaster.GM.getLoadingScreenUI().setShowLoadingScreen(false);

            if (NetworkServer.active == true)
            {
                // Only a host, where the server is active, updates the escape menu.
                GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().Set_host_finished_loading_game_scene();

            }

            if (ClientSettings.IS_SHOW_SCREEN_HUD == true)
            {
                // Chat is shown only when the HUD setting is on.
                GameMaster.GM.getNetworkMaster().getTextChatManager().setShow(true);
            }

            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().setMinimapActive(true);
        }


        Debug.Log("[NetworkInGamePlayer] setClientLoadedEverythingAndCanStartPlaying");
        GameManager.STATIC_TEST_time_client_finished_loading = Time.time;
        this.hasClientLoadedEverythingAndCanStartPlaying = true;
        // The ready notice is sent before the team request.
        network_commands.Cmd_ClientLoadedEverythingAndCanStartPlaying();
        network_commands.Cmd_RequestTeam();
    }


    public bool getIsLocalPlayer()
    {
        return this.isNetworkInGamePlayer_local;
    }





    /// <summary>
    /// Set the Steam ID of this player
    /// </summary>
    [Server]
    public void setSyncVar_playerID(ulong playerID)
    {
        Debug.Log("[NetworkInGamePlayer] setSyncVar_playerID(): " + playerID);
        this.syncVar_playerID = playerID;

        // The ID is forwarded only to a Player that is already assigned; setPlayer copies the name
        // but not the ID.
        if (this.getPlayer() != null)
        {
            this.getPlayer().setSyncVar_playerID(syncVar_playerID);
        }
    }

    public void set_playerName(string playerName)
    {
        Debug.Log("[NetworkInGamePlayer] set_playerName(): " + playerName);
        this.playerName = playerName;

        // Mirrors the name into an assigned Player; setPlayer handles the case where the Player
        // comes later.
        if (this.getPlayer() != null)
        {
            this.getPlayer().set_playerName(playerName);
        }
    }



    public Player getPlayer()
    {
        return this.assigned_Player;
    }
    public void setPlayer(Player player)
    {
        this.assigned_Player = player;

        // player is dereferenced here, so it must not be null.
        player.set_playerName(this.playerName);

        if (this.isLocalPlayer == true)
        {
            // Only the local player's object sends its stored respawn choice to the server.
            network_commands.Cmd_Set_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning(pelverio.ShipSelecter_Select_What_To_Do_When_Respawning.STATIC_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning);
        }
    }




}
