using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mirror;
using Steamworks;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AeLa.EasyFeedback;
using AeLa.EasyFeedback.APIs;
using pelverio;

// this class is for network info that relates to the specific PLAYER (including the local player).
public class NetworkInGamePlayer_Commands : NetworkBehaviour
{

    /// <summary>
    /// Most commands below use this without a null check, so it must be assigned before any of them
    /// can run.
    /// </summary>
    [SerializeField] public NetworkInGamePlayer networkInGamePlayer;




    public void setNetworkInGamePlayer(NetworkInGamePlayer player)
    {
        networkInGamePlayer = player;
    }



















    //###### Cmd ######


    [Command]
    public void Cmd_Client_tells_Server_it_is_ready_to_start_loading_game_data()
    {
        Debug.Log("[NetworkInGamePlayer_Commands] Cmd_Client_tells_Server_it_is_ready_to_start_loading_game_data()");
       
        // A TargetRpc without a connection argument goes to this object's owner, so the reply
        // reaches only the client that sent the command.
        Rpc_Server_tells_Client_to_start_requesting_game_data();
    }

    //###### TargetRpc ######

    [TargetRpc]
    public void Rpc_Server_tells_Client_to_start_requesting_game_data()
    {
        Debug.Log("[NetworkInGamePlayer_Commands] Rpc_start_client_loading() - requesting ship storages from all players");

        // The loading screen is only updated in the multiplayer in-game scene. In any other scene
        // the request chain still continues.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
        {
            GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene, LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene_ReceivingShipStoragesFromAllPlayers);

        }

        // Called on the client and runs on the server. That starts the chain: the server sends the
        // storages, then the done message, then the client uploads its own storage.
        Cmd_RequestShipStoragesFromAllPlayers();
    }










    //###########################################################################################################
    // Send Input to the server.
    //###########################################################################################################

    //INPUT MOVEMENT AND SHOOTING
    //************************************************************************************

    //server safe version. checks for null objects. used from client.
    [Command]
    public void Cmd_ShipInput_MovementAndShooting(bool isMoveForward, bool isMoveReverse, bool isStrafeRight, bool isStrafeLeft, bool isRotateRight, bool isRotateLeft, bool isShooting, byte isWeaponID_0_to_7_activated_byte, byte isWeaponID_8_to_15_activated_byte)
    {
        // The guards run in order so that every getter after them is non-null. Input is also
        // ignored once the game has ended or the ship is self-destructing.
        if (networkInGamePlayer == null) { return; }
        if (GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded()) { return; }

        if (networkInGamePlayer.getPlayer() == null) { return; }
        if (networkInGamePlayer.getPlayer().getActiveShip() == null) { return; }

        if (networkInGamePlayer.getPlayer().getActiveShip().syncVar_hasActivatedSelfDestructSequence == true) { return; }

        networkInGamePlayer.getPlayer().getActiveShip().getShipMovement().setMoveForward(isMoveForward);
        networkInGamePlayer.getPlayer().getActiveShip().getShipMovement().setMoveReverse(isMoveReverse);
        networkInGamePlayer.getPlayer().getActiveShip().getShipMovement().setMoveStrafeRight(isStrafeRight);
        networkInGamePlayer.getPlayer().getActiveShip().getShipMovement().setMoveStrafeLeft(isStrafeLeft);
        networkInGamePlayer.getPlayer().getActiveShip().getShipMovement().setMoveRotateRight(isRotateRight);
        networkInGamePlayer.getPlayer().getActiveShip().getShipMovement().setMoveRotateLeft(isRotateLeft);
        networkInGamePlayer.getPlayer().getActiveShip().getShipMovement().setIsShooting(isShooting);

        // The two bytes together cover weapon IDs 0 to 15. How they are read is up to
        // setActivatedWeaponIDs_from_bytes.
        networkInGamePlayer.getPlayer().getActiveShip().getShipMovement().setActivatedWeaponIDs_from_bytes(isWeaponID_0_to_7_activated_byte, isWeaponID_8_to_15_activated_byte);


    }



    //Player Client will send input to the server to self destruct a ship
    [Command]
    public void Cmd_ShipInput_ActivateSelfDestruct()
    {
        // Any missing link in the chain makes this a no-op.
        if (networkInGamePlayer == null || networkInGamePlayer.getPlayer() == null || networkInGamePlayer.getPlayer().getActiveShip() == null) { return; }

        networkInGamePlayer.getPlayer().getActiveShip().getShip_SelfDestruct().setActivateSelfDestructSequence();
    }


    //####################################################################################################
    //####################################################################################################

    // ----------------------- ADD OR REMOVE CODE -----------------------



    //Player Client will request from server to add a player to the game with a ship selected.
    //We will then respond to the client letting them know if their ship is accepted or rejected by the server.
    [Command]
    public void Cmd_PlayerSendShipSelectedToServer(ulong playerID, ulong shipID)
    {
        Debug.Log("[Command] Cmd_PlayerSendShipSelectedToServer");

        //if the server has something goofy splat of the client,
        // also if player is null, and player after server validation - also is null, reset.
        if (shipID != 0 && GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(playerID) != null && GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(playerID).getShipByShipID(shipID) != null)
        {

            // Reached only when shipID is non-zero and both the storage and the ship exist.
            // Otherwise the client gets no reply at all. Results other than the two handled below
            // also send nothing back.
            byte shipSelectionResult = GameMaster.GM.getGameManager().multiplayer_shipStorageManager.isPlayerShipSelectionRequestAcceptedByServer(playerID, shipID);
            if (shipSelectionResult == FinalSettings.player_ship_selection_request_reply_ACCEPTED)
            {


                //the server will need to set the players info.
                //when the server does this the player.getSyncVar_hasPlayerSelectedShipAfterSelectingTeam() 
                //is set to true, and called from "SpawnBeginnerShipData.setPlayerInfoAndSpawnShip()"
                Debug.Log("[Command] Cmd_PlayerSendShipSelectedToServer SHIP SELECTION ACCEPTED BY SERVER. playerID: " + playerID + ", shipID: " + shipID);
                // The selection is stored before the flag is read, because the spawn path reads
                // both the selected ship and the flag.
                networkInGamePlayer.getPlayer().setSyncVar_selectedShipStruct(playerID, shipID);

                // The first selection after joining a team only raises the flag. When the flag is
                // already set, spawning is started here directly.
                if (networkInGamePlayer.getPlayer().getSyncVar_hasPlayerSelectedShipAfterSelectingTeam() == false)
                {
                    //this is utterly a hack. "SpawnBeginnerShipData.setPlayerInfoAndSpawnShip()" re-reads the hasPlayerSelectedShipAfterSelectingTeam even after it has been set in setSyncVar_selectedShipStruct
                    networkInGamePlayer.getPlayer().setHasPlayerSelectedShipAfterSelectingTeam(true);
                }
                else
                {
                    networkInGamePlayer.getPlayer().attempt_to_start_creating_and_spawning_ship();
                }

                // A valid ship is now selected, so any forced reselection after a storage removal
                // is over.
                networkInGamePlayer.getPlayer().setSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval(false);



                //send TargetRpc
                TargetRpc_ServerConfirmNewShipSelected(new SelectedShipStruct(playerID, shipID));

            }
            else if (shipSelectionResult == FinalSettings.player_ship_selection_request_reply_REJECTED_shipStorage_is_marked_for_removal)
            {
                // Only the marked-for-removal rejection is reported to the client.
                TargetRpc_Server_REJECT_NewShipSelected(shipSelectionResult);
            }




        }



    }






    //Player is confirmed to load their ship.
    //Server sends player confirmation that they will load the ship.
    [TargetRpc]
    public void TargetRpc_ServerConfirmNewShipSelected(SelectedShipStruct selectedShipStruct)
    {
        Debug.Log("[TargetRpc] TargetRpc_ServerConfirmNewShipSelected");

        // The local player's selection is updated first, then the selector and the
        // waiting-to-respawn flag.
        GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().setSyncVar_selectedShipStruct(selectedShipStruct.playerID, selectedShipStruct.shipID);
        GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().ServerSetPlayersNewSelectedShip();


        GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().Set_Server_Confirmed_New_Ship_Selection_Waiting_To_Respawn(true);

    }


    [TargetRpc]
    public void TargetRpc_Server_REJECT_NewShipSelected(byte byte_reason)
    {
        Debug.Log("[TargetRpc] TargetRpc_Server_REJECT_NewShipSelected - reason: " + byte_reason);
    }




    //####################################################################################################
    //####################################################################################################


    //## CLIENT ASK SERVER FOR SHIP STORAGES AND SENDS ITS SHIPSTORAGE TO THE SERVER ##
    //***************************************************

    //Client calls on server to send all stored ship storages.
    [Command]
    public void Cmd_RequestShipStoragesFromAllPlayers()
    {

        // Needs networkInGamePlayer to be set, because the log reads its ID and name.
        Debug.Log("Cmd_RequestShipStoragesFromAllPlayers : " + GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getList_shipStorage_multiplayer().Count + " ship storage(s) on server. requested by playerID: " + networkInGamePlayer.getPlayerID() + ", name: " + networkInGamePlayer.getPlayerName());



        // Each storage goes out as its own TargetRpc, converted to the networked form.
        for (int i = 0; i < GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getList_shipStorage_multiplayer().Count; i++)
        {

            TargetRpc_SendShipStorageToClient(NetworkClassConverter.create_NetworkedShipStorage_from_MultiplayerShipStorage(GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getList_shipStorage_multiplayer()[i]));

            Debug.Log("Cmd_RequestShipStoragesFromAllPlayers, sent ship storage for player id: " + GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getList_shipStorage_multiplayer()[i].getOwner_playerID());

        }


        // Sent after the loop, on the same reliable channel as the storages, so it reaches the
        // client after every storage above. The client treats it as the cue to upload its own
        // storage. With an empty list, only this message is sent.
        TargetRpc_HasSentAllPlayerShipStoragesToClient();


    }


    //Client calls on server with its localprefs ship storage
    [Command]
    public void Cmd_SendLocalShipStorageToServer(NetworkedShipStoragePacketWithPlayerInfo networkedShipStoragePacketWithPlayerInfo)
    {
        Debug.Log("[NetworkInGamePlayer_Commands] Cmd_SendLocalShipStorageToServer()");

        // Only the first storage per player ID is accepted, and it is keyed by this connection's
        // player ID. The packet's own playerID is only logged. A second upload gets the
        // already-exists reply, not a broadcast.
        if (GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(networkInGamePlayer.getPlayerID()) == null)
        {
            ShipStorage_Multiplayer shipStorage_multiplayer = new ShipStorage_Multiplayer(networkInGamePlayer.getPlayerID());

            for (int i = 0; i < networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket.Count; i++)
            {
                // Ships that fail the server settings check are dropped without a reply. For
                // example, 5 received with 3 matching gives a storage of 3. A storage with 0 ships
                // is still added.
                if (StaticMethods.does_Ship_Short_2DArray_match_Server_Settings(networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket[i].shipBlockIntArray.short2DArray))
                {
                    ShipStorageSavedShip_Multiplayer temp = new ShipStorageSavedShip_Multiplayer(
                    networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket[i].shipID,
                    networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket[i].shipBlockIntArray.short2DArray,
                    networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket[i].shipName,
                    networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket[i].shipDescription,
                    networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket[i].ship_optional_intValue1,
                    networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket[i].ship_optional_floatValue1,
                    true);

                    shipStorage_multiplayer.addShipToList(temp);
                }

            }



            Debug.Log("Cmd_SendLocalShipStorageToServer. Server received " + networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket.Count + " ships. " + shipStorage_multiplayer.getShipList().Count + " ships matches server settings. playerID: " + networkedShipStoragePacketWithPlayerInfo.playerID);


            // The storage must be in the manager before the broadcast, because the broadcast
            // packet is read back from the manager by player ID.
            GameMaster.GM.getGameManager().multiplayer_shipStorageManager.addMultiplayerShipStorageToList(shipStorage_multiplayer);


            //Now that it is added to the MultiplayerShipStoragesList, we need to send it to all clients.
            Rpc_SendNetworkedShipStorageToAllPlayers(GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getNetworkedShipStoragePacketWithPlayerInfo_ByPlayerID(networkInGamePlayer.getPlayerID()));
        }
        else
        {

            TargetRpc_ShipStorageForPlayerIDAlreadyExists(networkInGamePlayer.getPlayerID());
        }



        //Player ships will now upon SyncVar change loaded in "NetworkInGamePlayer - SyncVar_UpdatePLayerShipStorage()". Add a new player later.
        GameMaster.GM.getGameManager().multiplayer_shipStorageManager.setPlayersFirstSelectedShipOnConnect(networkInGamePlayer.getPlayer());
    }





    //## SERVER SENDS ALL CONNECTED PLAYERS ANOTHER PLAYERS SHIP STORAGE ##
    //***************************************************

    //Client recieves from server the clients shipStorage and puts it into its shipStorage list.
    [ClientRpc]
    public void Rpc_SendNetworkedShipStorageToAllPlayers(NetworkedShipStoragePacketWithPlayerInfo networkedShipStoragePacketWithPlayerInfo)
    {
        Debug.Log("Rpc_SendNetworkedShipStorageToAllPlayers");

        // On a host the server already added this storage to the manager before broadcasting it,
        // so only pure clients add it here; otherwise the host would hold the same storage twice.
        if (NetworkServer.active == false)
        {
            GameMaster.GM.getGameManager().multiplayer_shipStorageManager.addMultiplayerShipStorageToList(NetworkClassConverter.create_ShipStorage_Multiplayer_from_NetworkedShipStorage(networkedShipStoragePacketWithPlayerInfo));

            Debug.Log("Rpc_SendNetworkedShipStorageToAllPlayers is NOT Server. Adding MultiplayerShipStorage from playerID: " + networkedShipStoragePacketWithPlayerInfo.playerID + ". " + networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket.Count + " ships were added.");
        }

        // This ClientRpc runs on this player's object on every client. The flag is raised only
        // when the storage is this object's own player's, so each player is marked once its own
        // storage has come back from the server.
        if (networkedShipStoragePacketWithPlayerInfo.playerID == networkInGamePlayer.getPlayerID())
        {
            networkInGamePlayer.setHasReceivedAllShipStoragesOnConnect(true);
        }

    }


    //skips a clients need to send back its shipStorage to the server, some players send their shipStorages after the server has already sent the players shipStorage.
    //the client we are sending the shipStorage to, sends back to the server its ship storage, this player knows they will have to send back their shipStorage. So it is skipped which is this..
    [TargetRpc]
    public void TargetRpc_ShipStorageForPlayerIDAlreadyExists(ulong playerID)
    {
        Debug.Log("TargetRpc_ShipStorageForPlayerIDAlreadyExists for playerID: " + playerID + ". setHasReceivedAllShipStoragesOnConnect(true)");
        // A duplicate upload gets no broadcast, so this is the only place that raises the flag in
        // that case. Without it, the player's loading would wait for a broadcast that is never
        // sent.
        networkInGamePlayer.setHasReceivedAllShipStoragesOnConnect(true);
    }



    //## SERVER SENDS TO CLIENT PLAYERS SHIP STORAGES ##
    //***************************************************

    //Server sends to client the players shipStorage and puts it into its shipStorage list.
    [TargetRpc]
    public void TargetRpc_SendShipStorageToClient(NetworkedShipStoragePacketWithPlayerInfo networkedShipStoragePacketWithPlayerInfo)
    {
        Debug.Log("TargetRpc_SendShipStorageToClient");

        // Same host rule as the broadcast: a host's manager already holds every storage, so only a
        // pure client adds the received copy.
        if (NetworkServer.active == false)
        {
            GameMaster.GM.getGameManager().multiplayer_shipStorageManager.addMultiplayerShipStorageToList(NetworkClassConverter.create_ShipStorage_Multiplayer_from_NetworkedShipStorage(networkedShipStoragePacketWithPlayerInfo));

            Debug.Log("TargetRpc_SendShipStorageToClient. Client is NOT host. adding MultiplayerShipStorage from playerID: " + networkedShipStoragePacketWithPlayerInfo.playerID + ". " + networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket.Count + " ships were added.");
        }

    }


    //Tells client they are done sending the client a list of ship storages (including the client selfs)
    [TargetRpc]
    public void TargetRpc_HasSentAllPlayerShipStoragesToClient()
    {
        Debug.Log("TargetRpc_HasSentAllPlayerShipStoragesToClient() playerID: " + networkInGamePlayer.getPlayerID() + ", name: " + networkInGamePlayer.getPlayerName());

        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
        {
            GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene, LoadingScreen_LoadingInfo.LoadingInfo_LoadingMultiplayerInGameScene_SendLocalShipStorageToServer);
        }


        // The local storage is uploaded only after all other storages have arrived. This keeps the
        // order fixed: first receive everyone's storages, then send your own.
        NetworkedShipStoragePacketWithPlayerInfo networkedShipStoragePacket = NetworkClassConverter.create_NetworkedShipStorage_from_LocalShipStorage(ShipsSelectedForCombatManager.STATIC_LOCAL_SHIPSTORAGE_MULTIPLAYER, networkInGamePlayer.getPlayerID(), networkInGamePlayer.getPlayerName());
        Cmd_SendLocalShipStorageToServer(networkedShipStoragePacket);
    }









    //## Client tells server it has loaded everything ##
    [Command]
    public void Cmd_ClientLoadedEverythingAndCanStartPlaying()
    {
        Debug.Log("Cmd_ClientLoadedEverythingAndCanStartPlaying");

        // This only raises a flag on the server. Whatever waits for it reads it from
        // networkInGamePlayer.
        networkInGamePlayer.hasClientLoadedEverythingAndCanStartPlaying = true;

    }





    //## Player ask's server to join team ##
    //***************************************************
    //***************************************************

    [Command]
    public void Cmd_RequestTeam()
    {
        Debug.Log("[NetworkInGamePlayer_Commands] Cmd_RequestTeam");

        // In the test ship scene the player always joins team 1. The return keeps the other
        // branches from running.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
        {
            byte testScene_SpawnAtTeamNumber = FinalSettings.team1Number;

            // The team join is put off by one fixed update.
            StartCoroutine(coroutine_TargetRpc_SendClientNewTeamNumber_TestShipScene(testScene_SpawnAtTeamNumber));

            return;
        }
        else if (GameSettingsManager.getCurrentGameSettings().isAutoAssignPlayersToTeams == true)
        {
            // If auto-assign cannot add the player, this is only logged and the client gets no
            // prompt.
            byte autoAssignedTeamNumber =  GameMaster.GM.getGameManager().teamManager.getAutoAssignedTeamNumber();

            //Server auto assigns player to team.
            if (GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(autoAssignedTeamNumber).addPlayerToTeam(networkInGamePlayer.getPlayer()))
            {


                Debug.Log("Cmd_RequestTeam - Auto assigned player to team number: " + autoAssignedTeamNumber);
                // The auto-assign path sets the team directly and does not send
                // TargetRpc_SendClientNewTeamNumber.
                networkInGamePlayer.getPlayer().setNewTeamNumber(autoAssignedTeamNumber);
            }
            else
            {
                Debug.Log("Cmd_RequestTeam UNABLE TO ADD PLAYER TO TEAM");

            }
        }
        else
        {
            // The lobby entry for this player ID is used at most once. It is removed below, so a
            // later request goes to the team selector.
            bool hasSentClientNewTeamBasedOnLobbySelection = false;

            // ########## MultiplayerLobbyManager LOBBY Stuff ##########
            // ********************************************************


            if (MultiplayerLobbyManager.STATIC_dictionary_PlayerID_TeamNumber_serverOnly != null && MultiplayerLobbyManager.STATIC_dictionary_PlayerID_TeamNumber_serverOnly.TryGetValue(networkInGamePlayer.getPlayerID(), out byte byte_teamNumber))
            {
                //if the player chose their team in the lobby, add them to it. Good for after "quick match" when the server handles the matchmaking, g arbitrarily assigning teams.
                if (byte_teamNumber == FinalSettings.team1Number || byte_teamNumber == FinalSettings.team2Number)
                {
                    Debug.Log("Cmd_RequestTeam - Player has selected team in multiplayer lobby: setting player " + networkInGamePlayer.getPlayerID() + " to team: " + byte_teamNumber);
                    // Marked as handled even if the join fails, so the client is not asked twice.
                    // A declined team is already answered inside
                    // server_trySettingPlayerToTeamNumber.
                    server_trySettingPlayerToTeamNumber(byte_teamNumber);

                    hasSentClientNewTeamBasedOnLobbySelection = true;
                }

                //no more need to save this playerID, and its chosen team number for a potentially a very long match.
                MultiplayerLobbyManager.STATIC_dictionary_PlayerID_TeamNumber_serverOnly.Remove(networkInGamePlayer.getPlayerID());

                // One reserved lobby slot is released for each valid choice used, whether or not
                // the join succeeded.
                if (byte_teamNumber == FinalSettings.team1Number) MultiplayerLobbyManager.STATIC_count_number_of_slots_reserved_for_team1--;
                if (byte_teamNumber == FinalSettings.team2Number) MultiplayerLobbyManager.STATIC_count_number_of_slots_reserved_for_team2--;
            }


            if (hasSentClientNewTeamBasedOnLobbySelection == false)
            {
                Debug.Log("Cmd_RequestTeam - Asks client to select team to join");
                TargetRpc_AskClientToSelectATeam();
            }
        }
    }




    private IEnumerator coroutine_TargetRpc_SendClientNewTeamNumber_TestShipScene(byte newTeamNumber)
    {
        yield return new WaitForFixedUpdate();

        if (GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(newTeamNumber).addPlayerToTeam(networkInGamePlayer.getPlayer()))
        {
            Debug.Log("Cmd_RequestTeam - Auto assigned player to team number: " + newTeamNumber);

            networkInGamePlayer.getPlayer().setNewTeamNumber(newTeamNumber);

            // Uses the Steam ID of the machine running this code, together with the test ship
            // chosen in the client settings.
            Cmd_PlayerSendShipSelectedToServer(SteamUser.GetSteamID().m_SteamID, ClientSettings.shipID_Selected_when_entering_TestShipScene);

            GameMaster.GM.getGameManager().Get_Bot_Manager().Get_Bot_Spawn_Manager().Spawn_Enemy_Bots_and_Dummies_in_Test_Ship_Scene();
        }

        


    }




    /// <summary>
    /// On the client this only logs. The team itself is set on the server.
    /// </summary>
    [TargetRpc] //Called on a specific player's client. //This is done in the network manager in server only, to preset players to specified teams.
    public void TargetRpc_SendClientNewTeamNumber(byte teamNumber)
    {
        Debug.Log("TargetRpc_SendClientNewTeamNumber : " + teamNumber);
    }

    [TargetRpc]
    public void TargetRpc_AskClientToSelectATeam()
    {
        Debug.Log("TargetRpc_AskClientToSelectATeam");

        //close ship selection if client is already entering the game (So client can make a new ship after selecting team)
        if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen == true)
        {
            // The ship selector is closed first, so the team selector opens alone.
            GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().setShipSelectorMenuOpen(false,true);
        }

        GameMaster.GM.getGameManager().inGameUIManager.getTeamSelector().setOpenTeamSelector(true);
    }




    [Command]
    public void Cmd_ClientRequestToJoinTeamNumber(byte teamNumber)
    {
        Debug.Log("Cmd_RequestToJoinTeamNumber teamNumber: " + teamNumber);


        // Uses the same server check as the lobby path.
        server_trySettingPlayerToTeamNumber(teamNumber);

    }


    [Server]
    public void server_trySettingPlayerToTeamNumber(byte teamNumber)
    {
        Debug.Log("server_trySettingPlayerToTeamNumber teamNumber: " + teamNumber);

        // Only a declined request sends the team selector back. When the player is already on a
        // team or the add fails, this is only logged and the client gets nothing.
        if (GameMaster.GM.getGameManager().teamManager.checkIfPlayerCanJoinTeamNumber(teamNumber, networkInGamePlayer.getPlayerID()))
        {
            //if client is not already in a team
            if (networkInGamePlayer.getPlayer().getTeamNumber() != FinalSettings.team1Number && networkInGamePlayer.getPlayer().getTeamNumber() != FinalSettings.team2Number)
            {

                //try to add player to team
                if (GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(teamNumber).addPlayerToTeam(networkInGamePlayer.getPlayer()))
                {
                    Debug.Log("Cmd_ClientRequestToJoinTeamNumber Server allows client to join team number: " + teamNumber);

                    TargetRpc_SendClientNewTeamNumber(teamNumber);
                }
                else
                {
                    Debug.Log("Cmd_ClientRequestToJoinTeamNumber UNABLE TO ADD PLAYER TO TEAM");

                }
            }
            else
            {
                Debug.Log("Cmd_ClientRequestToJoinTeamNumber PLAYER IS ALREADY IN A TEAM");
            }

        }
        else
        {
            Debug.Log("Cmd_RequestToJoinTeamNumber Server Declined clients request to join team");

            //Inform the client that the server declined the clients request to join the team,
            TargetRpc_AskClientToSelectATeam();
        }
    }










    //###########################################################################################################
    //###########################################################################################################
    //Used to load a players ship that has joined the game and has already spawned once in the game.
    //this method is used to sync up destroyed ship fixtures, ship fixture damage, marking the client that they are now able to control their ship
    //###########################################################################################################
    //###########################################################################################################


    //#1. Client requests to server that they have lost ship fixtures.
    //a client will be missing ship fixtures when a player has joined the game after a ship has been spawned.
    //and their ship has been damaged before the new player has spawned.
    [Command]
    public void Cmd_RequestDestroyedShipFixturesBool2DArray_and_FixtureHealthArray(uint shipNetID)
    {
        Debug.Log("Cmd_RequestDestroyedShipFixturesBool2DArray_and_FixtureHealthArray");

        if (GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().ContainsKey(shipNetID))
        {
            if (GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().TryGetValue(shipNetID, out Ship ship))
            {

                //#2. If the server has not finished creating the ship send it to a list and have the server react/send to the client once it has finished spawning the ship in locally/remotely.
                if (ship.getSyncVar_hasShipBeenCreatedAndIsInPlay_OnServer() == false)
                {
                    Debug.Log("Cmd_RequestDestroyedShipFixturesBool2DArray_and_FixtureHealthArray FAILED: SHIP IS STILL BEING CREATED AND IS NOT IN PLAY ON SERVER YET - Ship NETID: " + shipNetID);

                    // The ship is not in play yet, so this player waits in the ship's list instead
                    // of getting data now.
                    ship.getList_NetworkInGamePlayer_waiting_for_server_to_finish_creating_ship().Add(networkInGamePlayer);
                }
                else //#3. Send clients the ship fixtures, health, and fixture damage status.
                {
                    Debug.Log("Cmd_RequestDestroyedShipFixturesBool2DArray_and_FixtureHealthArray SUCCESSFUL - Ship NETID: " + shipNetID);
                    Debug.Log("Cmd_RequestDestroyedShipFixturesBool2DArray_and_FixtureHealthArray SHIP INFO - ship.isCreatingStartingShipBodies:" + ship.isCreatingStartingShipBodies + ", ship.setHasShipBeenCreatedAndIsReadyToPlay_Locally:" + ship.getHasShipBeenCreatedAndIsReadyToPlay_Locally());

                    send_SendDestroyedShipFixturesBool2DArray_and_FixtureHealthArray(ship);
                }


            }
            else
            {
                Debug.Log("Cmd_RequestDestroyedShipFixturesBool2DArray_and_FixtureHealthArray FAILED failed getting value - Ship NETID: " + shipNetID);
            }
        }
        else
        {
            Debug.Log("Cmd_RequestDestroyedShipFixturesBool2DArray_and_FixtureHealthArray FAILED. Dictionary does not contain ship NetID - Ship NETID: " + shipNetID);
        }

    }








    //#4. Server Sends to clients the ship fixtures and health data.
    [Server]
    public void send_SendDestroyedShipFixturesBool2DArray_and_FixtureHealthArray(Ship ship)
    {
        Debug.Log("[Server] sendTargetRpc_SendDestroyedShipFixturesBool2DArray_and_FixtureHealthArray");

        // The range runs from 0,0 to the last index in each dimension, so the whole ship is sent.
        // For a 20 by 30 array (GetLength(0)=20, GetLength(1)=30), the values are 29 and 19. The
        // cast to byte only holds the last index while each dimension is at most 256.
        Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID = NetworkPacketCreater.createByte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID(ship.shipFixtures2DArray, ship.netId, ship.byte2DArray_ShipFixtures_Health_DamagedStatus, 0, 0, (byte)(ship.shipFixtures2DArray.GetLength(1) - 1), (byte)(ship.shipFixtures2DArray.GetLength(0) - 1));

        // Goes to the owner of this component, which is the player who asked, not the ship's
        // owner.
        TargetRpc_SendDestroyedShipFixturesBool2DArray_and_FixtureHealthArray(ship.netId, new Bool_2DArray_Packet(ship.bool2DArray_isShipFixturesDestroyed), byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID);
    }



    //#5. -----------------------------------------
    [TargetRpc]
    public void TargetRpc_SendDestroyedShipFixturesBool2DArray_and_FixtureHealthArray(uint shipNetID, Bool_2DArray_Packet destroyedShipFixturesBool2DArray, Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID)
    {
        Debug.Log("[TargetRpc] TargetRpc_SendDestroyedShipFixturesBool2DArray_and_FixtureHealthArray");

        if (GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().ContainsKey(shipNetID))
        {
            if (GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().TryGetValue(shipNetID, out Ship ship))
            {
                Debug.Log("TargetRpc_SendDestroyedShipFixturesBool2DArray_and_FixtureHealthArray SUCCESSFUL - Ship NETID: " + shipNetID);


                //update all ship fixtures that the server says have been destroyed
                for (short ox = 0; ox < destroyedShipFixturesBool2DArray.bool2DArray.GetLength(0); ox++)
                {
                    for (short oy = 0; oy < destroyedShipFixturesBool2DArray.bool2DArray.GetLength(1); oy++)
                    {

                        // The packet array is walked by its own size and used to index the ship's
                        // array, so it must be no larger than the ship's fixture array in either
                        // dimension. Empty slots and fixtures already destroyed are skipped.
                        if (destroyedShipFixturesBool2DArray.bool2DArray[ox, oy] && ship.shipFixtures2DArray[ox, oy] != null && ship.shipFixtures2DArray[ox, oy].isDestroyed == false)
                        {
                            ship.shipFixtures2DArray[ox, oy].destroyFixture(ship.isPlayFixtureDestroyedParticleEffectsAndExplosions(), false);
                        }
                    }
                }

                // The split check runs once, after all destructions, not once for each fixture.
                ship.checkIfShipBodyIsSplit(ship.createShip_starterShipBody.GetComponent<ShipBody>());

                Debug.Log("TargetRpc_SendDestroyedShipFixturesBool2DArray_and_FixtureHealthArray byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID - numberOfBlocks: " + byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID.numberOfBlocks);

                // Health and damaged status are applied after the destructions. Finishing the ship
                // comes last, because it hands control back to the player.
                ship.setShipBlockHealth_from_ByteArray_Section2(Bool_Byte_Converter.Convert_ByteArray_to_ShipFixturesHealth_DamagedStatus_ByteArray2(byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID.byteArray_containing_bools_that_represent_damaged_status, byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID.numberOfBlocks), byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID.indexStartY, byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID.indexEndY, byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID.indexStartX, byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID.indexEndX);



                //After destroying any ship fixtures that have lost their health and shipfixture destroyed status, we can finish creating the ship and passing control back to the players client.
                ship.finishCreatingStartingShipBodies();

            }
            else
            {
                Debug.Log("TargetRpc_SendDestroyedShipFixturesBool2DArray_and_FixtureHealthArray FAILED failed getting value - Ship NETID: " + shipNetID);
            }
        }
        else
        {
            Debug.Log("TargetRpc_SendDestroyedShipFixturesBool2DArray_and_FixtureHealthArray FAILED. Dictionary does not contain ship NetID - Ship NETID: " + shipNetID);
        }

    }











    //Used to change the preferred weapon type on a fixture in a ship
    //all comands here are from clients.
    [Command]
    public void Cmd_ChangeWeaponsOnActiveShip(byte[] array_weaponFixture_indexes, byte[] array_weaponFixture_preferredWeaponID)
    {
        bool doContinue = true;

        if (doContinue == false)
        {
            TargetRpc_DeclineChangeWeaponOnActiveShip(0);
        }
        else
        {
            if (networkInGamePlayer != null && networkInGamePlayer.getPlayer() != null && networkInGamePlayer.getPlayer().getActiveShip() != null && networkInGamePlayer.getPlayer().getActiveShip().syncVar_hasActivatedSelfDestructSequence == false)
            {
                List<byte> list_weapon_fixture_indexes_that_changed_weapons = new List<byte>();

                for (int i = 0; i < StaticWeaponSettings.WEAPON_LIST_SIZE; i++)
                {
                    list_weapon_fixture_indexes_that_changed_weapons.Add(0);
                }

                // Three passes. The first marks every valid main-body target as being changed out.
                // The second applies the changes. The third clears the mark. Every target is
                // marked before any weapon is changed. array_weaponFixture_preferredWeaponID must
                // be at least as long as array_weaponFixture_indexes.
                for (int i = 0; i < array_weaponFixture_indexes.Length; i++)
                {
                    if (networkInGamePlayer.getPlayer().getActiveShip().weaponManager.get_ShipFixture_Weapon_by_index(array_weaponFixture_indexes[i]) != null && networkInGamePlayer.getPlayer().getActiveShip().weaponManager.get_ShipFixture_Weapon_by_index(array_weaponFixture_indexes[i]).shipFixture != null && networkInGamePlayer.getPlayer().getActiveShip().weaponManager.get_ShipFixture_Weapon_by_index(array_weaponFixture_indexes[i]).shipFixture.isDestroyed == false)
                    {
                        if (networkInGamePlayer.getPlayer().getActiveShip().weaponManager.get_ShipFixture_Weapon_by_index(array_weaponFixture_indexes[i]).shipFixture.shipBody.isMainShipBody == true)
                        {
                            networkInGamePlayer.getPlayer().getActiveShip().weaponManager.get_ShipFixture_Weapon_by_index(array_weaponFixture_indexes[i]).setIsCurrentlyTryingToChangeOutThisWeapon(true);
                        }

                    }
                }




                for (int i = 0; i < array_weaponFixture_indexes.Length; i++)
                {
                    if (networkInGamePlayer.getPlayer().getActiveShip().weaponManager.get_ShipFixture_Weapon_by_index(array_weaponFixture_indexes[i]) != null && networkInGamePlayer.getPlayer().getActiveShip().weaponManager.get_ShipFixture_Weapon_by_index(array_weaponFixture_indexes[i]).shipFixture != null && networkInGamePlayer.getPlayer().getActiveShip().weaponManager.get_ShipFixture_Weapon_by_index(array_weaponFixture_indexes[i]).shipFixture.isDestroyed == false)
                    {
                        if (networkInGamePlayer.getPlayer().getActiveShip().weaponManager.get_ShipFixture_Weapon_by_index(array_weaponFixture_indexes[i]).shipFixture.shipBody.isMainShipBody == true)
                        {

                            // Each fixture is checked on its own. A fixture that fails is skipped,
                            // and the others are still changed.
                            if (networkInGamePlayer.getPlayer().getCanPlayerChangeToWeaponID(array_weaponFixture_indexes[i], array_weaponFixture_preferredWeaponID[i]))
                            {
                                networkInGamePlayer.getPlayer().getActiveShip().getShip_Systems_Networked().setWeaponFixtureWeaponID(array_weaponFixture_indexes[i], array_weaponFixture_preferredWeaponID[i]);

                                if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
                                {
                                    Debug.Log("[NetworkInGamePlayer_Commands] set weapon fixture index: " + array_weaponFixture_indexes[i] + " preferred weapon to " + array_weaponFixture_preferredWeaponID[i]);

                                    // In the test ship scene the choice is also saved in
                                    // PlayerPrefs, keyed by fixture index, on the machine running
                                    // this code.
                                    PlayerPrefs.SetInt(FinalSettings.getPlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex(array_weaponFixture_indexes[i]), array_weaponFixture_preferredWeaponID[i]);
                                }
                            }

                        }
                    }
                }




                // Clears the mark on every index that has a weapon, including ones that were never
                // marked.
                for (int i = 0; i < array_weaponFixture_indexes.Length; i++)
                {
                    if (networkInGamePlayer.getPlayer().getActiveShip().weaponManager.get_ShipFixture_Weapon_by_index(array_weaponFixture_indexes[i]) != null)
                    {
                        networkInGamePlayer.getPlayer().getActiveShip().weaponManager.get_ShipFixture_Weapon_by_index(array_weaponFixture_indexes[i]).setIsCurrentlyTryingToChangeOutThisWeapon(false);
                    }
                }

            }
        }
    }


    //Send to client that they declined the request
    [TargetRpc]
    public void TargetRpc_DeclineChangeWeaponOnActiveShip(byte reason)
    {
    }


    [ClientRpc]
    public void Rpc_ChangeWeaponOnActiveShip()
    {

    }







    //Primarily used to calculate ping for the GUI.
    [Command]
    public void Cmd_SendClientPingToServer(short ping)
    {
        // The ping is whatever value the client reports. It is stored only when a player exists.
        if (networkInGamePlayer.getPlayer() != null)
        {
            networkInGamePlayer.getPlayer().set_syncVar_playerClientPing(ping);
        }
    }












    //while in the in game menu, When the player clicks the "Join a team" button, they go to team selector to select or change to a new team.
    [Command]
    public void Cmd_leaveTeam_and_open_teamSelecter()
    {

        // A player without a team has nothing to leave, so the request is ignored.
        if (networkInGamePlayer.getPlayer().getTeamNumber() == FinalSettings.teamNumber_noTeamSelected) { return; } //exit function if player has not yet joined a team.

        // The leaving flag is set before either branch. It is raised even when neither branch
        // runs, which happens when there is no ship and a respawn is already in progress.
        networkInGamePlayer.getPlayer().setSyncVar_isPlayerLeavingTeam(true);


        //destroy the players ship. after it is destroyed, they will have to select a new ship.
        //(if they are not already respawning a ship).
        if (networkInGamePlayer.getPlayer().getActiveShip() != null)
        {
            // A living ship is destroyed first. Selecting a new ship follows after the
            // destruction.
            networkInGamePlayer.getPlayer().getActiveShip().getShip_SelfDestruct().setActivateSelfDestructSequence();

        }
        else if (networkInGamePlayer.getPlayer().getIsPlayerRespawningShip_ServerOnly() == false)//if player is not already respawning ship (or has a living active ship to destroy)
        {


            // With no ship and no respawn in progress, there is nothing to destroy, so the player
            // goes straight to the ship selector.
            networkInGamePlayer.getPlayer().playerLeaveTeamAndOpenShipSelecter();



        }

    }




    [Command]
    public void Cmd_ReleaseGrapplingHookPressed()
    {
        Debug.Log("[NetworkInGamePlayer_Commands] Cmd_ReleaseGrapplingHookPressed()");

        // No player or no ship makes the release a no-op.
        if (networkInGamePlayer.getPlayer() == null) { return; }
        if (networkInGamePlayer.getPlayer().getActiveShip() == null) { return; }

        networkInGamePlayer.getPlayer().getActiveShip().Release_All_GrapplingHooks_On_Main_ShipBody();

    }




    //################ CUSTOM RESPAWN SHIP ##################
    //***********************************************************
    //***********************************************************


    [Command]
    public void Cmd_Set_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning(ENUM_ShipSelecter_Select_What_To_Do_When_Respawning enum_ShipSelecter_Select_What_To_Do_When_Respawning)
    {
        // A missing player makes this a no-op, and the choice is not stored.
        if (networkInGamePlayer == null) { return; }
        if (networkInGamePlayer.getPlayer() == null) { return; }

        networkInGamePlayer.getPlayer().Set_syncVar_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning(enum_ShipSelecter_Select_What_To_Do_When_Respawning);


    }




    //##########################################################################################################################################################
    //##########################################################################################################################################################

    // ------------------- Achievement Code -------------------

    public static void print2DArray2(short[,] array)
    {
        // Prints one line per first-index row, and each value is followed by ", ". An empty array
        // prints nothing.
        string rowStr;
        for (int ox = 0; ox < array.GetLength(0); ox++)
        {
            rowStr = "";
            for (int oy = 0; oy < array.GetLength(1); oy++)
            {
                rowStr = rowStr + array[ox, oy] + ", ";
            }
            print(rowStr);
        }
    }

    //unlock achievements
    //IMMOBILIZE_ENEMY_SPACECRAFT
    private bool hasAlreadyUnlockedAchievement_in_this_match_IMMOBILIZE_ENEMY_SPACECRAFT = false;
    /// <summary>
    /// These flags are per component instance and are never reset in this class, so each
    /// achievement is sent at most once while the instance lives.
    /// </summary>
    private bool hasAlreadyUnlockedAchievement_in_this_match_LOSE_ALL_THRUSTERS = false;
    private bool hasAlreadyUnlockedAchievement_in_this_match_GET_KILLED_BY_A_TEAMMATE = false;

    public void UnlockAchievement_IMMOBILIZE_ENEMY_SPACECRAFT()
    {

        Debug.Log("[NetworkInGamePlayer_Commands] UnlockAchievement_IMMOBILIZE_ENEMY_SPACECRAFT() playerID: " + networkInGamePlayer.getPlayerID() + ", name: " + networkInGamePlayer.getPlayerName() + ", hasAlreadyUnlockedAchievement: " + hasAlreadyUnlockedAchievement_in_this_match_IMMOBILIZE_ENEMY_SPACECRAFT);

        // Must run on the server, since it sends a TargetRpc. The flag is set after sending, so
        // repeat calls do nothing.
        if (hasAlreadyUnlockedAchievement_in_this_match_IMMOBILIZE_ENEMY_SPACECRAFT == false)
        {

            TargetRpc_UnlockAchievement_IMMOBILIZE_ENEMY_SPACECRAFT();

            hasAlreadyUnlockedAchievement_in_this_match_IMMOBILIZE_ENEMY_SPACECRAFT = true;

        }
    }

    [TargetRpc]
    private void TargetRpc_UnlockAchievement_IMMOBILIZE_ENEMY_SPACECRAFT()
    {
        Debug.Log("TargetRpc_UnlockAchievement_IMMOBILIZE_ENEMY_SPACECRAFT() playerID: " + networkInGamePlayer.getPlayerID() + ", name: " + networkInGamePlayer.getPlayerName());


        // Runs on the owning client, so the unlock applies to that machine's Steam user.
        GameMaster.GM.getSteamManager().getAchievementManager().UnlockAchievement_IMMOBILIZE_ENEMY_SPACECRAFT();
    }




    public void UnlockAchievement_LOSE_ALL_THRUSTERS()
    {

        Debug.Log("[NetworkInGamePlayer_Commands] UnlockAchievement_LOSE_ALL_THRUSTERS() playerID: " + networkInGamePlayer.getPlayerID() + ", name: " + networkInGamePlayer.getPlayerName() + ", hasAlreadyUnlockedAchievement: " + hasAlreadyUnlockedAchievement_in_this_match_LOSE_ALL_THRUSTERS);

        if (hasAlreadyUnlockedAchievement_in_this_match_LOSE_ALL_THRUSTERS == false)
        {

            TargetRpc_UnlockAchievement_LOSE_ALL_THRUSTERS();

            hasAlreadyUnlockedAchievement_in_this_match_LOSE_ALL_THRUSTERS = true;

        }
    }

    [TargetRpc]
    private void TargetRpc_UnlockAchievement_LOSE_ALL_THRUSTERS()
    {
        Debug.Log("TargetRpc_UnlockAchievement_LOSE_ALL_THRUSTERS() playerID: " + networkInGamePlayer.getPlayerID() + ", name: " + networkInGamePlayer.getPlayerName());

        GameMaster.GM.getSteamManager().getAchievementManager().UnlockAchievement_LOSE_ALL_THRUSTERS();
    }




    public void UnlockAchievement_GET_KILLED_BY_A_TEAMMATE()
    {
        Debug.Log("[NetworkInGamePlayer_Commands] UnlockAchievement_GET_KILLED_BY_A_TEAMMATE() playerID: " + networkInGamePlayer.getPlayerID() + ", name: " + networkInGamePlayer.getPlayerName() + ", hasAlreadyUnlockedAchievement: " + hasAlreadyUnlockedAchievement_in_this_match_GET_KILLED_BY_A_TEAMMATE);

        if (hasAlreadyUnlockedAchievement_in_this_match_GET_KILLED_BY_A_TEAMMATE == false)
        {

            TargetRpc_UnlockAchievement_GET_KILLED_BY_A_TEAMMATE();

            hasAlreadyUnlockedAchievement_in_this_match_GET_KILLED_BY_A_TEAMMATE = true;

        }
    }

    [TargetRpc]
    private void TargetRpc_UnlockAchievement_GET_KILLED_BY_A_TEAMMATE()
    {
        Debug.Log("TargetRpc_UnlockAchievement_GET_KILLED_BY_A_TEAMMATE() playerID: " + networkInGamePlayer.getPlayerID() + ", name: " + networkInGamePlayer.getPlayerName());

        GameMaster.GM.getSteamManager().getAchievementManager().UnlockAchievement_GET_KILLED_BY_A_TEAMMATE();
    }









}
