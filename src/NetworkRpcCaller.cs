/*
 * Carries server-to-client remote calls: the server invokes each ClientRpc method and Mirror runs
 * its body on every connected client. Two calls act on local state: one clears both loading-screen
 * text fields, and one drops a player's ship storage entry. The other two apply per-ship section
 * updates, for destroyed fixtures and for damage status, sent as lists of packets keyed by ship
 * network ID. The section handlers skip the host, look each ship up in the ship dictionary, unpack
 * the packed bytes and hand the section bounds to the ship.
 */
using System.Collections.Generic;
using UnityEngine;
using Mirror;
using Pathfinding;
using pelverio;

public class NetworkRpcCaller : NetworkBehaviour {
    void Awake() {
        // This registration runs on every instance, including the client copies Mirror creates
        // when the server spawns this object, so code on any peer can reach the caller through the
        // network master.
        GameMaster.GM.getNetworkMaster().setNetworkRpcCaller(this);
        Debug.Log("[NetworkRpcCaller] Awake");
    }

    [ClientRpc]
    public void Rpc_Host_Clicked_to_Return_Everyone_to_Multiplayer_Lobby () {
        Debug.Log("[NetworkRpcCaller] Rpc_Host_Clicked_to_Return_Everyone_to_Multiplayer_Lobby");
        // There is no server check here, so this also runs on the host. Both loading-info fields
        // are set to the no-text value.
        GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_NoText, LoadingScreen_LoadingInfo.LoadingInfo_NoText);
    }
    
    [ClientRpc]
    public void Rpc_RemoveMultiplayerShipStorage(ulong owner_playerID_to_remove) {
        Debug.Log("[NetworkRpcCaller] Rpc_RemoveMultiplayerShipStorage() owner_playerID_to_remove: " + owner_playerID_to_remove.ToString());
        // Nothing happens when this peer has no ship storage manager. Otherwise the entry for the
        // given owner player ID is removed.
        if (GameMaster.GM.getGameManager().multiplayer_shipStorageManager != null)
        {
            GameMaster.GM.getGameManager().multiplayer_shipStorageManager.removeMultiplayerShipStorageFromList(owner_playerID_to_remove);
        }
    }
    
    /// <summary>
    /// Each packet carries a ship net ID, packed bool bytes, a block count and section bounds.
    /// </summary>
    [ClientRpc]
    public void Rpc_Send_List_Bool2DArray_FixturesDestroyed_For_All_Ships_That_Got_Fixtures_Destroyed_This_Fixed_Update(List<Bool_2DArray_Section_Packet_With_ShipNetID> list_Bool_2DArray_Section_With_ShipNetID_Packets) {
        Debug.Log("[NetworkRpcCaller] Rpc_Send_List_Bool2DArray_FixturesDestroyed_For_All_Ships_That_Got_Fixtures_Destroyed_This_Fixed_Update. List count: " + list_Bool_2DArray_Section_With_ShipNetID_Packets.Count.ToString());
        // On a host the server side is active, so only pure clients apply the packets and the
        // host's ships are left as they are.
        if (NetworkServer.active == false)
        {
            int count = list_Bool_2DArray_Section_With_ShipNetID_Packets.Count;
            for (int i = 0; i < count; i++)
            {
                // A packet whose net ID this client does not know is ignored without a log line.
                if (GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().ContainsKey(list_Bool_2DArray_Section_With_ShipNetID_Packets[i].shipNetID))
                    {
                    Ship shipToDestroyFixturesOnClient;
                    if(GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().TryGetValue(list_Bool_2DArray_Section_With_ShipNetID_Packets[i].shipNetID, out shipToDestroyFixturesOnClient))
                    {
                        // A ship that is null, not yet ready locally, or still building its
                        // starting bodies gets no update. The packet is logged and dropped, not
                        // kept for later.
                        if (shipToDestroyFixturesOnClient != null && shipToDestroyFixturesOnClient.getHasShipBeenCreatedAndIsReadyToPlay_Locally() && shipToDestroyFixturesOnClient.getIsCreatingStartingShipBodies() == false)
                        {
                            // The packed bytes are unpacked into numberOfBlocks bools, which the
                            // ship applies to the section from indexStartY to indexEndY by
                            // indexStartX to indexEndX. The Y bounds are passed before the X
                            // bounds.
                            shipToDestroyFixturesOnClient.destroyShipFixtures_from_Bool2DArray_Section(Bool_Byte_Converter.ConvertByteArray_to_BoolArray(list_Bool_2DArray_Section_With_ShipNetID_Packets[i].byteArray_containing_boolArray, list_Bool_2DArray_Section_With_ShipNetID_Packets[i].numberOfBlocks), list_Bool_2DArray_Section_With_ShipNetID_Packets[i].indexStartY, list_Bool_2DArray_Section_With_ShipNetID_Packets[i].indexEndY, list_Bool_2DArray_Section_With_ShipNetID_Packets[i].indexStartX, list_Bool_2DArray_Section_With_ShipNetID_Packets[i].indexEndX);
                        }
                        else
                        {
                            Debug.Log("[NetworkRpcCaller] Rpc_Send_List_Bool2DArray_FixturesDestroyed_For_All_Ships_That_Got_Fixtures_Destroyed_This_Fixed_Update. SHIP HAS NOT BEEN SET UP YET ON CLIENT. - Ship NETID: " + list_Bool_2DArray_Section_With_ShipNetID_Packets[i].shipNetID.ToString());
                        }
                    }
                }
            }
        }
    }

    [ClientRpc]
    public void Rpc_Send_List_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_For_All_Ships_With_Change_In_Damaged_Status(List<Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID> list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets) {
        Debug.Log("[NetworkRpcCaller] Rpc_Send_List_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_For_All_Ships_With_Change_In_Damaged_Status. List count: " + list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets.Count.ToString());
        // This uses the same host skip as the fixtures RPC, so only pure clients apply damage
        // status.
        if (NetworkServer.active == false)
        {
            int count = list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets.Count;
            for (int i = 0; i < count; i++)
            {
                if (GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().ContainsKey(list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets[i].shipNetID))
                    {
                    Ship tempShip;
                    if (GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().TryGetValue(list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets[i].shipNetID, out tempShip))
                    {
                        // The readiness rule matches the fixtures handler: ships not yet ready, or
                        // still creating their starting bodies, skip this packet.
                        if (tempShip.getHasShipBeenCreatedAndIsReadyToPlay_Locally() && tempShip.getIsCreatingStartingShipBodies() == false)
                        {
                            Debug.Log("[NetworkRpcCaller] Rpc_Send_List_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_For_All_Ships_With_Change_In_Damaged_Status getting Ship SUCCESSFUL. DESTROYING FIXTURES - Ship NETID: " + list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets[i].shipNetID.ToString());
                            Debug.Log("[NetworkRpcCaller] indexStartX: " + list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets[i].indexStartX.ToString() + ", indexEndX: " + list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets[i].indexEndX.ToString()
                                                            + ", indexStartY: " + list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets[i].indexStartY.ToString() + ", indexEndY: " + list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets[i].indexEndY.ToString()
                                                            + ", numberOfBlocks: " + list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets[i].numberOfBlocks.ToString());
                            // The byte array is converted into per-block health and damaged-status
                            // data for numberOfBlocks blocks. That data is written into the same
                            // Y-then-X section bounds as the fixtures update.
                            tempShip.setShipBlockHealth_from_ByteArray_Section2(Bool_Byte_Converter.Convert_ByteArray_to_ShipFixturesHealth_DamagedStatus_ByteArray2(list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets[i].byteArray_containing_bools_that_represent_damaged_status, list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets[i].numberOfBlocks), list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets[i].indexStartY, list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets[i].indexEndY, list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets[i].indexStartX, list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets[i].indexEndX);
                        }
                        else
                        {
                            Debug.Log("[NetworkRpcCaller] Rpc_Send_List_Bool2DArray_FixturesDestroyed_For_All_Ships_That_Got_Fixtures_Destroyed_This_Fixed_Update. SHIP HAS NOT BEEN SET UP YET ON CLIENT. - Ship NETID: " + list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets[i].shipNetID.ToString());
                        }
                        
                    }
                }
            }
        }
    }
}
