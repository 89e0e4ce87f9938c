using UnityEngine;

/// <summary>
/// Pairs a weapon fixture index with the weapon ID chosen for it, both kept to one byte each so
/// each value ranges from 0 to 255.
/// </summary>
public readonly struct Struct_WeaponFixtureWeaponID
{
    public readonly byte weaponFixtureIndex;
    public readonly byte weaponFixtureWeaponID;

    public Struct_WeaponFixtureWeaponID(byte weaponFixtureIndex, byte weaponFixtureWeaponID)
    {
        this.weaponFixtureIndex = weaponFixtureIndex;
        this.weaponFixtureWeaponID = weaponFixtureWeaponID;
    }
}
