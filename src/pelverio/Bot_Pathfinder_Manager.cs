using Pathfinding;
using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// Server-side pathfinding for bots: the node tags the map's areas put on the bot graph, which
    /// of them a unit of each team may cross, scanning the graph once the map is ready, and the
    /// manager that picks bot destinations outside the blocked areas.
    /// </summary>
    public class Bot_Pathfinder_Manager : MonoBehaviour
    {
        // Penalties are in A* cost units, where crossing one world unit costs about 1000.
        // Own spawn points and team shields may be crossed but are avoided, so bots keep clear of
        // teammates spawning there; outside the map bounds is crossed only when nothing else leads
        // to the destination.
        public static readonly Bot_Pathfinder_Node_Tag_Info NODE_TAG_INFO_SPAWN_POINT_TEAM_1 = new Bot_Pathfinder_Node_Tag_Info("Spawn Point Team 1", 20000);
        public static readonly Bot_Pathfinder_Node_Tag_Info NODE_TAG_INFO_SPAWN_POINT_TEAM_2 = new Bot_Pathfinder_Node_Tag_Info("Spawn Point Team 2", 20000);
        public static readonly Bot_Pathfinder_Node_Tag_Info NODE_TAG_INFO_TEAM_SHIELD_TEAM_1 = new Bot_Pathfinder_Node_Tag_Info("Team Shield Team 1", 5000);
        public static readonly Bot_Pathfinder_Node_Tag_Info NODE_TAG_INFO_TEAM_SHIELD_TEAM_2 = new Bot_Pathfinder_Node_Tag_Info("Team Shield Team 2", 5000);
        public static readonly Bot_Pathfinder_Node_Tag_Info NODE_TAG_INFO_OUTSIDE_MAP_BOUNDS = new Bot_Pathfinder_Node_Tag_Info("Outside Map Bounds", 100000);

        private Bot_Pathfinder_Map_Destination_Blocker_Manager bot_Pathfinder_Map_Destination_Blocker_Manager = new Bot_Pathfinder_Map_Destination_Blocker_Manager();


        private void OnEnable()
        {
            GameEvents_Bots.OnMap_Ready_for_pathfinding_scan += Scan_pathfinding_graphs;
        }

        private void OnDisable()
        {
            GameEvents_Bots.OnMap_Ready_for_pathfinding_scan -= Scan_pathfinding_graphs;
        }

        /// <summary>
        /// Raised one physics step after the outer map border has set the map size, so the graph is
        /// scanned over the map's final colliders.
        /// </summary>
        private void Scan_pathfinding_graphs()
        {
            AstarPath.active.Scan();
        }

        /// <summary>
        /// Tag 0, held by every node no area has tagged, and the outside of the map bounds are open
        /// to every team; a team may cross its own spawn points and team shields but never the
        /// enemy's.
        /// </summary>
        public static int Get_Traversable_Tags_bitmask_for_unit(ENUM_BOT_ENTITY_TYPE bot_entity_type, short team_number)
        {
            int bitmask_traversable_tags = 1 << 0;

            if (bot_entity_type == ENUM_BOT_ENTITY_TYPE.BOT_ENTITY_DRONE)
            {
                bitmask_traversable_tags |= Get_Tag_bitmask(NODE_TAG_INFO_OUTSIDE_MAP_BOUNDS);

                if (team_number == FinalSettings.team1Number)
                {
                    bitmask_traversable_tags |= Get_Tag_bitmask(NODE_TAG_INFO_SPAWN_POINT_TEAM_1) | Get_Tag_bitmask(NODE_TAG_INFO_TEAM_SHIELD_TEAM_1);
                }
                else if (team_number == FinalSettings.team2Number)
                {
                    bitmask_traversable_tags |= Get_Tag_bitmask(NODE_TAG_INFO_SPAWN_POINT_TEAM_2) | Get_Tag_bitmask(NODE_TAG_INFO_TEAM_SHIELD_TEAM_2);
                }
            }

            return bitmask_traversable_tags;
        }

        private static int Get_Tag_bitmask(Bot_Pathfinder_Node_Tag_Info node_Tag_Info)
        {
            return 1 << (int)PathfindingTag.FromName(node_Tag_Info.name).value;
        }

        public Bot_Pathfinder_Map_Destination_Blocker_Manager Get_Bot_Pathfinder_Map_Destination_Blocker_Manager()
        {
            return bot_Pathfinder_Map_Destination_Blocker_Manager;
        }
    }
}
