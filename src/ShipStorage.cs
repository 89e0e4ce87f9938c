/*
 * Keeps a registry of every player's multiplayer ship storage, each paired with a network packet
 * built from it, and manages their removal. addMultiplayerShipStorageToList fills both lists.
 * Removal has two phases: markShipStorageForRemoval records the owner ID in a synced list and
 * moves players off that storage's ships, then checkIfMarkedMultiplayerShipStoragesCanBeRemoved
 * drops the storage once no player has it selected and no spawned ship belongs to it. Both lists
 * are searched by owner player ID, and the ship selector UI is refreshed only while its menu is
 * open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Mirror;
using pelverio;

[System.Serializable]
public class ShipStorage
{
    public ShipStorage()
    {

    }
}

public class ShipStorageManager_Multiplayer
{
    private List<ShipStorage_Multiplayer> list_shipStorage_multiplayer;
    private List<NetworkedShipStoragePacketWithPlayerInfo> list_NetworkedShipStoragePacketWithPlayerInfo; // a list of 'ShipStorage' that have added buffer and owner info for client->server->server->client transmission

    //version numbers
    private int newestShipStorageVersion = 1;
    private int lastCompatibleVersion = 1;
    private int numberOfShipSlots_max = 20;

    public ShipStorageManager_Multiplayer()
    {
        // Construction runs init, so the host's own storage is registered before any other storage
        // is added.
        init();
    }

    //setup
    public void init()
    {
        list_shipStorage_multiplayer = new List<ShipStorage_Multiplayer>(); // creates a list that holds every players 'ShipStorage' in to a list on the server
        // Both lists are reset here, so calling init again discards every registered storage and
        // then re-adds only the host's.
        list_NetworkedShipStoragePacketWithPlayerInfo = new List<NetworkedShipStoragePacketWithPlayerInfo>();

        //add localShipStorage (host running multiplayer game)
        addMultiplayerShipStorageToList(Static_Bot_Settings.shipStorage_Multiplayer);
    }

    public void addMultiplayerShipStorageToList(ShipStorage_Multiplayer shipStorage_Multiplayer)
    {
        Debug.Log("[ShipStorageManager_Multiplayer] addMultiplayerShipStorageToList. playerID: " + shipStorage_Multiplayer.getOwner_playerID() + ", list size: " + shipStorage_Multiplayer.getShipList().Count);
        // The storage and its packet are appended in the same call, so both lists stay keyed by
        // the same owner IDs. No existing entry is checked for, so adding the same owner twice
        // leaves two entries, and lookups return the first one.
        list_shipStorage_multiplayer.Add(shipStorage_Multiplayer);

        addNetworkedShipStoragePacketWithPlayerInfo_toList(NetworkClassConverter.create_NetworkedShipStorage_from_MultiplayerShipStorage(shipStorage_Multiplayer));
        updateShipSelector_PlayerShipStorageDropDownMenu();
    }

    public void markShipStorageForRemoval(ulong marked_playerID)
    {
        Debug.Log("ShipStorageManager_Multiplayer.markShipStorageForRemoval() " + marked_playerID);
        // The removal bookkeeping runs only on the server; clients only reach the local flag
        // below.
        if (NetworkServer.active)
        {
            // The ID must be added first, because the removal check at the end reads this synced
            // list. From this point the server's selection check also rejects ships from this
            // owner.
            GameMaster.GM.getGameManager().getGameSyncVars().addMarkedShipStorageForRemoval_to_syncList(marked_playerID);

            //players using a ship from the marked ship storage must select a new ship
            for (int a = 0; a < GameMaster.GM.getGameManager().playerManager.getList_Players().Count; a++)
            {
                Player player = GameMaster.GM.getGameManager().playerManager.getList_Players()[a];
                if (player.getSyncVar_selectedShipStruct().playerID == marked_playerID)
                {
                    Debug.Log("ShipStorageManager_Multiplayer.markShipStorageForRemoval() playerID: " + player.getSyncVar_playerID() + " is forced to select new ship.");
                    player.setSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval(true);
                    // Gives the player a fresh selection, preferring the player's own storage and
                    // otherwise any storage that has ships.
                    setPlayersFirstSelectedShipOnConnect(player);
                }
            }

            // The storage is removed right away if nobody uses it; otherwise its ID stays marked
            // in the synced list.
            checkIfMarkedMultiplayerShipStoragesCanBeRemoved();
        }

        // On a non-batch-mode client whose local player has a ship from this storage selected, a
        // local-only flag is set as well. This happens after null checks on the local player
        // objects.
        if (!GameMaster.isRunningInBatchMode && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() != null && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() != null && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().playerID == marked_playerID)
        {
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().setisPlayerForcedToSelectNewShipAfterShipStorageRemoval_localOnly(true);
        }
    }

    [Server]
    public void checkIfMarkedMultiplayerShipStoragesCanBeRemoved()
    {
        Debug.Log("ShipStorageManager_Multiplayer.checkIfMarkedMultiplayerShipStoragesCanBeRemoved()");
        // Every marked owner ID is tested again on each call, and an ID leaves the synced list
        // only when both scans below find no user.
        for (int a = 0; a < GameMaster.GM.getGameManager().getGameSyncVars().get_SyncListULong_ShipStorages_marked_for_removal_playerIDs().Count; a++)
        {
            ulong markedPlayerID = GameMaster.GM.getGameManager().getGameSyncVars().get_SyncListULong_ShipStorages_marked_for_removal_playerIDs()[a];
            bool canBeRemoved = true;

            //a player still has a ship from this ship storage selected
            for (int b = 0; b < GameMaster.GM.getGameManager().playerManager.getList_Players().Count; b++)
            {
                // Any player whose selected ship comes from the marked storage keeps that storage
                // alive.
                if (GameMaster.GM.getGameManager().playerManager.getList_Players()[b].getSyncVar_selectedShipStruct().playerID == markedPlayerID)
                {
                    canBeRemoved = false;
                    break;
                }
            }

            //a ship from this ship storage is still in the game
            for (int b = 0; b < GameMaster.GM.getGameManager().shipAndSpawnManager.getList_Ships_canBeNull().Count; b++)
            {
                // The ship list may hold null slots, and these are skipped.
                if (GameMaster.GM.getGameManager().shipAndSpawnManager.getList_Ships_canBeNull()[b] != null)
                {
                    if (GameMaster.GM.getGameManager().shipAndSpawnManager.getList_Ships_canBeNull()[b].getShip_shipStorage_owner_playerID() == markedPlayerID)
                    {
                        canBeRemoved = false;
                        break;
                    }
                }
            }

            if (canBeRemoved)
            {
                // The local lists are cleared before the RPC, so the server's state changes even
                // when no RPC caller exists.
                removeMultiplayerShipStorageFromList(markedPlayerID);
                if (GameMaster.GM.getNetworkMaster().getNetworkRpcCaller() != null)
                {
                    GameMaster.GM.getNetworkMaster().getNetworkRpcCaller().Rpc_RemoveMultiplayerShipStorage(markedPlayerID);
                }
                // Unmarking comes last, after which isPlayerShipSelectionRequestAcceptedByServer
                // accepts this owner ID again.
                GameMaster.GM.getGameManager().getGameSyncVars().removeMarkedShipStorageForRemoval_from_syncList(markedPlayerID);
            }
        }
    }

    public void removeMultiplayerShipStorageFromList(ulong playerID_to_remove)
    {
        Debug.Log("ShipStorageManager_Multiplayer.removeMultiplayerShipStorageFromList() " + playerID_to_remove);
        // Each entry is looked up again inside Remove. A missing entry is skipped, so removing an
        // unknown or already removed ID changes nothing.
        if (getShipStorageByPlayerID(playerID_to_remove) != null)
        {
            list_shipStorage_multiplayer.Remove(getShipStorageByPlayerID(playerID_to_remove));
        }
        if (getNetworkedShipStoragePacketWithPlayerInfo_ByPlayerID(playerID_to_remove) != null)
        {
            list_NetworkedShipStoragePacketWithPlayerInfo.Remove(getNetworkedShipStoragePacketWithPlayerInfo_ByPlayerID(playerID_to_remove));
        }

        // The selector is told about the removal only when it exists and its menu is open.
        if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() != null)
        {
            if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen)
            {
                GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().shipStorageRemoved_updateShipSelector();
            }
        }
    }

    private void addNetworkedShipStoragePacketWithPlayerInfo_toList(NetworkedShipStoragePacketWithPlayerInfo networkedShipStoragePacketWithPlayerInfo)
    {
        list_NetworkedShipStoragePacketWithPlayerInfo.Add(networkedShipStoragePacketWithPlayerInfo);
    }

    public List<NetworkedShipStoragePacketWithPlayerInfo> getList_NetworkedShipStoragePacketWithPlayerInfo()
    {
        // Returns the live list, not a copy, so changes made by callers affect this manager.
        return list_NetworkedShipStoragePacketWithPlayerInfo;
    }

    public void updateShipSelector_PlayerShipStorageDropDownMenu()
    {
        if(GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() != null)
        {
            if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen)
            {
                GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().updatePlayersInDropDownMenu();
            }
        }
    }

    public ShipStorage_Multiplayer getShipStorageByPlayerID(ulong playerID)
    {
        // A linear search that returns the first storage whose owner ID matches, or null if none
        // does.
        for (int a = 0; a < list_shipStorage_multiplayer.Count; a++)
        {
            if (list_shipStorage_multiplayer[a].getOwner_playerID() == playerID)
            {
                return list_shipStorage_multiplayer[a];
            }
        }

        return null;
    }

    public NetworkedShipStoragePacketWithPlayerInfo getNetworkedShipStoragePacketWithPlayerInfo_ByPlayerID(ulong playerID)
    {
        for (int a = 0; a < list_NetworkedShipStoragePacketWithPlayerInfo.Count; a++)
        {
            if (list_NetworkedShipStoragePacketWithPlayerInfo[a].playerID == playerID)
            {
                return list_NetworkedShipStoragePacketWithPlayerInfo[a];
            }
        }

        return null;
    }

    //ship request server->ship spawn
    [Server]
    public byte isPlayerShipSelectionRequestAcceptedByServer(ulong ship_ownerID, ulong shipID)
    {
        //ships from a ship storage that is about to be removed can no longer be selected
        if (GameMaster.GM.getGameManager().getGameSyncVars().get_SyncListULong_ShipStorages_marked_for_removal_playerIDs().Contains(ship_ownerID))
        {
            // Being marked for removal is the only reason for rejection shown here; every other
            // owner and ship ID is accepted.
            return FinalSettings.player_ship_selection_request_reply_REJECTED_shipStorage_is_marked_for_removal;
        }

        return FinalSettings.player_ship_selection_request_reply_ACCEPTED;
    }

    public List<ShipStorage_Multiplayer> getList_shipStorage_multiplayer()
    {
        return list_shipStorage_multiplayer;
    }

    public void setPlayersFirstSelectedShipOnConnect(Player player)
    {
        ulong selectedShipOwnerID = 0;
        ulong selectedShipID = 0;

        //use the players own ship storage if it has ships, otherwise a ship storage of another player that has ships
        if (getShipStorageByPlayerID(player.getSyncVar_playerID()).getShipList().Count > 0)
        {
            selectedShipOwnerID = player.getSyncVar_playerID();
        }
        else
        {
            // The loop has no break, so when the player's own storage is empty, the last storage
            // in list order that has ships is chosen. For example, with A (0 ships), B (2) and C
            // (1), C wins.
            for (int a = 0; a < getList_shipStorage_multiplayer().Count; a++)
            {
                if (getList_shipStorage_multiplayer()[a].getShipList().Count > 0)
                {
                    selectedShipOwnerID = getList_shipStorage_multiplayer()[a].owner_playerID;
                }
            }
        }

        // selectedShipID is still 0 at this point, so the first ship of the chosen storage is
        // always taken.
        if (selectedShipID == 0)
        {
            selectedShipID = getShipStorageByPlayerID(selectedShipOwnerID).getShipList()[0].shipID;
        }

        player.setSyncVar_selectedShipStruct(selectedShipOwnerID, selectedShipID);
    }
}



public class ShipStorageManager_Old
{
    public ShipStorageManager_Old()
    {
    }
}
