/*
 * Weapon asset for the flak cannon. It pairs the shared prefab getters with Set, which adds a
 * Weapon_FlakCannon component to the fixture's script object and selects it, and with Remove,
 * which clears the selection and destroys that component.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SO_Weapon_FlakCannon", menuName = "ScriptableObjects/Weapons/SO_Weapon_FlakCannon")]
public class SO_Weapon_FlakCannon : SO_WeaponBase
{
    public override void Set_WeaponScript_to_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        Weapon_FlakCannon newWeaponScript = shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().AddComponent<Weapon_FlakCannon>();
        shipFixture_Weapon.Set_iWeapon_selected_weapon(newWeaponScript);
    }
    public override void Remove_WeaponScript_from_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        shipFixture_Weapon.Set_iWeapon_selected_weapon(null);
        Destroy(shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().GetComponent<Weapon_FlakCannon>());
    }
}
