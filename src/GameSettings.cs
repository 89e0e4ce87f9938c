/*
 * Holds the match rules as one struct of public fields: ship building caps, team sizes,
 * capture-the-point timing and scoring, post-game points, countdowns, map bounds timers, aim
 * cursor scaling, per-weapon settings and terrain physics. Because it is a struct, a default
 * GameSettings has every number zero and every bool false, and assigning it to another variable
 * copies its field values instead of sharing one instance. Nothing here sets defaults or checks
 * ranges, so whatever fills it decides every value that is read.
 */
using UnityEngine;

using pelverio;

public struct GameSettings
{
    #region Game Settings

    /// <summary>
    /// A short, while the per-team caps are bytes, so the total is not bounded by their 0 to 255
    /// range.
    /// </summary>
    public short maxPlayersAllowed;
    public bool isTeamChangeInGameAllowed;

    public int maximumShipWidthAndHeight;
    /// <summary>
    /// A short, unlike the neighbouring int limits, so its largest value is 32767.
    /// </summary>
    public short maximumNumberOfWeaponsAllowed;
    public int maximumNumberOfThrustersAllowed;
    public int maximumNumberOfShieldGeneratorsAllowed;
    public int maximumNumberOfShipSystemsAllowed;
    public int maximumThrusterPowerAllowed;
    public int maximumShipWeightAllowed;
    public int maximumNumberOfArmoredBlocksPlaced; // if 0 = unlimited
    public int maximumTotalNumberOfBlocksPlaced;

    public Struct_Settings_Server settings_Server;
    public Struct_Settings_GameMode settings_GameMode;

    public bool onPlayerDisconnect_isActivateShipSelfDestruct;
    public bool onPlayerDisconnect_isKickPlayerAfterShipSelfDestruct;

    /// <summary>
    /// Bytes, so each team cap holds 0 to 255; an int cast into it wraps silently by default, for
    /// example (byte)300 gives 44.
    /// </summary>
    public byte maxPlayersIn_Team1;
    public byte maxPlayersIn_Team2;
    public bool isAutoAssignPlayersToTeams;
    public bool isCanPlayersJoinMostCrowdedTeam;

    #region Capture The Point Settings

    public int captureThePoint_point_matchTime;
    public bool isOvertimeEnabled;

    /// <summary>
    /// The only long among the timing fields; the other times here are int or float.
    /// </summary>
    public long captureThePoint_point_unlockTimeFromGameStarts;
    public float captureThePoint_point_captureSpeed;
    public int captureThePoint_point_captureGoal;
    public float captureThePoint_point_captureSpeedMultiplierPerExtraPlayer;

    public int captureThePoint_teamScore_gain;
    public float captureThePoint_teamScore_gainScoreFrequency;
    public Struct_Settings_PowerupArea settings_PowerupArea;
    #endregion

    public bool isCanAssignAndRemoveWeaponFromDestroyedWeaponFixture;

    #region Post Game Points and Stats

    public int bonusPointForMostDamageDone; // teamPoint
    public int bonusPointForAssist; // teamPoint

    public int minPercentageOfDamageDoneToGetAssistPoint;

    public int bonusPointForSoloKill;

    #endregion
    /// <summary>
    /// A byte, so the required count per team ranges from 0 to 255.
    /// </summary>
    public byte min_players_from_each_team_selected_ship_before_game_can_start;
    public float time_countdown_To_ServerStartGame;
    public float time_countdown_To_ServerStartGame_TestShipScene;
    /// <summary>
    /// An int, while the other countdown times are floats, so it holds whole units only.
    /// </summary>
    public int time_from_gameEnd_to_return_to_lobby;

    public float time_fromStartingShipCreationToSpawningShip;
    public float time_playerTotalSpawnInTime; // this can be shorter if the player is the only one spawning

    public float maxTimeBetweenContinousDamage; // used for testing hit reasons

    public float time_outsideMapBounds_beforeDestroyed;
    public float time_fromLastTimeOutsideMapBounds_toResetDestroyTimer;


    #region In Game

    public float shipFixtureStandardSize_inMeter;
    public float maxAngularVelocity_ship;
    public float maxLinearVelocity_ship;
    public float shipSpawnPointRadius; // This replaces the event data one to save bandwidth

    #region Aim Cursor

    public float aimCursor_startScale;
    public float aimCursor_minScale;
    public float aimCursor_maxScale;
    public float aimCursor_scalingValue;
    #endregion

    public Struct_Settings_Bots settings_Bots;
    public Struct_Settings_Ships settings_Ship;

    #region Weapons

    public bool isShowWeaponBlockVisualsForAllShips;

    public bool isHideWeaponBlockVisualsWhenFullAmmo;

    public float weaponBarrelAimConeAngleDegrees;
    public float aimCursorExtraAngleFromMinMaxToRotateWeapon;

    public float barrelRotationLerpSpeed;
    public float timeWithNoTargetToResetRotation;


    public float time_projectile_timeToIgnoreOwnerWeaponFixtureAfterSpawned;

    public bool isRemoveWeaponPickupsAfterFiring;

    /// <summary>
    /// False in a default-constructed struct, as is every bool in this struct.
    /// </summary>
    public bool isFriendlyFireEnabled;
    #region Weapon Settings
    public Struct_Settings_Weapon_NoWeapon weapon_NoWeapon;
    public Struct_Settings_Weapon_BurstLaser weapon_BurstLaser;
    public Struct_Settings_Weapon_MissileLauncher weapon_MissileLauncher;
    public Struct_Settings_Weapon_IONCannon weapon_IONCannon;
    public Struct_Settings_Weapon_ChargedLaserBeam weapon_ChargedLaserBeam;
    public Struct_Settings_Weapon_BlackHoleBomb weapon_BlackHoleBomb;
    public Struct_Settings_Weapon_MineDeployer_HE weapon_MineDeployer_HE;
    public Struct_Settings_Weapon_MineDeployer_ION weapon_MineDeployer_ION;
    public Struct_Settings_Weapon_FlakCannon weapon_FlakCannon;
    public Struct_Settings_Weapon_GrapplingHook weapon_GrapplingHook;
    public Struct_Settings_Weapon_Shockwave_Blaster weapon_Shockwave_Blaster;
    #endregion
    #endregion

    #region Terrain

    /// <summary>
    /// Drag, density, friction and bounciness values for terrain physics; in a default struct all
    /// are zero.
    /// </summary>
    public float dynamicTerrain_linearDrag;
    public float dynamicTerrain_angularDrag;
    public float asteroidDensity;
    public float asteroidFriction;
    public float asteroidBounciness;

    #endregion

    #endregion

    #endregion
}
