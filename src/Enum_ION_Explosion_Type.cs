/*
 * Tells which ION projectile caused an explosion: the ION cannon shot or an ION mine.
 */
using UnityEngine;

public enum Enum_ION_Explosion_Type
{
    PROJECTILE_ION_CANNON,
    PROJECTILE_MINE_DEPLOYER_MINE_ION
}
