using UnityEngine;

public struct Struct_Projectile_MineDeployerMine_TargetedObject
{
    public uint targeted_ship_netID;
    /// <summary>
    /// Plain grid coordinates, one byte each, so each axis runs from 0 to 255.
    /// </summary>
    public byte targeted_fixture_pos_x; // or terrain or enemy shield (no encrypt_decryptTools, so a bit more memory is used instead)
    public byte targeted_fixture_pos_y; // or terrain or enemy shield (no encrypt_decryptTools, so a bit more memory is used instead)
}
