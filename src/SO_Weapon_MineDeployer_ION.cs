/*
 * Asset that equips a ship weapon mount with Weapon_MineDeployer_ION. Set adds the component and
 * selects it; Remove clears the selection and destroys the component.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SO_Weapon_MineDeployer_ION", menuName = "ScriptableObjects/Weapons/SO_Weapon_MineDeployer_ION")]
public class SO_Weapon_MineDeployer_ION : SO_WeaponBase
{
    public override void Set_WeaponScript_to_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        Weapon_MineDeployer_ION newWeapon_MineDeployer_ION = shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().AddComponent<Weapon_MineDeployer_ION>();
        shipFixture_Weapon.Set_iWeapon_selected_weapon(newWeapon_MineDeployer_ION);
    }

    public override void Remove_WeaponScript_from_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        shipFixture_Weapon.Set_iWeapon_selected_weapon(null);
        // Unity defers Destroy to the end of the frame, so the component lingers until then.
        Destroy(shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().GetComponent<Weapon_MineDeployer_ION>());
    }
}
