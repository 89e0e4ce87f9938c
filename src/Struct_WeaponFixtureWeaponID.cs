/*
 * Pairs a weapon fixture index with a weapon ID, each stored as a byte ranging from 0 to 255.
 */
using UnityEngine;

public struct Struct_WeaponFixtureWeaponID
{
    public byte weaponFixtureIndex;
    public byte weaponFixtureWeaponID;

    public Struct_WeaponFixtureWeaponID(byte weaponFixtureIndex, byte weaponFixtureWeaponID)
    {
        this.weaponFixtureIndex = weaponFixtureIndex;
        this.weaponFixtureWeaponID = weaponFixtureWeaponID;
    }
}
