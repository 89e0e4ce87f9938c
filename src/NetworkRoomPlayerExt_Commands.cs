/*
 * Carries lobby-stage requests from a client to the server: a game version check, a team choice,
 * ping reports and a map request. The team and ping commands look up the calling connection's
 * ConnectedClientInfo by connection ID and act only once its ID and name are set. The server then
 * updates lobby state or UI, and either sends the ping to all clients or returns the selected map.
 * That map arrives as a packet and is rebuilt into a SavedMap_v4 on the requesting client.
 */
using Mirror;
using UnityEngine;

public class NetworkRoomPlayerExt_Commands : NetworkBehaviour
{


    /// <summary>
    /// The sibling component on the same GameObject; it supplies the client connection and the
    /// ready state.
    /// </summary>
    private NetworkRoomPlayerExt networkRoomPlayerExt;
    private void Awake()
    {
        networkRoomPlayerExt = this.transform.GetComponent<NetworkRoomPlayerExt>();
    }


    [Command]
    public void Cmd_SendGameVersion(int gameVersion)
    {
        // The client-reported number is compared with the server's own; a mismatch disconnects the
        // connection that owns this object, and equal numbers do nothing.
        if(gameVersion != GameMaster.gameVersionNumber)
        {
            Debug.Log("Cmd_SendGameVersion: GAME VERSION DOES NOT MATCH SERVER. KICKING PLAYER.");
            networkRoomPlayerExt.connectionToClient.Disconnect();
        }
    }




    [Command]
    public void Cmd_MultiplayerLobby_client_clicked_to_join_teamNumber(byte teamNumber, NetworkConnectionToClient sender = null)
    {
        Debug.Log("[MultiplayerLobby_Networked] Cmd_clicked_to_join_teamNumber teamNumber: " + teamNumber);

        ConnectedClientInfo connectedClientInfo;
        // Mirror fills sender with the calling connection; connections without an entry, or
        // without ID and name yet, are ignored.
        if (GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().getDictionary_NetworkConnection_ConnectedClientInfo_ServerOnly().TryGetValue(sender.connectionId, out connectedClientInfo))
        {
            if (connectedClientInfo.hasIDandNameBeenSet == true)
            {
                if (GameMaster.GM.getMultiplayerLobbyManager() != null && GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobby_Networked() != null)
                {
                    // Only teamNumber comes from the request; the other arguments are fixed for
                    // every call.
                    GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobby_Networked().setNewData_to_MultiplayerLobbyPlayer(
                        connectedClientInfo.playerID,
                        null,
                        teamNumber, //override if used, set or keep current
                        true,
                        false,
                        pelverio.ENUM_Bot_Difficulty_Setting.Braindead
                        );
                    // Choosing a team clears the ready state, so a client that was ready must
                    // ready up again after switching.
                    networkRoomPlayerExt.setClientReadyState(false);
                }
            }
        }
    }

    [Command]
    public void Cmd_client_send_ping_to_server(int ping, NetworkConnectionToClient sender = null)
    {
        ConnectedClientInfo connectedClientInfo;
        if (GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().getDictionary_NetworkConnection_ConnectedClientInfo_ServerOnly().TryGetValue(sender.connectionId, out connectedClientInfo))
        {
            if (connectedClientInfo.hasIDandNameBeenSet == true)
            {
                if (GameMaster.GM.getMultiplayerLobbyManager() != null)
                {
                    if (GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI() != null)
                    {
                        MultiplayerLobby_PlayerList_PlayerObject multiplayerLobby_PlayerList_PlayerObject;
                        // Updates the server's own lobby row for this player directly; a missing
                        // row is skipped silently.
                        if (GameMaster.GM.getMultiplayerLobbyManager().
                            getMultiplayerLobbyUI().
                            getMultiplayerLobbyUI_PlayerList_and_Teams().
                            getDictionary_playerID_to_MultiplayerLobby_PlayerList_PlayerObject().
                            TryGetValue(connectedClientInfo.playerID, out multiplayerLobby_PlayerList_PlayerObject))
                        {
                            multiplayerLobby_PlayerList_PlayerObject.setPing(ping);
                        }
                    }

                    if (GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobby_Networked() != null)
                    {
                        // Sends the ping to all clients keyed by player ID, whether or not the
                        // server's UI row existed.
                        GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobby_Networked().Rpc_server_send_client_ping_to_all_clients(
                            connectedClientInfo.playerID,
                            ping);
                    }
                }
            }
        }
    }




    [Command]
    [Client]
    public void
    Cmd_request_SavedMap_from_server()
    {
        // With no map selected, the request gets no reply, and the client keeps its current
        // selection.
        if(GameMaster.GM.GetMapStorageManager().getSelected_SavedMap_v4() != null)
        {
            Debug.Log("[MAP REQUEST] Target_send_SavedMap_v4");
            Target_send_SavedMap_v4(GameMaster.GM.GetMapStorageManager().getSavedMap_v4_packet());
        }
    }


    /// <summary>
    /// Without a connection parameter, this TargetRpc goes to the client that owns this object,
    /// which is the one that sent the request.
    /// </summary>
    [TargetRpc]
    public void
    Target_send_SavedMap_v4(
        SavedMap_v4_packet savedMap_v4_packet)
    {
        // The packet is a separate transport type, so its header fields are copied one by one into
        // a fresh SavedMap_v4.
        SavedMap_v4 savedMap_v4 = new SavedMap_v4();
        savedMap_v4.mapID = savedMap_v4_packet.mapID;
        savedMap_v4.mapName = savedMap_v4_packet.mapName;
        savedMap_v4.mapDescription = savedMap_v4_packet.mapDescription;
        savedMap_v4.mapBuildVersionNumber = savedMap_v4_packet.mapBuildVersionNumber;
        savedMap_v4.unixTime_lastTimeEdited = savedMap_v4_packet.unixTime_lastTimeEdited;
        savedMap_v4.last_edited_by_playerName = savedMap_v4_packet.last_edited_by_playerName;
        savedMap_v4.supported_mapPreview_version = savedMap_v4_packet.supported_mapPreview_version;
        savedMap_v4.numberOfTeam1SpawnPoints = savedMap_v4_packet.numberOfTeam1SpawnPoints;
        savedMap_v4.numberOfTeam2SpawnPoints = savedMap_v4_packet.numberOfTeam2SpawnPoints;
        savedMap_v4.mapSize = savedMap_v4_packet.mapSize;
        savedMap_v4.gameModeType = savedMap_v4_packet.gameModeType;
        savedMap_v4.map_optional_intValue1 = savedMap_v4_packet.map_optional_intValue1;
        savedMap_v4.map_optional_floatValue1 = savedMap_v4_packet.map_optional_floatValue1;
        savedMap_v4.isMapPlayable = savedMap_v4_packet.isMapPlayable;


        // Every category list is appended through addMapData in a fixed order; empty lists add
        // nothing.
        for (int i = 0; i < savedMap_v4_packet.list_MapData_v4_CreateShipArea.Count; i++)
        {
            savedMap_v4.addMapData(savedMap_v4_packet.list_MapData_v4_CreateShipArea[i]);
        }

        for (int i = 0; i < savedMap_v4_packet.list_MapData_v4_OuterMapBorder.Count; i++)
        {
            savedMap_v4.addMapData(savedMap_v4_packet.list_MapData_v4_OuterMapBorder[i]);
        }

        for (int i = 0; i < savedMap_v4_packet.list_MapData_v4_MapBorder.Count; i++)
        {
            savedMap_v4.addMapData(savedMap_v4_packet.list_MapData_v4_MapBorder[i]);
        }

        for (int i = 0; i < savedMap_v4_packet.list_MapData_v4_OutsideMapBoundsArea.Count; i++)
        {
            savedMap_v4.addMapData(savedMap_v4_packet.list_MapData_v4_OutsideMapBoundsArea[i]);
        }

        for (int i = 0; i < savedMap_v4_packet.list_MapData_v4_SpawnArea.Count; i++)
        {
            savedMap_v4.addMapData(savedMap_v4_packet.list_MapData_v4_SpawnArea[i]);
        }

        for (int i = 0; i < savedMap_v4_packet.list_MapData_v4_ShipSpawnPoint.Count; i++)
        {
            savedMap_v4.addMapData(savedMap_v4_packet.list_MapData_v4_ShipSpawnPoint[i]);
        }

        for (int i = 0; i < savedMap_v4_packet.list_MapData_v4_TeamShield.Count; i++)
        {
            savedMap_v4.addMapData(savedMap_v4_packet.list_MapData_v4_TeamShield[i]);
        }

        for (int i = 0; i < savedMap_v4_packet.list_MapData_v4_TerrainRedirector.Count; i++)
        {
            savedMap_v4.addMapData(savedMap_v4_packet.list_MapData_v4_TerrainRedirector[i]);
        }

        for (int i = 0; i < savedMap_v4_packet.list_MapData_v4_DynamicTerrainObject.Count; i++)
        {
            savedMap_v4.addMapData(savedMap_v4_packet.list_MapData_v4_DynamicTerrainObject[i]);
        }

        for (int i = 0; i < savedMap_v4_packet.list_MapData_v4_PowerupSpawnArea.Count; i++)
        {
            savedMap_v4.addMapData(savedMap_v4_packet.list_MapData_v4_PowerupSpawnArea[i]);
        }


        // dictionary_MapData.Count shows how many map data entries the loops above produced.
        Debug.Log("[MAP REQUEST] " +
            savedMap_v4.mapName +
            " " +
            savedMap_v4.mapSize +
            " " +
            savedMap_v4.dictionary_MapData.Count);

        // The rebuilt map becomes the client's selected map, with null as the second argument.
        GameMaster.GM.GetMapStorageManager().setSelectedMap(savedMap_v4, null);
    }
}
