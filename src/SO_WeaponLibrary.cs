/*
 * Maps a weapon item ID to the weapon asset assigned in the editor, with one serialized field per
 * weapon kind, so callers can turn a stored ID into the SO_WeaponBase that attaches that weapon's
 * script.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SO_WeaponLibrary", menuName = "ScriptableObjects/SO_WeaponLibrary")]
public class SO_WeaponLibrary : ScriptableObject
{
    [SerializeField] private SO_Weapon_NoWeapon so_Weapon_NoWeapon;
    [SerializeField] private SO_Weapon_BurstLaser so_Weapon_BurstLaser;
    [SerializeField] private SO_Weapon_MissileLauncher so_Weapon_MissileLauncher;
    [SerializeField] private SO_Weapon_IONCannon so_Weapon_IONCannon;
    [SerializeField] private SO_Weapon_ChargedLaserBeam so_Weapon_ChargedLaserBeam;
    [SerializeField] private SO_Weapon_BlackHoleBomb so_Weapon_BlackHoleBomb;
    [SerializeField] private SO_Weapon_GrapplingHook so_Weapon_GrapplingHook;
    [SerializeField] private SO_Weapon_MineDeployer_HE so_Weapon_MineDeployer_HE;
    [SerializeField] private SO_Weapon_MineDeployer_ION so_Weapon_MineDeployer_ION;
    [SerializeField] private SO_Weapon_FlakCannon so_Weapon_FlakCannon;
    [SerializeField] private SO_Weapon_Shockwave_Blaster so_Weapon_Shockwave_Blaster;

    /// <summary>
    /// Compares the ID against the FinalSettings item IDs in turn and returns the field for the
    /// first match, so if two of those IDs were ever equal the earlier branch would win. The
    /// empty-slot ID returns the NoWeapon asset instead of falling through to null.
    /// </summary>
    public SO_WeaponBase Get_SO_WeaponBase_by_Weapon_ID(short weaponID)
    {
        if (weaponID == FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID)
        {
            return so_Weapon_NoWeapon;
        }
        else if (weaponID == FinalSettings.weapon_LaserGun_itemID)
        {
            return so_Weapon_BurstLaser;
        }
        else if (weaponID == FinalSettings.weapon_MissileLauncher_itemID)
        {
            return so_Weapon_MissileLauncher;
        }
        else if (weaponID == FinalSettings.weapon_IONCannon_itemID)
        {
            return so_Weapon_IONCannon;
        }
        else if (weaponID == FinalSettings.weapon_super_chargedLaserBeam_itemID)
        {
            return so_Weapon_ChargedLaserBeam;
        }
        else if (weaponID == FinalSettings.weapon_BlackHoleBomb_itemID)
        {
            return so_Weapon_BlackHoleBomb;
        }
        else if (weaponID == FinalSettings.weapon_GrapplingHook_itemID)
        {
            return so_Weapon_GrapplingHook;
        }
        else if (weaponID == FinalSettings.weapon_MineDeployer_HE_itemID)
        {
            return so_Weapon_MineDeployer_HE;
        }
        else if (weaponID == FinalSettings.weapon_MineDeployer_ION_itemID)
        {
            return so_Weapon_MineDeployer_ION;
        }
        else if (weaponID == FinalSettings.weapon_FlakCannon_itemID)
        {
            return so_Weapon_FlakCannon;
        }
        else if (weaponID == FinalSettings.weapon_Shockwave_Blaster_itemID)
        {
            return so_Weapon_Shockwave_Blaster;
        }

        // Any ID not listed above yields null, including a valid weapon ID that has no field here,
        // so callers must check the result before calling Set or Remove on it.
        return null;
    }
}
