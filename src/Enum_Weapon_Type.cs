using UnityEngine;

public enum Enum_Weapon_Type
{
    /// <summary>
    /// Fills unused weapon slots so every slot always holds a value.
    /// </summary>
    NoWeapon_EmptyWeaponSlot, // If the ship is given to SP more than one weapon by a ship developer, just put this as a filler for the others
    Burst_Laser,
    Missile_Launcher,
    ION_Cannon, // Larger is more damage
    Charged_Laser_Beam,
    Black_Hole_Bomb,
    Grappling_Hook,
    MineDeployer_HE,
    MineDeployer_ION,
    FlakCannon, // Shotgun weapon
    Shockwave_Blaster
}
