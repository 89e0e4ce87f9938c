/*
 * Keeps one static, process-wide copy of each group of server settings: ten weapon groups plus
 * server, game mode, powerup area, bots and ship. Reset methods refill these copies from the
 * default game settings. Each reset reads the matching member of
 * GameSettingsManager.defaultGameSettings.getGameSettings() and stores what that group's static
 * Copy_Settings returns. One call resets all ten weapon fields together. Every non-weapon group
 * has its own reset method, so one group can be restored while the others keep their current
 * values. Until a reset runs, a field holds its type's default value, because static fields start
 * out default-initialised.
 */
using pelverio;

public static class Static_Local_ServerSettings
{
    /// <summary>
    /// Static state is shared by all code in the process, so a write here is seen by every later
    /// reader; nothing in this class locks or guards these fields.
    /// </summary>
    public static Struct_Networked_ServerSettings_Weapon_BurstLaser struct_Networked_ServerSettings_Weapon_BurstLaser;
    public static Struct_Networked_ServerSettings_Weapon_MissileLauncher struct_Networked_ServerSettings_Weapon_MissileLauncher;
    public static Struct_Networked_ServerSettings_Weapon_IONCannon struct_Networked_ServerSettings_Weapon_IONCannon;
    public static Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam struct_Networked_ServerSettings_Weapon_ChargedLaserBeam;
    public static Struct_Networked_ServerSettings_Weapon_BlackHoleBomb struct_Networked_ServerSettings_Weapon_BlackHoleBomb;
    public static Struct_Networked_ServerSettings_Weapon_GrapplingHook struct_Networked_ServerSettings_Weapon_GrapplingHook;
    public static Struct_Networked_ServerSettings_Weapon_MineDeployer_HE struct_Networked_ServerSettings_Weapon_MineDeployer_HE;
    public static Struct_Networked_ServerSettings_Weapon_MineDeployer_ION struct_Networked_ServerSettings_Weapon_MineDeployer_ION;
    public static Struct_Networked_ServerSettings_Weapon_FlakCannon struct_Networked_ServerSettings_Weapon_FlakCannon;
    public static Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster struct_Networked_ServerSettings_Weapon_Shockwave_Blaster;

    public static Struct_Networked_ServerSettings_Server struct_Networked_ServerSettings_Server;

    public static Struct_Networked_ServerSettings_GameMode struct_Networked_ServerSettings_GameMode;

    public static Struct_Networked_ServerSettings_PowerupArea struct_Networked_ServerSettings_PowerupArea;

    public static Struct_Networked_ServerSettings_Bots struct_Networked_ServerSettings_Bots;

    public static Struct_Networked_ServerSettings_Ship struct_Networked_ServerSettings_Ship;

    /// <summary>
    /// Touches only the weapon fields; server, game mode, powerup area, bots and ship keep whatever
    /// values they had.
    /// </summary>
    public static void setStaticServerSettings_To_DefaultSettings_Weapons()
    {
        // getGameSettings() is called again for every field, so each line reads the defaults as
        // they are at that moment; the lines write different fields, so their order does not
        // change the result.
        struct_Networked_ServerSettings_Weapon_BurstLaser = Struct_Networked_ServerSettings_Weapon_BurstLaser.Copy_Settings(GameSettingsManager.defaultGameSettings.getGameSettings().weapon_BurstLaser);
        struct_Networked_ServerSettings_Weapon_MissileLauncher = Struct_Networked_ServerSettings_Weapon_MissileLauncher.Copy_Settings(GameSettingsManager.defaultGameSettings.getGameSettings().weapon_MissileLauncher);
        struct_Networked_ServerSettings_Weapon_IONCannon = Struct_Networked_ServerSettings_Weapon_IONCannon.Copy_Settings(GameSettingsManager.defaultGameSettings.getGameSettings().weapon_IONCannon);
        struct_Networked_ServerSettings_Weapon_ChargedLaserBeam = Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam.Copy_Settings(GameSettingsManager.defaultGameSettings.getGameSettings().weapon_ChargedLaserBeam);
        struct_Networked_ServerSettings_Weapon_BlackHoleBomb = Struct_Networked_ServerSettings_Weapon_BlackHoleBomb.Copy_Settings(GameSettingsManager.defaultGameSettings.getGameSettings().weapon_BlackHoleBomb);
        struct_Networked_ServerSettings_Weapon_GrapplingHook = Struct_Networked_ServerSettings_Weapon_GrapplingHook.Copy_Settings(GameSettingsManager.defaultGameSettings.getGameSettings().weapon_GrapplingHook);
        struct_Networked_ServerSettings_Weapon_MineDeployer_HE = Struct_Networked_ServerSettings_Weapon_MineDeployer_HE.Copy_Settings(GameSettingsManager.defaultGameSettings.getGameSettings().weapon_MineDeployer_HE);
        struct_Networked_ServerSettings_Weapon_MineDeployer_ION = Struct_Networked_ServerSettings_Weapon_MineDeployer_ION.Copy_Settings(GameSettingsManager.defaultGameSettings.getGameSettings().weapon_MineDeployer_ION);
        struct_Networked_ServerSettings_Weapon_FlakCannon = Struct_Networked_ServerSettings_Weapon_FlakCannon.Copy_Settings(GameSettingsManager.defaultGameSettings.getGameSettings().weapon_FlakCannon);
        struct_Networked_ServerSettings_Weapon_Shockwave_Blaster = Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster.Copy_Settings(GameSettingsManager.defaultGameSettings.getGameSettings().weapon_Shockwave_Blaster);
    }
    /// <summary>
    /// Unlike the weapon fields, the non-weapon groups read settings_-prefixed members of the
    /// defaults.
    /// </summary>
    public static void setStaticServerSettings_To_DefaultSettings_Server()
    {
        struct_Networked_ServerSettings_Server = Struct_Networked_ServerSettings_Server.Copy_Settings(GameSettingsManager.defaultGameSettings.getGameSettings().settings_Server);
    }
    /// <summary>
    /// Restores only the game mode group.
    /// </summary>
    public static void setStaticServerSettings_To_DefaultSettings_GameMode()
    {
        struct_Networked_ServerSettings_GameMode = Struct_Networked_ServerSettings_GameMode.Copy_Settings(GameSettingsManager.defaultGameSettings.getGameSettings().settings_GameMode);
    }
    public static void setStaticServerSettings_To_DefaultSettings_PowerupArea()
    {
        struct_Networked_ServerSettings_PowerupArea = Struct_Networked_ServerSettings_PowerupArea.Copy_Settings(GameSettingsManager.defaultGameSettings.getGameSettings().settings_PowerupArea);
    }
    /// <summary>
    /// Restores only the bots group; the ship group below has a separate reset.
    /// </summary>
    public static void setStaticServerSettings_To_DefaultSettings_Bots()
    {
        struct_Networked_ServerSettings_Bots = Struct_Networked_ServerSettings_Bots.Copy_Settings(GameSettingsManager.defaultGameSettings.getGameSettings().settings_Bots);
    }
    public static void setStaticServerSettings_To_DefaultSettings_Ship()
    {
        struct_Networked_ServerSettings_Ship = Struct_Networked_ServerSettings_Ship.Copy_Settings(GameSettingsManager.defaultGameSettings.getGameSettings().settings_Ship);
    }


}
