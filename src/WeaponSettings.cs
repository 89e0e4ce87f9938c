/*
 * Serializable data for one weapon. It holds sprite name strings for the side, top and inventory
 * views, a local position offset, and timing, ammo and barrel length values. The magazine capacity
 * and burst count are bytes, so each is limited to 0 to 255.
 */
using UnityEngine;

[System.Serializable]
public class WeaponSettings {
    public string spriteString_weapon_base_side;
    public string spriteString_weapon_barrel_side;
    public string spriteString_weapon_base_top;
    public string spriteString_weapon_barrel_top;
    public string spriteString_weapon_inventory_icon;

    public Vector2 weapon_localPositionOffset;
    public float weapon_rechargeAmmoTime;
    public byte weapon_magazine_capacity;
    public float weapon_timeBetweenShots;
    public float weapon_timeToChargeProjectile;
    public byte weapon_numberOfProjectilesInBurst;
    public float weapon_timeBetweenShotsInBurst;
    public float weapon_reloadTime;
    public float weapon_changeWeaponTime_in;
    public float weapon_changeWeaponTime_out;
    public float weapon_weaponBarrelLength_side;
    public float weapon_weaponBarrelLength_top;
}
