/*
 * Tags an object's area in the bot pathfinding graph with a tag and penalty chosen by its
 * serialized object type and, for spawn points and team shields, its team. Awake removes the
 * component unless this is a server match outside the map-maker scene with bots enabled. Otherwise
 * Awake attaches and configures a GraphUpdateScene on the same object. A caller must then call
 * init with the team number, which picks the tag settings and applies the update.
 */
using Mirror;
using Pathfinding;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace pelverio {
    public class GraphUpdateScene_Extension : MonoBehaviour {

        /// <summary>
        /// Selects the branch in set_Tag_Settings; a type matching none of the three branches
        /// leaves setTag and penaltyDelta at the component's defaults.
        /// </summary>
        [SerializeField] private ENUM_GraphUpdateScene_Object_Type graphUpdateScene_Object_Type;


        /// <summary>
        /// Stays null when Awake bails out, and init relies on that to skip all work.
        /// </summary>
        private GraphUpdateScene graphUpdateScene;
        private short team_number;


        private void Awake() {

            // Any one condition skips pathfinding changes. Destroy is deferred to the end of the
            // frame, so init may still be called and depends on the null check instead.
            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene
                || !NetworkServer.active
                || !GameSettingsManager.getCurrentGameSettings().settings_Bots.is_enable_bots) {
                Destroy(this);
                return;
            }


            graphUpdateScene = gameObject.AddComponent<GraphUpdateScene>();
            graphUpdateScene.updatePhysics = true;
            graphUpdateScene.resetPenaltyOnPhysics = false;
            graphUpdateScene.updateErosion = false;
            graphUpdateScene.convex = true;
            graphUpdateScene.applyOnStart = true;
            graphUpdateScene.applyOnScan = true;
            // Walkability is never changed here; only physics and, after init, tags and penalties
            // affect the nodes.
            graphUpdateScene.modifyWalkability = false;
        }

        public void init(short team_number) {

            if (graphUpdateScene == null) {
                return;
            }

            this.team_number = team_number;
            Set_Pathfinding_stuff_when_team_number_is_set();
        }

        private void Set_Pathfinding_stuff_when_team_number_is_set() {

            // Tag modification is switched on only here, so an apply before init changes no tags.
            graphUpdateScene.modifyTag = true;

            set_Tag_Settings();

            graphUpdateScene.Apply();
        }

        private void set_Tag_Settings() {
            // For spawn points and shields, a team number equal to neither team constant sets no
            // tag or penalty, yet Apply still runs with modifyTag on.
            if (graphUpdateScene_Object_Type == ENUM_GraphUpdateScene_Object_Type.SPAWN_POINT) {
                if (team_number == FinalSettings.team1Number) {
                    graphUpdateScene.setTag = PathfindingTag.FromName(Bot_Pathfinder_Manager.NODE_TAG_INFO_SPAWN_POINT_TEAM_1.name);
                    graphUpdateScene.penaltyDelta = Bot_Pathfinder_Manager.NODE_TAG_INFO_SPAWN_POINT_TEAM_1.penalty_delta;
                } else if (team_number == FinalSettings.team2Number) {
                    graphUpdateScene.setTag = PathfindingTag.FromName(Bot_Pathfinder_Manager.NODE_TAG_INFO_SPAWN_POINT_TEAM_2.name);
                    graphUpdateScene.penaltyDelta = Bot_Pathfinder_Manager.NODE_TAG_INFO_SPAWN_POINT_TEAM_2.penalty_delta;
                }
            }
            else if (graphUpdateScene_Object_Type == ENUM_GraphUpdateScene_Object_Type.TEAM_SHIELD) {
                if (team_number == FinalSettings.team1Number) {
                    graphUpdateScene.setTag = PathfindingTag.FromName(Bot_Pathfinder_Manager.NODE_TAG_INFO_TEAM_SHIELD_TEAM_1.name);
                    graphUpdateScene.penaltyDelta = Bot_Pathfinder_Manager.NODE_TAG_INFO_TEAM_SHIELD_TEAM_1.penalty_delta;
                } else if (team_number == FinalSettings.team2Number) {
                    graphUpdateScene.setTag = PathfindingTag.FromName(Bot_Pathfinder_Manager.NODE_TAG_INFO_TEAM_SHIELD_TEAM_2.name);
                    graphUpdateScene.penaltyDelta = Bot_Pathfinder_Manager.NODE_TAG_INFO_TEAM_SHIELD_TEAM_2.penalty_delta;
                }
            }
            else if (graphUpdateScene_Object_Type == ENUM_GraphUpdateScene_Object_Type.OUTSIDE_MAP_BOUNDS_AREA) {
                // Map-bounds areas get the same tag whatever the team number.
                graphUpdateScene.setTag = PathfindingTag.FromName(Bot_Pathfinder_Manager.NODE_TAG_INFO_OUTSIDE_MAP_BOUNDS.name);
                graphUpdateScene.penaltyDelta = Bot_Pathfinder_Manager.NODE_TAG_INFO_OUTSIDE_MAP_BOUNDS.penalty_delta;
            }
        }
    }
}
