using Mirror;
using UnityEngine;

/// <summary>
/// Network state for a grappling hook attached to a ship, a terrain object or another target.
/// </summary>
public struct Struct_GrappleHook_Connected_to_object
{
    public NetworkIdentity networkIdentity;

    public uint netID_connected_to_object;

    public float localPosition_x;
    public float localPosition_y;

    /// <summary>
    /// The default of zero means the hook is not attached.
    /// </summary>
    public Weapon_GrapplingHook.Enum_GrapplingHook_is_connected_to_type enum_GrapplingHook_is_connected_to_type; // Is 0 if not attached

   // if connected to a ship, we still need to save what fixture it was, in case the fixture is being destroyed
    public byte shipFixture_x;
    public byte shipFixture_y;
}
