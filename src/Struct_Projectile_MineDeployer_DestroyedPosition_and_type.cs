/*
 * Pairs where a mine was destroyed with how; a default value means Explode at the origin.
 */
using UnityEngine;

public struct Struct_Projectile_MineDeployer_DestroyedPosition_and_type
{
    public Vector2 projectileDestroyedPosition;
    public Enum_Projectile_MineDeployerMine_DestroyType enum_Projectile_MineDeployerMine_DestroyType;
}
