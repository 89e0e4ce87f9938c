/*
 * Holds the match-wide state that the server decides and every client mirrors: game mode, game
 * state, pre-start countdown, start and end times, overtime, the game-ended flag and the winning
 * team, plus a synced list of player IDs whose ship storages are marked for removal. Server code
 * changes values only through the [Server] setters, which assign the Network-prefixed properties
 * so Mirror replicates them. Each replicated change runs its hook, which refreshes the in-game UI,
 * raises the game-started event, spawns ships on the server, or pauses the game and stops audio at
 * the end. The instance registers itself with GameMaster.GM in Awake, and other managers reach it
 * there.
 */
using System.Collections.Generic;
using Mirror;
using pelverio;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class GameSyncVars : NetworkBehaviour
{
    /// <summary>
    /// Stored as a byte cast from Enum_GameMode and written only through set_GAME_MODE; its hook
    /// only logs.
    /// </summary>
    [SyncVar(hook = nameof(hook_GAME_MODE_TYPE_ID_changed))]
    [SerializeField]
    private byte GAME_MODE_TYPE_ID = 0;

    /// <summary>
    /// A named concrete subclass of SyncList&lt;ulong&gt;, so the list can be declared, stored and
    /// returned as a single type.
    /// </summary>
    public class SyncList_ULong : SyncList<ulong>{}
    /// <summary>
    /// Readonly, so the list object is never replaced; the server changes its contents through the
    /// two [Server] methods below, and Mirror pushes each change to clients.
    /// </summary>
    private readonly SyncList_ULong SyncListULong_ShipStorages_marked_for_removal_playerIDs = new SyncList_ULong();

    /// <summary>
    /// Holds an Enum_GameState value as a byte; its hook drives most of the UI reactions to the
    /// match flow.
    /// </summary>
    [SyncVar(hook = nameof(hook_GAME_STATE_NUMBER_changed))]
    [SerializeField]
    private byte GAME_STATE_NUMBER = 0;

    [SyncVar(hook = nameof(hook_timeUntilGameStarts_changed))]
    [SerializeField]
    private float time_untilGameStarts;  // at game start; syncvar; counts down from num to 0 once a game is ready to START; 

    [SyncVar(hook = nameof(hook_syncVar_gameTime_gameStarted_changed))]
    [SerializeField]
    private double syncVar_gameTime_gameStarted; // counts up; after game has started; if '0' then game hasnt started; 

    [SyncVar(hook = nameof(hook_syncVar_isMatchInOvertime_changed))]
    [SerializeField]
    private bool syncVar_isMatchInOvertime = false;
    [SyncVar(hook = nameof(hook_syncVar_isGameEnded_changed))]
    [SerializeField]
    private bool syncVar_isGameEnded = false;
    [SyncVar(hook = nameof(hook_syncVar_winningTeamNumber_changed))]
    [SerializeField]
    private short syncVar_winningTeamNumber;

    /// <summary>
    /// Has no hook, so clients only see this value when they read it through the getter.
    /// </summary>
    [SyncVar]
    [SerializeField]
    private double syncVar_gameTime_timeGameEnded;      // counts up; after game has ended;   if '0' then game not over; 


    /// <summary>
    /// Raised by the game-state hook when the state switches to GAME_IN_PROGRESS.
    /// </summary>
    [Header("GameEvents")]
    [SerializeField] private GameEvent_Syderex gameEvent_GameStarted;

    private void Awake()
    {
        // Registering in Awake makes this instance reachable through GameMaster before
        // OnStartClient and the hooks run.
        GameMaster.GM.setGameSyncVars_to_GameManager(this);
    }
    // called on other clients //  needed on client only
    public override void OnStartClient()
    {
        base.OnStartClient();

        // After this subscription, each add or remove the server makes to the list reaches the
        // client and invokes the handler.
        SyncListULong_ShipStorages_marked_for_removal_playerIDs.Callback += SyncListULong_ShipStorages_marked_for_removal_playerIDs_Callback;
    }

    // called on server //  needed on on server only
    [Server]
    public void addMarkedShipStorageForRemoval_to_syncList(ulong marked_playerID)
    {
        // There is no duplicate check, so the same player ID can be added more than once.
        SyncListULong_ShipStorages_marked_for_removal_playerIDs.Add(marked_playerID);
    }

    // called on server //  needed on on server only
    [Server]
    public void removeMarkedShipStorageForRemoval_from_syncList(ulong marked_playerID)
    {
        // The Contains guard makes a missing ID a no-op; Remove drops only the first match, so an
        // ID that was added twice stays listed once.
        if (SyncListULong_ShipStorages_marked_for_removal_playerIDs.Contains(marked_playerID))
        {
            SyncListULong_ShipStorages_marked_for_removal_playerIDs.Remove(marked_playerID);
        }
    }

    // both server and client can use this function
    public SyncList_ULong get_SyncListULong_ShipStorages_marked_for_removal_playerIDs() { return this.SyncListULong_ShipStorages_marked_for_removal_playerIDs; }



    // syncvars are both server and client

    // do not use bc the GAME_MODE_TYPE_ID is not detmrministic on order of being set
    public void hook_GAME_MODE_TYPE_ID_changed(byte old_value, byte new_value)
    {
        // Logging only; the mode is read later through get_GAME_MODE_TYPE_ID.
        Debug.Log("[GameSyncVars] hook_GAME_MODE_TYPE_ID_changed: " + new_value + ", old_value: " + old_value);

    }


    public void hook_GAME_STATE_NUMBER_changed(byte old_value, byte new_value)
    {
        Debug.Log("[GameSyncVars] hook_GAME_STATE_NUMBER_changed: " + new_value + ", old_value: " + old_value);

        // Ship spawning is handled before the UI branches, so it does not depend on whether any UI
        // exists.
        if (new_value == (byte)Enum_GameState.IS_COUNTING_DOWN_AND_HAS_STARTED_SPAWNING_SHIPS_BEFORE_GAME_STARTS)
        {
            // Clients skip this step; only a process with an active server spawns the ships.
            if (NetworkServer.active)
            {
                // then server should make ship be spawned in
                GameMaster.GM.getGameManager().shipAndSpawnManager.shipSpawnPointManager.createAndSpawnShipsAtGameStart_SERVER_ONLY();
            }
        }

        // ui updates
        if (new_value == (byte)Enum_GameState.IS_WAITING_FOR_ENOUGH_PLAYERS_TO_SELECT_SHIP_TO_START_COUNTDOWN)
        {
            // if new game state is in game, show it
            if (GameMaster.GM.getGameManager() != null)
            {
                // Each level is checked in turn, so the hook does nothing instead of throwing
                // while the game manager or UI is not present.
                if (GameMaster.GM.getGameManager().inGameUIManager != null)
                {
                    if (GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar() != null)
                    {
                        GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar().setGameStateText();
                    }
                }
            }

        }
        else if (new_value == (byte)Enum_GameState.IS_COUNTING_DOWN)
        {
            // if new game state is in game, show it
            if (GameMaster.GM.getGameManager() != null)
            {
                if (GameMaster.GM.getGameManager().inGameUIManager != null)
                {
                    if (GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar() != null)
                    {
                        GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar().setGameStateText();
                    }
                }
            }

        }
        else if (new_value == (byte)Enum_GameState.IS_COUNTING_DOWN_AND_HAS_STARTED_SPAWNING_SHIPS_BEFORE_GAME_STARTS)
        {
            // if new game state is in game, show it
            if (GameMaster.GM.getGameManager() != null)
            {
                if (GameMaster.GM.getGameManager().inGameUIManager != null)
                {
                    if (GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar() != null)
                    {
                        GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar().setGameStateText();
                    }
                }
            }

        }
        else if (new_value == (byte)Enum_GameState.GAME_IN_PROGRESS)
        {
            // only on game start;
            gameEvent_GameStarted.Raise();

            // if new game state is in game, show it
            if (GameMaster.GM.getGameManager() != null)
            {
                // gameEvent_GameStarted is raised before these checks, so listeners get it even
                // when no UI is present.
                if (GameMaster.GM.getGameManager().inGameUIManager != null)
                {
                    if (GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar() != null)
                    {
                        GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar().setGameStateText();

                        // ship intro animatin
                        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
                        {
                            // The test ship scene shows its own title; every other scene shows the
                            // capture-the-point title. Both run for 3 seconds with the last flag
                            // false.
                            GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar().startSlapdownText(StringSettings.GAMEMODE_TEST_SHIP_SCENE, 3f, false);
                        }
                        else
                        {
                            GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar().startSlapdownText(StringSettings.GAMEMODE_CAPTURE_THE_POINT, 3f, false);
                        }
                    }
                }
            }
        }
        else if (new_value == (byte)Enum_GameState.GAME_IN_OVERTIME)
        {
            // don't show anything
        }
        else if (new_value == (byte)Enum_GameState.GAME_ENDED)
        {
            // don't show anything
        }







        // Runs for every state change, overtime and ended included, so the ship-selector button
        // always follows the current state.
        if (GameMaster.GM.getGameManager() != null)
        {
            if (GameMaster.GM.getGameManager().inGameUIManager != null)
            {
                if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() != null)
                {
                    GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().EnableDisableButton_SelectNewShipToSpawnWith();
                }
            }
        }

    }

    /// <summary>
    /// Runs each time the start time changes; the minimap and capture-the-point UI then decide for
    /// themselves whether to show.
    /// </summary>
    public void hook_syncVar_gameTime_gameStarted_changed(double old_value, double new_value)
    {
        // i want to display minimap as soon as this syncvar ticks; should be good to check time passed since then
        if (GameMaster.GM.getGameManager() == null) return;
        if (GameMaster.GM.getGameManager().inGameUIManager == null) return;

        if (GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().update_if_should_display_minimap();
        }
        if (GameMaster.GM.getGameManager().inGameUIManager.getCaptureThePoint_UI() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getCaptureThePoint_UI().update_if_should_display_capture_the_point_UI();
        }
    }

    /// <summary>
    /// Unlike the other hooks, the state changes here apply to the whole game rather than to one UI
    /// element.
    /// </summary>
    public void hook_syncVar_isGameEnded_changed(bool old_value, bool new_value)
    {
        Debug.Log("[GameSyncVars] hook_syncVar_isGameEnded_changed: " + new_value + ", old_value: " + old_value);

        // Pauses on any change of the flag, whichever direction it changes.
        Pause_and_Time_Manager.Set_Pause_Game(true);

        if (GameMaster.GM.getGameManager() != null)
        {
            if (GameMaster.GM.getGameManager().inGameUIManager != null)
            {
                if (GameMaster.GM.getGameManager().inGameUIManager != null)
                {
                    // Hides the in-game UI first, and then closes the ship selector, scoreboard
                    // and team selector, each only if it exists.
                    GameMaster.GM.getGameManager().inGameUIManager.hideUIOnGameEnd_instant();
                }
                if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() != null)
                {
                    GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().closeShipSelector();
                }
                if (GameMaster.GM.getGameManager().inGameUIManager.getScoreboard() != null)
                {
                    GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().setScoreboardOpen(false);
                }
                if (GameMaster.GM.getGameManager().inGameUIManager.getTeamSelector() != null)
                {
                    GameMaster.GM.getGameManager().inGameUIManager.getTeamSelector().setOpenTeamSelector(false);
                }
            }
        }

        // Repositions the chat window for the end-of-game layout; audio is stopped after this.
        if (GameMaster.GM.getNetworkMaster().getTextChatManager() != null)
        {
            GameMaster.GM.getNetworkMaster().getTextChatManager().setTextChatWindowPosition();
        }

        // also make sure all audio stops
        GameMaster.GM.getAudioManager().stopAudioPlayingOnGameEnd();
    }

    public void hook_timeUntilGameStarts_changed(float old_time, float new_time)
    {
        // Fires on each countdown value the server sends, so the status bar text follows the
        // countdown.
        Debug.Log("[GameSyncVars] hook_timeUntilGameStarts_changed: " + new_time + ", old_value: " + old_time);

        // if new game state is in game, show it
        if (GameMaster.GM.getGameManager() != null)
        {
            if (GameMaster.GM.getGameManager().inGameUIManager != null)
            {
                if (GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar() != null)
                {
                    GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar().setGameStateText();
                }
            }
        }

    }

    [Server]
    public void setTime_untilGameStarts(float time_untilGameStarts)
    {
        Debug.Log("[GameSyncVars] setTime_untilGameStarts: " + time_untilGameStarts);
        // Assigning the Network property rather than the field marks the SyncVar for replication
        // and triggers the hook.
        this.Networktime_untilGameStarts = time_untilGameStarts;
    }


    [Server]
    public void set_GAME_STATE(Enum_GameState new_GAME_STATE)
    {
        Debug.Log("[GameSyncVars] set_GAME_STATE: " + new_GAME_STATE);
        // The enum is stored as a byte, so every state value must fit in 0 to 255.
        this.NetworkGAME_STATE_NUMBER = (byte)new_GAME_STATE;
    }






    public void hook_syncVar_isMatchInOvertime_changed(bool old_value, bool new_value)
    {
        Debug.Log("[GameSyncVars] hook_syncVar_isMatchInOvertime_changed: " + new_value + ", old_value: " + old_value);


        // GetHashCode on an enum returns its underlying integer, so this compares the stored byte
        // mode ID with CAPTURE_THE_POINT's number; other modes show no overtime area.
        if (get_GAME_MODE_TYPE_ID() == Enum_GameMode.CAPTURE_THE_POINT.GetHashCode())
        {
            if (GameMaster.GM != null)
            {
                if (GameMaster.GM.getGameManager() != null)
                {
                    if (GameMaster.GM.getGameManager().inGameUIManager != null)
                    {
                        // Uses Unity's object-to-bool conversion, which is false for a missing or
                        // destroyed component.
                        if (GameMaster.GM.getGameManager().inGameUIManager.getCaptureThePoint_UI())
                        {
                            GameMaster.GM.getGameManager().inGameUIManager.getCaptureThePoint_UI().setShowOvertimeArea(new_value);
                        }
                    }
                }
            }
        }
    }


    // note: this var only has a vlue on all clients whe the game has ended; else it's 0
    public void hook_syncVar_winningTeamNumber_changed(short old_value, short new_value)
    {
        Debug.Log("[GameSyncVars] hook_syncVar_winningTeamNumber_changed: " + new_value + ", old_value: " + old_value);

        // Filled by one of the three branches below and then passed to the slapdown text.
        string game_ended_text = null;  // will choose this or the next if statemtns whern decoding the game end text

        // A winner equal to the no-team number means a draw, whoever the local player is.
        if (new_value == FinalSettings.teamNumber_noTeamSelected)
        {
            game_ended_text = StringSettings.GAME_ENDED_DRAW;
        }
        else if (GameMaster.GM.getGameManager() == null || GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() == null || GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() == null || GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getTeamNumber() == FinalSettings.teamNumber_noTeamSelected || GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getTeamNumber() == FinalSettings.teamNumber_spectator)
        {
            // threrefore dont show victory and defeat text - show team 1 and team2 text then
            if (new_value == FinalSettings.team1Number)
            {
                // This is the neutral branch for a missing local player or for one with no team or
                // a spectator team; a winner that is neither team 1 nor team 2 leaves the text
                // null.
                game_ended_text = StringSettings.GAME_ENDED_TEAM_1_WINS;
            }
            else if (new_value == FinalSettings.team2Number)
            {
                game_ended_text = StringSettings.GAME_ENDED_TEAM_2_WINS;
            }
            // else nothignw ill happen
        }
        else
        {
            // so know Local client given after game has ended
            if (new_value == GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getTeamNumber())
            {
                // Example: if the local player is on team 2 and team 2 wins, the text is victory;
                // if team 1 wins, it is defeat.
                game_ended_text = StringSettings.GAME_ENDED_VICTORY;
            }
            else
            {
                game_ended_text = StringSettings.GAME_ENDED_DEFEAT;
            }
        }

        if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null)
        {
            if (GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar() != null)
            {
                // The last flag is true here and false for the game-start title.
                GameMaster.GM.getGameManager().inGameUIManager.getGameStatusInfoBar().startSlapdownText(game_ended_text, 3f, true);
            }
        }
    }






    //******************************


    public byte get_GAME_STATE_NUMBER() { return this.GAME_STATE_NUMBER; }

    [Server]
    public void set_GAME_MODE(Enum_GameMode new_GAME_MODE)
    {
        Debug.Log("[GameSyncVars] set_GAME_MODE: " + new_GAME_MODE);
        // Casts the mode to a byte, as set_GAME_STATE does for states, before replication.
        this.NetworkGAME_MODE_TYPE_ID = (byte)new_GAME_MODE;
    }

    /// <summary>
    /// Returns the raw byte; callers compare it with Enum_GameMode values.
    /// </summary>
    public byte get_GAME_MODE_TYPE_ID() { return this.GAME_MODE_TYPE_ID; }





    public bool hasGameStarted()
    {
        // The start time is 0 until the server sets it, so 0 (or any negative value) gives false
        // and a value such as 12.5 gives true.
        if (this.syncVar_gameTime_gameStarted > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Reads the replicated countdown value that setTime_untilGameStarts last set.
    /// </summary>
    public float getTimeUntilGameStarts() { return this.time_untilGameStarts; }

    public double getSyncVar_gameTime_gameStarted() { return this.syncVar_gameTime_gameStarted; }
    [Server]
    public void setSyncVar_gameTime_gameStarted(double gameTime_gameStarted)
    {
        // Setting this triggers the start-time hook on clients, which refreshes the minimap and
        // capture-the-point UI.
        this.NetworksyncVar_gameTime_gameStarted = gameTime_gameStarted;
    }

    public bool getSyncVar_isMatchInOvertime() { return this.syncVar_isMatchInOvertime; }
    [Server]
    public void setSyncVar_isMatchInOvertime(bool isMatchInOvertime)
    {
        // The value is replicated first; the lobby status is updated after it and only when
        // overtime starts, not when it ends.
        this.NetworksyncVar_isMatchInOvertime = isMatchInOvertime;

        // update settings where you don't show server as 'in lobby' anymore
        if (isMatchInOvertime)
        {
            if (GameMaster.GM.getSteamManager().getSteamLobby_Heathen() != null)
            {
                // Skipped when there is no lobby object.
                GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setServerStatus(FinalSettings.ServerStatus_GameInProgress_overtime * 1000); // game in progress in overtime
            }
        }
    }

    public bool getSyncVar_isGameEnded() { return this.syncVar_isGameEnded; }
    [Server]
    public void setSyncVar_isGameEnded(bool isGameEnded)
    {
        // Setting this to true pauses the game and hides the UI on each client through the hook.
        this.NetworksyncVar_isGameEnded = isGameEnded;

        // update settings where you don't show server as 'in lobby' anymore
        if (isGameEnded)
        {
            if (GameMaster.GM.getSteamManager().getSteamLobby_Heathen() != null)
            {
                // Only a true value changes the lobby status; setting false leaves the status as
                // it is.
                GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setServerStatus(FinalSettings.ServerStatus_GameEnding);
            }
        }
    }

    public short getSyncVar_winningTeamNumber() { return this.syncVar_winningTeamNumber; }
    [Server]
    public void setSyncVar_winningTeamNumber(short winningTeamNumber)
    {
        // The value replicates with a hook that picks draw, team, victory or defeat text for each
        // client.
        this.NetworksyncVar_winningTeamNumber = winningTeamNumber;
    }


    public double getSyncVar_gameTime_timeGameEnded() { return this.syncVar_gameTime_timeGameEnded; }
    [Server]
    public void setSyncVar_gameTime_timeGameEnded(double gameTime_timeGameEnded)
    {
        // The value replicates without a hook, so clients see the new end time only when they read
        // it through the getter.
        this.NetworksyncVar_gameTime_timeGameEnded = gameTime_timeGameEnded;
    }
}
