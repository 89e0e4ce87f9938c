/*
 * Finds and refreshes a path for the drone with the A* Pathfinding Project, looping so the path
 * keeps following a target point. Set_Team_Number sets the graph mask and traversable tags on the
 * seeker and on the nearest-node constraint. Start_Movement_Manager puts the target at the engine
 * fixture and starts a wait of repath_interval seconds. After the wait,
 * Set_Path_to_walkable_node_closest_to_position snaps the target to the nearest allowed node and
 * asks the seeker for a path from the engine fixture. OnPathCalculationComplete hands a good path
 * to the thruster or tells the current behaviour it failed, then starts the next wait, so the loop
 * repeats after every result.
 */
using Drawing;
using Mirror;
using System.Collections;
using System.Collections.Generic; // include this at the top of your script to use Lists
using UnityEngine; // include this at the top of your script to use Coroutines  //Step 3
using static Mirror.Transport;
using Color = UnityEngine.Color;
using Ray = UnityEngine.Ray;


namespace pelverio
{
    /// <summary>
    /// Other components may call Set_Path_to_walkable_node_closest_to_position to retarget; the
    /// repath loop then keeps following that target.
    /// </summary>
    public class Bot_Entity_Drone_MovementManager : MonoBehaviour
    {
        [SerializeField] Bot_Entity_Drone bot_Entity_Drone;
        [SerializeField] Bot_Entity_Drone_Thruster bot_Entity_Drone_Thruster;

        // ASTAR ---------------------------------------------------
        [SerializeField] Pathfinding.Seeker seeker;
        /// <summary>
        /// Holds the latest target; it is unparented in Awake so it doesn't move with the drone.
        /// </summary>
        [SerializeField] Transform t_target_position;
        [SerializeField] Pathfinding.RVO.RVOController rvoController;
        /// <summary>
        /// Seconds between a path result, or a failed lookup, and the next path request.
        /// </summary>
        private float repath_interval = 0.5f;
        /// <summary>
        /// Handle to the pending wait, so at most one repath wait runs at a time.
        /// </summary>
        private Coroutine repath_coroutine;

        /// <summary>
        /// The snapped destination; besides the path request it is only read by the debug drawing.
        /// </summary>
        private Vector2 walkable_node_position_closest_to_target_position;

        /// <summary>
        /// Set in Set_Team_Number; until then the seeker keeps its own mask and searches use the
        /// default constraint from Awake.
        /// </summary>
        private Pathfinding.GraphMask graphMask_unit;


        // https://arongranberg.com/astar/documentation/dev_4_1_15_77b5c57/class_astar_path_1_1_n_n_constraint.php
        // used to make sure all searches for the node closest to the target returns ONLy a node that can be walked on ( obstacle == walkable )
        private Pathfinding.NNConstraint nnConstraint;


        /// <summary>
        /// The last successful path, read only by the debug drawing.
        /// </summary>
        private Pathfinding.ABPath current_Path_ABPath;


        private void Awake()
        {
            // Detached so the target stays where it was put; because of this, OnDestroy must
            // destroy it separately.
            t_target_position.parent = null;
            // Default constraint, replaced in Set_Team_Number.
            nnConstraint = new Pathfinding.NNConstraint();
        }








        //------------------------------------------------------------------------------------
        // MOVING TO TARGET ------------------------------------------------------------------
        //------------------------------------------------------------------------------------





        public void Start_Movement_Manager()
        {
            // START AT ENGINE FIXTURE COORDINATES
            t_target_position.position = bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.transform.position;
            // The first path request happens repath_interval seconds after this call.
            Restart_Repath_Coroutine();
        }

        private void Restart_Repath_Coroutine()
        {
            // Stops any earlier pending wait so repeated restarts never leave two repath loops
            // running.
            if (repath_coroutine != null) StopCoroutine(repath_coroutine);
            repath_coroutine = StartCoroutine(Coroutine_set_path_to_walkable_node_closest_to_position_after_seconds());
        }



        /// <summary>
        /// Waits one interval, then requests a path to wherever the target transform is now.
        /// </summary>
        IEnumerator Coroutine_set_path_to_walkable_node_closest_to_position_after_seconds()
        {
            yield return new WaitForSeconds(repath_interval);
            // Cleared before the call because the call can restart the loop, and the handle should
            // then refer only to the new coroutine.
            repath_coroutine = null;
            Set_Path_to_walkable_node_closest_to_position(t_target_position.position);
        }






        //------------------------------------------------------------------------------------------
        // DEBUG DRAWING ---------------------------------------------------------------------------
        //------------------------------------------------------------------------------------------




        void Update()
        {
            // Runs every frame, but draws only on the server with debug drawing turned on.
            update_Draw_Debug();
        }


        void update_Draw_Debug()
        {
            // Paths only exist on the server, so clients skip the drawing.
            if (!NetworkServer.active) return;
            if (!Static_Bot_Settings.STATIC_IS_ENABLE_BOT_DEBUG_DRAWING) return;

            // Circle of radius 2 at the snapped destination.
            Draw.ingame.xy.Circle(walkable_node_position_closest_to_target_position, 2, Color.cyan);

            if (current_Path_ABPath != null)
            {
                // Stops one short so i + 1 stays in range; a path with fewer than two points draws
                // no lines.
                for (int i = 0; i < current_Path_ABPath.vectorPath.Count - 1; i++)
                {
                    Draw.ingame.xy.Line(current_Path_ABPath.vectorPath[i], current_Path_ABPath.vectorPath[i + 1], Color.cyan);
                }
            }
        }











        /// <summary>
        /// Sets up which graph this drone searches and which node tags it may cross; the tag
        /// bitmask depends on the team number.
        /// </summary>
        public void Set_Team_Number(short team_number)
        {
            // SET THE ASTAR SEEKER WITH COLLISION LOGIC FOR THIS BOT
            graphMask_unit = Pathfinding.GraphMask.FromGraphName(FinalSettings.GRID_GRAPH_NAME_BOT_ENTITIES_MEDIUM_SIZE);
            // Limits the seeker to the medium-size bot graph.
            seeker.graphMask = graphMask_unit;

            // Tags come from a per-type, per-team bitmask; the same mask goes on the seeker and on
            // the nearest-node constraint so both agree.
            int _bitmask_traversable_tag_unit = Bot_Pathfinder_Manager.Get_Traversable_Tags_bitmask_for_unit(ENUM_BOT_ENTITY_TYPE.BOT_ENTITY_DRONE, team_number);
            seeker.traversableTags = _bitmask_traversable_tag_unit;

            // OBSTACLE == WALKABLE... Always Set to only true obstacles
            nnConstraint = Pathfinding.NNConstraint.Walkable;
            // make sure we dont search for points on other grids
            nnConstraint.graphMask = graphMask_unit;
            // &-bitwise the traversable tags for allowing only this unit's traversable tags
            nnConstraint.tags = _bitmask_traversable_tag_unit;
        }




        /// <summary>
        /// Stores the target, snaps it to the nearest node allowed for this drone and starts an
        /// asynchronous path from the engine fixture. The return value only says whether a request
        /// was started; the path itself arrives in OnPathCalculationComplete.
        /// </summary>
        public bool Set_Path_to_walkable_node_closest_to_position(Vector2 target_world_position)
        {
            // Stored first so later repaths aim at this same point even if this one fails.
            t_target_position.position = target_world_position;


            Pathfinding.GraphNode closest_Node_that_is_walkable = Get_walkable_Graph_Node_closest_to_position(target_world_position);
            // No allowed node was found, so no path is requested and no completion callback will
            // come; the behaviour is told and the loop is restarted here instead.
            if (closest_Node_that_is_walkable == null)
            {
                bot_Entity_Drone.Get_Behaviour_State_Manager().Get_current_IBot_Behaviour_State().Do_when_path_fails();
                Restart_Repath_Coroutine();
                return false;
            }

            // The node's position is cast to Vector3 and then stored in the Vector2 field,
            // dropping z.
            walkable_node_position_closest_to_target_position = (Vector3)closest_Node_that_is_walkable.position;

            // The path starts at the engine fixture, which the thruster also uses as the drone's
            // position.
            seeker.StartPath(bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.transform.position, walkable_node_position_closest_to_target_position, OnPathCalculationComplete);
            return true;
        }







        /// <summary>
        /// Asks the active A* instance for the nearest node that passes nnConstraint (walkable,
        /// this drone's graph, allowed tags); the node is null when none qualifies.
        /// </summary>
        public Pathfinding.GraphNode Get_walkable_Graph_Node_closest_to_position(Vector2 position)
        {
            return AstarPath.active.GetNearest(position, nnConstraint).node;
        }








        //START ---> Seeker is given a path to calculate on this BOT_ENTITY_DRONE ENGINE FIXTURE's position, & maybe a Downsampling Factor..
        void OnPathCalculationComplete(Pathfinding.Path path)
        {
            // On failure the thruster keeps its previous path, and the current behaviour is told.
            if (path.error)
            {
                Debug.Log("[Bot_Entity_Drone_MovementManager] ERROR Path failed: " + path.errorLog);

                // let behaviours react to fail
                bot_Entity_Drone.Get_Behaviour_State_Manager().Get_current_IBot_Behaviour_State().Do_when_path_fails();
            }
            else
            {
                // set debug info -----------------
                current_Path_ABPath = path as Pathfinding.ABPath;

                // Hands the new path over, which resets the thruster's waypoint index and
                // end-of-path flag.
                bot_Entity_Drone_Thruster.Set_Path(path);
            }

            // Restarts the wait after success and failure alike, so repathing never stops on its
            // own.
            Restart_Repath_Coroutine();
        }










        public Bot_Entity_Drone Get_Bot_Entity_Drone()
        {
            return bot_Entity_Drone;
        }




        /// <summary>
        /// The target was unparented in Awake, so it isn't destroyed along with the drone and is
        /// destroyed here.
        /// </summary>
        void OnDestroy()
        {
            if(t_target_position != null)
            {
                Destroy(t_target_position.gameObject);
            }
        }



    }
}
