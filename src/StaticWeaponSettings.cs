/// <summary>
/// Looks up a weapon's base settings entry by item ID in the current or a given GameSettings, and
/// exposes single fields of it through static getters. Every getter without a settings argument
/// goes through the current-settings lookup, which delegates to the specified one. Slot-dependent
/// getters divide a weapon block value by ten to get its slot ID, treating left and right side
/// mounts apart from top mounts. An unknown slot logs an error and returns a zero vector or -1; an
/// unknown weapon ID yields a freshly constructed settings entry.
/// </summary>
public class StaticWeaponSettings
{
    public static int WEAPON_LIST_SIZE = 16;

    public static Struct_Settings_Weapon getStruct_Weapon_BaseSettings_from_Current_Game_Settings(int weaponID)
    {
        // Reads whatever GameSettingsManager currently returns, so a change of active settings
        // shows on the next call.
        return getStruct_Weapon_BaseSettings_from_Specified_Game_Settings(weaponID, GameSettingsManager.getCurrentGameSettings());
    }

    public static Struct_Settings_Weapon getStruct_Weapon_BaseSettings_from_Specified_Game_Settings(int weaponID, GameSettings gameSettings)
    {
        // IDs are compared in order and the first match wins.
        if (weaponID == FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID)
            return gameSettings.weapon_NoWeapon.baseSettings;
        else if (weaponID == FinalSettings.weapon_LaserGun_itemID)
            return gameSettings.weapon_BurstLaser.baseSettings;
        else if (weaponID == FinalSettings.weapon_MissileLauncher_itemID)
            return gameSettings.weapon_MissileLauncher.baseSettings;
        else if (weaponID == FinalSettings.weapon_IONCannon_itemID)
            return gameSettings.weapon_IONCannon.baseSettings;
        else if (weaponID == FinalSettings.weapon_super_chargedLaserBeam_itemID)
            return gameSettings.weapon_ChargedLaserBeam.baseSettings;
        else if (weaponID == FinalSettings.weapon_BlackHoleBomb_itemID)
            return gameSettings.weapon_BlackHoleBomb.baseSettings;
        else if (weaponID == FinalSettings.weapon_MineDeployer_HE_itemID)
            return gameSettings.weapon_MineDeployer_HE.baseSettings;
        else if (weaponID == FinalSettings.weapon_MineDeployer_ION_itemID)
            return gameSettings.weapon_MineDeployer_ION.baseSettings;
        else if (weaponID == FinalSettings.weapon_FlakCannon_itemID)
            return gameSettings.weapon_FlakCannon.baseSettings;
        else if (weaponID == FinalSettings.weapon_GrapplingHook_itemID)
            return gameSettings.weapon_GrapplingHook.baseSettings;
        else if (weaponID == FinalSettings.weapon_Shockwave_Blaster_itemID)
            return gameSettings.weapon_Shockwave_Blaster.baseSettings;

        // An unmatched ID returns a new settings object rather than an error, so callers get its
        // default field values.
        return new Struct_Settings_Weapon();
    }

    public static UnityEngine.Vector2 getWeapon_base_and_barrel_position_offset(short weaponID, bool isTopMounted)
    {
        // Top and side mounts keep separate offsets in the same settings entry.
        if (isTopMounted)
        {
            return getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).weaponSprite_base_and_barrel_position_offset_topMounted;
        }
        else
        {
            return getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).weaponSprite_base_and_barrel_position_offset_sideMounted;
        }
    }

    public static float getCurrentWeaponSetting_time_changeWeaponSetting_in(int weaponID)
    {
        return getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).changeWeapon_time_in;
    }

    public static float getCurrentWeaponSetting_time_changeWeaponSetting_out(int weaponID)
    {
        return getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).changeWeapon_time_out;
    }

    public static byte getCurrentWeaponSetting_magazineCapacity(int weaponID)
    {
        // Magazine capacity, recharge time, time between shots and cone angle are read through
        // .value; the other settings are plain fields.
        return getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).magazine_capacity.value;
    }

    public static float getCurrentWeaponSetting_time_rechargeAmmo(int weaponID)
    {
        return getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).recharge_ammo_time.value;
    }

    public static float getCurrentWeaponSetting_time_betweenShots(int weaponID)
    {
        return getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).time_between_shots.value;
    }

    public static float getCurrentWeaponSetting_time_chargeProjectileSetting(int weaponID)
    {
        return getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).time_to_charge_projectile;
    }

    public static UnityEngine.Vector2 getCurrentWeaponSetting_base_and_barrel_positionOffset(short weaponID, int weaponBlockInt)
    {
        // Dividing the block value by ten drops the rotation digit to give the slot ID. Both
        // side-mounted slots share the side offset.
        if ((weaponBlockInt / 10) == BlockSettings.weaponSlot_sideMounted_left_topLeft_main || (weaponBlockInt / 10) == BlockSettings.weaponSlot_sideMounted_right_topLeft_main)
        {
            return getWeapon_base_and_barrel_position_offset(weaponID, false);
        }
        else if ((weaponBlockInt / 10) == BlockSettings.weaponSlot_topMounted_topLeft_main)
        {
            return getWeapon_base_and_barrel_position_offset(weaponID, true);
        }
        else
        {
            // Any other slot logs an error and returns (0, 0).
            UnityEngine.Debug.LogError("ERROR StaticWeaponSettings getCurrentWeaponSetting_base_and_barrel_positionOffset()");
            return new UnityEngine.Vector2();
        }
    }

    public static float getCurrentWeaponSetting_temp_weaponBarrelLength(int weaponID, int weaponBlockInt)
    {
        if ((weaponBlockInt / 10) == BlockSettings.weaponSlot_sideMounted_left_topLeft_main || (weaponBlockInt / 10) == BlockSettings.weaponSlot_sideMounted_right_topLeft_main)
        {
            return getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).weapon_barrel_length_side;
        }
        else if ((weaponBlockInt / 10) == BlockSettings.weaponSlot_topMounted_topLeft_main)
        {
            return getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).weapon_barrel_length_top;
        }
        else
        {
            UnityEngine.Debug.LogError("ERROR StaticWeaponSettings getCurrentWeaponSetting_temp_weaponBarrelLength()");
            // -1 stands for an unknown slot.
            return -1;
        }
    }

    public static UnityEngine.Vector2 getCurrentWeaponSetting_AimConeAnglesDegrees(int weaponID, int weaponBlockInt)
    {
        // Cones come back as (min, max) degrees around 180. A 60-degree setting gives (180, 240)
        // for the left side slot, (120, 180) for the right side slot and (150, 210) for the top
        // slot, which splits the angle evenly.
        float angleDegrees = getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).aimCone_angle_in_degrees.value;

        if ((weaponBlockInt / 10) == BlockSettings.weaponSlot_sideMounted_left_topLeft_main || (weaponBlockInt / 10) == BlockSettings.weaponSlot_sideMounted_right_topLeft_main)
        {
            if ((weaponBlockInt / 10) == BlockSettings.weaponSlot_sideMounted_left_topLeft_main)
                return new UnityEngine.Vector2(180, 180 + angleDegrees);
            else if ((weaponBlockInt / 10) == BlockSettings.weaponSlot_sideMounted_right_topLeft_main)
                return new UnityEngine.Vector2(180 - angleDegrees, 180);
        }
        else if ((weaponBlockInt / 10) == BlockSettings.weaponSlot_topMounted_topLeft_main)
        {
            return new UnityEngine.Vector2(180 - angleDegrees / 2, 180 + angleDegrees / 2);
        }

        // Reached only for slots outside the three known kinds.
        UnityEngine.Debug.LogError("ERROR StaticWeaponSettings getCurrentWeaponSetting_AimConeAnglesDegrees()");
        return new UnityEngine.Vector2();
    }
}
