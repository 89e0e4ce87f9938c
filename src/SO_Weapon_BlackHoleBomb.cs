/*
 * Weapon asset for the black hole bomb. Set adds a Weapon_BlackHoleBomb component to the fixture's
 * script-holder object and registers it as the selected weapon. Remove clears that selection
 * before destroying the component, so the fixture keeps no reference to it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SO_Weapon_BlackHoleBomb", menuName = "ScriptableObjects/Weapons/SO_Weapon_BlackHoleBomb")]
public class SO_Weapon_BlackHoleBomb : SO_WeaponBase
{
    public override void Set_WeaponScript_to_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        Weapon_BlackHoleBomb newWeaponScript = shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().AddComponent<Weapon_BlackHoleBomb>();
        shipFixture_Weapon.Set_iWeapon_selected_weapon(newWeaponScript);
    }
    public override void Remove_WeaponScript_from_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        shipFixture_Weapon.Set_iWeapon_selected_weapon(null);
        Destroy(shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().GetComponent<Weapon_BlackHoleBomb>());
    }
}
