/*
 * Looks up the project's named physics layers, turns each index into a one-bit mask, and ORs those
 * masks into team-specific collision and raycast masks stored on FinalSettings. setLayerSettings
 * runs setLayerIDs first and then each mask builder. The builders read only the private mask
 * fields that setLayerIDs fills, so calling a builder before it would OR zeros and store an empty
 * mask. Each team 1 mask has a team 2 mirror that swaps which side's shields, projectiles or ships
 * are included.
 */
using UnityEngine;

public class CollisionLayerManager
{

  private int layer_noCollision; // NOTE: This is actually the Default layer
  /// <summary>
  /// After setLayerIDs, these fields hold a one-bit mask (1 &lt;&lt; layer index) rather than the
  /// index itself, which is kept on FinalSettings.
  /// </summary>
  private int layer_StaticTerrain;
  private int layer_DynamicTerrain;
  private int layer_SpawnPoint;
  private int layer_Team1_Projectile;
  private int layer_Team2_Projectile;
  private int layer_Team1_Shield;
  private int layer_Team2_Shield;
  private int layer_Team1_SpawnAreaShield;
  private int layer_Team2_SpawnAreaShield;
  private int layer_Team1_Ship;
  private int layer_Team2_Ship;
  private int layer_BlackHole;






  public void setLayerSettings()
  {
    setLayerIDs();
    setLayers_raycastExplosion_compinedLayersToHit();
    setLayers_projectile_colliders_both_teams();
    setLayer_projectile_chargedLaserBeam_rayCast_collision();
    setLayer_layer_check_for_terrain_to_place_masked_sprite_visual_effect();
    setLayer_projectile_GrapplingHook();
    setLayers_projectile_mineDeployer_check_for_target_layer();

    setLayer_layer_BOT_weapon_targeting_line_of_sight_raycasting();
    setLayer_layer_BOT_weapon_firing_line_of_sight_raycasting();
  }


  // 0 = Default
  // 1 = TransparentFX
  // 2 = Ignore Raycast
  // 3 = Empty
  // 4 = Water
  // 5 = UI
  // 6 = and so on...













    


  public void setLayerIDs() {

    // projectile collider layers
    FinalSettings.layer_noCollision = LayerMask.NameToLayer("Default");
    FinalSettings.layer_StaticTerrain = LayerMask.NameToLayer("StaticTerrain");
    FinalSettings.layer_DynamicTerrain = LayerMask.NameToLayer("DynamicTerrain");
    FinalSettings.layer_SpawnPoint = LayerMask.NameToLayer("SpawnPoint");
    FinalSettings.layer_Team1_Projectile = LayerMask.NameToLayer("Team1_Projectile");
    FinalSettings.layer_Team2_Projectile = LayerMask.NameToLayer("Team2_Projectile");
    FinalSettings.layer_Team1_Shield = LayerMask.NameToLayer("Team1_Shield");
    FinalSettings.layer_Team2_Shield = LayerMask.NameToLayer("Team2_Shield");
    FinalSettings.layer_Team1_SpawnAreaShield = LayerMask.NameToLayer("Team1_SpawnAreaShield");
    FinalSettings.layer_Team2_SpawnAreaShield = LayerMask.NameToLayer("Team2_SpawnAreaShield");
    FinalSettings.layer_Team1_Ship = LayerMask.NameToLayer("Team1_Ship");
    FinalSettings.layer_Team2_Ship = LayerMask.NameToLayer("Team2_Ship");
    FinalSettings.layer_BlackHole = LayerMask.NameToLayer("BlackHole");


    // Raycasting, only need Bit Masks, used when raycasting
    layer_StaticTerrain = 1 << FinalSettings.layer_StaticTerrain;
    // Worked example: if DynamicTerrain were layer 9, its mask is 1 << 9 = 512, so OR-ing masks
    // sets one bit per layer. A name not defined in the project makes NameToLayer return -1, and
    // C# masks the shift count so that 1 << -1 sets only bit 31.
    layer_DynamicTerrain = 1 << FinalSettings.layer_DynamicTerrain;
    layer_SpawnPoint = 1 << FinalSettings.layer_SpawnPoint;
    layer_Team1_Projectile = 1 << FinalSettings.layer_Team1_Projectile;
    layer_Team2_Projectile = 1 << FinalSettings.layer_Team2_Projectile;
    layer_Team1_Shield = 1 << FinalSettings.layer_Team1_Shield; 
    layer_Team2_Shield = 1 << FinalSettings.layer_Team2_Shield;
    layer_Team1_SpawnAreaShield = 1 << FinalSettings.layer_Team1_SpawnAreaShield;
    layer_Team2_SpawnAreaShield = 1 << FinalSettings.layer_Team2_SpawnAreaShield;
    layer_Team1_Ship = 1 << FinalSettings.layer_Team1_Ship;
    layer_Team2_Ship = 1 << FinalSettings.layer_Team2_Ship;
    layer_BlackHole = 1 << FinalSettings.layer_BlackHole;
  }




  public void setLayers_raycastExplosion_compinedLayersToHit() 
  { 
    // Includes terrain, spawn points and the projectile, shield, spawn-area shield and ship layers
    // of both teams, so an explosion ray does not filter by team.
    FinalSettings.layer_raycastExplosion_finalLayerMaskToHit = layer_StaticTerrain | layer_DynamicTerrain | layer_SpawnPoint
    | layer_Team1_Projectile | layer_Team2_Projectile
    | layer_Team1_Shield | layer_Team2_Shield | layer_Team1_SpawnAreaShield | layer_Team2_SpawnAreaShield
    | layer_Team1_Ship | layer_Team2_Ship;
  }


  public void setLayers_projectile_mineDeployer_check_for_target_layer() 
  { 

    // Team 1 mines look for terrain, spawn points, ships of both teams and only team 2's
    // spawn-area shield; the team 2 mask below mirrors this.
    FinalSettings.layer_projectile_mineDeployer_check_for_target_layer_team1 = layer_StaticTerrain | layer_DynamicTerrain | layer_SpawnPoint
    | layer_Team1_Ship | layer_Team2_Ship 
    | layer_Team2_SpawnAreaShield;

    FinalSettings.layer_projectile_mineDeployer_check_for_target_layer_team2 = layer_StaticTerrain | layer_DynamicTerrain | layer_SpawnPoint
    | layer_Team1_Ship | layer_Team2_Ship 
    | layer_Team1_SpawnAreaShield;

  }





  /// <summary>
  /// A team's projectile hits terrain, spawn points and both ships, but only the opposing team's
  /// projectiles, shields and spawn-area shields, so it passes through its own side's projectiles
  /// and shields.
  /// </summary>
  public void setLayers_projectile_colliders_both_teams() 
  {

    // TEAM 1
    FinalSettings.layer_projectile_collider_team1 = layer_StaticTerrain | layer_DynamicTerrain | layer_SpawnPoint
    | layer_Team1_Ship | layer_Team2_Ship 
    | layer_Team2_Projectile | layer_Team2_Shield | layer_Team2_SpawnAreaShield;

    // TEAM 2
    FinalSettings.layer_projectile_collider_team2 = layer_StaticTerrain | layer_DynamicTerrain | layer_SpawnPoint
    | layer_Team1_Ship | layer_Team2_Ship 
    | layer_Team1_Projectile | layer_Team1_Shield | layer_Team1_SpawnAreaShield;


  }







  /// <summary>
  /// The charged laser ray stops only at terrain, spawn points and the opposing spawn-area shield;
  /// ships, ordinary shields and projectiles are not in the mask, so the ray passes through them.
  /// </summary>
  public void setLayer_projectile_chargedLaserBeam_rayCast_collision() 
  { 
    // TEAM 1
    FinalSettings.layer_projectile_chargedLaserBeam_rayCast_collision_team1 = layer_StaticTerrain | layer_DynamicTerrain | layer_SpawnPoint
    | layer_Team2_SpawnAreaShield;

    // TEAM 2
    FinalSettings.layer_projectile_chargedLaserBeam_rayCast_collision_team2 = layer_StaticTerrain | layer_DynamicTerrain | layer_SpawnPoint
    | layer_Team1_SpawnAreaShield;
  }




  /// <summary>
  /// Matches the targeting mask plus the bot's own team ship layer, so a ray cast with this mask
  /// also stops at a same-team ship.
  /// </summary>
  public void setLayer_layer_BOT_weapon_firing_line_of_sight_raycasting() 
  { 
    // TEAM 1
    FinalSettings.layer_BOT_weapon_firing_line_of_sight_raycasting_team_1 = layer_StaticTerrain | layer_DynamicTerrain | layer_SpawnPoint
    | layer_Team2_SpawnAreaShield | layer_Team1_Ship;

    // TEAM 2
    FinalSettings.layer_BOT_weapon_firing_line_of_sight_raycasting_team_2 = layer_StaticTerrain | layer_DynamicTerrain | layer_SpawnPoint
    | layer_Team1_SpawnAreaShield | layer_Team2_Ship;
  }





  /// <summary>
  /// A targeting line of sight is blocked only by terrain, spawn points and the opposing team's
  /// spawn-area shield.
  /// </summary>
  public void setLayer_layer_BOT_weapon_targeting_line_of_sight_raycasting() 
  { 
    // TEAM 1
    FinalSettings.layer_BOT_weapon_targeting_line_of_sight_raycasting_team_1 = layer_StaticTerrain | layer_DynamicTerrain | layer_SpawnPoint
    | layer_Team2_SpawnAreaShield ;

    // TEAM 2
    FinalSettings.layer_BOT_weapon_targeting_line_of_sight_raycasting_team_2 = layer_StaticTerrain | layer_DynamicTerrain | layer_SpawnPoint
    | layer_Team1_SpawnAreaShield;
  }







  public void setLayer_layer_check_for_terrain_to_place_masked_sprite_visual_effect() 
  { 
    // Only the two terrain layers, with no team variant, since placement checks for terrain alone.
    FinalSettings.layer_check_for_terrain_to_place_masked_sprite_visual_effect =   layer_StaticTerrain | layer_DynamicTerrain ;
  }


  public void setLayer_projectile_GrapplingHook() 
  { 

    // Unlike the projectile masks, the hook leaves out ordinary shields and projectiles but hits
    // ships of both teams and the opposing spawn-area shield.
    FinalSettings.layer_projectile_grapplingHook_collision_IGNORE_SHIELDS_team1 = layer_StaticTerrain | layer_DynamicTerrain | layer_SpawnPoint
    | layer_Team2_SpawnAreaShield 
    | layer_Team1_Ship | layer_Team2_Ship;

    FinalSettings.layer_projectile_grapplingHook_collision_IGNORE_SHIELDS_team2 = layer_StaticTerrain | layer_DynamicTerrain | layer_SpawnPoint
    | layer_Team1_SpawnAreaShield 
    | layer_Team1_Ship | layer_Team2_Ship;

  }




}
