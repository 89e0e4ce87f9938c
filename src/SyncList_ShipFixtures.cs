/*
 * Declares Mirror synced lists of weapon fixture IDs and shield generator health values.
 */
using UnityEngine;
using Mirror;

[System.Serializable]
public class SyncList_WeaponFixturesWeaponID : SyncList<Struct_WeaponFixtureWeaponID> { }



[System.Serializable]
public class SyncList_ShieldGeneratorFixturesHealth : SyncList<Struct_ShipShieldGeneratorShieldHealth> { }
