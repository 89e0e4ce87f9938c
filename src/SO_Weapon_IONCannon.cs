/*
 * Asset that attaches a Weapon_IONCannon component to a ship weapon mount, makes it the selected
 * weapon, and later detaches it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SO_Weapon_IONCannon", menuName = "ScriptableObjects/Weapons/SO_Weapon_IONCannon")]
public class SO_Weapon_IONCannon : SO_WeaponBase
{
    public override void Set_WeaponScript_to_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        Weapon_IONCannon newWeapon_IONCannon = shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().AddComponent<Weapon_IONCannon>();
        shipFixture_Weapon.Set_iWeapon_selected_weapon(newWeapon_IONCannon);
    }

    public override void Remove_WeaponScript_from_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        // The selection is cleared first so the mount stops referring to the component destroyed
        // next.
        shipFixture_Weapon.Set_iWeapon_selected_weapon(null);
        Destroy(shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().GetComponent<Weapon_IONCannon>());
    }
}
