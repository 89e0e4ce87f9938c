/*
 * Asset for an empty mount. Equipping only clears the selected weapon and adds nothing, so removal
 * has nothing to destroy.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SO_Weapon_NoWeapon", menuName = "ScriptableObjects/Weapons/SO_Weapon_NoWeapon")]
public class SO_Weapon_NoWeapon : SO_WeaponBase
{
    public override void Set_WeaponScript_to_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        shipFixture_Weapon.Set_iWeapon_selected_weapon(null);
    }

    public override void Remove_WeaponScript_from_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {

    }
}
