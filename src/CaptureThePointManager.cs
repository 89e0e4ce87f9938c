/*
 * Runs the capture-the-point game mode on a Mirror networked object. It keeps the list of point
 * objects and steps each of them every frame. It works out the match clock from NetworkTime
 * relative to the synced game start. When time runs out it picks a winner, and after the game ends
 * it counts down to the lobby scene. Points collected earlier by gameObjectiveManager are pulled
 * in when the client starts, and UI registration is retried each FixedUpdate until the in-game UI
 * manager exists. Steps that change shared game state, such as ending the match, overtime, lobby
 * status and scene change, run only where NetworkServer.active is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mirror;


public class CaptureThePointManager : NetworkBehaviour {
    #region constructor (Awake)
    /// <summary>
    /// Points driven by this mode, filled by
    /// fetch_and_remove_CaptureThePoint_Points_from_temporary_list_when_set_up and
    /// addCaptureThePoint_Point_to_list and walked in Update and FixedUpdate.
    /// </summary>
    List<CaptureThePoint_Point> list_CaptureThePoint_Points;
    
    /// <summary>
    /// The list is created in Awake so it exists before OnStartServer, OnStartClient and the first
    /// Update touch it.
    /// </summary>
    private void Awake() {
        list_CaptureThePoint_Points = new List<CaptureThePoint_Point>();
    }
    #endregion
   


    #region OnStartServer and OnStartClient
    
    /// <summary>
    /// On a host both OnStartServer and OnStartClient run; the NetworkServer.active check in
    /// OnStartClient keeps initOnStart from running twice.
    /// </summary>
    public override void OnStartServer() {
        base.OnStartServer();
        initOnStart();
    }

    public override void OnStartClient() {
        base.OnStartClient();

        // Points must be fetched before setUp_UI_stuff, because its loop registers only the points
        // already in the list.
        fetch_and_remove_CaptureThePoint_Points_from_temporary_list_when_set_up();
        setUp_UI_stuff();

        // A host already ran initOnStart from OnStartServer; a pure client needs it here so
        // matchTimeRemaining is loaded before the clock is drawn.
        if (!NetworkServer.active) {
            initOnStart();
        }
        // Draws the starting clock from the full match time that initOnStart just loaded.
        setMatchTimeRemainingClock();
        
    }

    #endregion


    #region setUp_UI_stuff and DEV_TESTING
    /// <summary>
    /// Stays false until inGameUIManager exists, so FixedUpdate keeps calling setUp_UI_stuff until
    /// registration succeeds once.
    /// </summary>
    bool hasSetUp_UI_stuff = false;
    /// <summary>
    /// If the UI manager is still null, nothing is registered and the flag stays false. The log
    /// line and the coroutine start still run on that call.
    /// </summary>
    public void setUp_UI_stuff() {
        if (!hasSetUp_UI_stuff) {
            if (GameMaster.GM.getGameManager().inGameUIManager != null) {
                GameMaster.GM.getGameManager().inGameUIManager.initGameModeUI(1);

                // CapturePointUI add CapturePointUI
                for (int i = 0; i < list_CaptureThePoint_Points.Count; i++) {
                    // Each point gets an entry in the capture UI and a compass arrow, which is
                    // found through the CompassObject_InsideCameraBoundsChecker in its children.
                    GameMaster.GM.getGameManager().inGameUIManager.getCaptureThePoint_UI().addPoint(list_CaptureThePoint_Points[i]);
                    
                    // CapturePointUI add compass UI
                    GameMaster.GM.getGameManager().inGameUIManager.getCompass().addCompassArrow(
                        list_CaptureThePoint_Points[i].transform,  
                        CompassArrowType.GameObjective_CaptureThePoint, 
                        list_CaptureThePoint_Points[i].transform.GetComponentInChildren<CompassObject_InsideCameraBoundsChecker>(), 
                        out CompassArrow compassArrow);
                    // The point keeps the arrow handed back through the out parameter.
                    list_CaptureThePoint_Points[i].setCompassArrow(compassArrow);
                }
                // Set only after every current point is registered; points added later register
                // themselves in addCaptureThePoint_Point_to_list.
                hasSetUp_UI_stuff = true;
            }
        }
        

        Debug.Log("[CaptureThePointManager] setUp_UI_stuff: "+hasSetUp_UI_stuff);

        
        // Started on every call, including each retry; the coroutine body does nothing unless
        // GameMaster.isDevTesting is set.
        StartCoroutine(DEV_TESTING_set_team_capture_point_and_add_random_scores());
    }

    /// <summary>
    /// Called each FixedUpdate; once setup has succeeded this is only a flag check.
    /// </summary>
    public void update_trySetUp_UI_stuff() {
        if (!hasSetUp_UI_stuff) {
            setUp_UI_stuff();
        }
    }

    /// <summary>
    /// Waits two physics steps, then writes random scores from 0 to 99, because int Random.Range
    /// excludes its max. It makes the first point unlockable at once and gives it to team 1 or 2,
    /// since Range(1,3) yields only 1 or 2.
    /// </summary>
    IEnumerator DEV_TESTING_set_team_capture_point_and_add_random_scores() {
        if (GameMaster.isDevTesting) {
            yield return new WaitForFixedUpdate();
            yield return new WaitForFixedUpdate();
            Debug.Log("[CaptureThePointManager] DEV_TESTING_set_team_capture_point_and_add_random_scores()");
            syncVar_score_team1 = UnityEngine.Random.Range(0,100);
            syncVar_score_team2 = UnityEngine.Random.Range(0,100);
            
            list_CaptureThePoint_Points[0].Set_time_it_takes_to_unlock_point_from_game_starts(0);
            list_CaptureThePoint_Points[0].Set_unlock_point_Server();
            list_CaptureThePoint_Points[0].setPointCapturedByTeam((short)UnityEngine.Random.Range(1,3));
        }
    }
    #endregion
    

    /// <summary>
    /// Runs on every peer. Each peer steps its points and, once the synced ended flag is set, runs
    /// the lobby countdown that updates its own UI.
    /// </summary>
    private void Update() {
        for (int i = 0; i < list_CaptureThePoint_Points.Count; i++) {
            list_CaptureThePoint_Points[i].update();
        }

        // The game manager and its sync vars may not exist yet, hence the null checks before
        // reading the ended flag.
        if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().getGameSyncVars() != null && GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded()) {
            updateGameEnded();
        }   
    }
    

    /// <summary>
    /// Retries UI setup, advances the match clock only between game start and game end, then steps
    /// every point's physics-rate update.
    /// </summary>
    private void FixedUpdate() {
        update_trySetUp_UI_stuff();

        // only update if game has started
        if (GameMaster.GM.getGameManager() != null && 
            GameMaster.GM.getGameManager().getGameSyncVars() != null && 
            GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_gameTime_gameStarted() > 0 && 
            !GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded()) {

            updateMatchTimeRemaining();
        }
       
        for (int i = 0; i < list_CaptureThePoint_Points.Count; i++) {
            list_CaptureThePoint_Points[i].fixedUpdate();
        }
    }
    
    /// <summary>
    /// Registers this manager with gameObjectiveManager and loads the full match time and lobby
    /// countdown length from the current game settings.
    /// </summary>
    public void initOnStart() {
        GameMaster.GM.getGameManager().gameObjectiveManager.setCaptureThePointManager(this);
        matchTimeRemaining = GameSettingsManager.getCurrentGameSettings().captureThePoint_point_matchTime;
        returningToLobbyCountdown_remainingTimeInt = GameSettingsManager.getCurrentGameSettings().time_from_gameEnd_to_return_to_lobby;
    }

    public void updateMatchTimeRemaining() {
        // Elapsed time comes from NetworkTime.time minus the synced start time, so each peer
        // derives the same clock without the remaining time itself being synced.
        matchTimeElapsed = NetworkTime.time - GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_gameTime_gameStarted();
        
        // only update match time remaining clock when the time has changed
        if ((int)(GameSettingsManager.getCurrentGameSettings().captureThePoint_point_matchTime - matchTimeElapsed) < matchTimeRemaining) {
            

            setMatchTimeRemaining((int)(GameSettingsManager.getCurrentGameSettings().captureThePoint_point_matchTime - matchTimeElapsed));
        }
        
    }

    /// <summary>
    /// Seconds since the synced game start, recomputed each FixedUpdate.
    /// </summary>
    [UnityEngine.SerializeField] double matchTimeElapsed = 0;
    /// <summary>
    /// Whole seconds left, truncated; it goes negative once the match runs into overtime.
    /// </summary>
    [UnityEngine.SerializeField] float matchTimeRemaining = 0;
    [UnityEngine.SerializeField] int matchTime_clock_minutes = 0;
    [UnityEngine.SerializeField] int matchTime_clock_seconds = 0;
    /// <summary>
    /// Minute value last written to the lobby status, so the status is written only when the
    /// displayed minute changes.
    /// </summary>
    int serverStatus_minutesRemaining_lastUpdatedData = 0;
    /// <summary>
    /// The order matters: store the value, redraw the clock, run the end check, and only then
    /// consider overtime.
    /// </summary>
    public void setMatchTimeRemaining(int matchTimeRemaining) {
        this.matchTimeRemaining = matchTimeRemaining;
        
        setMatchTimeRemainingClock();
            
        // Because the end check runs first, a decisive result ends the game before the overtime
        // flag could be set.
        checkIfMatchShouldEnd();

        if (NetworkServer.active) {
            // Overtime starts only when time is up, overtime is enabled, the end check left the
            // game running and overtime is not already on.
            if (matchTimeRemaining <= 0 && GameSettingsManager.getCurrentGameSettings().isOvertimeEnabled) {
                if (!GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded()) {
                    if (!GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isMatchInOvertime()) {
                        setMatchInOvertime();
                    }
                }
            }
        }
           
    }

    /// <summary>
    /// The Mirror [Server] attribute stops this from running on a client-only peer.
    /// </summary>
    [Server]
    public void setMatchInOvertime() {
        GameMaster.GM.getGameManager().getGameSyncVars().setSyncVar_isMatchInOvertime(true);
    }

    public void setMatchTimeRemainingClock() {
        // Truncating division: 474 s gives 7 minutes and 54 seconds. In overtime -65 gives -1
        // minute and -5 seconds, because both the cast and % keep the sign.
        matchTime_clock_minutes = (int)(matchTimeRemaining/60);
        // The cast binds before %, so the float is truncated to int first and then taken modulo
        // 60.
        matchTime_clock_seconds = (int)matchTimeRemaining%60;

        if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getCaptureThePoint_UI() != null) {
            GameMaster.GM.getGameManager().inGameUIManager.getCaptureThePoint_UI().setTimerText(matchTime_clock_minutes, matchTime_clock_seconds);
        }
        // scoreboard time clock
        if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getScoreboard() != null) {
            // The scoreboard clock is pushed only while the scoreboard is open.
            if (GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().get_isScoreboardOpen()) {
                GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().setMatchTimeText(matchTime_clock_minutes, matchTime_clock_seconds);
            }
        }

        if (NetworkServer.active) { 
            if (GameMaster.GM.getGameManager().getGameSyncVars().hasGameStarted() && !GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded()) {
                // Compares minutes, so the lobby status is rewritten about once per minute rather
                // than every second.
                if (matchTime_clock_minutes != serverStatus_minutesRemaining_lastUpdatedData) {

                    serverStatus_minutesRemaining_lastUpdatedData = matchTime_clock_minutes;

                    if (GameMaster.GM.getSteamManager().getSteamLobby_Heathen() != null) {
                        if (!GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isMatchInOvertime()) {
                            // Status is the in-progress constant times 1000 plus minutes plus one,
                            // so 7 minutes left gives constant*1000+8.
                            GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setServerStatus(FinalSettings.ServerStatus_GameInProgress * 1000 + serverStatus_minutesRemaining_lastUpdatedData+1);
                        } else {
                            // In overtime minutes are zero or negative, so subtracting them adds:
                            // -1 minute gives the overtime constant*1000+1.
                            GameMaster.GM.getSteamManager().getSteamLobby_Heathen().setServerStatus(FinalSettings.ServerStatus_GameInProgress_overtime * 1000 - serverStatus_minutesRemaining_lastUpdatedData);
                        }
                    }
                }
            }
        }
    }

    #region syncVar_score_team1, syncVar_score_team2 and hooks
    /// <summary>
    /// Team scores are written on the server through addTeamScore, and Mirror replicates them and
    /// calls the hook when they change.
    /// </summary>
    [SyncVar(hook = nameof(hook_team1ScoreChanged))] [SerializeField]
    private int syncVar_score_team1 = 0;

    [SyncVar(hook = nameof(hook_team2ScoreChanged))] [SerializeField]
    private int syncVar_score_team2 = 0;

    /// <summary>
    /// Only flags the capture UI to redraw its score text and refreshes the scoreboard if it is
    /// open; the old and new values are not used.
    /// </summary>
    public void hook_team1ScoreChanged(int old_value, int new_value) {
        if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null) {
            if (GameMaster.GM.getGameManager().inGameUIManager.getCaptureThePoint_UI() != null) {
                GameMaster.GM.getGameManager().inGameUIManager.getCaptureThePoint_UI().setTeamScoreTextNeedUpdating(true);
            }

            // scoreboard team scores
            if (GameMaster.GM.getGameManager().inGameUIManager.getScoreboard() != null) {
                if (GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().get_isScoreboardOpen()) {
                    GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().updateText_teamScores();
                }
            }
        }
    }

    /// <summary>
    /// Same handling as the team 1 hook, so a change to either score refreshes both displays.
    /// </summary>
    public void hook_team2ScoreChanged(int old_value, int new_value) {
        if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null) {
            if (GameMaster.GM.getGameManager().inGameUIManager.getCaptureThePoint_UI() != null) {
                GameMaster.GM.getGameManager().inGameUIManager.getCaptureThePoint_UI().setTeamScoreTextNeedUpdating(true);
            }

            // scoreboard team scores
            if (GameMaster.GM.getGameManager().inGameUIManager.getScoreboard() != null) {
                if (GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().get_isScoreboardOpen()) {
                    GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().updateText_teamScores();
                }
            }
        }
    }

    #endregion


    #region match end functions
    /// <summary>
    /// Does nothing while time remains. It runs on every peer via setMatchTimeRemaining, but
    /// setGameEnd writes state only on the server, so a client's result has no effect.
    /// </summary>
    public void checkIfMatchShouldEnd() {
        if (matchTimeRemaining <= 0) {

            if (GameSettingsManager.getCurrentGameSettings().isOvertimeEnabled) {
                // With one point and overtime, the holder wins only once it also leads on score.
                // If team 1 holds it at 40-40, play continues; a neutral holder or any other team
                // number ends the game as a tie.
                if (list_CaptureThePoint_Points.Count == 1) {
                    // ONLY 1 POINT:
                    if (list_CaptureThePoint_Points[0].getSyncVar_pointCapturedByTeamNumber() == FinalSettings.team1Number) {
                        if (syncVar_score_team1 > syncVar_score_team2) {
                            setGameEnd(FinalSettings.team1Number);
                        } else {
                            // then DO NOT end the game yet ^
                        }
                    } else if (list_CaptureThePoint_Points[0].getSyncVar_pointCapturedByTeamNumber() == FinalSettings.team2Number) {
                        if (syncVar_score_team2 > syncVar_score_team1) {
                            setGameEnd(FinalSettings.team2Number);
                        } else {
                            // then DO NOT end the game yet ^
                        }
                    } else {
                        setGameEnd(FinalSettings.teamNumber_noTeamSelected);
                    }
                } else {
                    // if there are 2 or more points, and time has ran out. the game will end when the point CaptureThePoint_Points reaches teams which score is higher.
                    if (syncVar_score_team1 > syncVar_score_team2) {
                        if (isTeamHoldingAllCapturePoints(FinalSettings.team2Number)) {
                            // then DO NOT end the game yet ^
                        } else {
                            setGameEnd(FinalSettings.team1Number);
                        }
                    } else if (syncVar_score_team2 > syncVar_score_team1) {
                        if (isTeamHoldingAllCapturePoints(FinalSettings.team1Number)) {
                            // then DO NOT end the game yet ^
                        } else {
                            setGameEnd(FinalSettings.team2Number);
                        }
                    } else {
                        // the scores are tied. check if there are any points on the map that are NOT neutral (a team claimed it)
                        //   - if there is then continue overtime
                        //   - if all points are neutral then the game has been tied

                        bool foundPointAClaimedTeamHolds = false;
                        // On tied scores, overtime continues while any point is held by a team;
                        // only when all are neutral does the game end as a tie.
                        for (int i = 0; i < list_CaptureThePoint_Points.Count; i++) {
                            if (list_CaptureThePoint_Points[i].getSyncVar_pointCapturedByTeamNumber() != FinalSettings.teamNumber_Neutral) {
                                foundPointAClaimedTeamHolds = true;
                                break;
                            }
                        }
                        if (!foundPointAClaimedTeamHolds) {
                            // then tie game
                            setGameEnd(FinalSettings.teamNumber_noTeamSelected);
                            return;
                        }
                    }
                }
            } else {
                // if (IS NOT) overtime. handle a winner team regardless
                if (syncVar_score_team1 > syncVar_score_team2) {
                    setGameEnd(FinalSettings.team1Number);
                } else if (syncVar_score_team2 > syncVar_score_team1) {
                    setGameEnd(FinalSettings.team2Number);
                } else {
                    // the scores are tied for both teams. and overtime is not turned on.
                    // check which team has the most points, that team will win the game
                    // if all points are neutral then the game has been tied.

                    if (list_CaptureThePoint_Points.Count == 1) {
                        // Only 1 point. just set the game end to whichever team holds the point (a draw if neither team holds it)
                        setGameEnd(list_CaptureThePoint_Points[0].getSyncVar_pointCapturedByTeamNumber() == FinalSettings.teamNumber_Neutral ? FinalSettings.teamNumber_noTeamSelected : list_CaptureThePoint_Points[0].getSyncVar_pointCapturedByTeamNumber());
                    } else {
                        // multiple CaptureThePoint_Points, find out which team holds the most points
                        int team1_captureThePoint_PointsCount = 0;
                        int team2_captureThePoint_PointsCount = 0;
                        for (int i = 0; i < list_CaptureThePoint_Points.Count; i++) {
                            if (list_CaptureThePoint_Points[i].getSyncVar_pointCapturedByTeamNumber() == FinalSettings.team1Number) {
                                team1_captureThePoint_PointsCount++;
                            } else if (list_CaptureThePoint_Points[i].getSyncVar_pointCapturedByTeamNumber() == FinalSettings.team2Number) {
                                team2_captureThePoint_PointsCount++;
                            }
                        }
                        // On a tie, team 1 holding 2 points to team 2's 1 makes team 1 the winner;
                        // equal counts, including zero each, end as a tie.
                        if (team1_captureThePoint_PointsCount > team2_captureThePoint_PointsCount) {
                            setGameEnd(FinalSettings.team1Number);
                        } else if (team2_captureThePoint_PointsCount > team1_captureThePoint_PointsCount) {
                            setGameEnd(FinalSettings.team2Number);
                        } else {
                            // the game has been tied (no one team won)
                            setGameEnd(FinalSettings.teamNumber_noTeamSelected);
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// True when every point's holder equals teamNumber; an empty list also returns true because
    /// the loop never clears the flag.
    /// </summary>
    public bool isTeamHoldingAllCapturePoints(short teamNumber) {
        bool allPointsReturnedTrue = true;
        for (int i = 0; i < list_CaptureThePoint_Points.Count; i++) {
            if (list_CaptureThePoint_Points[i].getSyncVar_pointCapturedByTeamNumber() != teamNumber) {
                allPointsReturnedTrue = false;
                break;
            }
        }

        return allPointsReturnedTrue;
    }


    /// <summary>
    /// Team numbers other than team 1 and team 2 are ignored, and a negative score lowers the
    /// total.
    /// </summary>
    [Server]
    public void addTeamScore(short teamNumber, int score) {
        if (teamNumber == FinalSettings.team1Number) {
            syncVar_score_team1 = syncVar_score_team1 + score;
        } else if (teamNumber == FinalSettings.team2Number) {
            syncVar_score_team2 = syncVar_score_team2 + score;
        }
    }

    public int getSyncVar_score_team1() {
        return syncVar_score_team1;
    }

    public int getSyncVar_score_team2() {
        return syncVar_score_team2;
    }

    /// <summary>
    /// On the server, sets the ended state, the flag, the winner and the end time. The lobby
    /// countdown on every peer reads that synced end time.
    /// </summary>
    public void setGameEnd(short winningTeamNumber) {
        if (NetworkServer.active) {
            GameMaster.GM.getGameManager().getGameSyncVars().set_GAME_STATE(Enum_GameState.GAME_ENDED);
            GameMaster.GM.getGameManager().getGameSyncVars().setSyncVar_isGameEnded(true);
            GameMaster.GM.getGameManager().getGameSyncVars().setSyncVar_winningTeamNumber(winningTeamNumber);
            GameMaster.GM.getGameManager().getGameSyncVars().setSyncVar_gameTime_timeGameEnded(NetworkTime.time);
        }
    }

    
    public void updateGameEnded() {
        updateGameEnded_returningToLobbyCountdown();
    }

    int returningToLobbyCountdown_remainingTimeInt = 0;
    /// <summary>
    /// Remaining is the lobby delay minus the seconds since the synced end, truncated. A stored end
    /// time of zero means not ended yet, so the method returns.
    /// </summary>
    public void updateGameEnded_returningToLobbyCountdown() {
        if (GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_gameTime_timeGameEnded() == 0) 
            return;

        // Truncation toward zero makes values between -1 and 1 read as 0. With a 10 s delay the
        // scene change fires on the first frame after about 9 s, and after 11 s this check fails
        // and nothing more runs.
        if ((int)(GameSettingsManager.getCurrentGameSettings().time_from_gameEnd_to_return_to_lobby - (NetworkTime.time - GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_gameTime_timeGameEnded())) >= 0) {
            // UI and server work happen only when the whole-second value changes, once per second.
            if (returningToLobbyCountdown_remainingTimeInt != (int)(GameSettingsManager.getCurrentGameSettings().time_from_gameEnd_to_return_to_lobby - (NetworkTime.time - GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_gameTime_timeGameEnded()))) {
                
                returningToLobbyCountdown_remainingTimeInt = (int)(GameSettingsManager.getCurrentGameSettings().time_from_gameEnd_to_return_to_lobby - (NetworkTime.time - GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_gameTime_timeGameEnded()));

                if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getGameEndedUI() != null) {
                    GameMaster.GM.getGameManager().inGameUIManager.getGameEndedUI().setReturningToLobbyCountdown_text(returningToLobbyCountdown_remainingTimeInt);
                }

                if (NetworkServer.active) {
                    // The stored value must change before this is reached again, so the server
                    // calls ServerChangeScene to RoomScene once, on the first frame the countdown
                    // hits 0.
                    if (returningToLobbyCountdown_remainingTimeInt == 0) {
                        GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().ServerChangeScene(GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().RoomScene);
                    }
                }
            }
        }
    }
    #endregion


    /// <summary>
    /// Moves every point that gameObjectiveManager collected before this manager existed into the
    /// list, then clears that list so no point is added twice. OnStartClient calls this before UI
    /// setup.
    /// </summary>
    public void fetch_and_remove_CaptureThePoint_Points_from_temporary_list_when_set_up() {
        Debug.Log("[CaptureThePointManager] fetch_and_remove_CaptureThePoint_Points_from_temporary_list_when_set_up capture the point Point to list. Count: "+GameMaster.GM.getGameManager().gameObjectiveManager.getList_CaptureThePoint_Points_temporary_until_captureThePointManager_has_set_up().Count);
        for (int i = 0; i < GameMaster.GM.getGameManager().gameObjectiveManager.getList_CaptureThePoint_Points_temporary_until_captureThePointManager_has_set_up().Count; i++) {
            addCaptureThePoint_Point_to_list(GameMaster.GM.getGameManager().gameObjectiveManager.getList_CaptureThePoint_Points_temporary_until_captureThePointManager_has_set_up()[i]);
        }
        GameMaster.GM.getGameManager().gameObjectiveManager.getList_CaptureThePoint_Points_temporary_until_captureThePointManager_has_set_up().Clear();
    }
    /// <summary>
    /// Adding a point also links the point back to this manager and, if the UI is set up, gives it a
    /// point UI entry and a compass arrow. Adding the same point twice duplicates all of these.
    /// </summary>
    public void addCaptureThePoint_Point_to_list(CaptureThePoint_Point captureThePoint_Point) {
        list_CaptureThePoint_Points.Add(captureThePoint_Point);
        captureThePoint_Point.captureThePointManager = this;

        // add CapturePointUI
        if (hasSetUp_UI_stuff && GameMaster.GM.getGameManager().inGameUIManager != null) {
            GameMaster.GM.getGameManager().inGameUIManager.getCaptureThePoint_UI().addPoint(captureThePoint_Point);

            // add compass UI
            GameMaster.GM.getGameManager().inGameUIManager.getCompass().addCompassArrow(
                captureThePoint_Point.transform,  
                CompassArrowType.GameObjective_CaptureThePoint, 
                captureThePoint_Point.transform.GetComponentInChildren<CompassObject_InsideCameraBoundsChecker>(), 
                out CompassArrow compassArrow);
            captureThePoint_Point.setCompassArrow(compassArrow);
        }
    } 

    /// <summary>
    /// Recolors each point for friendly or enemy display, then refreshes the team score area in the
    /// capture UI if it exists.
    /// </summary>
    public void updateFriendlyEnemyTeams() {
        for (int i = 0; i < list_CaptureThePoint_Points.Count; i++) {
            list_CaptureThePoint_Points[i].setColors_updateFriendlyEnemyTeams();
        }
        // update capture the point UI (update the friendly enemy team colors)
        if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getCaptureThePoint_UI() != null) {
            GameMaster.GM.getGameManager().inGameUIManager.getCaptureThePoint_UI().updateBothTeamsScoreAreaTextAndColor();
        }
    }

    /// <summary>
    /// Returns the minute value last computed by setMatchTimeRemainingClock; it can be negative in
    /// overtime.
    /// </summary>
    public int get_matchTime_clock_minutes() {
        return matchTime_clock_minutes;
    }

    public int get_matchTime_clock_seconds() {
        return matchTime_clock_seconds;
    }

    #region remove_Engine_from_all_CapturePoints

    /// <summary>
    /// Passes the engine to every point, so a removed engine is dropped from all point lists at
    /// once.
    /// </summary>
    public void remove_Engine_from_all_CapturePoints(ShipFixture_Engine shipFixture_Engine) {
        for (int i = 0; i < list_CaptureThePoint_Points.Count; i++) {
            list_CaptureThePoint_Points[i].removeShipFixture_Engine_from_list(shipFixture_Engine);
        }
    }


    #endregion



    #region return list Point_Capturables functions

    /// <summary>
    /// Returns the manager's own list, not a copy, so a caller that adds or removes items changes
    /// what this manager updates.
    /// </summary>
    public List<CaptureThePoint_Point> Get_list_CaptureThePoint_Points() {
        return list_CaptureThePoint_Points;
    }


    /// <summary>
    /// Builds a new list on each call from the current synced holder of each point; passing the
    /// neutral team number returns the unheld points.
    /// </summary>
    public List<CaptureThePoint_Point> Get_list_of_capture_points_team_IS_controlling(short team_number) {
        List<CaptureThePoint_Point> list_capture_points = new List<CaptureThePoint_Point>();

        for (int i = 0; i < list_CaptureThePoint_Points.Count; i++) {
            if (list_CaptureThePoint_Points[i].getSyncVar_pointCapturedByTeamNumber() == team_number) {
                list_capture_points.Add(list_CaptureThePoint_Points[i]);
            }
        }

        return list_capture_points;
    }

    /// <summary>
    /// The complement of the method above: points held by other teams plus neutral points.
    /// </summary>
    public List<CaptureThePoint_Point> Get_list_of_capture_points_team_is_NOT_controlling(short team_number) {
        List<CaptureThePoint_Point> list_capture_points = new List<CaptureThePoint_Point>();

        for (int i = 0; i < list_CaptureThePoint_Points.Count; i++) {
            if (list_CaptureThePoint_Points[i].getSyncVar_pointCapturedByTeamNumber() != team_number) {
                list_capture_points.Add(list_CaptureThePoint_Points[i]);
            }
        }

        return list_capture_points;
    }

    #endregion

}
