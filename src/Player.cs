/*
 * Holds the networked state of one participant, which may be a real, dummy or bot player: team,
 * chosen ship, active ship, spawn point, respawn timing and a weapon inventory. The server writes
 * synced fields, and the hooks on each machine react by updating camera, scoreboard, ship selector
 * and status bar. On the server, setActiveShip(null) decides whether to respawn, kick or remove
 * the player from their team. respawnPlayerShip stamps NetworkTime, and FixedUpdate later starts
 * ship creation once the respawn delay, less the creation lead time, has passed. Other objects
 * arrive as netIds and are resolved through manager dictionaries, with a retry on each frame or
 * fixed step until the lookup succeeds. The OnStart callbacks register the player in the player
 * manager's dictionaries, and OnDestroy removes it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mirror;
using UnityEngine.SceneManagement;
using pelverio;

public partial class Player : NetworkBehaviour, ISetNetIDReferencesAfterSpawning
{
    /// <summary>
    /// Set to true only by Set_Player_Type, next to adding the DummyPlayer component; the branching
    /// in this class reads Get_Player_Type instead of this flag.
    /// </summary>
    [SerializeField]  bool is_Dummy_Player = false;
    /// <summary>
    /// Added at runtime by Set_Player_Type. OnStartServer calls it for dummy players, so the type
    /// has to be set before the object starts on the server or this is still null.
    /// </summary>
    DummyPlayer dummyPlayer = null;

    [SerializeField] bool is_Bot_Player = false;
    BotPlayer botPlayer = null;
    /// <summary>
    /// Handed to each BotPlayer through setPlayer when Set_Player_Type creates one.
    /// </summary>
    [SerializeField] RuntimeSet_SO<BotPlayer> botPlayer_runtimeSet = null;

    /// <summary>
    /// Assigned by the scoreboard through setScoreboard_PlayerCard. The ping, name and disconnect
    /// paths push updates into it only while it is non-null, so a closed or missing scoreboard is
    /// skipped quietly.
    /// </summary>
    Scoreboard_PlayerCard scoreboard_playerCard = null;
    Scoreboard_UnassignedPlayerObject scoreboard_UnassignedPlayerObject = null;
    
    /// <summary>
    /// Pair of (playerID, shipID) naming the stored ship this player will spawn with. OnStartServer
    /// resets it to (0, 0), and the hook refreshes the local scoreboard and ship selector buttons.
    /// </summary>
    [SyncVar(hook = nameof(hook_syncVar_selectedShipStruct_changes))]
    SelectedShipStruct syncVar_selectedShipStruct;

    /// <summary>
    /// netId of the owning NetworkInGamePlayer, turned into owner_NetworkInGamePlayer by
    /// trySettingUp_NetID_references_afterSpawning. Until that lookup succeeds, isPlayerLocal
    /// returns false.
    /// </summary>
    [SyncVar][SerializeField] public uint syncVar_owner_NetworkInGamePlayer_netId = 0;
    NetworkInGamePlayer owner_NetworkInGamePlayer = null;

    /// <summary>
    /// 0 means no spawn point. Any other value is looked up in the spawn point manager's
    /// dictionary, both by the hook and by the post-spawn reference coroutine.
    /// </summary>
    [SyncVar(hook = nameof(hook_ShipSpawnPoint_Changed))][SerializeField] public uint syncVar_shipSpawnPoint_netID = 0;
    /// <summary>
    /// When true, setActiveShip(null) does not respawn dummies or bots, it may kick a real player,
    /// and the owner lookup is skipped as already done.
    /// </summary>
    [SyncVar(hook = nameof(hook_isDisconnected_Changed))][SerializeField] public bool syncVar_isDisconnected = false; 
    /// <summary>
    /// NetworkTime at which the server began the respawn. The server compares it against the
    /// respawn delay in updateRespawnTimer_and_respawn_ship, and each client's hook starts the
    /// countdown UI from the same value, so all machines count from one moment.
    /// </summary>
    [SyncVar(hook = nameof(hook_syncVar_gameTime_respawningStarted_changed))][SerializeField] public double syncVar_gameTime_respawningStarted = 0;
    /// <summary>
    /// Written only by updateIsPlayerCarryingItemPickup; its hook refreshes the local status bar
    /// text.
    /// </summary>
    [SyncVar(hook = nameof(hook_syncVar_isPlayerShipCarryingItemPickup_changed))][SerializeField] public bool syncVar_isPlayerShipCarryingItemPickup = false; 



    public Vector2 aimCursor_lastKnownPosition_serverOnly;
    /// <summary>
    /// Synced so clients pick the same bot/dummy/real branches as the server. OnStartClient reads
    /// it to name bots.
    /// </summary>
    [SyncVar] ENUM_PLAYER_TYPE syncVar_playerType;
    [SyncVar] ENUM_Bot_Difficulty_Setting syncVar_bot_difficulty_Setting;
    [SyncVar] ENUM_BOT_ENTITY_TYPE syncVar_bot_entity_type;

    /// <summary>
    /// Key of dictionary_PlayerID_Player and of this player's ship storage. addPlayer_to_Dictionary
    /// reads it in OnStartServer, so it must already be set when the object spawns.
    /// </summary>
    [SyncVar] [SerializeField] public ulong syncVar_playerID = 0; 

    /// <summary>
    /// Indexed by weapon ID; each entry counts how many of that weapon the player owns.
    /// updateIsPlayerCarryingItemPickup and removeAllItemPickupsFromPlayer pass the index straight
    /// to the weapon settings lookup. The list indexer throws for a weapon ID at or beyond Count.
    /// </summary>
    readonly SyncList<int> SyncList_AvailableWeapons = new SyncList<int>();

    /// <summary>
    /// Starts at FinalSettings.teamNumber_noTeamSelected (set in Awake). The hook drives the local
    /// ship-selector and chat reset logic.
    /// </summary>
    [SyncVar(hook = nameof(hook_TeamNumber_Changed))] 
    [SerializeField] private byte syncVar_teamNumber;
    /// <summary>
    /// While true, any new active ship set on the server starts self-destructing at once. When that
    /// ship's removal sets the active ship to null, playerLeaveTeamAndOpenShipSelecter runs and
    /// this flag is cleared again.
    /// </summary>
    [SyncVar(hook = nameof(hook_isPlayerLeavingTeam_Changed))] 
    [SerializeField] private bool syncVar_isPlayerLeavingTeam = false;
    /// <summary>
    /// Gate for spawning. attempt_to_start_creating_and_spawning_ship does nothing while it is
    /// false. playerLeaveTeamAndOpenShipSelecter clears it, so a player rejoining a team has to
    /// pick a ship again.
    /// </summary>
    [SyncVar(hook = nameof(hook_playerSelectedShipAfterConnectingToServer))] 
    [SerializeField] private bool syncVar_hasPlayerSelectedShipAfterSelectingTeam = false; 

    /// <summary>
    /// 0 means no active ship. Only the server writes it, through setActiveShipNetID; pure clients
    /// resolve it to a Ship in trySetActiveShipFromShipNetID.
    /// </summary>
    [SyncVar(hook = nameof(hook_activeShipNetID_changed))]
    uint syncVar_activeShipNetID = 0;
    /// <summary>
    /// While true, the server respawn timer never starts ship creation and the countdown text is
    /// not pushed. The player has to choose another ship first.
    /// </summary>
    [SyncVar(hook = nameof(hook_isPlayerForcedToSelectNewShipAfterShipStorageRemoval))]
    [SerializeField] private bool syncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval = false;
    bool isPlayerForcedToSelectNewShipAfterShipStorageRemoval_localOnly = false;

    /// <summary>
    /// Stays 999 until the server writes a measured ping through set_syncVar_playerClientPing.
    /// </summary>
    [SyncVar(hook = nameof(hook_syncVar_playerClientPing_changed))]
    [SerializeField] private short syncVar_playerClientPing = 999; 


    /// <summary>
    /// Selects how the server reacts when a real player's ship becomes null. Respawn_Instantly
    /// respawns at once (or after 1 s in the test scene). Open_Spacecraft_Selecter waits for the
    /// client and opens the selector locally after 3 s.
    /// </summary>
    [SyncVar] ENUM_ShipSelecter_Select_What_To_Do_When_Respawning syncVar_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning = ENUM_ShipSelecter_Select_What_To_Do_When_Respawning.Open_Spacecraft_Selecter;

    /// <summary>
    /// Created empty in Awake. OnDestroy on the server destroys every non-null ship in it together
    /// with its bodies.
    /// </summary>
    public List<Ship> list_Ships;
    /// <summary>
    /// Only setActiveShip writes this. On pure clients it follows syncVar_activeShipNetID through
    /// trySetActiveShipFromShipNetID.
    /// </summary>
    Ship activeShip = null;
    public ShipSpawnPoint shipSpawnPoint = null;
    public float spawnAngle = 0f;

    public short[,] shipBlockInt2DArray;
    public byte[,] shipWeaponGroups2DArray;


    /// <summary>
    /// Starts true, so the respawn timer stays idle until respawnPlayerShip goes through
    /// setSyncVar_gameTime_respawningStarted and clears it. updateRespawnTimer_and_respawn_ship
    /// sets it back to true once creation starts, so the ship is requested exactly once per
    /// respawn.
    /// </summary>
    bool hasRespawningStartedCreatingShip_serverOnly = true;
    /// <summary>
    /// Cleared by setActiveShip when a real ship is assigned. While it is true,
    /// attempt_to_start_creating_and_spawning_ship will not start another spawn.
    /// </summary>
    bool isPlayerRespawningShip_ServerOnly = false;


    [SerializeField] Player_AimCursor aimCursor = null;

    /// <summary>
    /// Local-only. True means the server has accepted a new ship choice. Setting it true cancels
    /// the pending delayed ship-selector opening, and setActiveShip clears it on the local player.
    /// </summary>
    bool has_Server_Confirmed_New_Ship_Selection_Waiting_To_Respawn_LocalOnly = false;
    /// <summary>
    /// Kept so the 3 s delayed opening can be stopped before a new one starts, or when the server
    /// confirms a selection.
    /// </summary>
    private IEnumerator coroutine_open_ship_selecter_after_spacecraft_has_been_destroyed = null;

    /// <summary>
    /// Whole seconds left on the respawn countdown, clamped at 0. It is recomputed every fixed step
    /// but the UI is refreshed only when the whole number changes.
    /// </summary>
    int int_time_until_respawning_UI_text;
    bool isRespawnTimerUIActive = false;
    double gameTime_respawnTimerUIStarted;

    /// <summary>
    /// Placeholder shown until set_playerName runs. The name is not synced; bots get theirs in
    /// OnStartClient.
    /// </summary>
    string playerName = "***";

    /// <summary>
    /// Both flags have to be true before Coroutine_trySettingUp_NetID_references_afterSpawning
    /// stops retrying.
    /// </summary>
    public bool hasSetUp_NetID_reference_networkInGamePlayer = false;
    public bool hasSetUp_NetID_reference_shipSpawnPoint = false;

    /// <summary>
    /// Local-only flag; its setter also refreshes the status bar text.
    /// </summary>
    bool isLocalPlayerTryingToCaptureItemPickupArea_ClientOnly = false;

    /// <summary>
    /// Awake runs when the object is instantiated, before any network start callback, so the
    /// no-team default and the empty ship list exist before hooks or OnDestroy read them.
    /// </summary>
    private void Awake()
    {
        syncVar_teamNumber = FinalSettings.teamNumber_noTeamSelected;
        list_Ships = new List<Ship>();
    }

    /// <summary>
    /// Order matters here. The player is registered first and the reference coroutine started, then
    /// the inventory is filled and the selection reset, and last the dummy or bot component gets
    /// its server start.
    /// </summary>
    public override void OnStartServer()
    {
        Debug.Log("Player OnStartServer() - netid: " + netId.ToString());
        base.OnStartServer();

        addPlayer_to_Dictionary();

        // On a host this is the only start of the coroutine, because OnStartClient skips it when
        // the server is active.
        StartCoroutine(Coroutine_trySettingUp_NetID_references_afterSpawning());
        // Fills SyncList_AvailableWeapons with the server's base weapon counts. Done on the server
        // so the list reaches clients by sync.
        setUp_and_requestAvailableWeaponsOnStart();
        syncVar_selectedShipStruct = new SelectedShipStruct(0, 0);

        if (Get_Player_Type() == ENUM_PLAYER_TYPE.DUMMY_PLAYER)
        {
            dummyPlayer.OnServerStart();
        }
        if (Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
        {
            botPlayer.OnServerStart();
        }
    }
    /// <summary>
    /// Runs on every client, including the host's own client, after OnStartServer there.
    /// </summary>
    public override void OnStartClient()
    {
        Debug.Log("Player OnStartClient() - netid: " + netId.ToString());
        base.OnStartClient();

        // On a host this is the second call. The netId check inside addPlayer_to_Dictionary makes
        // it a no-op.
        addPlayer_to_Dictionary();

        if (!NetworkServer.active) // If host, then it has already been run inside OnStartServer. If not then run in OnStartClient.
        {
            StartCoroutine(Coroutine_trySettingUp_NetID_references_afterSpawning());
        }
        SyncList_AvailableWeapons.Callback += SyncListInt_AvailableWeapons_Callback;

        if (Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
        {
            // The bot name is rebuilt on each client from playerID and difficulty, because
            // playerName itself is not synced.
            set_playerName(Static_Bot_Settings.Get_BOT_name(syncVar_playerID, Get_BOT_Difficulty_Setting()));
            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
            {
                // In the test scene, nameplates are refreshed on the next fixed update so the bot
                // name just set is picked up.
                GameMaster.GM.getGameManager().inGameUIManager.getShipPlayerNameTagsManager().Start_Coroutine_Update_All_Player_Nameplate_Names_next_Fixed_Update();
            }
        }
    }

    /// <summary>
    /// Three tasks run in turn. A client keeps retrying the active ship lookup while the flag is
    /// set; the server checks whether respawn creation should start; every machine ticks the
    /// countdown text.
    /// </summary>
    private void FixedUpdate()
    {
        if (isTrySetActiveShipFromShipNetID_nextUpdate)
        {
            trySetActiveShipFromShipNetID();
        }
        if (NetworkServer.active)
        {
            updateRespawnTimer_and_respawn_ship();
        }
        updateRespawnTimerUI();
    }

    /// <summary>
    /// Cleanup shared by the server and clients. The server also destroys ships and removes the
    /// team entry, and every machine deregisters the player and marks its ship storage for removal.
    /// </summary>
    void OnDestroy()
    {
        // When the scene itself is unloading, the managers may already be gone, so cleanup is
        // skipped.
        if (!gameObject.scene.isLoaded)
        { return; }

        // The flag is set only in the server branch below. That stops a second run when kickPlayer
        // has already called OnDestroy by hand and Unity then calls it again after
        // NetworkServer.Destroy.
        if (has_OnDestroy_been_called)
        {
            return;
        }

        if (NetworkServer.active)
        {
            has_OnDestroy_been_called = true;
            Debug.Log("[Player] OnDestroy() NetworkServer.active");

            for (int i = 0; i < list_Ships.Count; i++)
            {
                if (list_Ships[i] != null)
                {
                    list_Ships[i].destroy_Ship_and_AllBelongingShipBodies();
                }
            }
            if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().teamManager != null)
            {
                GameMaster.GM.getGameManager().teamManager.removePlayerFromTeam(this);
            }        
            
        }

        if (GameMaster.GM.getGameManager() != null)
        {
            GameMaster.GM.getGameManager().shipAndSpawnManager.removePlayerFromSpawnPoint(this);
            GameMaster.GM.getGameManager().playerManager.removePlayerFromPlayerList(this);
            GameMaster.GM.getGameManager().playerManager.dictionary_Players_netID.Remove(netId);
            // The playerID entry is removed only if it still points to this object. A newer Player
            // with the same ID may have replaced it through
            // Do_when_a_player_with_the_same_player_ID_exist, and that entry must survive.
            if (GameMaster.GM.getGameManager().playerManager.dictionary_PlayerID_Player.TryGetValue(getSyncVar_playerID(), out Player player_with_same_playerID) && player_with_same_playerID == this)
            {
                GameMaster.GM.getGameManager().playerManager.dictionary_PlayerID_Player.Remove(getSyncVar_playerID());
            }
        }

        if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().multiplayer_shipStorageManager != null)
        {
            // Only marks the storage. setSyncVar_selectedShipStruct later calls
            // checkIfMarkedMultiplayerShipStoragesCanBeRemoved to decide when it can actually go.
            GameMaster.GM.getGameManager().multiplayer_shipStorageManager.markShipStorageForRemoval(getSyncVar_playerID());
        }
        if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null)
        {
            if (GameMaster.GM.getGameManager().inGameUIManager.getScoreboard() != null)
            {
                // Refreshed so the departed player drops out of the unassigned list and the team
                // cards.
                GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().updateUnassignedPlayers();
                GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().updateAddRemovePlayerCards();
            }
        }
    }

    #region isPlayerLeavingTeam
    public void hook_isPlayerLeavingTeam_Changed(bool old_value, bool new_value) // Called on client
    {
    }
    #endregion

    #region syncVar_playerClientPing
    /// <summary>
    /// Runs whenever the synced ping changes; only an attached scoreboard card is updated.
    /// </summary>
    public void hook_syncVar_playerClientPing_changed(short old_value, short new_value)
    {
        if (scoreboard_playerCard != null)
        {
            scoreboard_playerCard.setClientPing();
        }
    }

    /// <summary>
    /// Returns early with a warning when no server is running, which keeps the SyncVar write on the
    /// side that replicates it.
    /// </summary>
    [Server]
    public void set_syncVar_playerClientPing(short ping)
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Void Player::set_syncVar_playerClientPing(System.Int16)' called when server was not active"); return; }

        syncVar_playerClientPing = ping;
    }
    public short get_syncVar_playerClientPing()
    {
        return syncVar_playerClientPing;
    }
    #endregion

    #region syncVar_gameTime_respawningStarted
    /// <summary>
    /// Every client receiving a new respawn start time begins its countdown from that server
    /// timestamp. A player forced to choose a new ship also gets the selector opened (without
    /// reopening it if already open) and its warning text updated.
    /// </summary>
    public void hook_syncVar_gameTime_respawningStarted_changed(double old_value, double new_value)
    {
        Debug.Log("Player.hook_syncVar_gameTime_respawningStarted_changed(): " + new_value.ToString());

        setRespawnTimerUIActive(true, new_value);

        if (getSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval())
        {
            if (GameMaster.GM.getGameManager().inGameUIManager != null)
            {
                if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() != null)
                {
                    if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen == false)
                    {
                        GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().setShipSelectorMenuOpen(true, false);
                    }
                    GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().updateIsShowWarningText();
                }
            }
        }
    }
    #endregion

    #region Ships
    /// <summary>
    /// Only the local player's UI reacts. Open scoreboard cards refresh their "respawn with this
    /// ship" buttons, and an open selector recolours its ship list.
    /// </summary>
    public void hook_syncVar_selectedShipStruct_changes(SelectedShipStruct old_value, SelectedShipStruct new_value)
    {
        Debug.Log("Player.hook_syncVar_selectedShipStruct_changes() old: " + old_value.playerID.ToString() + ", " + old_value.shipID.ToString() + ". NEW: " + new_value.playerID.ToString() + ", " + new_value.shipID.ToString());

        if (isPlayerLocal())
        {
            if (GameMaster.GM.getGameManager().inGameUIManager != null)
            {
                if (GameMaster.GM.getGameManager().inGameUIManager.getScoreboard() != null)
                {
                    if (GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().get_isScoreboardOpen())
                    {
                        GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().refreshAllPlayerCards_refreshShowRespawnWithThisShipButton();
                    }
                }
                if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() != null)
                {
                    if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen)
                    {
                        GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().updateColor_AllShipsInShipListButtons();
                    }
                }
            }
        }
    }
    #endregion

    #region isForcedToSelectNewShip_After_ShipStorageRemoval
    [Server]
    public void setSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval(bool isPlayerForcedToSelectNewShipAfterShipStorageRemoval)
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Void Player::setSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval(System.Boolean)' called when server was not active"); return; }

        Debug.Log("Player.setSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval() playerID: " + getSyncVar_playerID().ToString());

        syncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval = isPlayerForcedToSelectNewShipAfterShipStorageRemoval;
    }
    public bool getSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval()
    {
        return syncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval;
    }

    /// <summary>
    /// Not server-guarded. The value reaches clients only when it is set on the server.
    /// </summary>
    public void setOwner_NetworkInGamePlayer_netId(uint owner_NetworkInGamePlayer_netId)
    {
        syncVar_owner_NetworkInGamePlayer_netId = owner_NetworkInGamePlayer_netId;
    }

    public void setisPlayerForcedToSelectNewShipAfterShipStorageRemoval_localOnly(bool isPlayerForcedToSelectNewShipAfterShipStorageRemoval_localOnly) 
    { 
        this.isPlayerForcedToSelectNewShipAfterShipStorageRemoval_localOnly = isPlayerForcedToSelectNewShipAfterShipStorageRemoval_localOnly;
    }
    public bool get_isPlayerForcedToSelectNewShipAfterShipStorageRemoval_localOnly()
    {
        return isPlayerForcedToSelectNewShipAfterShipStorageRemoval_localOnly;
    }
    #endregion

    #region isDisconnected
    /// <summary>
    /// The NetworkServer.active check keeps this to pure clients. A change to true locks input and
    /// may trigger self-destruct, while any change updates the scoreboard card.
    /// </summary>
    public void hook_isDisconnected_Changed(bool old_value, bool new_value) // Called on client
    {
        if (!NetworkServer.active) // If a client
        {
            if (new_value == true)
            {
                setPlayerDisconnected();
            }            
            if (scoreboard_playerCard != null)
            {
                scoreboard_playerCard.setPlayerDisconnected();
            }
        }
    }

    /// <summary>
    /// Input is zeroed before the optional self-destruct, so a ship left by a disconnected player
    /// does not keep thrusting or firing while it counts down.
    /// </summary>
    public void setPlayerDisconnected()
    { 
        if (activeShip != null)
        {
            activeShip.getShipMovement().setAllPlayerMovementInputToFalse();
        }        
        if (GameSettingsManager.getCurrentGameSettings().onPlayerDisconnect_isActivateShipSelfDestruct)
        {
            if (activeShip != null)
            {
                activeShip.getShip_SelfDestruct().setActivateSelfDestructSequence();
            }
        }
    }
    #endregion

    #region TeamNumber
    /// <summary>
    /// Handles team changes for the local player in the multiplayer scene, then schedules a
    /// scoreboard refresh on every machine. The test scene deliberately does nothing team-specific.
    /// </summary>
    public void hook_TeamNumber_Changed(byte old_teamNumber, byte new_teamNumber) // Called on client
    {
        Debug.Log("(hook_TeamNumber_Changed) isPlayerLocal: " + isPlayerLocal());

        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene) // single player
        {

        }
        else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
        {
            if (isPlayerLocal())
            {
                // Records the local team as the friendly team before any UI that colours players
                // by team is refreshed.
                GameMaster.GM.getGameManager().setNewFriendlyTeamNumber(new_teamNumber);    

                // Leaving every team resets the chat channel, but only once the text chat manager
                // reports ready.
                if (new_teamNumber == FinalSettings.teamNumber_noTeamSelected)
                {
                    Debug.Log("[Player] hook_TeamNumber_Changed to NO TEAM");

                    if (GameMaster.GM.getNetworkMaster() != null && GameMaster.GM.getNetworkMaster().getTextChatManager() != null)
                    {
                        if (GameMaster.GM.getNetworkMaster().getTextChatManager().getIsReadyToUse())
                        {
                            GameMaster.GM.getNetworkMaster().getTextChatManager().set_Messaging_Channel_To_Default_If_Not_Typing_And_String_Is_Empty();
                        }                        
                    }
                }
                // if player joins team and has already selected a spacecraft before, do not open spacecraft selecter
                else if (getSyncVar_hasPlayerSelectedShipAfterSelectingTeam() == false || getSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval() || 
                         (Get_syncVar_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning() == ENUM_ShipSelecter_Select_What_To_Do_When_Respawning.Respawn_Instantly && 
                         getActiveShip() == null &&
                         Get_has_Server_Confirmed_New_Ship_Selection_Waiting_To_Respawn_LocalOnly() == false))
                {
                    Debug.Log("[Player] Player has not selected ship: Opening ship selector");
                    // The selector opens in any of three cases: the player has not chosen a ship
                    // since joining the team; their ship storage was removed; or they respawn
                    // instantly, have no ship and no confirmed selection is waiting.
                    GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().openShipSelector();
                    // Resets the selector to its home page after opening.
                    GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().OnClick_Home(null);

                    if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.Get_Action_Helper_Overlay() != null)
                    {
                        // Tells the action helper overlay that the team has been chosen and the
                        // ship prompt shown.
                        GameMaster.GM.getGameManager().inGameUIManager.Get_Action_Helper_Overlay().setHasPlayerSelectedTeamAndBeenAskedToSelectShip(true);
                    }
                }
                else
                {
                    Debug.Log("[Player] Player has selected ship previously: Ship selector will not be opened");
                }
            }
        }

        // update UI
        if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null)
        {
            //  Scoreboard
            if (GameMaster.GM.getGameManager().inGameUIManager.getScoreboard() != null)
            {
                // Both refreshes are only flagged here and run on the next fixed update, so the
                // player name is already set when the cards are rebuilt.
                if (GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().get_isScoreboardOpen())
                {
                    // Next fixed update because player name has to be set. It might not have been set yet since this method is executed before it gets set.
                    GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().Set_is_updateUnassignedPlayers_next_Fixed_Update(true);
                    GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().Set_is_updateAddRemovePlayerCards_next_Fixed_Update(true);
                }
            }
        }
    }
    #endregion
    #region HasPlayerSelectedShipAfterSelectingTeam
    
    /// <summary>
    /// Only the local player re-evaluates whether the "select new ship to spawn with" button is
    /// enabled. It returns quietly while the UI is missing.
    /// </summary>
    public void hook_playerSelectedShipAfterConnectingToServer(bool old_value, bool new_value) // Called on client

    {
        if (isPlayerLocal())
        {
            Debug.Log("[Player] localPlayer - hook_playerSelectedShipAfterConnectingToServer(): " + new_value);

            if (GameMaster.GM.getGameManager().inGameUIManager == null) return;
            if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() == null) return;

            GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().EnableDisableButton_SelectNewShipToSpawnWith();
        }
    }
	#endregion

    #region WeaponSlots

    /// <summary>
    /// Reads the synced field rather than new_value; both hold the new state once the hook runs.
    /// Only an already open selector refreshes its warning, and a closed one is opened by the
    /// respawn-start hook instead.
    /// </summary>
    public void hook_isPlayerForcedToSelectNewShipAfterShipStorageRemoval(bool old_value, bool new_value)
    {
        Debug.Log("Player.hook_isPlayerForcedToSelectNewShipAfterShipStorageRemoval() playerID: " + getSyncVar_playerID().ToString() + ", " + new_value.ToString());

        if (getSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval())
        {
            if (GameMaster.GM.getGameManager().inGameUIManager != null)
            {
                if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() != null)
                {
                    if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen)
                    {
                        GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().updateIsShowWarningText();
                    }
                }
            }
        }
    }
    #endregion

    #region GetShipSpawnPoint
    /// <summary>
    /// A value of 0 clears the reference. If the netId is not yet in the spawn point dictionary,
    /// nothing changes here; the post-spawn coroutine resolves the spawn point it first sees.
    /// </summary>
    public void hook_ShipSpawnPoint_Changed(uint old_value, uint new_value)
    {
        if (new_value == 0)
        {
            shipSpawnPoint = null;
        }
        else
        {
            // This local shadows the field; the assignments below use this. to reach the field.
            ShipSpawnPoint shipSpawnPoint;
            if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().shipAndSpawnManager != null && GameMaster.GM.getGameManager().shipAndSpawnManager.shipSpawnPointManager != null
                && GameMaster.GM.getGameManager().shipAndSpawnManager.shipSpawnPointManager.getDictionary_ShipSpawnPoints() != null && 
                GameMaster.GM.getGameManager().shipAndSpawnManager.shipSpawnPointManager.getDictionary_ShipSpawnPoints().TryGetValue(new_value, out shipSpawnPoint))
            {
                this.shipSpawnPoint = shipSpawnPoint;
                this.shipSpawnPoint.setPlayer(this);

                // Points the local player's camera at the newly resolved spawn point.
                setShipSpawnPoint(shipSpawnPoint);
            }
        }
    }

    /// <summary>
    /// Registration is keyed by netId, so a second call (host running both OnStartServer and
    /// OnStartClient) adds nothing. A clash on playerID makes this object replace the earlier one
    /// in the playerID map.
    /// </summary>
    public void addPlayer_to_Dictionary()
    {
        if (!GameMaster.GM.getGameManager().playerManager.dictionary_Players_netID.ContainsKey(netId))
        {
            Debug.Log("Adding Player to list and dictionary!");

            GameMaster.GM.getGameManager().playerManager.addPlayerToPlayerList(this);
            GameMaster.GM.getGameManager().playerManager.dictionary_Players_netID.Add(netId, this);
            if (GameMaster.GM.getGameManager().playerManager.dictionary_PlayerID_Player.ContainsKey(getSyncVar_playerID()) == false)
            {
                GameMaster.GM.getGameManager().playerManager.dictionary_PlayerID_Player.Add(getSyncVar_playerID(), this);
            }
            else
            {
                Do_when_a_player_with_the_same_player_ID_exist(getSyncVar_playerID(), this);
            }
        }
    }

    /// <summary>
    /// The earlier Player with this playerID stays in the netId dictionary and the player list;
    /// only the playerID mapping moves to this object.
    /// </summary>
    void Do_when_a_player_with_the_same_player_ID_exist(ulong playerID, Player player) 
    {
        GameMaster.GM.getGameManager().playerManager.dictionary_PlayerID_Player.Remove(playerID);

        GameMaster.GM.getGameManager().playerManager.dictionary_PlayerID_Player.Add(getSyncVar_playerID(), this);
    }


    #endregion

    #region ActiveWeaponList


    public SyncList<int> getList_AvailableWeapons()
    {
        return SyncList_AvailableWeapons;
    }
    #endregion


    /// <summary>
    /// Setting the same value again does nothing. Any change triggers a spawn attempt, which
    /// creates a ship only when the new value is true.
    /// </summary>
    [Server]
    public void setHasPlayerSelectedShipAfterSelectingTeam(bool hasPlayerSelectedShipAfterConnectingToServer)
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Void Player::setHasPlayerSelectedShipAfterSelectingTeam(System.Boolean)' called when server was not active"); return; }

        if (syncVar_hasPlayerSelectedShipAfterSelectingTeam == hasPlayerSelectedShipAfterConnectingToServer) return;

        syncVar_hasPlayerSelectedShipAfterSelectingTeam = hasPlayerSelectedShipAfterConnectingToServer;

        attempt_to_start_creating_and_spawning_ship();
    }

    /// <summary>
    /// With game state number 2 this only asks the game manager whether the countdown can start.
    /// Otherwise a ship is started only when a ship has been chosen, there is no active ship, none
    /// is being spawned, and the state number is 4 or 5.
    /// </summary>
    public void attempt_to_start_creating_and_spawning_ship()
    {
        if (GameMaster.GM.getGameManager().getGameSyncVars().get_GAME_STATE_NUMBER() == 2)
        {
            GameMaster.GM.getGameManager().checkIfGameCountdownCanStart();
        }
        else
        {
            if (getSyncVar_hasPlayerSelectedShipAfterSelectingTeam() &&
            getActiveShip() == null && getIsPlayerRespawningShip_ServerOnly() == false)
            {
                if (GameMaster.GM.getGameManager().getGameSyncVars().get_GAME_STATE_NUMBER() == 4 ||
                    GameMaster.GM.getGameManager().getGameSyncVars().get_GAME_STATE_NUMBER() == 5)
                {
                    GameMaster.GM.getGameManager().shipAndSpawnManager.startCreatingAndSpawningShip(this);
                }
            }
        }
    }

    public bool getSyncVar_hasPlayerSelectedShipAfterSelectingTeam()
    {
        return syncVar_hasPlayerSelectedShipAfterSelectingTeam;
    }


    public NetworkInGamePlayer getNetworkInGamePlayer()
    {
        return owner_NetworkInGamePlayer;
    }


    #region TeamNumber
    /// <summary>
    /// Not server-guarded. A real player's team is also written into their ConnectedClientInfo,
    /// found by the connection id of the owning NetworkInGamePlayer, so the owner reference has to
    /// be resolved first.
    /// </summary>
    public void setNewTeamNumber(byte newTeamNumber)
    {
        syncVar_teamNumber = newTeamNumber;

        if (Get_Player_Type() == ENUM_PLAYER_TYPE.REAL_PLAYER)
        {
            // Set ConnectedClientInfo TeamNumber. If client disconnects then connect again, then move the player into the same team as before.
            if (GameMaster.GM != null && GameMaster.GM.getNetworkMaster() != null && GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt() != null && GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().getDictionary_NetworkConnection_ConnectedClientInfo_ServerOnly() != null &&
                GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().getDictionary_NetworkConnection_ConnectedClientInfo_ServerOnly().TryGetValue(getNetworkInGamePlayer().connectionToClient.connectionId, out ConnectedClientInfo connectedClientInfo))
            {
                if (connectedClientInfo != null)
                {
                    connectedClientInfo.playerTeamNumber = syncVar_teamNumber;
                }
            }
        }
    }
    #endregion

    public Ship getActiveShip()
    {
        return activeShip;
    }

    /// <summary>
    /// The central handler for a ship appearing or disappearing. On the server, a null ship decides
    /// respawn, kick or team removal, and the field is assigned only after that, so calls in that
    /// branch still see the previous ship. The local player then updates camera, selector and
    /// minimap.
    /// </summary>
    public void setActiveShip(Ship new_activeShip)
    {
        Debug.Log("[Player] setActiveShip()");

        // Assigning the ship already active is logged and skipped, but the UI refresh at the end
        // of the method still runs.
        if (getActiveShip() != null && getActiveShip() == new_activeShip)
        {
            Debug.Log("[Player] setActiveShip() FAILED. ACTIVE SHIP HAS ALREADY BEEN SET TO THIS SHIP");
        }
        else
        {
            // Send message to local player
            if (isPlayerLocal())
            {
                // A new active ship (or none) ends any wait for a server-confirmed selection.
                Set_Server_Confirmed_New_Ship_Selection_Waiting_To_Respawn(false);

                if (getActiveShip() != null)
                {
                    if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null)
                    {
                        // Reports the outgoing ship, by player and ship ID, to the in-game UI
                        // before it is replaced.
                        GameMaster.GM.getGameManager().inGameUIManager.setActiveShipDestroyed(getSyncVar_playerID(), getActiveShip().getShipID());
                    }
                }
            }

            if (NetworkServer.active)
            {
                if (new_activeShip != null)
                {
                    // Syncing the netId makes pure clients run hook_activeShipNetID_changed and
                    // resolve the same ship.
                    setActiveShipNetID(new_activeShip.netId);

                    setIsPlayerSpawningShip_ServerOnly(false);

                    if (getSyncVar_isPlayerLeavingTeam())
                    {
                        // A player who asked to leave their team loses the new ship at once; its
                        // destruction later leads into playerLeaveTeamAndOpenShipSelecter.
                        new_activeShip.getShip_SelfDestruct().setActivateSelfDestructSequence();
                    }

                    if (Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
                    {
                        new_activeShip.Get_Bot_Entity_Drone().Do_when_bot_has_finished_spawning_and_starts_playing_SERVER_ONLY();
                    }
                }
                else
                {
                    setActiveShipNetID(0);

                    // Dummy player or Bot Player
                    if (Get_Player_Type() != ENUM_PLAYER_TYPE.REAL_PLAYER)
                    {
                        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
                        {
                            if (!syncVar_isDisconnected)
                            {
                                respawnPlayerShip();
                            }
                        }
                    }
                    // NOT a dummy player, AI or bot
                    else
                    {
                        if (syncVar_isDisconnected && GameSettingsManager.getCurrentGameSettings().onPlayerDisconnect_isKickPlayerAfterShipSelfDestruct)
                        {
                            // A disconnected player is kicked only when the game settings ask for
                            // it after self-destruct. Otherwise the leaving-team and respawn-mode
                            // checks below apply.
                            kickPlayer();
                        }
                        else if (getSyncVar_isPlayerLeavingTeam()) // Player will respawn straight after joining a team if we do not do this.
                        {
                            // When player leaves a team and then the spacecraft explodes, the player leaves the team and the client is asked to select a team.
                            playerLeaveTeamAndOpenShipSelecter();
                        }
                        else if (Get_Player_Type() == ENUM_PLAYER_TYPE.REAL_PLAYER)
                        {
                            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
                            {
                                if (Get_syncVar_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning() == ENUM_ShipSelecter_Select_What_To_Do_When_Respawning.Respawn_Instantly)
                                {
                                    // In the test scene the respawn runs after 1 s of scaled time.
                                    // By then activeShip is already null, so respawnPlayerShip has
                                    // no ship to destroy.
                                    StartCoroutine(Coroutine_respawnPlayerShipAfterSeconds(1));
                                    // respawn instantly
                                }
                                else if (Get_syncVar_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning() == ENUM_ShipSelecter_Select_What_To_Do_When_Respawning.Open_Spacecraft_Selecter)
                                {
                                    // wait for the client to confirm its desire
                                }
                            }
                            else
                            {
                                if (Get_syncVar_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning() == ENUM_ShipSelecter_Select_What_To_Do_When_Respawning.Respawn_Instantly)
                                {
                                    // respawn instantly
                                    respawnPlayerShip();
                                }
                                else if (Get_syncVar_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning() == ENUM_ShipSelecter_Select_What_To_Do_When_Respawning.Open_Spacecraft_Selecter)
                                {
                                    // wait for the client to confirm its desire
                                }
                            }
                        }
                    }
                }
            }

            // Set ActiveShip
            activeShip = new_activeShip;

            // Local Player
            if (isPlayerLocal())
            {
                if (getActiveShip() != null)
                {
                    // The camera follows the ship's engine fixture, and on the next update the
                    // ship checks the inventory for weapons that are not equipped.
                    GameMaster.GM.getGameManager().inGameUIManager.setNewActiveShip();
                    CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().setTransformToFollow(new_activeShip.engineFixture.transform);
                    getActiveShip().setCheckIfPlayerHasWeaponsInInventoryThatIsNotEquipped_nextUpdate(true);
                }
                else
                {
                    // With no ship, the camera stops following; setShipSpawnPoint can point it at
                    // a spawn point again.
                    CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().setTransformToFollow(null);

                    if (Get_syncVar_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning() == ENUM_ShipSelecter_Select_What_To_Do_When_Respawning.Open_Spacecraft_Selecter)
                    {
                        GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().updateColor_AllShipsInShipListButtons();

                        // Any pending delayed opening is stopped before a new 3 s one starts, so
                        // at most one is queued.
                        Stop_Coroutine_Open_Ship_Selecter_after_x_seconds();
                        coroutine_open_ship_selecter_after_spacecraft_has_been_destroyed = Coroutine_Open_Ship_Selecter_after_x_seconds(3f);
                        StartCoroutine(coroutine_open_ship_selecter_after_spacecraft_has_been_destroyed);
                    }
                }
            }


            // Update scoreboard/minimap.
            if (activeShip != null)
            {
                // A live ship ends the respawn countdown on this machine.
                setRespawnTimerUIActive(false, 0);

                if (isPlayerLocal())
                {
                    // The local input packet sender is refreshed for the new ship through its
                    // weapon-group update.
                    GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.controls_Player_Ingame_ShipInputPacketSender.changeInActivatedWeaponGroups_updatePacket(0, true);
                }

                if (scoreboard_playerCard != null)
                {
                    scoreboard_playerCard.setPlayerActiveShipTexture2D();
                }

                // Add spacecraft to minimap
                if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null)
                {
                    if (GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_SpacecraftManager() != null)
                    {
                        // The new ship's engine fixture is registered on the minimap.
                        GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_SpacecraftManager().add_Minimap_UI_Spacecraft_object(activeShip.engineFixture);
                    }
                }
            }
        }

        // update ship selector UI and Action Helper Overlay
        if (isPlayerLocal())
        {
            if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null)
            {
                if (GameMaster.GM.getGameManager().inGameUIManager.Get_Action_Helper_Overlay() != null)
                {
                    GameMaster.GM.getGameManager().inGameUIManager.Get_Action_Helper_Overlay().update_should_show_hotkeys_UI();
                }

                if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() != null)
                {
                    GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().EnableDisableButton_SelectNewShipToSpawnWith();
                    GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().check_if_warning_should_display_another_spacecraft_is_active();
                }
            }
        }
    }

    /// <summary>
    /// Uses real time, so a changed timeScale does not stretch the delay before the selector opens.
    /// </summary>
    IEnumerator Coroutine_Open_Ship_Selecter_after_x_seconds(float seconds_to_wait) 
    {
        yield return new WaitForSecondsRealtime(seconds_to_wait);

        GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().setShipSelectorMenuOpen(true, false);   
    }

    public void Stop_Coroutine_Open_Ship_Selecter_after_x_seconds()
    {
        if (coroutine_open_ship_selecter_after_spacecraft_has_been_destroyed != null)
        {
            StopCoroutine(coroutine_open_ship_selecter_after_spacecraft_has_been_destroyed);
        }
    }


    /// <summary>
    /// Destroys the networked object on the server. Bots also get the disconnected flag and an
    /// immediate OnDestroy, so deregistration happens now instead of when Unity destroys the
    /// object.
    /// </summary>
    [Server]
    public void kickPlayer()
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Void Player::kickPlayer()' called when server was not active"); return; }

        Debug.Log("Kicking player: " + get_playerName());

        // Unity's overloaded equality makes this false for an object that is already destroyed, so
        // a repeat kick does nothing.
        if (this != null && gameObject != null)
        {
            NetworkServer.Destroy(gameObject);

            if (Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
            {
                syncVar_isDisconnected = true;
                OnDestroy();
            }
        }
    }


    /// <summary>
    /// Destroys any current ship, stops the race timer in the test scene, then stamps the respawn
    /// start time. That stamp arms the server timer and the client countdown hooks.
    /// </summary>
    [Server]
    public void respawnPlayerShip()
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Void Player::respawnPlayerShip()' called when server was not active"); return; }

        Debug.Log("[Player] respawnPlayerShip()");

        // Destroy ship
        if (getActiveShip() != null)
        {
            getActiveShip().destroy_Ship_and_AllBelongingShipBodies();
        }

        // single player
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
        {
            GameMaster.GM.getGameManager().getRaceTrackManager().stopTimer(false);
        }

        // Also clears hasRespawningStartedCreatingShip_serverOnly, which is what lets
        // updateRespawnTimer_and_respawn_ship begin ship creation later.
        setSyncVar_gameTime_respawningStarted(NetworkTime.time);
    }

    IEnumerator Coroutine_respawnPlayerShipAfterSeconds(float secondsToWait)
    {
        // Scaled time, unlike the selector delay, so game time scaling affects this wait.
        yield return new WaitForSeconds(secondsToWait);
        respawnPlayerShip();
    }

    [Server]
    public void setSyncVar_gameTime_respawningStarted(double gameTime_respawningStarted)
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Void Player::setSyncVar_gameTime_respawningStarted(System.Double)' called when server was not active"); return; }

        syncVar_gameTime_respawningStarted = gameTime_respawningStarted;

        setHasRespawningStartedCreatingShip_serverOnly(false);
    }
    public double getSyncVar_gameTime_respawningStarted()
    {
        return syncVar_gameTime_respawningStarted;
    }

    /// <summary>
    /// Called every fixed step on the server. Ship creation starts early by
    /// time_fromStartingShipCreationToSpawningShip, so the ship is ready when the full respawn time
    /// ends. Example: start 100, respawn_time 5, lead 1 gives creation once NetworkTime.time passes
    /// 104.
    /// </summary>
    [Server]
    public void updateRespawnTimer_and_respawn_ship()
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Void Player::updateRespawnTimer_and_respawn_ship()' called when server was not active"); return; }

        if (getHasRespawningStartedCreatingShip_serverOnly() == false && getSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval() == false)
        {
            if (NetworkTime.time > getSyncVar_gameTime_respawningStarted() + GameSettingsManager.getCurrentGameSettings().settings_Ship.respawn_time.value - GameSettingsManager.getCurrentGameSettings().time_fromStartingShipCreationToSpawningShip)
            {
                Debug.Log("[Player] GameMaster.GM.getGameManager().shipAndSpawnManager.startCreatingAndSpawningShip();");
                GameMaster.GM.getGameManager().shipAndSpawnManager.startCreatingAndSpawningShip(this);
                // Setting the flag right after the request stops later fixed steps from requesting
                // a second ship.
                setHasRespawningStartedCreatingShip_serverOnly(true);
            }
        }
    }

    /// <summary>
    /// Example: respawn_time 5, UI started at 100, now 101.3 gives (int)3.7 = 3. The status text is
    /// refreshed only when this whole number changes, and negative results are clamped to 0.
    /// </summary>
    public void updateRespawnTimerUI()
    {        
        if (getIsRespawnTimerUIActive())
        {
            if ((int)(GameSettingsManager.getCurrentGameSettings().settings_Ship.respawn_time.value - (NetworkTime.time - gameTime_respawnTimerUIStarted)) != int_time_until_respawning_UI_text)
            {
                int_time_until_respawning_UI_text = (int)(GameSettingsManager.getCurrentGameSettings().settings_Ship.respawn_time.value - (NetworkTime.time - gameTime_respawnTimerUIStarted));
                if (int_time_until_respawning_UI_text < 0) int_time_until_respawning_UI_text = 0;
                if (isPlayerLocal())
                {
                    if (GameMaster.GM.getGameManager().inGameUIManager != null)
                    {
                        if (getSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval() == false)
                        {
                            GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar().setGameStateText();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Activating stores the server start time the countdown is measured from. Outside the test
    /// scene, the local player's status bar is shown while the countdown runs and hidden again when
    /// it ends.
    /// </summary>
    public void setRespawnTimerUIActive(bool isActive, double gameTime_fromTime)
    {
        if (isActive)
        {
            isRespawnTimerUIActive = true;
            gameTime_respawnTimerUIStarted = gameTime_fromTime;

            if (isPlayerLocal())
            {
                if (SceneManager.GetActiveScene().name != FinalSettings.sceneName_testShipScene && GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null)
                {
                    GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar().setShowGameStatusInfoBar(true);
                }                
            }
        }
        else
        {
            isRespawnTimerUIActive = false;

            if (isPlayerLocal())
            {
                if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null)
                {
                    GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar().setShowGameStatusInfoBar(false);
                }                
            }
        }
    }
    public bool getIsRespawnTimerUIActive()
    {
        return isRespawnTimerUIActive;
    }

    public int getInt_time_until_respawning()
    {
        return int_time_until_respawning_UI_text;
    }

    /// <summary>
    /// True only once both the owner and the spawn point references have been resolved or judged
    /// unnecessary.
    /// </summary>
    public bool getHasSetUp_NetID_references_afterSpawning()
    {
        if (hasSetUp_NetID_reference_networkInGamePlayer == false || hasSetUp_NetID_reference_shipSpawnPoint == false)
        {
            return false;
        }
        else
            return true;
    }
    /// <summary>
    /// Tries once at once, then once per frame until both references are in place, logging each
    /// failed pass. It is started from OnStartServer on a server or host, and from OnStartClient on
    /// a pure client.
    /// </summary>
    public IEnumerator Coroutine_trySettingUp_NetID_references_afterSpawning()
    {
        trySettingUp_NetID_references_afterSpawning();

        while (getHasSetUp_NetID_references_afterSpawning() == false)
        {
            Debug.Log("Player trySettingUp_NetID_references_afterSpawning FAILED. Trying again next update. - hasSetUp_NetID_reference_networkInGamePlayer: " + hasSetUp_NetID_reference_networkInGamePlayer + ", hasSetUp_NetID_reference_shipSpawnPoint: " + hasSetUp_NetID_reference_shipSpawnPoint);

            yield return null;

            trySettingUp_NetID_references_afterSpawning();
        }
    }

    public void trySettingUp_NetID_references_afterSpawning()
    {
        // Get NetworkInGamePlayer owner
        if (hasSetUp_NetID_reference_networkInGamePlayer == false)
        {
            // Disconnected players and non-real players are treated as having no owner, so the
            // lookup is marked done without searching.
            if (syncVar_isDisconnected || Get_Player_Type() != ENUM_PLAYER_TYPE.REAL_PLAYER)
            {
                hasSetUp_NetID_reference_networkInGamePlayer = true;
            }
            else
            {
                if (GameMaster.GM.getNetworkMaster().getDictionary_NetworkInGamePlayers().ContainsKey(syncVar_owner_NetworkInGamePlayer_netId)) 
                {
                    Debug.Log("Player trySettingUp_NetID_references_afterSpawning SUCCESSFUL - NetworkInGamePlayer NETID: " + syncVar_owner_NetworkInGamePlayer_netId.ToString());

                    if (GameMaster.GM.getNetworkMaster().getDictionary_NetworkInGamePlayers().TryGetValue(syncVar_owner_NetworkInGamePlayer_netId, out NetworkInGamePlayer networkInGamePlayer_from_get_netID))
                    {
                        owner_NetworkInGamePlayer = networkInGamePlayer_from_get_netID;
                        // Back-links the owner to this player; isPlayerLocal works from this point
                        // on.
                        owner_NetworkInGamePlayer.setPlayer(this);
                        hasSetUp_NetID_reference_networkInGamePlayer = true;
                    }
                }
            }
        }

        // Set shipSpawnPoint
        if (hasSetUp_NetID_reference_shipSpawnPoint == false)
        {
            if (syncVar_shipSpawnPoint_netID == 0)
            {
                Debug.Log("Player syncVar_shipSpawnPoint_netID == 0");
                // A spawn point netId of 0 means none is assigned, so there is nothing to wait
                // for.
                hasSetUp_NetID_reference_shipSpawnPoint = true; 
            }
            else
            {
                if (GameMaster.GM.getGameManager().shipAndSpawnManager.shipSpawnPointManager.getDictionary_ShipSpawnPoints().ContainsKey(syncVar_shipSpawnPoint_netID))
                {
                    Debug.Log("Player trySettingUp_NetID_references_afterSpawning SUCCESSFUL - ShipSpawnPoint NETID: " + syncVar_shipSpawnPoint_netID.ToString());

                    if (GameMaster.GM.getGameManager().shipAndSpawnManager.shipSpawnPointManager.getDictionary_ShipSpawnPoints().TryGetValue(syncVar_shipSpawnPoint_netID, out ShipSpawnPoint shipSpawnPoint_get_netID))
                    {
                        shipSpawnPoint = shipSpawnPoint_get_netID;
                        shipSpawnPoint.setPlayer(this);

                        // Aims the local player's camera at the spawn point once it is resolved.
                        setShipSpawnPoint(shipSpawnPoint_get_netID);
                        hasSetUp_NetID_reference_shipSpawnPoint = true;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Affects only the local player's camera. It follows the spawn point and copies rotation from
    /// the parent spawn area, or from the point itself when it has no area.
    /// </summary>
    public void setShipSpawnPoint(ShipSpawnPoint shipSpawnPoint)
    {
        if (isPlayerLocal())
        {
            // set camera
            CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().setTransformToFollow(shipSpawnPoint.transform);

            // copy rotation from the spawn area, or from the spawn point if it has none
            SpawnArea spawnArea = shipSpawnPoint.getSpawnArea_parent();
            if (spawnArea != null)
            {
                CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().setFriendly_spawnArea_to_copy_rotation_from(spawnArea.transform);
            }
            else
            {
                CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().setFriendly_spawnArea_to_copy_rotation_from(shipSpawnPoint.transform);
            }
        }
    }

    /// <summary>
    /// Sets the field and the back-link without touching the synced netId or the camera.
    /// </summary>
    public void setNewShipSpawnPoint(ShipSpawnPoint shipSpawnPoint)
    {
        this.shipSpawnPoint = shipSpawnPoint;
        this.shipSpawnPoint.setPlayer(this);
    }

    #region Weapons

    /// <summary>
    /// Runs once from OnStartServer while the list is still empty, so position i in the base list
    /// becomes the count for weapon ID i.
    /// </summary>
    [Server]
    public void setUp_and_requestAvailableWeaponsOnStart()
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Void Player::setUp_and_requestAvailableWeaponsOnStart()' called when server was not active"); return; }

        for (int i = 0; i < GameMaster.GM.getGameManager().list_availableWeaponsOnServer_baseWeapons.Count; i++)
        {
            getList_AvailableWeapons().Add(GameMaster.GM.getGameManager().list_availableWeaponsOnServer_baseWeapons[i]);
        }
    }

    /// <summary>
    /// Only for item-pickup weapons with an active ship, the powerup ammo is reset to a full
    /// magazine of that weapon.
    /// </summary>
    public void check_if_added_weapon_is_powerup_weapon_and_set_remaining_powerup_weapon_ammo(int weaponID)
    {
        if (activeShip != null && StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).is_weapon_item_pickup)
        {
            getActiveShip().weaponManager.ammo_remaining_on_powerup_weapon = StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).magazine_capacity.value;
        }
    }

    public void checkIfLocalPlayerReceivedItemPickup(int itemIndex, int oldItem, int newItem)
    {
        if (isPlayerLocal())
        {
            if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(itemIndex).is_weapon_item_pickup)
            {
                // Only a rise in count counts as a pickup. The index is passed as a byte weapon ID
                // to the status bar.
                if (newItem > oldItem) // Player has received an item.
                {
                    GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar().setLocalPlayer_just_picked_up_powerup((byte)itemIndex);
                }
            }
        }
    }

    public void checkIf_UI_ActiveWeaponsBar_needsUpdate(int itemIndex, int oldItem, int newItem)
    {
        if (isPlayerLocal())
        {
            // A count reaching 0 flags the active weapons bar for a rebuild on the next update.
            if (newItem == 0)
            {
                ActiveWeaponsBar.STATIC_is_update_AciveWeaponsBar_next_update = true;
            }
        }
    }

    /// <summary>
    /// Scans every inventory slot as a weapon ID. Owning any item-pickup weapon sets the flag true.
    /// A change from true to false makes the item pickup manager re-check every capture area, since
    /// this ship no longer counts as carrying.
    /// </summary>
    [Server]
    public void updateIsPlayerCarryingItemPickup()
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Void Player::updateIsPlayerCarryingItemPickup()' called when server was not active"); return; }

        bool hasUpdatedPlayerHasItemPickupVar = false;
        for (int i = 0; i < getList_AvailableWeapons().Count; i++)
        {
            if (getList_AvailableWeapons()[i] > 0)
            {
                if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(i).is_weapon_item_pickup)
                {
                    hasUpdatedPlayerHasItemPickupVar = true;
                }
            }
        }
        if (hasUpdatedPlayerHasItemPickupVar)
        {
            syncVar_isPlayerShipCarryingItemPickup = true;
        }
        else
        {
            if (syncVar_isPlayerShipCarryingItemPickup)
            {
                syncVar_isPlayerShipCarryingItemPickup = false;
                GameMaster.GM.getGameManager().gameObjectiveManager.getItemPickupManager().check_list_shipFixture_Engines_in_capturing_area_player_already_carrying_itemPickup_for_all_areas();
            }
            else
            {
                syncVar_isPlayerShipCarryingItemPickup = false;
            }
        }
    }

    [Server]
    public void addAvailableWeaponToPlayer(int weaponID, short numberOfWeapons)
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Void Player::addAvailableWeaponToPlayer(System.Int32,System.Int16)' called when server was not active"); return; }

        // Writing through the SyncList indexer replicates the new count to clients.
        getList_AvailableWeapons()[weaponID] += numberOfWeapons;
    }

    [Server]
    public void removeAvailableWeaponFromPlayer(short weaponID, short numberOfWeapons)
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Void Player::removeAvailableWeaponFromPlayer(System.Int16,System.Int16)' called when server was not active"); return; }

        // No lower bound is applied to the count here. The equipped check that follows makes sure
        // no live fixture keeps a weapon that was just taken away.
        getList_AvailableWeapons()[weaponID] -= numberOfWeapons;

        checkIfRemovedWeaponIsEquipped(weaponID);
    }

    /// <summary>
    /// A live fixture is affected only if both its selected weapon and its pending change target
    /// are the removed ID. It reverts to its previous weapon when getCanPlayerChangeToWeaponID
    /// allows, otherwise it becomes the empty-slot item.
    /// </summary>
    [Server]
    public void checkIfRemovedWeaponIsEquipped(short weaponID)
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Void Player::checkIfRemovedWeaponIsEquipped(System.Int16)' called when server was not active"); return; }

        if (activeShip == null) return;

        for (int i = 0; i < activeShip.weaponManager.getList_ShipFixture_Weapons().Count; i++)
        {
            if (activeShip.weaponManager.get_ShipFixture_Weapon_by_index(i) == null)
            {
                continue;
            }
            if (activeShip.weaponManager.get_ShipFixture_Weapon_by_index(i).shipFixture.isDestroyed == false) // If weapon is NOT destroyed
            {
                if (activeShip.weaponManager.get_ShipFixture_Weapon_by_index(i).get_Selected_Weapon_ID() == weaponID && // If weapon that was removed is same weapon as the one equipped
                    activeShip.weaponManager.get_ShipFixture_Weapon_by_index(i).getWeapon_id_to_change_to() == weaponID)
                {
                    byte previouslyEquippedWeaponID = activeShip.weaponManager.get_ShipFixture_Weapon_by_index(i).previouslySelectedWeaponID_serverOnly;
                    if (getCanPlayerChangeToWeaponID((byte)i, previouslyEquippedWeaponID))
                    {
                        activeShip.getShip_Systems_Networked().setWeaponFixtureWeaponID((byte)i, previouslyEquippedWeaponID);
                    }
                    else
                    {
                        activeShip.getShip_Systems_Networked().setWeaponFixtureWeaponID((byte)i, FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID);
                    }
                }             
            }
        } 
    }

    [Server]
    public bool isCanEquipPreviouslyEquippedWeapon(byte weaponID_of_previous_equipped_weapon)
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Boolean Player::isCanEquipPreviouslyEquippedWeapon(System.Byte)' called when server was not active"); return default(bool); }

        Debug.Log("isCanEquipPreviouslyEquippedWeapon() weaponID_of_previous_equipped_weapon: " + weaponID_of_previous_equipped_weapon + ", available weapons: " + getList_AvailableWeapons()[weaponID_of_previous_equipped_weapon]);

        // Any count above zero allows re-equipping.
        if (getList_AvailableWeapons()[weaponID_of_previous_equipped_weapon] > 0)
        {
            return true;
        }
        else
        {
            return false; // previously equipped weapon cannot be equipped since it is no longer in inventory.
        }
    }

    /// <summary>
    /// Removes the whole count of each item-pickup weapon, and each removal also unequips the
    /// weapon from live fixtures.
    /// </summary>
    [Server]
    public void removeAllItemPickupsFromPlayer()
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Void Player::removeAllItemPickupsFromPlayer()' called when server was not active"); return; }

        for (int i = 0; i < getList_AvailableWeapons().Count; i++)
        {
            if (getList_AvailableWeapons()[i] > 0)
            {
                if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(i).is_weapon_item_pickup)
                {
                    removeAvailableWeaponFromPlayer((short)i, (short)getList_AvailableWeapons()[i]);
                }
            }
        }
    }
    #endregion

    #region IsPlayerLocal

    public byte getTeamNumber()
    {        
        return syncVar_teamNumber;
    }

    /// <summary>
    /// Depends on the resolved owner. Before trySettingUp_NetID_references_afterSpawning finds it,
    /// this returns false, and earlier hooks skip their local-player work.
    /// </summary>
    public bool isPlayerLocal()
    {
        if (owner_NetworkInGamePlayer != null)
        {
            return owner_NetworkInGamePlayer.getIsLocalPlayer();
        }
        else
            return false;
    }
    #endregion

    /// <summary>
    /// Set by hook_activeShipNetID_changed and cleared by setHasActiveShipBeenSet(true); while set,
    /// FixedUpdate keeps retrying the lookup.
    /// </summary>
    bool isTrySetActiveShipFromShipNetID_nextUpdate = false;
    bool hasActiveShipBeenSet = false;

    /// <summary>
    /// Set only in OnDestroy's server branch.
    /// </summary>
    bool has_OnDestroy_been_called = false;


    /// <summary>
    /// Turns the synced netId into a Ship on a client. 0 clears the ship, a matching current ship
    /// just ends the retry, and any other netId waits until the ship exists locally, has finished
    /// building its bodies and the server reports it in play.
    /// </summary>
    public void trySetActiveShipFromShipNetID()
    {
        Debug.Log("[Player]1/3 trySetActiveShipFromShipNetID");
        if (GameMaster.GM.getGameManager() == null || GameMaster.GM.getGameManager().shipAndSpawnManager == null || GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID() == null)
        {
            Debug.Log("[Player] trySetActiveShipFromShipNetID() FAILED. Something is null. Trying again next update.");
        }
        else
        {
            Debug.Log("[Player]2/3 trySetActiveShipFromShipNetID " + getActiveShipNetID().ToString() + ", " + GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().ContainsKey(getActiveShipNetID()).ToString());
            // This lookup only feeds the diagnostic log below and changes no state.
            if (GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().ContainsKey(getActiveShipNetID()) && 
                GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().TryGetValue(getActiveShipNetID(), out Ship ship_from_Get_netID))
            {
                Debug.Log("[Player]3/3 trySetActiveShipFromShipNetID, " + ship_from_Get_netID.getHasShipBeenCreatedAndIsReadyToPlay_Locally().ToString() + ", " + ship_from_Get_netID.getIsCreatingStartingShipBodies().ToString() + ", " + ship_from_Get_netID.getSyncVar_hasShipBeenCreatedAndIsInPlay_OnServer().ToString());
            }
            // Set to null
            if (getActiveShipNetID() == 0)
            {
                // Even a null assignment goes through setActiveShip, so the local camera, selector
                // and UI handle losing the ship.
                setActiveShip(null);
                setHasActiveShipBeenSet(true);
            }
            // Is already set to this ship
            else if (getActiveShip() != null && getActiveShip().netId == syncVar_activeShipNetID)
            {
                setHasActiveShipBeenSet(true);
            }
            // Try to set ship
            else
            {
                if (GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().ContainsKey(getActiveShipNetID()) &&
                    GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().TryGetValue(getActiveShipNetID(), out Ship ship_from_Get_activeShipNetID) && 
                    ship_from_Get_activeShipNetID.getHasShipBeenCreatedAndIsReadyToPlay_Locally() && 
                    ship_from_Get_activeShipNetID.getIsCreatingStartingShipBodies() == false && 
                    ship_from_Get_activeShipNetID.getSyncVar_hasShipBeenCreatedAndIsInPlay_OnServer())
                {
                    setActiveShip(ship_from_Get_activeShipNetID);
                    setHasActiveShipBeenSet(true);
                    Debug.Log("trySetActiveShipFromShipNetID SUCCESS");
                }
                // If failed, try again next update
                else
                {
                    // The retry flag stays set, so FixedUpdate calls this again next step.
                    Debug.Log("trySetActiveShipFromShipNetID FAILED. Trying again next update.");
                }
            }
        }
    }

    /// <summary>
    /// Only true ends the retry loop; false just records that the ship is unresolved.
    /// </summary>
    public void setHasActiveShipBeenSet(bool hasActiveShipBeenSet)
    {
        this.hasActiveShipBeenSet = hasActiveShipBeenSet;

        if (hasActiveShipBeenSet == true)
        {
            Debug.Log("setHasActiveShipBeenSet == TRUE");
            isTrySetActiveShipFromShipNetID_nextUpdate = false;
        }
    }

    /// <summary>
    /// Pure clients only; on a host, setActiveShip has already assigned the ship directly. The
    /// first attempt runs at once, and FixedUpdate repeats it while the ship is not ready.
    /// </summary>
    public void hook_activeShipNetID_changed(uint old_value, uint new_value)
    {
        Debug.Log("[Player] hook_activeShipNetID_changed: " + new_value.ToString());

        if (!NetworkServer.active)
        {
            setHasActiveShipBeenSet(false);
            isTrySetActiveShipFromShipNetID_nextUpdate = true;
            trySetActiveShipFromShipNetID();
        }
    }

    public uint getActiveShipNetID()
    {
        return syncVar_activeShipNetID;
    }

    /// <summary>
    /// Returns early with a warning off the server, since only the server's write replicates.
    /// </summary>
    [Server]
    public void setActiveShipNetID(uint newActiveShipNetID)
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Void Player::setActiveShipNetID(System.UInt32)' called when server was not active"); return; }

        syncVar_activeShipNetID = newActiveShipNetID;
    }

    public void hook_syncVar_isPlayerShipCarryingItemPickup_changed(bool old_value, bool new_value)
    {
        // Changes the status bar text for the local player only.
        if (isPlayerLocal())
        {
            GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar().setGameStateText();
        }
    }

    public bool getIsLocalPlayerTryingToCaptureItemPickupArea_LocalOnly()
    {
        return isLocalPlayerTryingToCaptureItemPickupArea_ClientOnly;
    }
    public void setIsLocalPlayerTryingToCaptureItemPickupArea_LocalOnly(bool isLocalPlayerTryingToCaptureItemPickupArea_ClientOnly)
    {
        this.isLocalPlayerTryingToCaptureItemPickupArea_ClientOnly = isLocalPlayerTryingToCaptureItemPickupArea_ClientOnly;
        // Each change refreshes the status bar text immediately.
        GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar().setGameStateText();
    }

    public SelectedShipStruct getSyncVar_selectedShipStruct()
    {
        return syncVar_selectedShipStruct;
    }

    /// <summary>
    /// Not server-guarded. On the server, a new selection is followed by a check of the ship
    /// storages that OnDestroy has marked for removal.
    /// </summary>
    public void setSyncVar_selectedShipStruct(ulong new_selected_playerID, ulong new_selected_shipID)
    {
        syncVar_selectedShipStruct = new SelectedShipStruct(new_selected_playerID, new_selected_shipID);

        // Check if marked ship storages can be removed.
        if (NetworkServer.active)
        {
            GameMaster.GM.getGameManager().multiplayer_shipStorageManager.checkIfMarkedMultiplayerShipStoragesCanBeRemoved();
        }
    }

    #region Scoreboard_PlayerCard
    public Scoreboard_PlayerCard getScoreboard_playerCard()
    {
        return scoreboard_playerCard;
    }
    /// <summary>
    /// Also back-links the card to this player, so card and player can find each other.
    /// </summary>
    public void setScoreboard_PlayerCard(Scoreboard_PlayerCard scoreboard_playerCard)
    {
        this.scoreboard_playerCard = scoreboard_playerCard;

        if (scoreboard_playerCard != null)
        {
            scoreboard_playerCard.setPlayer(this);
        }
    }
    #endregion

    #region Scoreboard_UnassignedPlayerObject
    public Scoreboard_UnassignedPlayerObject getScoreboard_UnassignedPlayerObject()
    {
        return scoreboard_UnassignedPlayerObject;
    }
    /// <summary>
    /// Back-links the unassigned-player entry when one is given; null just detaches it.
    /// </summary>
    public void setScoreboard_UnassignedPlayerObject(Scoreboard_UnassignedPlayerObject scoreboard_UnassignedPlayerObject)
    {
        this.scoreboard_UnassignedPlayerObject = scoreboard_UnassignedPlayerObject;

        if (scoreboard_UnassignedPlayerObject != null)
        {
            scoreboard_UnassignedPlayerObject.setPlayer(this);
        }
    }
    #endregion
    #region isPlayerLeavingTeam
    public bool getSyncVar_isPlayerLeavingTeam()
    {
        return syncVar_isPlayerLeavingTeam;
    }
    /// <summary>
    /// Not server-guarded; setActiveShip and playerLeaveTeamAndOpenShipSelecter read this flag on
    /// the server.
    /// </summary>
    public void setSyncVar_isPlayerLeavingTeam(bool isPlayerLeavingTeam)
    {
        syncVar_isPlayerLeavingTeam = isPlayerLeavingTeam;
    }

    /// <summary>
    /// Removes the team entry and clears the ship choice, so no spawn starts; the team is set to
    /// none and the leaving flag cleared. A TargetRpc then asks the owning client to pick a team.
    /// The team hook on that client resets chat and UI.
    /// </summary>
    [Server]
    public void playerLeaveTeamAndOpenShipSelecter()
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Void Player::playerLeaveTeamAndOpenShipSelecter()' called when server was not active"); return; }

        GameMaster.GM.getGameManager().teamManager.removePlayerFromTeam(this);
        setHasPlayerSelectedShipAfterSelectingTeam(false);
        setNewTeamNumber(FinalSettings.teamNumber_noTeamSelected);
        setSyncVar_isPlayerLeavingTeam(false);

        // Send TargetRPC here to make client open teamSelecter
        getNetworkInGamePlayer().network_commands.TargetRpc_AskClientToSelectATeam();
    }
    #endregion

    public bool getHasRespawningStartedCreatingShip_serverOnly()
    {
        return hasRespawningStartedCreatingShip_serverOnly;
    }
    /// <summary>
    /// False arms the server respawn timer, true stops it from starting another ship.
    /// </summary>
    public void setHasRespawningStartedCreatingShip_serverOnly(bool hasRespawningStartedCreatingShip_serverOnly)
    {
        this.hasRespawningStartedCreatingShip_serverOnly = hasRespawningStartedCreatingShip_serverOnly;
    }

    public bool getIsPlayerRespawningShip_ServerOnly()
    {
        return isPlayerRespawningShip_ServerOnly;
    }
    public void setIsPlayerSpawningShip_ServerOnly(bool isPlayerRespawningShip_ServerOnly)
    {
        this.isPlayerRespawningShip_ServerOnly = isPlayerRespawningShip_ServerOnly;
    }

    public ENUM_PLAYER_TYPE Get_Player_Type()
    {
       return syncVar_playerType;
    }

    /// <summary>
    /// Dummy and bot types get their extra component and raise the static counters on
    /// NetworkSpawner_Players. Real players only get the synced type.
    /// </summary>
    [Server]
    public void Set_Player_Type(ENUM_PLAYER_TYPE player_type) 
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Void Player::Set_Player_Type(ENUM_PLAYER_TYPE)' called when server was not active"); return; }

        syncVar_playerType = player_type;

        if (player_type == ENUM_PLAYER_TYPE.DUMMY_PLAYER)
        {
            is_Dummy_Player = true;
            dummyPlayer = gameObject.AddComponent<DummyPlayer>(); // Must be added on client and server.
            dummyPlayer.setPlayer(this);

            NetworkSpawner_Players.NUMBER_OF_DUMMY_PLAYERS++;
        }
        else if (player_type == ENUM_PLAYER_TYPE.BOT_PLAYER)
        {
            is_Bot_Player = true;
            botPlayer = gameObject.AddComponent<BotPlayer>(); // Must be added on client and server.
            botPlayer.setPlayer(this, botPlayer_runtimeSet);

            NetworkSpawner_Players.NUMBER_OF_BOT_PLAYERS++;
        }


    }

    /// <summary>
    /// Synced so every client can name bots and read their entity type.
    /// </summary>
    [Server]
    public void Set_Bot_Settings(ENUM_BOT_ENTITY_TYPE bot_entity_type, ENUM_Bot_Difficulty_Setting bot_difficulty_Setting)
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Void Player::Set_Bot_Settings(pelverio.ENUM_BOT_ENTITY_TYPE,pelverio.ENUM_Bot_Difficulty_Setting)' called when server was not active"); return; }

        syncVar_bot_entity_type = bot_entity_type;
        syncVar_bot_difficulty_Setting = bot_difficulty_Setting;
    }

    /// <summary>
    /// An empty slot is always allowed. Otherwise fixtures already heading to this weapon, except
    /// those in the middle of changing it out, reserve copies. Example: 2 owned and 2 reserved
    /// gives 0, so false; 1 reserved gives 1, so true. An active ship is required.
    /// </summary>
    [Server]
    public bool getCanPlayerChangeToWeaponID(byte weaponFixture_index, byte weaponFixture_preferredWeaponID)
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Boolean Player::getCanPlayerChangeToWeaponID(System.Byte,System.Byte)' called when server was not active"); return default(bool); }

        if (weaponFixture_preferredWeaponID == FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID) return true;

        int weaponFixturesBeingChangedToThisWeapon = 0; // Weapon fixtures are trying to change to the selected weapon.
        for (int i = 0; i < getActiveShip().weaponManager.getList_ShipFixture_Weapons().Count; i++)
        {
            if (getActiveShip().weaponManager.get_ShipFixture_Weapon_by_index(i) == null)
            {
                continue;
            }
            if (getActiveShip().weaponManager.get_ShipFixture_Weapon_by_index(i).getWeapon_id_to_change_to() == weaponFixture_preferredWeaponID && 
                getActiveShip().weaponManager.get_ShipFixture_Weapon_by_index(i).getIsCurrentlyTryingToChangeOutThisWeapon() == false)
            {
                weaponFixturesBeingChangedToThisWeapon++;
            }
        }
        if (getList_AvailableWeapons()[weaponFixture_preferredWeaponID] - weaponFixturesBeingChangedToThisWeapon <= 0) // Not enough weapons in inventory for all weapon fixtures.
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    #region aimCursor
    public Player_AimCursor getPlayer_AimCursor()
    {
        return aimCursor;
    }
    #endregion

    public void setSyncVar_playerID(ulong playerID)
    {
        syncVar_playerID = playerID;
    }

    /// <summary>
    /// The name is stored only on this machine, and an attached scoreboard card shows it at once.
    /// </summary>
    public void set_playerName(string playerName)
    {
        this.playerName = playerName;

        if (scoreboard_playerCard != null)
        {
            scoreboard_playerCard.setPlayerName();
        }
    }

    public ulong getSyncVar_playerID()
    {
        return syncVar_playerID;
    }

    public string get_playerName()
    {
        return playerName;
    }

    /// <summary>
    /// Returns early with a warning off the server; setActiveShip and the team hook read the synced
    /// choice.
    /// </summary>
    [Server]
    public void Set_syncVar_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning(ENUM_ShipSelecter_Select_What_To_Do_When_Respawning enum_ShipSelecter_Select_What_To_Do_When_Respawning)
    {
        if (!NetworkServer.active) { Debug.LogWarning("[Server] function 'System.Void Player::Set_syncVar_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning(pelverio.ENUM_ShipSelecter_Select_What_To_Do_When_Respawning)' called when server was not active"); return; }

        syncVar_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning = enum_ShipSelecter_Select_What_To_Do_When_Respawning;
    }

    public ENUM_ShipSelecter_Select_What_To_Do_When_Respawning Get_syncVar_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning()
    {
        return syncVar_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning;
    }

    /// <summary>
    /// True cancels the delayed ship-selector opening, because a confirmed choice is waiting.
    /// Either value then updates the select-new-ship button once the UI exists.
    /// </summary>
    public void Set_Server_Confirmed_New_Ship_Selection_Waiting_To_Respawn(bool new_value)
    {
        Debug.Log(string.Format("[Player] Set_Server_Confirmed_New_Ship_Selection_Waiting_To_Respawn: {0}", new_value));

        has_Server_Confirmed_New_Ship_Selection_Waiting_To_Respawn_LocalOnly = new_value;

        if (has_Server_Confirmed_New_Ship_Selection_Waiting_To_Respawn_LocalOnly)
        {
            Stop_Coroutine_Open_Ship_Selecter_after_x_seconds();
        }

        if (GameMaster.GM.getGameManager() == null)
            return;
        if (GameMaster.GM.getGameManager().inGameUIManager == null)
            return;
        if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() == null)
            return;

        GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().EnableDisableButton_SelectNewShipToSpawnWith();
    }
    public bool Get_has_Server_Confirmed_New_Ship_Selection_Waiting_To_Respawn_LocalOnly()
    {
        return has_Server_Confirmed_New_Ship_Selection_Waiting_To_Respawn_LocalOnly;
    }
    #region BotPlayer
    public BotPlayer Get_BotPlayer()
    {
        return botPlayer;
    }
    /// <summary>
    /// Logs an error for non-bot players but still returns the synced value.
    /// </summary>
    public ENUM_BOT_ENTITY_TYPE Get_BOT_Entity_Type()
    {
        if (Get_Player_Type() != ENUM_PLAYER_TYPE.BOT_PLAYER) Debug.LogError("ERROR Player not BOT");
        return syncVar_bot_entity_type;
    }
    /// <summary>
    /// Same check as the entity type getter. OnStartClient uses this value to build bot names.
    /// </summary>
    public ENUM_Bot_Difficulty_Setting Get_BOT_Difficulty_Setting()
    {
        if (Get_Player_Type() != ENUM_PLAYER_TYPE.BOT_PLAYER) Debug.LogError("ERROR Player not BOT");
        return syncVar_bot_difficulty_Setting;
    }
    #endregion
}
