using pelverio;

public class DefaultSettings {
    public static bool isTesting = false; // ( testing = true means shorter times fore mapChoice, starting ship creation etc)


    // ========================= GameSettings =========================
    private GameSettings gameSettings;

    /// <summary>
    /// The settings are filled in straight away, so getGameSettings never returns an unfilled
    /// object.
    /// </summary>
    public DefaultSettings() {
        this.gameSettings = new GameSettings();

        // Runs after gameSettings is created, because setSettings writes into it.
        this.setSettings();
    }

    /// <summary>
    /// Calling this again overwrites every listed field with these defaults.
    /// </summary>
    public void setSettings() {
        // Settings for Servers
        this.gameSettings.settings_Server = new Struct_Settings_Server( true );

        // count how many number of 
        this.gameSettings.maximumNumberOfWeaponsAllowed = 4;
        this.gameSettings.maximumNumberOfThrustersAllowed = 24;
        this.gameSettings.maximumNumberOfShieldGeneratorsAllowed = 4;
        this.gameSettings.maximumNumberOfShipSystemsAllowed = 6;
        this.gameSettings.maximumNumberOfArmoredBlocksPlaced = 100;
        this.gameSettings.maximumTotalNumberOfBlocksPlaced = 250;

        // Game mode
        this.gameSettings.settings_GameMode = new Struct_Settings_GameMode( true );

        // Ship behavior setting
        this.gameSettings.onPlayerDisconnect_isActivateShipSelfDestruct = true; // This means that when a client disconnect, we activate the Timer for the Ship Self Destruct.
        this.gameSettings.onPlayerDisconnect_isKickPlayerAfterShipSelfDestruct = true;

        // ============ PLAYERS ASSIGNMENTS SETTINGS ============
        this.gameSettings.maxPlayersIn_Team1 = 5;
        this.gameSettings.maxPlayersIn_Team2 = 5;
        this.gameSettings.isAutoAssignPlayersToTeams = false;
        this.gameSettings.isCanPlayersJoinMostCrowdedTeam = true; // If auto-assign is false, we need to tell the players that they can or can not choose a team with more players than the other.

        // ============ GAMEPLAY SETTINGS ============
        this.gameSettings.captureThePoint_point_matchTime = 900;
        this.gameSettings.isOvertimeEnabled = true;
        this.gameSettings.captureThePoint_point_unlockTimeFromGameStarts = 30;
        // For example, one player at 10 per second reaches the goal of 100 in 10 seconds; two
        // players add 0.25, giving 12.5 per second and 8 seconds.
        this.gameSettings.captureThePoint_point_captureSpeed = 10f; // how many capture points do the players get in 1 second for each player that is in the area.
        this.gameSettings.captureThePoint_point_captureGoal = 100; // how many capture points does the players need to take control of the Capture The Point
        this.gameSettings.captureThePoint_point_captureSpeedMultiplierPerExtraPlayer = 0.25f; // each player that not is the first, adds capture speed.
        this.gameSettings.captureThePoint_teamScore_gain = 1; // how many score points the team gets each time it scores
        this.gameSettings.captureThePoint_teamScore_gainScoreFrequency = 1f; // how often does the team get a score ( 1 point in this case )


        // ============ POWERUP AREA ============
        this.gameSettings.settings_PowerupArea = new Struct_Settings_PowerupArea( true );


        // ============ WEAPON SETTINGS ============
        this.gameSettings.isCanAssignAndRemoveWeaponFromDestroyedWeaponFixture = false;


        // ============ GAME MATCH TIME SETTINGS ============
        if ( isTesting ) {
            this.gameSettings.min_players_from_each_team_selected_ship_before_game_can_start = 0;
        } else {
            this.gameSettings.min_players_from_each_team_selected_ship_before_game_can_start = 0;
        }

        // isTesting is static and read here, so it has to be set before the DefaultSettings
        // constructor runs.
        if ( isTesting ) {
            this.gameSettings.time_countdown_To_ServerStartGame = 5f;
        } else {
            this.gameSettings.time_countdown_To_ServerStartGame = 10f;
        }

        this.gameSettings.time_countdown_To_ServerStartGame_TestShipScene = 0f;

        this.gameSettings.time_from_gameEnd_to_return_to_lobby = 24;
        this.gameSettings.time_fromStartingShipCreationToSpawningShip = 5f;
        this.gameSettings.maxTimeBetweenContinousDamage = 5f;
        this.gameSettings.time_outsideMapBounds_beforeDestroyed = 5f;
        this.gameSettings.time_fromLastTimeOutsideMapBounds_toResetDestroyTimer = 5f; // how many seconds should have been passed since the ship did outside the map before the destroy timer can be reseted.

        this.gameSettings.shipFixtureStandardSize_inMeter = 1.0f; // standard size for 1x1 block
        // Unit is degrees per second, per the comment on this line.
        this.gameSettings.maxAngularVelocity_ship = 1f; // in degree per sec
        this.gameSettings.maxLinearVelocity_ship = 60f; // in meter per sec ( for ship collisions, missiles still uses the regular Rigidbody setting ).
        this.gameSettings.shipSpawnPointRadius = 20; // How large circle will the ships spawnpoint in game be ( should maybe be in ClientSetting )

        // optimized for starsector cursor for mouse, but it is private on the client if someone want to change it.
        this.gameSettings.aimCursor_startScale = 0.5f;
        this.gameSettings.aimCursor_minScale = 0.3f;
        this.gameSettings.aimCursor_maxScale = 3f;
        this.gameSettings.aimCursor_scalingValue = 0.33f;

        // ============ BOT BEHAVIOR SETTINGS ============
        this.gameSettings.settings_Bots = new Struct_Settings_Bots( true );


        // ============ SHIP BEHAVIOR SETTINGS ============
        this.gameSettings.settings_Ship = new Struct_Settings_Ships( true );


        // ============ WEAPON SETTINGS ============
        this.gameSettings.isShowWeaponBlockVisualsForAllShips = false;
        this.gameSettings.isHideWeaponBlockVisualsWhenFullAmmo = true;


        // ==============  weapon_barrelRotationComponent_barrelRotationSpeed2DPhysics_main ==============
        this.gameSettings.weaponBarrelAimConeAngleDegrees = 90f; // how big of an angle should the targeting be, from min and max range ( so below 90 degrees means that you need to be more acurrate to hit the target ), this setting gets divided in halv, and used to update the values in the struct componet called struct_BarrelComponent inside each weapon.
        this.gameSettings.aimCursorExtraAngleFromMinMaxToRotateWeapon = 30f; // how many degrees should the aimCursor wait until it rotates the weapon
        this.gameSettings.barrelRotationLerpSpeed = 20f; // how fast should the barrels rotate to target. 
        this.gameSettings.timeWithNoTargetToResetRotation = 3f;


        // ============ WEAPON PROJECTILE SETTINGS ============
        this.gameSettings.time_projectile_timeToIgnoreOwnerWeaponFixtureAfterSpawned = 0.2f; // projectiles will bypass colliding with the shipFixture of the owner, this will make it collide again after this amount of time.

        // ============ WEAPON SETTINGS ============
        this.gameSettings.isRemoveWeaponPickupsAfterFiring = true;


        // ============ FRIENDLY FIRE SETTINGS ============
        this.gameSettings.isFriendlyFireEnabled = true;



        // ============ NoWeapon ============
        this.gameSettings.weapon_NoWeapon = new Struct_Settings_Weapon_NoWeapon( true );
                        
        
        
        // ============ BurstLaser ============
        this.gameSettings.weapon_BurstLaser = new Struct_Settings_Weapon_BurstLaser( true );

        
        
        // ============ MissileLauncher ============
        this.gameSettings.weapon_MissileLauncher = new Struct_Settings_Weapon_MissileLauncher( true );
        
        
        
        // ============ IONCannon ============
        this.gameSettings.weapon_IONCannon = new Struct_Settings_Weapon_IONCannon( true );

        
        
        // ============ ChargedLaserBeam ============
        this.gameSettings.weapon_ChargedLaserBeam = new Struct_Settings_Weapon_ChargedLaserBeam( true );
        
        
        
        // ============ BlackHoleBomb ============
        this.gameSettings.weapon_BlackHoleBomb = new Struct_Settings_Weapon_BlackHoleBomb( true );
        
        
        
        // ============ MineDeployer_HE ============
        this.gameSettings.weapon_MineDeployer_HE = new Struct_Settings_Weapon_MineDeployer_HE( true );
        
        
        
        // ============ MineDeployer_ION ============
        this.gameSettings.weapon_MineDeployer_ION = new Struct_Settings_Weapon_MineDeployer_ION( true );

        
        
        // ============ FlakCannon ============
        this.gameSettings.weapon_FlakCannon = new Struct_Settings_Weapon_FlakCannon( true );
        

        
        // ============ GrapplingHook ============
        this.gameSettings.weapon_GrapplingHook = new Struct_Settings_Weapon_GrapplingHook( true );
        


        // ============ Shockwave_Blaster ============
        this.gameSettings.weapon_Shockwave_Blaster = new Struct_Settings_Weapon_Shockwave_Blaster( true );



        // ============ TERRAIN : DynamicTerrain ============
        this.gameSettings.dynamicTerrain_linearDrag = 0.0f;
        this.gameSettings.dynamicTerrain_angularDrag = 0.0f;



        // ============ TERRAIN : Asteroid Density, Friction and Bounciness SETTINGS ============
        this.gameSettings.asteroidDensity = 1e+38f; // to avoid super fast moving 
        this.gameSettings.asteroidFriction = 0f;
        this.gameSettings.asteroidBounciness = 0f;
    }

    public GameSettings getGameSettings() {
        return this.gameSettings;
    }
}
