using System;
using System.Collections;
using System.Collections.Generic;
using Mirror;
using UnityEngine;

using Random = UnityEngine.Random;


/// <summary>
/// One lobby entry, either a human player or a bot. playerID is the key every lookup in this list
/// uses.
/// </summary>
public struct Struct_MultiplayerLobbyPlayer
{
    public ulong playerID;
    public string playerName;
    public byte playerTeamNumber;
    public bool isReady;
    public bool hasReceivedMap;

    public bool is_BOT;
    public byte bot_difficulty_setting;

    public static Struct_MultiplayerLobbyPlayer Copy_Struct_MultiplayerLobbyPlayer(Struct_MultiplayerLobbyPlayer struct_to_copy)
    {
        Struct_MultiplayerLobbyPlayer struct_copy = new Struct_MultiplayerLobbyPlayer
        {
            playerID = struct_to_copy.playerID,
            playerName = struct_to_copy.playerName,
            playerTeamNumber = struct_to_copy.playerTeamNumber,
            isReady = struct_to_copy.isReady,
            hasReceivedMap = struct_to_copy.hasReceivedMap,

            is_BOT = struct_to_copy.is_BOT,
            bot_difficulty_setting = struct_to_copy.bot_difficulty_setting
        };

        return struct_copy;
    }
}


/// <summary>
/// Works on the Server and Client
/// </summary>
public partial class MultiplayerLobby_Networked : NetworkBehaviour
{
    [SyncVar(hook = nameof(hook_syncVar_selectedMapID_changed))][SerializeField]
    private ulong syncVar_selectedMapID;

    [SyncVar(hook = nameof(hook_syncVar_selectedMapName_changed))]
    private string syncVar_selectedMapName;


    // ################################################################


    public int numberOfPlayersInTeam1 = 0;
    public int numberOfPlayersInTeam2 = 0;
    public int numberOfPlayersInTeam_Spectator = 0;

    readonly SyncList<Struct_MultiplayerLobbyPlayer> syncList_Struct_MultiplayerLobbyPlayer = new SyncList<Struct_MultiplayerLobbyPlayer>();

    /// <summary>
    /// This is only used on the server.
    /// It remembers if the server has added the connected player info to this.syncList_Struct_MultiplayerLobbyPlayer.
    /// </summary>
    [Header("Server only")]
    public bool has_server_added_all_ConnectedClientInfo_to_MultiplayerLobbyPlayer_SyncList = false;

    private IEnumerator coroutine_Client_send_ping_every_x_seconds = null;
    private IEnumerator coroutine_setTeamPlayerCounts = null;
    
    void Awake()
    {
        Debug.Log("[" + this.GetType().Name + "] Awake()");

        StartCoroutine(Coroutine_setMultiplayerLobbyManager_Variables());
        
        // The callback is subscribed in Awake, so it is in place before Mirror applies the initial
        // list state.
        syncList_Struct_MultiplayerLobbyPlayer.Callback += OnSyncList_Struct_MultiplayerLobbyPlayer_Updated;
    }
    
    public override void OnStartServer()
    {
        Debug.Log("[" + this.GetType().Name + "] OnStartServer()");

        server_add_all_ConnectedClientInfo_to_MultiplayerLobbyPlayer_SyncList();
    }
    
    public override void OnStartClient()
    {
        Debug.Log("[" + this.GetType().Name + "] OnStartClient()");
        
        // if this is a remote client...
        if (!NetworkServer.active)
        {
            client_add_all_players_from_syncList_to_UI_player_list();
            updateNumberOfPlayersInTeams();
        }

        // start coroutine to send ping to server every x seconds
        coroutine_Client_send_ping_every_x_seconds = Coroutine_Client_send_ping_every_x_seconds();
        StartCoroutine(coroutine_Client_send_ping_every_x_seconds);

        /*
            NOTE, if this is the server's client, 
            the updateNumberOfPlayersInTeams function 
                is already called in this script in 'server_add_MultiplayerLobbyPlayer_to_SyncList' function
        */
    }
	
    public void setMultiplayerLobbyManager_Variables()
    {
        GameMaster.GM.getMultiplayerLobbyManager().setMultiplayerLobby_Networked(this);
    }

    private IEnumerator Coroutine_setMultiplayerLobbyManager_Variables()
    {
        // The lobby manager may be created after this object wakes. Registration waits a frame at
        // a time until it exists.
        while (GameMaster.GM.getMultiplayerLobbyManager() == null)
        {
            yield return null;
        }

        this.setMultiplayerLobbyManager_Variables();

        // a remote client that started before the lobby manager existed refreshes its team counts now
        if (isClient && !NetworkServer.active)
        {
            updateNumberOfPlayersInTeams();
        }
    }




    // ################################################################
	// SyncVar Hooks
	// ################################################################
    
    // NOTE: even if NetworkServer.active == true, this hook STILL gets called for syncVar_selectedMapID !!
    // Server is also a client.
    public void hook_syncVar_selectedMapID_changed(ulong old_value, ulong new_value)
    {
        // if this client is the server...
        if (NetworkServer.active)
        {
            // Do nothing on server.
            return;
        }
        
        // if the map ids are the same, do nothing
        if (old_value == new_value)
        {
            return;
        }
        
        // request the saved map from the server
        StartCoroutine(Coroutine_Request_SavedMap_from_server());
    }

    private IEnumerator Coroutine_Request_SavedMap_from_server()
    {
        Debug.Log("[MAP REQUEST TEST] Coroutine_Request_SavedMap_from_server");

        // The command is sent through the local room player, which may not exist yet when the hook
        // fires during spawn. This polls once per frame until the whole chain exists.
        while (
            GameMaster.GM.getNetworkMaster() == null
            || GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt() == null
            || GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().getLocalNetworkRoomPlayerExt() == null
            || GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().getLocalNetworkRoomPlayerExt().getNetworkRoomPlayerExt_Commands() == null
        )
        {
            Debug.Log("[MAP REQUEST TEST] Failed to request map. Something is null. Trying again next update.");
            yield return null;
        }

        Debug.Log("[MAP REQUEST TEST] Cmd_request_SavedMap_from_server");

        GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().getLocalNetworkRoomPlayerExt().getNetworkRoomPlayerExt_Commands().Cmd_request_SavedMap_from_server();
    }

	
	public void hook_syncVar_selectedMapName_changed(string old_value, string new_value)
	{
		
	}
	
    // ################################################################
	// SyncVar Setters
	// ################################################################
	
	/// <summary>
    /// Server only
    /// </summary>  
    [Server]
    public void setSyncVar_selectedMapID(ulong mapID)
    {
        Debug.Log("[" + this.GetType().Name + "] " + nameof(setSyncVar_selectedMapID) + "() - mapID: " + mapID);

        // The ID is set before the team check, so the lobby manager sees the newly selected map.
        syncVar_selectedMapID = mapID;
		
		/*
			Check if any players need to be assigned to team 1 or 2 because they just got a map for the first time.
		*/
        GameMaster.GM.getMultiplayerLobbyManager().check_if_needs_to_be_assigned_to_team_after_map_has_been_selected_for_the_first_time_ServerOnly();
    }
	

    // ################################################################
	// SyncList Functions - Server and Client
	// ################################################################

    /// <summary>
    /// Client only
    /// Adds all players from this.syncList_Struct_MultiplayerLobbyPlayer to the PlayerList UI.
    /// </summary>
    [Client]
    public void client_add_all_players_from_syncList_to_UI_player_list()
    {
        for (int i = 0; i < syncList_Struct_MultiplayerLobbyPlayer.Count; i++)
        {
            if (GameMaster.GM.getMultiplayerLobbyManager() != null
                && GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI() != null
            )
            { 
                GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI()
                    .getMultiplayerLobbyUI_PlayerList_and_Teams()
                    .add_or_update_Lobby_PlayerList_PlayerObject(this.syncList_Struct_MultiplayerLobbyPlayer[i]);
            }
        }
    }








    /// <summary>
    /// This is only used once when the first player (host) is client.
    /// All player currently connected to the server is to this.syncList_Struct_MultiplayerLobbyPlayer.
    /// </summary>
    [Server]
    public void server_add_all_ConnectedClientInfo_to_MultiplayerLobbyPlayer_SyncList()
    {
        Dictionary<int, ConnectedClientInfo> dictionary_NetworkConnection_ConnectedClientInfo_ServerOnly =
            GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().getDictionary_NetworkConnection_ConnectedClientInfo_ServerOnly();

        // add each client to the MultiplayerLobby_Networked.syncList_Struct_MultiplayerLobbyPlayer
        foreach (KeyValuePair<int, ConnectedClientInfo> dict_kv in dictionary_NetworkConnection_ConnectedClientInfo_ServerOnly)
        {
            server_add_MultiplayerLobbyPlayer_to_SyncList(dict_kv.Value);
        }
        
        // NOTE: this is a flag so the hook of the syncList knows not to try to add players to the UI player list,
        // because this was already called in 'OnStartClient()' in this script.
        this.has_server_added_all_ConnectedClientInfo_to_MultiplayerLobbyPlayer_SyncList = true;
    }

    [Server]
    public void server_add_MultiplayerLobbyPlayer_to_SyncList(ConnectedClientInfo connectedClientInfo)
    {
        Debug.Log("[" + this.GetType().Name + "] " + "add_MultiplayerLobbyPlayer_to_SyncList"
            + "() playerID: " + connectedClientInfo.playerID);

        // try to remove a player with the same playerID
        // incase the this function fails and 2 players are added.
        server_remove_MultiplayerLobbyPlayer_from_SyncList(connectedClientInfo.playerID);
        
        Struct_MultiplayerLobbyPlayer new_multiplayerLobby_player = new Struct_MultiplayerLobbyPlayer();
        new_multiplayerLobby_player.playerID = connectedClientInfo.playerID;
        new_multiplayerLobby_player.hasReceivedMap = false;
        // This reads the cached team counters, so they must be current before the player is added.
        // A player added by this method does not count toward the next decision until
        // updateNumberOfPlayersInTeams runs again.
        new_multiplayerLobby_player.playerTeamNumber = getTeamNumberForConnectedPlayer();

        syncList_Struct_MultiplayerLobbyPlayer.Add(new_multiplayerLobby_player);
    }

    /// <summary>
    /// Called from Server Only from MultiplayerLobbyManager.
    /// BOTs can only get added to the lobby by the Host.
    /// </summary>
    [Server]
    public void server_ADD_MultiplayerLobbyPlayer_BOT_to_SyncList(
        byte team_number,
        pelverio.ENUM_Bot_Difficulty_Setting bot_Difficulty_Setting
    )
    {
        Debug.Log("[" + this.GetType().Name + "] " + nameof(server_ADD_MultiplayerLobbyPlayer_BOT_to_SyncList)
            + $"(), team_number: {team_number}");


        // The bot's ID comes from the bot settings, separate from connected players' IDs, so both
        // kinds can live in the same list.
        ulong playerID = pelverio.Static_Bot_Settings.Get_new_BOT_Player_ID();


        Struct_MultiplayerLobbyPlayer new_multiplayerLobby_player = new Struct_MultiplayerLobbyPlayer();
        new_multiplayerLobby_player.playerID = playerID;
        new_multiplayerLobby_player.playerTeamNumber = team_number;
        new_multiplayerLobby_player.isReady = true;
        // Bots have no client to receive a map, so the flag starts true and is never waited on.
        new_multiplayerLobby_player.hasReceivedMap = true; // ALWAYS

        new_multiplayerLobby_player.is_BOT = true;
        new_multiplayerLobby_player.bot_difficulty_setting = (byte) bot_Difficulty_Setting;
        
        syncList_Struct_MultiplayerLobbyPlayer.Add(new_multiplayerLobby_player);
    }

    /// <summary>
    /// Called from Server Only from MultiplayerLobbyManager.
    /// BOTs can only get added to the lobby by the Host.
    /// </summary>
    [Server]
    public void server_REMOVE_MultiplayerLobbyPlayer_BOT_from_SyncList(byte team_number)
    {
        Debug.Log("[" + this.GetType().Name + "] " + nameof(server_REMOVE_MultiplayerLobbyPlayer_BOT_from_SyncList)
            + $"(), team_number: {team_number}");
        
        
        // find the BOT with the highest player ID

        ulong idx_bot_with_highest_playerID = 0;
        int bot_with_highest_playerID_exists_at_idx = -1;

        for (int i = 0; i < syncList_Struct_MultiplayerLobbyPlayer.Count; i++)
        {
            if (!syncList_Struct_MultiplayerLobbyPlayer[i].is_BOT)
            { 
                continue;
            }
            
            if (syncList_Struct_MultiplayerLobbyPlayer[i].playerTeamNumber != team_number)
            {
                continue;
            }

            // Uses "<" rather than "<=", so a later entry with an equal ID replaces the earlier
            // one. Because the running maximum starts at 0, a bot with ID 0 can still be picked.
            if (syncList_Struct_MultiplayerLobbyPlayer[i].playerID < idx_bot_with_highest_playerID)
            {
                continue;
            }


            idx_bot_with_highest_playerID = syncList_Struct_MultiplayerLobbyPlayer[i].playerID;
            bot_with_highest_playerID_exists_at_idx = i;
        }
        
        // remove it
        if (bot_with_highest_playerID_exists_at_idx >= 0)
        { 
            // When no bot is on the given team, the index stays -1 and nothing is removed, so this
            // is a no-op rather than an error.
            syncList_Struct_MultiplayerLobbyPlayer.RemoveAt(bot_with_highest_playerID_exists_at_idx);
        }        
    }


    [Server]
	public void server_remove_MultiplayerLobbyPlayer_from_SyncList(ulong playerID)
	{
        Debug.Log("[" + this.GetType().Name + "] 1 " + "remove_MultiplayerLobbyPlayer_from_SyncList" 
        	+ "() trying to remove playerID: " + playerID);

		for (int i = 0; i < syncList_Struct_MultiplayerLobbyPlayer.Count; i++)
        {
            if (syncList_Struct_MultiplayerLobbyPlayer[i].playerID == playerID)
            {
                Debug.Log("[" + this.GetType().Name + "] 2 " + "remove_MultiplayerLobbyPlayer_from_SyncList" 
                	+ "() found player id, REMOVING playerID: " + playerID);
            	
            	// Returning right after RemoveAt avoids iterating over shifted indices. Only the
            	// first match is removed.
            	syncList_Struct_MultiplayerLobbyPlayer.RemoveAt(i);
            	return;
            }
        }

	}

    public void updateNumberOfPlayersInTeams()
    {
        /*
            go through the syncList_Struct_MultiplayerLobbyPlayer
            and count the number of players in each team...
        */

        this.numberOfPlayersInTeam1 = 0;
        this.numberOfPlayersInTeam2 = 0;
        this.numberOfPlayersInTeam_Spectator = 0;

        for (int i = 0; i < syncList_Struct_MultiplayerLobbyPlayer.Count; i++)
        {
            // A team number matching none of the three constants, such as noTeamSelected, is not
            // counted anywhere.
            if (syncList_Struct_MultiplayerLobbyPlayer[i].playerTeamNumber == FinalSettings.team1Number)
                this.numberOfPlayersInTeam1++;

            else if (syncList_Struct_MultiplayerLobbyPlayer[i].playerTeamNumber == FinalSettings.team2Number)
                this.numberOfPlayersInTeam2++;

            else if (syncList_Struct_MultiplayerLobbyPlayer[i].playerTeamNumber == FinalSettings.teamNumber_spectator)
                this.numberOfPlayersInTeam_Spectator++;
        }


        // set the UI so the players can see how many players there currently are in the teams
        if (GameMaster.GM.getMultiplayerLobbyManager() != null
            && GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI() != null
        )
        {
            coroutine_setTeamPlayerCounts = GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_PlayerList_and_Teams().Coroutine_setTeamPlayerCounts(
                this.numberOfPlayersInTeam1,
                this.numberOfPlayersInTeam2,
                this.numberOfPlayersInTeam_Spectator
            );

            // The coroutine runs on this behaviour. If this object is disabled or destroyed, the UI
            // counts stop updating.
            StartCoroutine(coroutine_setTeamPlayerCounts);
        }

        // if the server called this function...
        if (NetworkServer.active)
        {
            // see if any active players in the lobby can start the game.
            GameMaster.GM.getMultiplayerLobbyManager().checkIfHostCanStartGame();
        }
    }

    [Server]
    public byte getTeamNumberForConnectedPlayer()
    {
        /*
            Automatically assign connected players to a team as they connect...
                
        */

        if (numberOfPlayersInTeam1 >= 
            GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_GameMode().max_players_set_by_map_in_Team1
            &&
            numberOfPlayersInTeam2 >= 
            GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_GameMode().max_players_set_by_map_in_Team2
        )
        {
            // all teams are full, make the player a spectator.

            return FinalSettings.teamNumber_spectator;
        }

        // Balancing rule: team 2 only when team 1 has strictly more players. For example, counts
        // 3/2 go to team 2, while 2/2 or 2/3 go to team 1. This step does not check the per-team
        // maximum, so one team can pass its map limit while the other still has room.
        if (numberOfPlayersInTeam1 > numberOfPlayersInTeam2)
        {
            return FinalSettings.team2Number;
        }

        // by default:
        // if 'team1 == team2' or 'team2 > team1' assign 'connected player' to team 1
        return FinalSettings.team1Number;
    }

    [Server]
    public void setNewData_to_MultiplayerLobbyPlayer(ulong playerID, string newPlayerName, byte newTeamNumber, bool isSetNewReadyState, bool newReadyState, 
        pelverio.ENUM_Bot_Difficulty_Setting bot_Difficulty_Setting
        )
    {
        Debug.Log("[" + this.GetType().Name + "] 1 setNewData_to_MultiplayerLobbyPlayer - playerID: " + playerID
            + ", newPlayerName: " + newPlayerName
                + "newTeamNumber: " + newTeamNumber
                    + ", isSetNewReadyState: " + isSetNewReadyState
                        + ", newReadyState" + newReadyState);

        // The loop keeps going after a match, so every entry with this playerID is overwritten.
        for (int i = 0; i < syncList_Struct_MultiplayerLobbyPlayer.Count; i++)
        {
            if (syncList_Struct_MultiplayerLobbyPlayer[i].playerID == playerID)
            {
                // A fresh struct is built here, so any field not copied below resets to its
                // default. hasReceivedMap is carried over. For a non-bot entry, is_BOT
                // and bot_difficulty_setting become false and 0.
                Struct_MultiplayerLobbyPlayer multiplayerLobby_player = new Struct_MultiplayerLobbyPlayer();
                multiplayerLobby_player.playerID = playerID;
                multiplayerLobby_player.hasReceivedMap = syncList_Struct_MultiplayerLobbyPlayer[i].hasReceivedMap;

                // change player name, otherwise stay the same
                if (newPlayerName != null)
                    multiplayerLobby_player.playerName = newPlayerName;

                else
                    multiplayerLobby_player.playerName = syncList_Struct_MultiplayerLobbyPlayer[i].playerName;

                // change teams, otherwise stay the same
                if (newTeamNumber != FinalSettings.teamNumber_noTeamSelected)
                    multiplayerLobby_player.playerTeamNumber = newTeamNumber;

                else
                    multiplayerLobby_player.playerTeamNumber = syncList_Struct_MultiplayerLobbyPlayer[i].playerTeamNumber;

                // set new ready state, otherwise stay the same
                if (isSetNewReadyState)
                    multiplayerLobby_player.isReady = newReadyState;

                else
                    multiplayerLobby_player.isReady = syncList_Struct_MultiplayerLobbyPlayer[i].isReady;




                // Bots are always forced ready. They always take the bot_Difficulty_Setting passed
                // in, even when the call only meant to change the name or team.
                if (syncList_Struct_MultiplayerLobbyPlayer[i].is_BOT)
                {
                    multiplayerLobby_player.is_BOT = true;
                    multiplayerLobby_player.bot_difficulty_setting = (byte) bot_Difficulty_Setting;
                    multiplayerLobby_player.isReady = true;
                }
                



                // Writing the element back by index is what makes the SyncList send the change to
                // clients. Editing a copied struct would sync nothing.
                syncList_Struct_MultiplayerLobbyPlayer[i] = multiplayerLobby_player;

                Debug.Log("[" + this.GetType().Name + "] 2 setNewData_to_MultiplayerLobbyPlayer SUCCESSFUL");

            }
        }
    }

    private IEnumerator Coroutine_Client_send_ping_every_x_seconds()
    {
        // The first ping is sent 2 s after start. After that there is a 3 s wait plus 2 s at the
        // start of each new coroutine, so pings go out about every 5 s.
        yield return new WaitForSeconds(2);

        if (NetworkServer.active)
        {
            // ping is always 0 for host
            GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().getLocalNetworkRoomPlayerExt().getNetworkRoomPlayerExt_Commands().Cmd_client_send_ping_to_server(0);
        }
        else
        { 
            // double this = rtt (find time info in HandbookDevNotes.txt)
            double ping = NetworkTime.rtt;

            //  if ping or spr is broken, don't send to server.
            if (      
                GameMaster.GM.getNetworkMaster() != null
                && GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt() != null
                && GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().getLocalNetworkRoomPlayerExt() != null
                && GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().getLocalNetworkRoomPlayerExt().getNetworkRoomPlayerExt_Commands() != null
            )
            {
                GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().getLocalNetworkRoomPlayerExt().getNetworkRoomPlayerExt_Commands().Cmd_client_send_ping_to_server((int) (ping * 1000));
            }
        }

        yield return new WaitForSeconds(3);
        
        // Each cycle starts a new coroutine and stores its handle, so the stop method below
        // cancels the cycle that is currently pending.
        coroutine_Client_send_ping_every_x_seconds = Coroutine_Client_send_ping_every_x_seconds();
        StartCoroutine(coroutine_Client_send_ping_every_x_seconds);        
    }
    
    public void Stop_Coroutine_Client_send_ping_every_x_seconds()
    {
        // This stops only the stored instance. If called before OnStartClient, the handle is still
        // null.
        StopCoroutine(coroutine_Client_send_ping_every_x_seconds);
    }

    [ClientRpc]
    public void Rpc_server_send_client_ping_to_all_clients(ulong playerID, int ping)
    {
        if
        (
            GameMaster.GM.getMultiplayerLobbyManager() != null
            && GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI() != null
        )
        {
            MultiplayerLobby_PlayerList_PlayerObject multiplayerLobby_playerListObject;
            
            // Pings for players not yet shown in the list are dropped silently.
            if (GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_PlayerList_and_Teams().getDictionary_playerID_to_MultiplayerLobby_PlayerList_PlayerObject().TryGetValue(playerID, out multiplayerLobby_playerListObject))
            {
                multiplayerLobby_playerListObject.setPing(ping);
            }
             
        }
    }

    [ClientRpc]
    public void Rpc_host_starting_game_in_1_second_show_loading_screen_on_clients()
    {
        // The host triggers the loading screen itself. These RPCs are only acted on by remote
        // clients.
        if (NetworkServer.active)
            return;
        
        GameMaster.GM.getMultiplayerLobbyManager().START_display_loadingScreen_after_1_second();
    }
   
    

	[ClientRpc]
    public void Rpc_host_starting_game_in_1_second_show_loading_screen_on_clients_CANCELED()
    {
        if (NetworkServer.active)
            return;

        GameMaster.GM.getMultiplayerLobbyManager().CANCEL_display_loadingScreen_after_1_second();  
    }

    public SyncList<Struct_MultiplayerLobbyPlayer> getSyncList_Struct_MultiplayerLobbyPlayer()
    {
        return this.syncList_Struct_MultiplayerLobbyPlayer;
    }

}
