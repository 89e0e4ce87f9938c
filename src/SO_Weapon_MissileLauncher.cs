/*
 * Asset that installs Weapon_MissileLauncher on a ship weapon mount and selects it, or deselects
 * and destroys it when the weapon is removed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SO_Weapon_MissileLauncher", menuName = "ScriptableObjects/Weapons/SO_Weapon_MissileLauncher")]
public class SO_Weapon_MissileLauncher : SO_WeaponBase
{
    public override void Set_WeaponScript_to_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        Weapon_MissileLauncher newWeapon_MissileLauncher = shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().AddComponent<Weapon_MissileLauncher>();
        // Selecting the new component right after adding it keeps the mount's selection on the
        // live weapon script.
        shipFixture_Weapon.Set_iWeapon_selected_weapon(newWeapon_MissileLauncher);
    }

    public override void Remove_WeaponScript_from_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        shipFixture_Weapon.Set_iWeapon_selected_weapon(null);
        Destroy(shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().GetComponent<Weapon_MissileLauncher>());
    }
}
