/*
 * Asset that equips a ship weapon mount with Weapon_MineDeployer_HE by adding and selecting the
 * component, and unequips it by clearing the selection and destroying it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SO_Weapon_MineDeployer_HE", menuName = "ScriptableObjects/Weapons/SO_Weapon_MineDeployer_HE")]
public class SO_Weapon_MineDeployer_HE : SO_WeaponBase
{
    public override void Set_WeaponScript_to_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        // AddComponent creates a new instance on every call, while Remove destroys only the first
        // one GetComponent finds.
        Weapon_MineDeployer_HE newWeapon_MineDeployer_HE = shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().AddComponent<Weapon_MineDeployer_HE>();
        shipFixture_Weapon.Set_iWeapon_selected_weapon(newWeapon_MineDeployer_HE);
    }

    public override void Remove_WeaponScript_from_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        shipFixture_Weapon.Set_iWeapon_selected_weapon(null);
        Destroy(shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().GetComponent<Weapon_MineDeployer_HE>());
    }
}
