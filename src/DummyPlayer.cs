/*
 * Picks a ship and a team for the Player held by this component. The Player must be given through
 * setPlayer first, since every selection path dereferences it. Each ship choice takes the local
 * Steam user's ship list and uses (playerID + a shared random offset) modulo the ship count, so
 * Players with consecutive IDs get consecutive ships. Team joins run in coroutines after a physics
 * step. Every path ends in setSelectedShip, which commits a ship only when the ship storage
 * manager replies ACCEPTED.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Steamworks;
using Mirror;
using UnityEngine.SceneManagement;

public class DummyPlayer : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances. -1 means not yet chosen, and the first selection replaces it with a
    /// random value in [0, ship count). Any other value, including the 999 set in OnDestroy, is
    /// kept as is.
    /// </summary>
    private static int STATIC_SHIP_INDEX_OFFSET = -1;
    public bool isDummyPlayerInTestShipArea = false;
    /// <summary>
    /// Set through setPlayer and read by every selection path without a null check.
    /// </summary>
    Player player;
    public bool isDummyPlayerUsingPlayerShipActionRecorder = false;

    public void OnServerStart()
    {
        // Only the test ship scene triggers an automatic ship choice here.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
        {
            set_one_of_local_players_ships_as_selected_ship();
        }
    }
    private void set_one_of_local_players_ships_as_selected_ship()
    {
        // The storage queried belongs to the local Steam user; the Player's own ID only picks the
        // index.
        ulong select_ship_from_playerID = SteamUser.GetSteamID().m_SteamID;

        if (STATIC_SHIP_INDEX_OFFSET == -1)
        {
            STATIC_SHIP_INDEX_OFFSET = Random.Range(0, GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(select_ship_from_playerID).getShipList().Count);
        }
        int numberOfShips = GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(select_ship_from_playerID).getShipList().Count;
        // Example: playerID 5, offset 2 and 4 ships give (5 + 2) % 4 = 3. An empty list makes the
        // modulo by zero throw DivideByZeroException.
        short indexInShipList = (short)((ulong)((long)player.getSyncVar_playerID() + STATIC_SHIP_INDEX_OFFSET) % (ulong)numberOfShips);
        ulong shipID_to_select = GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(select_ship_from_playerID).getShipList()[indexInShipList].shipID;

        setSelectedShip(select_ship_from_playerID, shipID_to_select, isPlayerShipActionRecorder_active: false);
    }

    private IEnumerator Coroutine_Select_Team_and_Ship_Next_FixedUpdate()
    {
        ulong select_ship_from_playerID = SteamUser.GetSteamID().m_SteamID;
        byte join_team_number = FinalSettings.team2Number;
        // Polls once per physics step until both the ship storage and team 2 exist, because the
        // lookups below dereference both.
        while (GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(select_ship_from_playerID) == null || GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(join_team_number) == null)
        {
            yield return new WaitForFixedUpdate();
        }

        if (STATIC_SHIP_INDEX_OFFSET == -1)
        {
            STATIC_SHIP_INDEX_OFFSET = Random.Range(0, GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(select_ship_from_playerID).getShipList().Count);
        }
        int numberOfShips = GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(select_ship_from_playerID).getShipList().Count;
        short indexInShipList = (short)((ulong)((long)player.getSyncVar_playerID() + STATIC_SHIP_INDEX_OFFSET) % (ulong)numberOfShips);
        ulong shipID_to_select = GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(select_ship_from_playerID).getShipList()[indexInShipList].shipID;

        setSelectedShip(select_ship_from_playerID, shipID_to_select, isPlayerShipActionRecorder_active: false);

        // If joining team 2 succeeds, the same selection runs a second time. If the join fails,
        // the earlier selection stands.
        if (GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(join_team_number).addPlayerToTeam(player))
        {
            setSelectedShip(select_ship_from_playerID, shipID_to_select, isPlayerShipActionRecorder_active: false);
        }
    }

    public void Select_Team_and_Ship_Next_Update_ActionRecorder(byte teamNumber, short spawnPointPriority, ulong selectShip_playerID, ulong selectShip_shipID)
    {
        Debug.Log("[DummyPlayer] - Select_Team_and_Ship_Next_Update - team number: " + teamNumber + ", selectShip_playerID: " + selectShip_playerID + ", selectShip_shipID: " + selectShip_shipID);

        StartCoroutine(coroutine_SetTeamNumber_PlayerShipActionRecorder(teamNumber, spawnPointPriority, selectShip_playerID, selectShip_shipID));
    }

    private IEnumerator coroutine_SetTeamNumber_PlayerShipActionRecorder(byte newTeamNumber, short spawnPointPriority, ulong selectShip_playerID, ulong selectShip_shipID)
    {
        // Waits one physics step before joining. The team lookup is dereferenced without a null
        // check, so the team must exist by then.
        yield return new WaitForFixedUpdate();
        if (GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(newTeamNumber)
                .addPlayerToTeam_With_SpawnPoint_Priority(player, spawnPointPriority))
        {
            Debug.Log("[DummyPlayer] - setting DummyPlayer team number: " + newTeamNumber);
            // The team number and the ship are set only when the join with spawn point priority
            // succeeds; otherwise nothing changes.
            player.setNewTeamNumber(newTeamNumber);

            setSelectedShip(selectShip_playerID, selectShip_shipID, isPlayerShipActionRecorder_active: true);
        }
    }

    public void setSelectedShip(ulong playerID, ulong shipID, bool isPlayerShipActionRecorder_active)
    {
        Debug.Log("[DummyPlayer] setSelectedShip() playerID: " + playerID + ", shipID: " + shipID);
        // Selection driven by the action recorder skips the local checks (non-zero shipID, storage
        // present, ship present) and asks the manager directly.
        if (isPlayerShipActionRecorder_active)
        {
            byte reply = GameMaster.GM.getGameManager().multiplayer_shipStorageManager.isPlayerShipSelectionRequestAcceptedByServer(playerID, shipID);
            if (reply == FinalSettings.player_ship_selection_request_reply_ACCEPTED)
            {
                Debug.Log("[DummyPlayer] setSelectedShip SHIP SELECTION ACCEPTED BY SERVER. playerID: " + playerID + ", shipID: " + shipID);
                // Any reply other than ACCEPTED leaves the Player's selection and its
                // selected-after-team flag untouched.
                player.setSyncVar_selectedShipStruct(playerID, shipID);
                player.setHasPlayerSelectedShipAfterSelectingTeam(true);
            }
        }
        else if (shipID != 0 && GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(playerID) != null && GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(playerID).getShipByShipID(shipID) != null)
        {
            byte reply2 = GameMaster.GM.getGameManager().multiplayer_shipStorageManager.isPlayerShipSelectionRequestAcceptedByServer(playerID, shipID);
            if (reply2 == FinalSettings.player_ship_selection_request_reply_ACCEPTED)
            {
                Debug.Log("[DummyPlayer] setSelectedShip SHIP SELECTION ACCEPTED BY SERVER. playerID: " + playerID + ", shipID: " + shipID);
                player.setSyncVar_selectedShipStruct(playerID, shipID);
                player.setHasPlayerSelectedShipAfterSelectingTeam(true);
            }
        }
    }

    public void setPlayer(Player player)
    {
        this.player = player;
    }
    void OnDestroy()
    {
        // Sets the shared offset to 999 rather than -1, so later instances keep 999 instead of
        // drawing a new random offset.
        STATIC_SHIP_INDEX_OFFSET = 999;
    }
}
