/*
 * Abstract asset type for one weapon kind. It holds the visuals, projectile and optional
 * muzzle-flash prefabs assigned in the editor and hands them out through getters, while each
 * subclass decides how its weapon script is attached to and removed from a ShipFixture_Weapon.
 */
using UnityEngine;

public abstract class SO_WeaponBase : ScriptableObject
{
    [Header("MUST SET THESE IN EDITOR")]
    [SerializeField] private GameObject pf_WeaponVisuals;
    [SerializeField] private GameObject pf_WeaponProjectile;

    [Header("OPTIONAL PREFABS")]
    [SerializeField] private GameObject pf_MuzzleFlash_OPTIONAL;

    public abstract void Set_WeaponScript_to_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon);
    public abstract void Remove_WeaponScript_from_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon);

    public GameObject Get_pf_WeaponVisuals()
    {
        return pf_WeaponVisuals;
    }
    public GameObject Get_pf_WeaponProjectile()
    {
        return pf_WeaponProjectile;
    }
    public GameObject Get_pf_MuzzleFlash_OPTIONAL()
    {
        return pf_MuzzleFlash_OPTIONAL;
    }
}
