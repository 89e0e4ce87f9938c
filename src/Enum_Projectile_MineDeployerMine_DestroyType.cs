/*
 * How a deployed mine is removed: it explodes, or it fades out because too many mines exist.
 */
using UnityEngine;

public enum Enum_Projectile_MineDeployerMine_DestroyType
{
    Explode,
    Too_many_mines_fade_out
}
