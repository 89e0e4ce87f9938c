using System.Collections.Generic;
using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// Picks random bot destinations that are inside the map bounds and outside every area a bot
    /// should not stop in: the outside map bounds areas, the team shields and the ship spawn points
    /// the terrain manager holds.
    /// </summary>
    public class Bot_Pathfinder_Map_Destination_Blocker_Manager
    {
        private int max_number_of_tries_to_find_destination_that_is_not_blocked = 30;

        /// <summary>
        /// Each failed try widens the circle by this factor when the destination may lie outside
        /// the given distance.
        /// </summary>
        private float search_radius_multiplier_after_each_blocked_try = 1.1f;


        /// <summary>
        /// The map is centred on the world origin, so a point is drawn from -size/2 to size/2 on
        /// each axis. When every try is blocked the map's centre is returned.
        /// </summary>
        public Vector2 Get_random_world_point_inside_map_bounds_that_is_not_destination_blocked()
        {
            Vector2 half_map_size = GameMaster.GM.getGameManager().mapManager.getTerrainManager().getMapSize() / 2f;

            for (int i = 0; i < max_number_of_tries_to_find_destination_that_is_not_blocked; i++)
            {
                Vector2 random_world_point = new Vector2(Random.Range(-half_map_size.x, half_map_size.x), Random.Range(-half_map_size.y, half_map_size.y));
                if (!Get_is_world_point_destination_blocked(random_world_point))
                {
                    return random_world_point;
                }
            }

            return Vector2.zero;
        }

        /// <summary>
        /// A point drawn evenly from the circle of max_distance_from_world_point around world_point.
        /// When it must stay inside that circle (capturing a point) and every try is blocked, the
        /// world point itself is returned; otherwise (defending) the circle widens after each
        /// blocked try, so the bot still gets a free spot near the point.
        /// </summary>
        public Vector2 Get_random_position_around_world_point_that_is_not_destination_blocked(Vector2 world_point, float max_distance_from_world_point, bool is_position_required_inside_max_distance)
        {
            float search_radius = max_distance_from_world_point;

            for (int i = 0; i < max_number_of_tries_to_find_destination_that_is_not_blocked; i++)
            {
                Vector2 random_position = world_point + Random.insideUnitCircle * search_radius;
                if (!Get_is_world_point_destination_blocked(random_position))
                {
                    return random_position;
                }

                if (!is_position_required_inside_max_distance)
                {
                    search_radius *= search_radius_multiplier_after_each_blocked_try;
                }
            }

            return world_point;
        }

        private bool Get_is_world_point_destination_blocked(Vector2 world_point)
        {
            TerrainManager terrainManager = GameMaster.GM.getGameManager().mapManager.getTerrainManager();

            Vector2 half_map_size = terrainManager.getMapSize() / 2f;
            if (Mathf.Abs(world_point.x) > half_map_size.x || Mathf.Abs(world_point.y) > half_map_size.y)
            {
                return true;
            }

            List<OutsideMapBoundsArea> list_outsideMapBoundsAreas = terrainManager.getList_outsideMapBoundsAreas();
            for (int i = 0; i < list_outsideMapBoundsAreas.Count; i++)
            {
                if (Get_is_world_point_inside_BoxCollider2D(list_outsideMapBoundsAreas[i].boxCollider2D, world_point)) return true;
            }

            // Shields made by a spawn area are not in the team shield list, so both are checked.
            List<SpawnArea> list_SpawnAreas = terrainManager.getList_SpawnAreas();
            for (int i = 0; i < list_SpawnAreas.Count; i++)
            {
                if (list_SpawnAreas[i].spawnAreaShield != null && Get_is_world_point_inside_BoxCollider2D(list_SpawnAreas[i].spawnAreaShield.boxCollider2D, world_point)) return true;
            }

            List<Terrain_TeamShield> list_TeamShields = terrainManager.getList_TeamShields();
            for (int i = 0; i < list_TeamShields.Count; i++)
            {
                if (Get_is_world_point_inside_BoxCollider2D(list_TeamShields[i].getSpawnAreaShield().boxCollider2D, world_point)) return true;
            }

            List<ShipSpawnPoint> list_ShipSpawnPoints = terrainManager.getList_ShipSpawnPoints();
            for (int i = 0; i < list_ShipSpawnPoints.Count; i++)
            {
                if (Get_is_world_point_inside_CircleCollider2D(list_ShipSpawnPoints[i].get_collider_shipSpawnPoint(), world_point)) return true;
            }

            return false;
        }

        /// <summary>
        /// The point is taken into the collider's own space, so the box's rotation and scale count;
        /// a disabled collider blocks nothing.
        /// </summary>
        private static bool Get_is_world_point_inside_BoxCollider2D(BoxCollider2D boxCollider2D, Vector2 world_point)
        {
            if (boxCollider2D == null || !boxCollider2D.enabled) return false;

            Vector2 local_point = (Vector2)boxCollider2D.transform.InverseTransformPoint(world_point) - boxCollider2D.offset;
            return Mathf.Abs(local_point.x) <= boxCollider2D.size.x / 2f && Mathf.Abs(local_point.y) <= boxCollider2D.size.y / 2f;
        }

        private static bool Get_is_world_point_inside_CircleCollider2D(CircleCollider2D circleCollider2D, Vector2 world_point)
        {
            if (circleCollider2D == null || !circleCollider2D.enabled) return false;

            Vector2 world_center = circleCollider2D.transform.TransformPoint(circleCollider2D.offset);
            return Vector2.Distance(world_point, world_center) <= circleCollider2D.radius * circleCollider2D.transform.lossyScale.x;
        }
    }
}
