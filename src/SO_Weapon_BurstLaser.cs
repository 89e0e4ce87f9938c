/*
 * Weapon asset for the burst laser. Set attaches a Weapon_BurstLaser component to the fixture's
 * weapon-script object and selects it, and Remove reverses both steps.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SO_Weapon_BurstLaser", menuName = "ScriptableObjects/Weapons/SO_Weapon_BurstLaser")]
public class SO_Weapon_BurstLaser : SO_WeaponBase
{
    public override void Set_WeaponScript_to_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        Weapon_BurstLaser newWeaponScript = shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().AddComponent<Weapon_BurstLaser>();
        shipFixture_Weapon.Set_iWeapon_selected_weapon(newWeaponScript);
    }
    public override void Remove_WeaponScript_from_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        shipFixture_Weapon.Set_iWeapon_selected_weapon(null);
        // GetComponent returns a single matching component, so calling Set twice leaves a second
        // one behind after one Remove.
        Destroy(shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().GetComponent<Weapon_BurstLaser>());
    }
}
