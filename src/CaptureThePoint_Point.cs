/*
 * Runs one networked capture point with Mirror, which stays locked for a set time after the game
 * starts and then lets the team with more ships on it push a shared progress value, positive for
 * team 1 and negative for team 2, until it is captured. On the server, ship engines are added to
 * and removed from per-team lists. fixedUpdate turns those lists into a synced snapshot of counts
 * and progress, written only when a count changes, and also awards score to the owning team.
 * update integrates progress every frame on both server and clients, but only the server decides a
 * capture. Clients take each new snapshot, extrapolate progress over the time since it was
 * stamped, and then keep integrating locally. SyncVar hooks keep the circle colour, the UI, the
 * compass letter and the minimap in step, but only after OnStartClient has set hasClientSetUp.
 */
using System.Collections.Generic;
using UnityEngine;
using Mirror;

public class CaptureThePoint_Point : NetworkBehaviour
{
    [SerializeField] public CaptureThePointManager captureThePointManager = null;
    /// <summary>
    /// Stays null until setCaptureThePoint_PointUI is called, so every UI call in this class checks
    /// it first.
    /// </summary>
    private CaptureThePoint_PointUI captureThePoint_PointUI = null;
    /// <summary>
    /// Derived from syncVar_identificationNumber in its hook: 1 becomes "A", 2 becomes "B".
    /// </summary>
    private string point_identificationLetter;
    [SyncVar(hook = nameof(hook_syncVar_identificationNumber_changed))][SerializeField] private byte syncVar_identificationNumber = 0;
    [SyncVar(hook = nameof(hook_syncVar_isPointLocked_changed))][SerializeField] private bool syncVar_isPointLocked = true;
    [SyncVar(hook = "hook_syncVar_pointCapturedByTeamNumber_changed")][SerializeField]private short syncVar_pointCapturedByTeamNumber = 0; //0 = not captured, 1 = team 1 captured, 2 = team 2 captured
    /// <summary>
    /// Holds the server's snapshot of progress, the team counts and the NetworkTime it was taken,
    /// which clients extrapolate from. Get_isPointContested and the multiplier logic read their
    /// counts from here, so server and clients use the same numbers.
    /// </summary>
    [SyncVar(hook = "hook_syncVar_struct_CaptureThePoint_PointCaptureData_changed")] private Struct_CaptureThePoint_PointCaptureData syncVar_Struct_CaptureThePoint_PointCaptureData;
    private float captureSpeed;
    private float captureSpeedMultiplierPerExtraPlayer;
    /// <summary>
    /// Stays at 1 unless the outnumbering team does not already own the point. It is recomputed by
    /// setCaptureSpeedMultiplier on the server when counts change, and on clients when a snapshot
    /// arrives.
    /// </summary>
    private float captureSpeedMultiplier;
    /// <summary>
    /// Applied on top of the normal rate whenever both teams have at least one ship on the point,
    /// so a contested push moves at half speed.
    /// </summary>
    private float _capture_speed_multiplier_when_point_is_contested = 0.5f;
    [SerializeField] private float pointCaptureProgress = 0;  //positive = team 1, negative = team 2
    [SerializeField] private float time_it_takes_to_unlock_point_from_game_starts;
    /// <summary>
    /// Recomputed from the synced game start time while locked, not counted down per frame, so
    /// every peer agrees on it.
    /// </summary>
    [SerializeField] private double timeUntilPointUnlocks = 0;
    [SerializeField] private CircleCollider2D circleCollider2D = null;
    [SerializeField] private SpriteRenderer sprite_captureThePointCircle = null;
    private SpriteRenderer sprite_captureThePoint_pointCapturedCircleBurst = null;
    /// <summary>
    /// Server-side membership lists of the engines currently on the point; their counts feed the
    /// synced snapshot.
    /// </summary>
    private List<ShipFixture_Engine> list_team1PlayersOnPoint = null;
    private List<ShipFixture_Engine> list_team2PlayersOnPoint = null;
    private float lastScoreGainedTime;
    /// <summary>
    /// Filled only on the server by updateStruct_CaptureThePoint_PointCaptureData, so on a pure
    /// client these stay 0.
    /// </summary>
    private byte numberOfTeam1PlayersOnPoint = 0;
    private byte numberOfTeam2PlayersOnPoint = 0;
    /// <summary>
    /// Last tick's counts; the snapshot is rewritten only when the current counts differ from
    /// these.
    /// </summary>
    private byte previousNumberOfTeam1PlayersOnPoint = 0;
    private byte previousNumberOfTeam2PlayersOnPoint = 0;
    /// <summary>
    /// Classifies the synced counts so that updatePointCaptureProgress can pick a direction and a
    /// clamp. "Captured" means the team with the most players already owns the point.
    /// </summary>
    private enum Enum_Number_Of_Players_On_CapturePoint_Status { NoPlayersOnPoint, EqualNumberOfPlayers, Team1_MostPlayers_NotCaptured, Team1_MostPlayers_Captured, Team2_MostPlayers_NotCaptured, Team2_MostPlayers_Captured }
    /// <summary>
    /// Shared by every instance in the process; each server start takes the next value, so the
    /// first point is 1 ("A"). This class never resets it.
    /// </summary>
    public static byte STATIC_IDENTIFICATION_NUMBER_COUNTER = 0;
    [SerializeField] private CompassObject compassObject = null;
    private CompassArrow compassArrow = null;
    /// <summary>
    /// Hooks skip their visual work until OnStartClient has applied the starting colours, so values
    /// arriving in the initial sync don't touch an unready point.
    /// </summary>
    private bool hasClientSetUp = false;
    private bool isFriendlyTeamCapturing = false;
    private Enum_Number_Of_Players_On_CapturePoint_Status enum_Number_Of_Players_On_CapturePoint_Status;
    /// <summary>
    /// Whole seconds shown on the unlock timer; the UI text is rewritten only when this changes.
    /// </summary>
    private int int_timeUntilPointUnlocks = 0;

    /// <summary>
    /// Reads tuning values from the current game settings. The circle sprite and collider must
    /// already be assigned in the inspector, because setVisualSizeAndPosition uses them here.
    /// </summary>
    private void Awake()
    {
        list_team1PlayersOnPoint = new List<ShipFixture_Engine> { };
        list_team2PlayersOnPoint = new List<ShipFixture_Engine> { };
        setVisualSizeAndPosition();
        captureSpeed = GameSettingsManager.getCurrentGameSettings().captureThePoint_point_captureSpeed;
        captureSpeedMultiplierPerExtraPlayer = GameSettingsManager.getCurrentGameSettings().captureThePoint_point_captureSpeedMultiplierPerExtraPlayer;
        time_it_takes_to_unlock_point_from_game_starts = GameSettingsManager.getCurrentGameSettings().captureThePoint_point_unlockTimeFromGameStarts;
        timeUntilPointUnlocks = time_it_takes_to_unlock_point_from_game_starts;
        pointCaptureProgress = 0;
    }

    public override void OnStartServer()
    {
        base.OnStartClient();
        // Numbering happens only on the server; clients receive the number through the SyncVar
        // hook, which builds the letter.
        set_point_identificationNumber();
        addSelfToCaptureThePointManagerList();
    }

    public override void OnStartClient()
    {
        base.OnStartClient();    // Any client code added to base.OnStartClient() will run in the same order before the code you add here.
        // On a host the server path has already registered this point, so only a pure client
        // registers here, which keeps it from being listed twice.
        if (!NetworkServer.active) addSelfToCaptureThePointManagerList();
        // Applies lock, capture or neutral colour from the already-synced values before
        // hasClientSetUp lets the hooks react to later changes.
        setPointColorAtStart();
        hasClientSetUp = true;
        int_timeUntilPointUnlocks = (int)GameSettingsManager.getCurrentGameSettings().captureThePoint_point_unlockTimeFromGameStarts;
    }
    /// <summary>
    /// Lowercase, so Unity does not call it as a message; another object has to drive it each
    /// frame. Integration uses Time.deltaTime and runs on every peer while the point is unlocked.
    /// </summary>
    public void update()
    {
        if (GameMaster.GM.getGameManager().getGameSyncVars().hasGameStarted() && !GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded())
        {
            if (!syncVar_isPointLocked)
            {
                updatePointCaptureProgress();
            }
        }
    }
    /// <summary>
    /// Also driven by another object. While locked, every peer refreshes the countdown. Once
    /// unlocked, the server publishes count changes and, if a team owns the point, awards score.
    /// </summary>
    public void fixedUpdate()
    {
        if (GameMaster.GM.getGameManager().getGameSyncVars().hasGameStarted() && !GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded())
        {
            if (syncVar_isPointLocked)
            {
                update_timeUntilPointUnlocks();
            }
            else if (!syncVar_isPointLocked)
            {
                if (NetworkServer.active)
                {
                    updateStruct_CaptureThePoint_PointCaptureData();
                    if (syncVar_pointCapturedByTeamNumber == FinalSettings.team1Number || syncVar_pointCapturedByTeamNumber == FinalSettings.team2Number)
                    {
                        updatePointTeamScores();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks the lock first, then ownership, then falls back to neutral, so a locked point shows
    /// the lock colour even if it has an owner.
    /// </summary>
    public void setPointColorAtStart()
    {
        if (getSyncVar_isPointLocked())
        {
            setLockPoint_Client();
        }
        else if (getSyncVar_pointCapturedByTeamNumber() != 0)
        {
            setColors_PointCapturedByTeam_Client();
        }
        else
        {
            setUnlockPoint_Client();
        }
    }

    public void setUnlockPoint_Client()
    {
        setNewPointColor(StaticColorVariables.color_objective_neutral);

        if (captureThePoint_PointUI != null)
        {
            captureThePoint_PointUI.setUnlockPoint();
        }
    }
    public void setLockPoint_Client()
    {
        setNewPointColor(StaticColorVariables.color_objective_locked);

        if (captureThePoint_PointUI != null)
        {
            captureThePoint_PointUI.setLockPoint();
        }
    }

    /// <summary>
    /// Chooses friendly or enemy colour by comparing the owner with
    /// GameManager.static_FriendlyTeamNumber. An unowned point keeps its current colour but still
    /// refreshes the UI and the minimap.
    /// </summary>
    public void setColors_PointCapturedByTeam_Client()
    {
        if (getSyncVar_pointCapturedByTeamNumber() != 0)
        {
            if (getSyncVar_pointCapturedByTeamNumber() == GameManager.static_FriendlyTeamNumber)
            {
                setNewPointColor(StaticColorVariables.color_objective_captured_friendly);
            }
            else
            {
                setNewPointColor(StaticColorVariables.color_objective_captured_enemy);
            }
        }
        if (captureThePoint_PointUI != null)
        {
            captureThePoint_PointUI.setPointCapturedByTeam();
        }
        if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager().update_Capture_the_point_Points_color();
        }
    }

    /// <summary>
    /// Re-evaluates both the owner colour and the capturing flag, for use when the local friendly
    /// team number has been set or changed.
    /// </summary>
    public void setColors_updateFriendlyEnemyTeams()
    {
        setColors_PointCapturedByTeam_Client();
        updateIsFriendlyTeamCapturingBool();
    }

    /// <summary>
    /// Keeps the RGB of the given colour but always replaces its alpha with the shared objective
    /// circle alpha.
    /// </summary>
    public void setNewPointColor(Color color)
    {
        sprite_captureThePointCircle.color = new Color(color.r, color.g, color.b, StaticColorVariables.color_objective_circle_alpha);
    }
    public void hook_syncVar_pointCapturedByTeamNumber_changed(short old_value, short new_value)
    {
        if (hasClientSetUp)
        {
            setColors_PointCapturedByTeam_Client();
        }
    }

    public void hook_syncVar_identificationNumber_changed(byte old_value, byte new_value)
    {
        // 64 is the ASCII code just before 'A', so number 1 gives "A", 2 gives "B", and so on.
        point_identificationLetter = ((char)(64 + new_value)).ToString();
        if (captureThePoint_PointUI != null)
        {
            captureThePoint_PointUI.setText_Point_IdentificationLetter(point_identificationLetter);
        }
        if(compassArrow != null)
        {
            compassArrow.set_centerIcon_text(point_identificationLetter);
        }
    }

    public void hook_syncVar_isPointLocked_changed(bool old_value, bool new_value)
    {
        if (hasClientSetUp)
        {
            if (getSyncVar_isPointLocked())
            {
                setLockPoint_Client();
            }
            else
            {
                setUnlockPoint_Client();
                if(captureThePoint_PointUI != null)
                {
                    captureThePoint_PointUI.setShowText_TimeUntilPointUnlocks(false);
                }
            }
        }
    }

    /// <summary>
    /// On pure clients, turns the snapshot into the current progress. Elapsed time is
    /// NetworkTime.time minus the snapshot stamp. Example: progress 20, 0.5 s elapsed, captureSpeed
    /// 10, multiplier 1 and more team 1 ships on a point team 1 does not own gives 20 + 0.5 × 10 =
    /// 25. The result is clamped to ±100. If the counts are equal, or the leading team already owns
    /// the point, the stored progress is used as is.
    /// </summary>
    public void hook_syncVar_struct_CaptureThePoint_PointCaptureData_changed(Struct_CaptureThePoint_PointCaptureData old_value, Struct_CaptureThePoint_PointCaptureData new_value)
    {
        if (!NetworkServer.active)
        {
            // The multiplier must be recomputed from the new counts before it is used in the
            // prediction below.
            setCaptureSpeedMultiplier();

            float predicted_pointCaptureProgress = new_value.point_captureProgress;
            double timeSinceLastUpdate = NetworkTime.time - new_value.gameTime_structUpdated;

            if (syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam1PlayersOnPoint > syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam2PlayersOnPoint 
                && !(getSyncVar_pointCapturedByTeamNumber() == FinalSettings.team1Number))
            {
                predicted_pointCaptureProgress = new_value.point_captureProgress + (float)timeSinceLastUpdate * (captureSpeed * captureSpeedMultiplier);
            }
            else if(syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam1PlayersOnPoint < syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam2PlayersOnPoint
                && !(getSyncVar_pointCapturedByTeamNumber() == FinalSettings.team2Number))
            {
                predicted_pointCaptureProgress = new_value.point_captureProgress - (float)timeSinceLastUpdate * (captureSpeed * captureSpeedMultiplier);
            }
            if (predicted_pointCaptureProgress > 100) predicted_pointCaptureProgress = 100;
            if (predicted_pointCaptureProgress < -100) predicted_pointCaptureProgress = -100;
            setPointCaptureProgress(predicted_pointCaptureProgress);
        }
    }

    /// <summary>
    /// At exactly 0 progress the previous flag is kept rather than cleared. Otherwise the flag is
    /// true when the progress sign matches the local friendly team, and false in every other case,
    /// including an unrecognised friendly team.
    /// </summary>
    public void updateIsFriendlyTeamCapturingBool()
    {
        if(getPointCaptureProgress() == 0)
        {
        }
        else if(GameManager.static_FriendlyTeamNumber == FinalSettings.team1Number && getPointCaptureProgress() > 0)
        {
            setIsFriendlyTeamCapturing(true);
        }
        else if (GameManager.static_FriendlyTeamNumber == FinalSettings.team2Number && getPointCaptureProgress() < 0)
        {
            setIsFriendlyTeamCapturing(true);
        }
        else
        {
            setIsFriendlyTeamCapturing(false);
        }
    }

    /// <summary>
    /// Refreshes the progress bar colour only when the flag actually flips, so calling this every
    /// frame costs nothing extra.
    /// </summary>
    public void setIsFriendlyTeamCapturing(bool isFriendlyTeamCapturing)
    {
        if(!(this.isFriendlyTeamCapturing == isFriendlyTeamCapturing))
        {
            this.isFriendlyTeamCapturing = isFriendlyTeamCapturing;
            if (captureThePoint_PointUI != null)
            {
                captureThePoint_PointUI.setCaptureProgressBarColor();
            }
        }
    }
    public bool getIsFriendlyTeamCapturing()
    {
        return isFriendlyTeamCapturing;
    }
    public void setPointCaptureProgress(float pointCaptureProgress)
    {
        this.pointCaptureProgress = pointCaptureProgress;
    }

    /// <summary>
    /// Built from the synced snapshot counts rather than the server-only fields, so clients
    /// classify the same way the server does.
    /// </summary>
    private void update_number_of_players_on_point_status()
    {
        if(syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam1PlayersOnPoint == 0 && syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam2PlayersOnPoint == 0)
        {
            enum_Number_Of_Players_On_CapturePoint_Status = Enum_Number_Of_Players_On_CapturePoint_Status.NoPlayersOnPoint;
        }
        else if(syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam1PlayersOnPoint == syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam2PlayersOnPoint)
        {
            enum_Number_Of_Players_On_CapturePoint_Status = Enum_Number_Of_Players_On_CapturePoint_Status.EqualNumberOfPlayers;
        }
        else if(syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam1PlayersOnPoint > syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam2PlayersOnPoint)
        {
            if(syncVar_pointCapturedByTeamNumber == FinalSettings.team1Number)
            {
                enum_Number_Of_Players_On_CapturePoint_Status = Enum_Number_Of_Players_On_CapturePoint_Status.Team1_MostPlayers_Captured;
            }
            else
            {
                enum_Number_Of_Players_On_CapturePoint_Status = Enum_Number_Of_Players_On_CapturePoint_Status.Team1_MostPlayers_NotCaptured;
            }
        }
        else if (syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam2PlayersOnPoint > syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam1PlayersOnPoint)
        {
            if (syncVar_pointCapturedByTeamNumber == FinalSettings.team2Number)
            {
                enum_Number_Of_Players_On_CapturePoint_Status = Enum_Number_Of_Players_On_CapturePoint_Status.Team2_MostPlayers_Captured;
            }
            else
            {
                enum_Number_Of_Players_On_CapturePoint_Status = Enum_Number_Of_Players_On_CapturePoint_Status.Team2_MostPlayers_NotCaptured;
            }

        }
    }

    /// <summary>
    /// Moves progress by how the teams compare. With nobody on the point, it decays toward 0 at
    /// base speed without overshooting. With equal counts it holds still. A leading team that
    /// doesn't own the point pushes toward ±100. A leading team that owns it can only erase the
    /// other team's progress, clamped at 0. Example: captureSpeed 10, multiplier 1, contested, 0.1
    /// s frame gives 10 × 0.5 × 0.1 = 0.5 per frame.
    /// </summary>
    public void updatePointCaptureProgress()
    {
        update_number_of_players_on_point_status();

        if (enum_Number_Of_Players_On_CapturePoint_Status == Enum_Number_Of_Players_On_CapturePoint_Status.NoPlayersOnPoint)
        {
            if(pointCaptureProgress > 0)
            {
                pointCaptureProgress -= captureSpeed * Time.deltaTime;
                if (pointCaptureProgress < 0)
                {
                    pointCaptureProgress = 0;
                }
            }
            else if (pointCaptureProgress < 0)
            {
                pointCaptureProgress += captureSpeed * Time.deltaTime;
                if (pointCaptureProgress > 0)
                {
                    pointCaptureProgress = 0;
                }
            }
        }
        else if (enum_Number_Of_Players_On_CapturePoint_Status == Enum_Number_Of_Players_On_CapturePoint_Status.EqualNumberOfPlayers)
        {
        }
        else if (enum_Number_Of_Players_On_CapturePoint_Status == Enum_Number_Of_Players_On_CapturePoint_Status.Team1_MostPlayers_NotCaptured)
        {
            if (Get_isPointContested())
            {
                pointCaptureProgress += (captureSpeed * captureSpeedMultiplier) * _capture_speed_multiplier_when_point_is_contested * Time.deltaTime;
            }
            else
            {
                pointCaptureProgress += (captureSpeed * captureSpeedMultiplier) * Time.deltaTime;
            }
            if (pointCaptureProgress > 100)
            {
                pointCaptureProgress = 100;
            }
        }
        else if (enum_Number_Of_Players_On_CapturePoint_Status == Enum_Number_Of_Players_On_CapturePoint_Status.Team1_MostPlayers_Captured)
        {
            if (Get_isPointContested())
            {
                pointCaptureProgress += (captureSpeed * captureSpeedMultiplier) * _capture_speed_multiplier_when_point_is_contested * Time.deltaTime;
            }
            else
            {
                pointCaptureProgress += (captureSpeed * captureSpeedMultiplier) * Time.deltaTime;
            }
            if (pointCaptureProgress > 0)
            {
                pointCaptureProgress = 0;
            }
        }
        else if (enum_Number_Of_Players_On_CapturePoint_Status == Enum_Number_Of_Players_On_CapturePoint_Status.Team2_MostPlayers_NotCaptured)
        {
            if (Get_isPointContested())
            {
                pointCaptureProgress -= (captureSpeed * captureSpeedMultiplier) * _capture_speed_multiplier_when_point_is_contested * Time.deltaTime;
            }
            else
            {
                pointCaptureProgress -= (captureSpeed * captureSpeedMultiplier) * Time.deltaTime;
            }
            if (pointCaptureProgress < -100)
            {
                pointCaptureProgress = -100;
            }
        }
        else if (enum_Number_Of_Players_On_CapturePoint_Status == Enum_Number_Of_Players_On_CapturePoint_Status.Team2_MostPlayers_Captured)
        {
            if (Get_isPointContested())
            {
                pointCaptureProgress -= (captureSpeed * captureSpeedMultiplier) * _capture_speed_multiplier_when_point_is_contested * Time.deltaTime;
            }
            else
            {
                pointCaptureProgress -= (captureSpeed * captureSpeedMultiplier) * Time.deltaTime;
            }
            if (pointCaptureProgress < 0)
            {
                pointCaptureProgress = 0;
            }
        }

        // Only the server turns progress into a capture. Clients keep integrating until the new
        // owner and the reset progress arrive through sync.
        if (NetworkServer.active)
        {
            if (pointCaptureProgress >= GameSettingsManager.getCurrentGameSettings().captureThePoint_point_captureGoal)
            {
                setPointCapturedByTeam(FinalSettings.team1Number);
            }
            else if (pointCaptureProgress <= -GameSettingsManager.getCurrentGameSettings().captureThePoint_point_captureGoal)
            {
                setPointCapturedByTeam(FinalSettings.team2Number);
            }
        }

        // Runs last so the bar colour reflects the progress after this frame's change.
        updateIsFriendlyTeamCapturingBool();
    }
    private void update_timeUntilPointUnlocks()
    {
        // Unlock moment is game start time plus the unlock delay. Example: delay 30, start 100,
        // now 112.7 gives 17.3 seconds left. Values below zero are clamped to 0.
        timeUntilPointUnlocks = time_it_takes_to_unlock_point_from_game_starts + GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_gameTime_gameStarted() - NetworkTime.time;
        if (timeUntilPointUnlocks <= 0) timeUntilPointUnlocks = 0;

        // The cast truncates, so 17.3 shows 17; the UI text is rewritten once per whole second
        // instead of every tick.
        if(!((int)timeUntilPointUnlocks == getInt_timeUntilPointUnlocks()))
        {
            int_timeUntilPointUnlocks = (int)timeUntilPointUnlocks;
            if (captureThePoint_PointUI != null)
            {
                captureThePoint_PointUI.setText_TimeUntilPointUnlocks(getInt_timeUntilPointUnlocks());
            }
        }

        if (NetworkServer.active)
        {
            // Setting the SyncVar unlocks the point for everyone. Clients stop counting because
            // fixedUpdate reads the synced lock flag.
            if (timeUntilPointUnlocks <= 0)
            {
                Set_unlock_point_Server();
            }
        }
    }
    public int getInt_timeUntilPointUnlocks()
    {
        return int_timeUntilPointUnlocks;
    }
    /// <summary>
    /// Publishes a new snapshot only when either team's count differs from the last tick, which
    /// keeps sync traffic to count changes. Clients fill in between by extrapolating. The previous
    /// counts are stored every tick whether or not anything was published.
    /// </summary>
    public void updateStruct_CaptureThePoint_PointCaptureData()
    {
        if (NetworkServer.active)
        {
            numberOfTeam1PlayersOnPoint = (byte)list_team1PlayersOnPoint.Count;
            numberOfTeam2PlayersOnPoint = (byte)list_team2PlayersOnPoint.Count;

            if (previousNumberOfTeam1PlayersOnPoint != numberOfTeam1PlayersOnPoint || !(previousNumberOfTeam2PlayersOnPoint == numberOfTeam2PlayersOnPoint))
            {
                syncVar_Struct_CaptureThePoint_PointCaptureData = new Struct_CaptureThePoint_PointCaptureData(NetworkTime.time, pointCaptureProgress, numberOfTeam1PlayersOnPoint, numberOfTeam2PlayersOnPoint);
                setCaptureSpeedMultiplier();
            }

            previousNumberOfTeam1PlayersOnPoint = numberOfTeam1PlayersOnPoint;
            previousNumberOfTeam2PlayersOnPoint = numberOfTeam2PlayersOnPoint;
        }
    }

    /// <summary>
    /// Each ship beyond the first in the lead adds captureSpeedMultiplierPerExtraPlayer. Example: 3
    /// against 1 gives a difference of 2, so with 0.25 per player the result is 1 + 1 × 0.25 =
    /// 1.25. Equal counts, or a lead by the team that already owns the point, leave it at 1.
    /// </summary>
    public void setCaptureSpeedMultiplier()
    {
        captureSpeedMultiplier = 1;
        if (syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam1PlayersOnPoint > syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam2PlayersOnPoint && !(syncVar_pointCapturedByTeamNumber == FinalSettings.team1Number))
        {
            int difference = syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam1PlayersOnPoint - syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam2PlayersOnPoint;
            captureSpeedMultiplier = 1 + (difference - 1) * captureSpeedMultiplierPerExtraPlayer;
        }
        else if (syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam1PlayersOnPoint < syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam2PlayersOnPoint && !(syncVar_pointCapturedByTeamNumber == FinalSettings.team2Number))
        {
            int difference = syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam2PlayersOnPoint - syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam1PlayersOnPoint;
            captureSpeedMultiplier = 1 + (difference - 1) * captureSpeedMultiplierPerExtraPlayer;
        }
    }

    /// <summary>
    /// Sets the owner only for the two known team numbers. In every case it zeroes progress,
    /// publishes a fresh snapshot so clients snap to 0, restarts the score timer and asks the
    /// manager whether the match should end.
    /// </summary>
    [Server] public void setPointCapturedByTeam(short teamNumber)    //1 is team 1, 2 is team 2.
    {
        if (teamNumber == FinalSettings.team1Number)
        {
            syncVar_pointCapturedByTeamNumber = FinalSettings.team1Number;
        }

        if (teamNumber == FinalSettings.team2Number)
        {
            syncVar_pointCapturedByTeamNumber = FinalSettings.team2Number;
        }

        pointCaptureProgress = 0;
        syncVar_Struct_CaptureThePoint_PointCaptureData = new Struct_CaptureThePoint_PointCaptureData(NetworkTime.time, pointCaptureProgress, numberOfTeam1PlayersOnPoint, numberOfTeam2PlayersOnPoint);
        // Starting the timer at capture time means the first score arrives one full gain interval
        // after capturing, not immediately.
        lastScoreGainedTime = Time.time;

        captureThePointManager.checkIfMatchShouldEnd();
    }
    /// <summary>
    /// Adds the configured score to the owner once per gainScoreFrequency seconds of Time.time.
    /// fixedUpdate calls it only while the point has an owner.
    /// </summary>
    [Server] public void updatePointTeamScores()
    {
        if (Time.time >= lastScoreGainedTime + GameSettingsManager.getCurrentGameSettings().captureThePoint_teamScore_gainScoreFrequency)
        {
            if (syncVar_pointCapturedByTeamNumber == FinalSettings.team1Number)
            {
                captureThePointManager.addTeamScore(FinalSettings.team1Number, GameSettingsManager.getCurrentGameSettings().captureThePoint_teamScore_gain);
            }
            else if (syncVar_pointCapturedByTeamNumber == FinalSettings.team2Number)
            {
                captureThePointManager.addTeamScore(FinalSettings.team2Number, GameSettingsManager.getCurrentGameSettings().captureThePoint_teamScore_gain);
            }
            lastScoreGainedTime = Time.time;
        }
    }

    [Server] public void Set_unlock_point_Server()
    {
        syncVar_isPointLocked = false;
    }

    /// <summary>
    /// Sizes the sprite to the collider's diameter so the visible circle matches the trigger area.
    /// Example: radius 1.5 gives scale 3.
    /// </summary>
    public void setVisualSizeAndPosition()
    {
        sprite_captureThePointCircle.transform.localScale = new Vector3(circleCollider2D.radius * 2f, circleCollider2D.radius * 2f, 1f);
    }

    /// <summary>
    /// If the capture-the-point manager doesn't exist yet, the point is parked in the objective
    /// manager's temporary list instead.
    /// </summary>
    public void addSelfToCaptureThePointManagerList()
    {
        if(GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager() != null)
        {
            GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager().addCaptureThePoint_Point_to_list(this);
        }
        else
        {
            GameMaster.GM.getGameManager().gameObjectiveManager.addCaptureThePoint_Point_to_temporary_list(this);
        }
    }

    /// <summary>
    /// Ignores a null engine, one without a fixture, or one whose fixture is destroyed. Sorts by
    /// the ship's team number, skips duplicates and drops engines whose team is neither team.
    /// </summary>
    [Server] public void addShipFixture_Engine_to_list(ShipFixture_Engine shipFixture_Engine)
    {
        if (shipFixture_Engine == null) return;
        if (shipFixture_Engine.shipFixture == null) return;
        if (shipFixture_Engine.shipFixture.isDestroyed) return;

        if (shipFixture_Engine.shipFixture.shipBody.ship.shipTeamNumber == FinalSettings.team1Number)
        {
            if (list_team1PlayersOnPoint.Contains(shipFixture_Engine)) return;
            list_team1PlayersOnPoint.Add(shipFixture_Engine);
        }
        else if (shipFixture_Engine.shipFixture.shipBody.ship.shipTeamNumber == FinalSettings.team2Number)
        {
            if (list_team2PlayersOnPoint.Contains(shipFixture_Engine)) return;
            list_team2PlayersOnPoint.Add(shipFixture_Engine);
        }
    }

    /// <summary>
    /// Removes the engine from whichever team list holds it; an engine on neither list is a no-op.
    /// </summary>
    [Server] public void removeShipFixture_Engine_from_list(ShipFixture_Engine shipFixture_Engine)
    {
        if (list_team1PlayersOnPoint.Contains(shipFixture_Engine))
        {
            list_team1PlayersOnPoint.Remove(shipFixture_Engine);
        }
        else if (list_team2PlayersOnPoint.Contains(shipFixture_Engine))
        {
            list_team2PlayersOnPoint.Remove(shipFixture_Engine);
        }

    }

    /// <summary>
    /// Must run once per point on the server; each call takes the next shared counter value, so the
    /// order of server starts decides the letters.
    /// </summary>
    [Server]
    public void set_point_identificationNumber()
    {
        STATIC_IDENTIFICATION_NUMBER_COUNTER++;
        syncVar_identificationNumber = STATIC_IDENTIFICATION_NUMBER_COUNTER;
    }

    public Struct_CaptureThePoint_PointCaptureData getSyncVar_Struct_CaptureThePoint_PointCaptureData()
    {
        return syncVar_Struct_CaptureThePoint_PointCaptureData;
    }

    public short getSyncVar_pointCapturedByTeamNumber()
    {
        return syncVar_pointCapturedByTeamNumber;
    }
    public float getPointCaptureProgress()
    {
        return pointCaptureProgress;
    }
    public bool getSyncVar_isPointLocked()
    {
        return syncVar_isPointLocked;
    }

    /// <summary>
    /// Attaching the UI immediately asks it to decide whether the progress bar should show. The
    /// argument must not be null.
    /// </summary>
    public void setCaptureThePoint_PointUI(CaptureThePoint_PointUI captureThePoint_PointUI)
    {
        this.captureThePoint_PointUI = captureThePoint_PointUI;
        captureThePoint_PointUI.checkIfPointCaptureProgressBarShouldShow();
    }

    public string getPoint_identificationLetter()
    {
        return point_identificationLetter;
    }

    /// <summary>
    /// The letter may still be null here if the identification hook hasn't run yet. The hook
    /// re-sends the letter once the arrow is set.
    /// </summary>
    public void setCompassArrow(CompassArrow compassArrow)
    {
        this.compassArrow = compassArrow;
        compassArrow.set_centerIcon_text(point_identificationLetter);
    }

    public CircleCollider2D get_CaptureThePoint_Point_CircleCollider()
    {
        return circleCollider2D;
    }

    /// <summary>
    /// True only when both teams have at least one ship according to the synced snapshot; this
    /// triggers the contested speed penalty.
    /// </summary>
    public bool Get_isPointContested()
    {
        if (syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam1PlayersOnPoint > 0 && syncVar_Struct_CaptureThePoint_PointCaptureData.numberOfTeam2PlayersOnPoint > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Overrides the settings value read in Awake. update_timeUntilPointUnlocks uses this field, so
    /// the change affects the countdown.
    /// </summary>
    public void Set_time_it_takes_to_unlock_point_from_game_starts(float time_it_takes_to_unlock_point_from_game_starts)
    {
        this.time_it_takes_to_unlock_point_from_game_starts = time_it_takes_to_unlock_point_from_game_starts;
    }

    /// <summary>
    /// Reads the server-only counts, so a pure client gets 0. An unknown team number also gives 0.
    /// </summary>
    public byte Get_number_of_enemy_players_on_point(int friendly_team_number)
    {
        if(friendly_team_number == FinalSettings.team1Number)
        {
            return numberOfTeam2PlayersOnPoint;
        }
        else if(friendly_team_number == FinalSettings.team2Number)
        {
            return numberOfTeam1PlayersOnPoint;
        }
        else
        return 0;
    }

    /// <summary>
    /// Also uses the server-only counts. An unknown team number logs an error and returns false.
    /// </summary>
    public bool Get_is_there_more_friendly_players_on_point_than_enemies(int friendly_team_number)
    {
        if (friendly_team_number == FinalSettings.team1Number)
        {
            return numberOfTeam1PlayersOnPoint > numberOfTeam2PlayersOnPoint;
        }
        else if (friendly_team_number == FinalSettings.team2Number)
        {
            return numberOfTeam2PlayersOnPoint > numberOfTeam1PlayersOnPoint;
        }
        else
        {
            Debug.LogError("[CaptureThePoint_Point] invalid friendly_team_number");
            return false;
        }
    }
}
