/*
 * Mine deployer variants Mine_HE and Mine_ION; Mine_HE is the default zero value.
 */
using UnityEngine;

public enum Enum_Projectile_MineDeployer_Type
{
    Mine_HE,
    Mine_ION
}
