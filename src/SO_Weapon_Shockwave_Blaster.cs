using UnityEngine;
using pelverio;

[CreateAssetMenu(fileName = "SO_Weapon_Shockwave_Blaster", menuName = "ScriptableObjects/Weapons/SO_Weapon_Shockwave_Blaster")]
public class SO_Weapon_Shockwave_Blaster : SO_WeaponBase
{
    public override void Set_WeaponScript_to_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        // The type is fully qualified with the pelverio namespace; the added component is selected
        // on the mount right after it is created.
        pelverio.Weapon_Shockwave_Blaster newWeapon_Shockwave_Blaster = shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().AddComponent<pelverio.Weapon_Shockwave_Blaster>();
        shipFixture_Weapon.Set_iWeapon_selected_weapon(newWeapon_Shockwave_Blaster);
    }

    public override void Remove_WeaponScript_from_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon)
    {
        // Clears the selection before the deferred Destroy, so the mount drops its reference to
        // the blaster immediately.
        shipFixture_Weapon.Set_iWeapon_selected_weapon(null);
        Destroy(shipFixture_Weapon.Get_gameObject_to_put_weaponScripts_on().GetComponent<pelverio.Weapon_Shockwave_Blaster>());
    }
}
