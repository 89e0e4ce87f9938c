/*
 * Keeps the game settings in use as shared static state, with bound pairs for each adjustable
 * value. currentGameSettings is the value getCurrentGameSettings hands out, and it changes only
 * through three setters. The default setter builds a fresh DefaultSettings and takes its settings.
 * The test-ship setter starts the same way, then raises every weapon's starting count and turns
 * off its pickup flag. The server setter adopts whatever object it is given. Until one of these
 * runs, currentGameSettings is still the null default of a static reference field.
 */
using UnityEngine;

public static class GameSettingsManager
{
    /// <summary>
    /// Assigned only by setCurrentGameSettings_to_DefaultSettings; the other methods build their
    /// own local DefaultSettings and leave this field unchanged.
    /// </summary>
    public static DefaultSettings defaultGameSettings;
    public static GameSettings localServerSettings;
    /// <summary>
    /// Readers get null until one of the three setters below has run at least once.
    /// </summary>
    public static GameSettings currentGameSettings;

    /// <summary>
    /// Read at the time setCurrentGameSettings_to_TestShipSceneSettings runs, so it must be set
    /// before that call to take effect.
    /// </summary>
    public static bool static_isNoWeaponCooldowns_inTestShipScene = false;

    /// <summary>
    /// Each MinValue/MaxValue pair shares one numeric type, so a bound can only be as fine as that
    /// type allows: byte and ushort bounds are whole numbers, while float pairs allow fractions.
    /// </summary>
    public static byte static_maxPlayersInServer_MinValue = 1;
    public static byte static_maxPlayersInServer_MaxValue = 20;

    public static ushort static_matchTime_minutes_MinValue = 5;
    public static ushort static_matchTime_minutes_MaxValue = 60;


    public static ushort static_shipRespawnTime_MinValue = 5;
    public static ushort static_shipRespawnTime_MaxValue = 60;

    public static ushort static_shipThrusterPower_MinValue = 10;
    public static ushort static_shipThrusterPower_MaxValue = 1000;

    public static ushort static_shipShieldGeneratorHealth_MinValue = 100;
    public static ushort static_shipShieldGeneratorHealth_MaxValue = 10000;

    public static float static_shipShieldGeneratorRechargeTime_MinValue = 1;
    public static float static_shipShieldGeneratorRechargeTime_MaxValue = 30;

    public static float static_shipRadarRange_MinValue = 20.0f;
    public static float static_shipRadarRange_MaxValue = 300.0f;

    public static ushort static_shipCollisionDamage_MinValue = 0;
    public static ushort static_shipCollisionDamage_MaxValue = 1000;


    /// <summary>
    /// The two item pickup area bounds differ only in their lower end, 10 against 1; both top out
    /// at 600.
    /// </summary>
    public static ushort static_itemPickupAreaSpawnInterval_MinValue = 10;
    public static ushort static_itemPickupAreaSpawnInterval_MaxValue = 600;

    public static ushort static_itemPickupAreaDespawnTime_MinValue = 1;
    public static ushort static_itemPickupAreaDespawnTime_MaxValue = 600;

    public static byte static_numberOfStartingWeapons_MinValue = 0;
    /// <summary>
    /// The test-ship setter writes this MaxValue, 10, into every weapon's starting count.
    /// </summary>
    public static byte static_numberOfStartingWeapons_MaxValue = 10;

    public static byte static_weapon_BurstLaser_MagazineCapacity_MinValue = 1;
    public static byte static_weapon_BurstLaser_MagazineCapacity_MaxValue = 10;
    /// <summary>
    /// BurstLaser timing bounds are floats, so values such as 0.1 can be kept.
    /// </summary>
    public static float static_weapon_BurstLaser_RechargeAmmoTime_MinValue = 0.1f;
    public static float static_weapon_BurstLaser_RechargeAmmoTime_MaxValue = 5;
    public static float static_weapon_BurstLaser_TimeBetweenShots_MinValue = 0.1f;
    public static float static_weapon_BurstLaser_TimeBetweenShots_MaxValue = 5;
    public static short static_weapon_BurstLaser_ProjectileDamage_MinValue = 1;
    public static short static_weapon_BurstLaser_ProjectileDamage_MaxValue = 1000;

    public static byte static_weapon_MissileLauncher_MagazineCapacity_MinValue = 1;
    public static byte static_weapon_MissileLauncher_MagazineCapacity_MaxValue = 10;
    public static float static_weapon_MissileLauncher_RechargeAmmoTime_MinValue = 0.5f;
    public static float static_weapon_MissileLauncher_RechargeAmmoTime_MaxValue = 30;
    public static float static_weapon_MissileLauncher_TimeBetweenShots_MinValue = 0.5f;
    public static float static_weapon_MissileLauncher_TimeBetweenShots_MaxValue = 30;
    public static short static_weapon_MissileLauncher_ProjectileDamage_MinValue = 50;
    public static short static_weapon_MissileLauncher_ProjectileDamage_MaxValue = 2000;
    public static short static_weapon_MissileLauncher_DamageRadius_MinValue = 1;
    public static short static_weapon_MissileLauncher_DamageRadius_MaxValue = 50;
    public static ushort static_weapon_MissileLauncher_ImpulsePower_MinValue = 1;
    public static ushort static_weapon_MissileLauncher_ImpulsePower_MaxValue = 20000;
    public static ushort static_weapon_MissileLauncher_ImpulseRadius_MinValue = 1;
    public static ushort static_weapon_MissileLauncher_ImpulseRadius_MaxValue = 100;

    public static byte static_weapon_IONCannon_MagazineCapacity_MinValue = 1;
    public static byte static_weapon_IONCannon_MagazineCapacity_MaxValue = 10;
    /// <summary>
    /// IONCannon timing bounds are ushort, so unlike BurstLaser's 0.1 to 5 float range they cannot
    /// hold fractions.
    /// </summary>
    public static ushort static_weapon_IONCannon_RechargeAmmoTime_MinValue = 1;
    public static ushort static_weapon_IONCannon_RechargeAmmoTime_MaxValue = 120;
    public static ushort static_weapon_IONCannon_TimeBetweenShots_MinValue = 1;
    public static ushort static_weapon_IONCannon_TimeBetweenShots_MaxValue = 120;
    public static short static_weapon_IONCannon_ProjectileDamage_MinValue = 100;
    public static short static_weapon_IONCannon_ProjectileDamage_MaxValue = 10000;
    public static ushort static_weapon_IONCannon_DamageRadius_MinValue = 1;
    public static ushort static_weapon_IONCannon_DamageRadius_MaxValue = 30;

    public static byte static_weapon_SuperChargedLaserBeam_MagazineCapacity_MinValue = 1;
    public static byte static_weapon_SuperChargedLaserBeam_MagazineCapacity_MaxValue = 10;
    public static ushort static_weapon_SuperChargedLaserBeam_RechargeAmmoTime_MinValue = 1;
    public static ushort static_weapon_SuperChargedLaserBeam_RechargeAmmoTime_MaxValue = 120;
    public static ushort static_weapon_SuperChargedLaserBeam_TimeBetweenShots_MinValue = 1;
    public static ushort static_weapon_SuperChargedLaserBeam_TimeBetweenShots_MaxValue = 120;
    public static ushort static_weapon_SuperChargedLaserBeam_BeamDamage_MinValue = 100;
    public static ushort static_weapon_SuperChargedLaserBeam_BeamDamage_MaxValue = 10000;

    public static byte static_weapon_BlackHoleBomb_MagazineCapacity_MinValue = 1;
    public static byte static_weapon_BlackHoleBomb_MagazineCapacity_MaxValue = 10;
    public static ushort static_weapon_BlackHoleBomb_RechargeAmmoTime_MinValue = 1;
    public static ushort static_weapon_BlackHoleBomb_RechargeAmmoTime_MaxValue = 120;
    public static ushort static_weapon_BlackHoleBomb_TimeBetweenShots_MinValue = 1;
    public static ushort static_weapon_BlackHoleBomb_TimeBetweenShots_MaxValue = 120;

    /// <summary>
    /// The BlackHoleBomb hole radii are float, while its duration and pull power are ushort.
    /// </summary>
    public static float static_weapon_BlackHoleBomb_Hole_DamageRadius_MinValue = 2f;
    public static float static_weapon_BlackHoleBomb_Hole_DamageRadius_MaxValue = 50f;
    public static ushort static_weapon_BlackHoleBomb_Hole_Duration_MinValue = 5;
    public static ushort static_weapon_BlackHoleBomb_Hole_Duration_MaxValue = 30;

    public static float static_weapon_BlackHoleBomb_Hole_Pull_radius_MinValue = 10;
    public static float static_weapon_BlackHoleBomb_Hole_Pull_radius_MaxValue = 400;
    public static ushort static_weapon_BlackHoleBomb_Hole_Pull_power_MinValue = 1;
    public static ushort static_weapon_BlackHoleBomb_Hole_Pull_power_MaxValue = 2000;




    /// <summary>
    /// Replaces defaultGameSettings with a new DefaultSettings on each call, then points
    /// currentGameSettings at what that object's getGameSettings returns.
    /// </summary>
    public static void setCurrentGameSettings_to_DefaultSettings()
    {
        defaultGameSettings = new DefaultSettings();
        currentGameSettings = defaultGameSettings.getGameSettings();

    }

    /// <summary>
    /// Builds a fresh DefaultSettings that is not stored in defaultGameSettings. It then gives each
    /// of nine weapons a starting count of static_numberOfStartingWeapons_MaxValue (10) and sets
    /// is_weapon_item_pickup to false. The result is published as the current settings.
    /// </summary>
    public static void setCurrentGameSettings_to_TestShipSceneSettings()
    {
        DefaultSettings defaultSettings = new DefaultSettings();
        GameSettings gameSettings = defaultSettings.getGameSettings();

        //weapons
        gameSettings.weapon_BurstLaser.baseSettings.number_of_starting_weapons.value = static_numberOfStartingWeapons_MaxValue;
        gameSettings.weapon_BurstLaser.baseSettings.is_weapon_item_pickup = false;

        // MissileLauncher receives the same two edits as BurstLaser above.
        gameSettings.weapon_MissileLauncher.baseSettings.number_of_starting_weapons.value = static_numberOfStartingWeapons_MaxValue;
        gameSettings.weapon_MissileLauncher.baseSettings.is_weapon_item_pickup = false;

        gameSettings.weapon_IONCannon.baseSettings.number_of_starting_weapons.value = static_numberOfStartingWeapons_MaxValue;
        gameSettings.weapon_IONCannon.baseSettings.is_weapon_item_pickup = false;

        gameSettings.weapon_ChargedLaserBeam.baseSettings.number_of_starting_weapons.value = static_numberOfStartingWeapons_MaxValue;
        gameSettings.weapon_ChargedLaserBeam.baseSettings.is_weapon_item_pickup = false;

        gameSettings.weapon_BlackHoleBomb.baseSettings.number_of_starting_weapons.value = static_numberOfStartingWeapons_MaxValue;
        gameSettings.weapon_BlackHoleBomb.baseSettings.is_weapon_item_pickup = false;

        // GrapplingHook, both mine deployers and Shockwave_Blaster get the same edits even though
        // no bound pairs for them appear above.
        gameSettings.weapon_GrapplingHook.baseSettings.number_of_starting_weapons.value = static_numberOfStartingWeapons_MaxValue;
        gameSettings.weapon_GrapplingHook.baseSettings.is_weapon_item_pickup = false;

        gameSettings.weapon_MineDeployer_HE.baseSettings.number_of_starting_weapons.value = static_numberOfStartingWeapons_MaxValue;
        gameSettings.weapon_MineDeployer_HE.baseSettings.is_weapon_item_pickup = false;

        gameSettings.weapon_MineDeployer_ION.baseSettings.number_of_starting_weapons.value = static_numberOfStartingWeapons_MaxValue;
        gameSettings.weapon_MineDeployer_ION.baseSettings.is_weapon_item_pickup = false;

        gameSettings.weapon_Shockwave_Blaster.baseSettings.number_of_starting_weapons.value = static_numberOfStartingWeapons_MaxValue;
        gameSettings.weapon_Shockwave_Blaster.baseSettings.is_weapon_item_pickup = false;

        // With the flag on, each weapon's recharge_ammo_time takes the value of its own
        // time_between_shots. For example, a weapon with time_between_shots 0.5 ends up with
        // recharge_ammo_time 0.5 as well.
        if (static_isNoWeaponCooldowns_inTestShipScene)
        {
            // The copy runs weapon by weapon, so each weapon keeps its own timing and none takes
            // another's value.
            gameSettings.weapon_BurstLaser.baseSettings.recharge_ammo_time = gameSettings.weapon_BurstLaser.baseSettings.time_between_shots;
            gameSettings.weapon_MissileLauncher.baseSettings.recharge_ammo_time = gameSettings.weapon_MissileLauncher.baseSettings.time_between_shots;
            gameSettings.weapon_IONCannon.baseSettings.recharge_ammo_time = gameSettings.weapon_IONCannon.baseSettings.time_between_shots;
            gameSettings.weapon_ChargedLaserBeam.baseSettings.recharge_ammo_time = gameSettings.weapon_ChargedLaserBeam.baseSettings.time_between_shots;
            gameSettings.weapon_BlackHoleBomb.baseSettings.recharge_ammo_time = gameSettings.weapon_BlackHoleBomb.baseSettings.time_between_shots;
            gameSettings.weapon_GrapplingHook.baseSettings.recharge_ammo_time = gameSettings.weapon_GrapplingHook.baseSettings.time_between_shots;
            gameSettings.weapon_MineDeployer_HE.baseSettings.recharge_ammo_time = gameSettings.weapon_MineDeployer_HE.baseSettings.time_between_shots;
            gameSettings.weapon_MineDeployer_ION.baseSettings.recharge_ammo_time = gameSettings.weapon_MineDeployer_ION.baseSettings.time_between_shots;
            gameSettings.weapon_Shockwave_Blaster.baseSettings.recharge_ammo_time = gameSettings.weapon_Shockwave_Blaster.baseSettings.time_between_shots;
        }

        // Assigned only after all edits, so currentGameSettings switches to the fully edited
        // object in one step.
        currentGameSettings = gameSettings;
    }

    /// <summary>
    /// Stores the given object as it stands. Nothing here checks its values against the
    /// MinValue/MaxValue bounds, and a null argument is stored as null.
    /// </summary>
    public static void setCurrentGameSettings_to_CurrentServerSettings(GameSettings serverSettings)
    {
        currentGameSettings = serverSettings;

        // Logged with a [CLIENT] prefix, as this path takes settings from the server side.
        Debug.Log("[CLIENT] SERVER SETTINGS RECEIVED AND SET");
    }

    /// <summary>
    /// Returns whatever the last setter stored, or null if none has run.
    /// </summary>
    public static GameSettings getCurrentGameSettings()
    {
        return currentGameSettings;
    }

    /// <summary>
    /// Builds a new DefaultSettings per call and touches neither currentGameSettings nor
    /// defaultGameSettings.
    /// </summary>
    public static GameSettings getDefaultSettingsCopy()
    {
        DefaultSettings defaultSettings = new DefaultSettings();
        return defaultSettings.getGameSettings();
    }



}
