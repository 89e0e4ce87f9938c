/*
 * Weapon asset that equips and unequips the grappling hook on a ship weapon mount. Equipping adds
 * a Weapon_GrapplingHook component and selects it; removing clears the selection, then destroys
 * that component.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SO_Weapon_GrapplingHook", menuName = "ScriptableObjects/Weapons/SO_Weapon_GrapplingHook")]
public class SO_Weapon_GrapplingHook : SO_WeaponBase
{
    public override void Set_WeaponScript_to_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        Weapon_GrapplingHook newWeapon_Weapon_GrapplingHook = shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().AddComponent<Weapon_GrapplingHook>();
        shipFixture_Weapon.Set_iWeapon_selected_weapon(newWeapon_Weapon_GrapplingHook);
    }

    public override void Remove_WeaponScript_from_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        shipFixture_Weapon.Set_iWeapon_selected_weapon(null);
        // Unity defers Destroy to the end of the frame.
        Destroy(shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().GetComponent<Weapon_GrapplingHook>());
    }
}
