/*
 * Holds string constants whose names mark them as tags. They cover ship parts, terrain, spawn
 * areas, shields, projectiles, aim cursors, UI buttons, effects and game-mode objects. Each value
 * equals its field name without the "tag_" prefix. The fields are public static but not readonly,
 * so any code can reassign them at runtime.
 */
using UnityEngine;

public class StaticVariables
{
   
    //Tags
    public static string tag_ShipBody = "ShipBody";
    /// <summary>
    /// A general fixture tag, followed by one tag for each fixture kind: engine, thruster, shield
    /// generator and weapon.
    /// </summary>
    public static string tag_ShipFixture = "ShipFixture";
    public static string tag_ShipFixture_Engine = "ShipFixture_Engine";
    public static string tag_ShipFixture_Thruster = "ShipFixture_Thruster";
    public static string tag_ShipFixture_ShieldGenerator = "ShipFixture_ShieldGenerator";
    public static string tag_ShipFixture_Weapon = "ShipFixture_Weapon";

    public static string tag_WeaponBlockSensor = "WeaponBlockSensor";

    /// <summary>
    /// Dynamic and static terrain get separate tags.
    /// </summary>
    public static string tag_DynamicTerrain = "DynamicTerrain";
    public static string tag_StaticTerrain = "StaticTerrain";

    /// <summary>
    /// Separate tags for the outer map border and the portal enclosure.
    /// </summary>
    public static string tag_Terrain_OuterMapBorder = "Terrain_OuterMapBorder";
    public static string tag_Terrain_PortalEnclosure = "Terrain_PortalEnclosure";

    public static string tag_SpawnAreaShield = "SpawnAreaShield";
    public static string tag_OutsideMapBoundsArea = "OutsideMapBoundsArea";
    public static string tag_SpawnArea = "SpawnArea";
    public static string tag_SpawnPoint = "SpawnPoint";

    public static string tag_Shield = "Shield";
    public static string tag_ShieldGeneratorShield = "ShieldGeneratorShield";
    public static string tag_ShieldGeneratorBlockSensor = "ShieldGeneratorBlockSensor";

    /// <summary>
    /// One tag per projectile kind. The laser gun also has a second tag for its visual part.
    /// </summary>
    public static string tag_Projectile_LaserGun = "Projectile_LaserGun";
    public static string tag_Projectile_LaserGun_Visual = "Projectile_LaserGun_Visual";
    public static string tag_Projectile_Missile = "Projectile_Missile";
    public static string tag_Projectile_IONCannon = "Projectile_IONCannon";
    public static string tag_Projectile_ChargedLaserBeam = "Projectile_ChargedLaserBeam";
    public static string tag_Projectile_BlackHoleBomb = "Projectile_BlackHoleBomb";
    public static string tag_Projectile_GrapplingHook = "Projectile_GrapplingHook";
    public static string tag_Projectile_MineDeployerMine = "Projectile_MineDeployerMine";

    /// <summary>
    /// The local player's aim cursor has its own tag, apart from the shared cursor tag.
    /// </summary>
    public static string tag_PlayerAimCursor = "PlayerAimCursor";
    public static string tag_PlayerAimCursor_Local_Player = "PlayerAimCursor_Local_Player";

    public static string tag_RectangleSprite = "RectangleSprite";
    public static string tag_Button_ShipInShipList = "Button_ShipInShipList";

    public static string tag_Button_ShipPreviewWeaponSlot = "Button_ShipPreviewWeaponSlot";

    public static string tag_ION_Explosion = "ION_Explosion";

    /// <summary>
    /// A black hole uses two colliders with different tags: one for damage and one for pulling.
    /// </summary>
    public static string tag_BlackHole_DamageCollider = "BlackHole_DamageCollider";
    public static string tag_BlackHole_PullCollider = "BlackHole_PullCollider";

    public static string tag_Projectile_test = "Projectile_test";

    public static string tag_CaptureThePoint_Point = "CaptureThePoint_Point";
    public static string tag_ItemPickupCaptureAreaTrigger = "ItemPickupCaptureAreaTrigger";

    /// <summary>
    /// The same line type that RaceTrackCollider implements.
    /// </summary>
    public static string tag_RaceTrackCollider = "RaceTrackCollider";

    /// <summary>
    /// Separate tags for redirecting linear velocity and angular velocity.
    /// </summary>
    public static string tag_TerrainRedirector_LinearVelocity = "TerrainRedirector_LinearVelocity";
    public static string tag_TerrainRedirector_AngularVelocity = "TerrainRedirector_AngularVelocity";

    public static string tag_Minimap_Sensor = "Minimap_Sensor";
}
