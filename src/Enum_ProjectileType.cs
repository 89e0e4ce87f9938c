/*
 * Lists projectile kinds, one per weapon, with flak cannon shots and their fragments as separate
 * members.
 */
using UnityEngine;

public enum Enum_ProjectileType
{
    BurstLaser,
    MissileLauncher,
    IONCannon,
    ChargedLaserBeam,
    BlackHoleBomb,
    MineDeployerMine,
    FlakCannon,
    FlakCannonFragment,
    GrapplingHook,
    Shockwave_Blaster
}
