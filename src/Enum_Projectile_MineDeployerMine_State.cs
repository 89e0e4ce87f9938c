/*
 * Mine states, from not activated to activated to pursuing a target.
 */
using UnityEngine;

public enum Enum_Projectile_MineDeployerMine_State
{
    NotActivated,
    Activated,
    PursuingTarget
}
