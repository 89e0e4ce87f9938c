/*
 * Weapon asset for the charged laser beam. Set adds a Weapon_ChargedLaserBeam component to the
 * object the fixture keeps weapon scripts on and hands it to the fixture as its selected weapon.
 * Remove clears that selection and then destroys the component, undoing Set.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SO_Weapon_ChargedLaserBeam", menuName = "ScriptableObjects/Weapons/SO_Weapon_ChargedLaserBeam")]
public class SO_Weapon_ChargedLaserBeam : SO_WeaponBase
{
    public override void Set_WeaponScript_to_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        Weapon_ChargedLaserBeam newWeaponScript = shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().AddComponent<Weapon_ChargedLaserBeam>();
        shipFixture_Weapon.Set_iWeapon_selected_weapon(newWeaponScript);
    }
    public override void Remove_WeaponScript_from_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        shipFixture_Weapon.Set_iWeapon_selected_weapon(null);
        Destroy(shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().GetComponent<Weapon_ChargedLaserBeam>());
    }
}
