/*
 * Moves and turns the drone each physics step and sets its thruster sound. On the server it
 * advances along the path given by Set_Path, stores the main thruster force in networked state and
 * applies it as a force. It also runs timed rotation bursts with random durations and direction,
 * and stops them while the behaviour is Idle. Every peer then sets the engine's thruster sound
 * from the networked on and off flags.
 */
using Drawing;
using Mirror;
using System.Collections.Generic; // include this at the top of your script to use Lists
using UnityEngine; // include this at the top of your script to use Coroutines  //Step 3
using UnityEngine.InputSystem;
using Color = UnityEngine.Color;
using Ray = UnityEngine.Ray;


namespace pelverio
{
    /// <summary>
    /// The movement manager calls Set_Path after each successful path search; this component only
    /// follows it.
    /// </summary>
    public class Bot_Entity_Drone_Thruster : MonoBehaviour
    {
        [SerializeField] Bot_Entity_Drone bot_Entity_Drone;
        [SerializeField] Bot_Entity_Drone_MovementManager bot_Entity_Drone_MovementManager;


        /// <summary>
        /// A waypoint counts as passed once the engine fixture is closer than this distance in
        /// world units.
        /// </summary>
        public float nextWaypointDistance = 10f;


        //AStar movement code
        private Pathfinding.Path path;
        /// <summary>
        /// Index into path.vectorPath, reset to 0 by Set_Path.
        /// </summary>
        private int currentWaypoint = 0;
        /// <summary>
        /// Once true, movement stops until Set_Path hands over a new path.
        /// </summary>
        bool reachedEndOfPath = false;


        /// <summary>
        /// Both durations start at 0, so in a non-Idle state with the rotation flag off the first
        /// step starts a burst.
        /// </summary>
        private float duration_rotation_thrusters_should_stay_powered_OFF;
        private float duration_rotation_thrusters_should_stay_powered_ON;
        private float time_elapsed_since_rotation_started = 0;
        private float time_elapsed_since_rotation_ended = 0;






        // how loud each thruster sound is. 2 rotation thrusters == 2 thrust_power total
        private int audio_weight_main_thruster = 1;
        /// <summary>
        /// Counted twice in the total but once when active.
        /// </summary>
        private int audio_weight_rotating_thrusters = 1;
        /// <summary>
        /// With the default weights this is 1 + 1 * 2 = 3.
        /// </summary>
        private int audio_weight_total_from_all_thrusters;
        private int audio_weight_from_currently_active_thrusters;





        void Update()
        {

        }


        /// <summary>
        /// Runs nothing until the ship is set up on both server and client.
        /// </summary>
        void FixedUpdate()
        {
            if (!bot_Entity_Drone_MovementManager.Get_Bot_Entity_Drone().Get_has_set_up_ship_on_both_Server_and_Client()) return;

            // Forces, torques and writes to networked state happen only on the server; other peers
            // only read those values for sound.
            if (NetworkServer.active)
            {
                update_movement_from_thruster();
                update_rotation_movement_from_thrusters();
            }
            update_audio_from_thrusters();
        }




        /// <summary>
        /// Skips passed waypoints, aims the main thruster at the current one, stores the force in
        /// networked state and applies it until the end of the path is reached.
        /// </summary>
        void update_movement_from_thruster()
        {
            // The early returns below skip the write at the end, leaving the networked thruster
            // flag as it was.
            bool is_ship_main_thruster_powered_on = false;

            if (path == null) return;

            // Prevent NullReferenceException. Prevent movements if have reached EndOfPath
            if (reachedEndOfPath) return;
            if (bot_Entity_Drone_MovementManager.Get_Bot_Entity_Drone().Get_Rigidbody2D() == null) return;

            reachedEndOfPath = false;
            float distanceToWaypoint;
            // Skips every waypoint already within range in one step. Example: with a distance of
            // 10 and the engine 4 units from waypoint 2 and 8 from waypoint 3, the index goes 2,
            // 3, 4 and stops at the first waypoint 10 or more away. Within range of the last
            // waypoint, the end flag is set and the behaviour is told once, since later calls
            // return at the reachedEndOfPath check.
            while (true)
            {
                // If you want maximum performance you can check the squared distance instead to get rid of a square root calculation. But that is outside the scope of this tutorial.
                distanceToWaypoint = Vector3.Distance(bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.transform.position, path.vectorPath[currentWaypoint]);
                if (distanceToWaypoint < nextWaypointDistance)
                {
                    // Check if there is another waypoint or if we have reached the end of the path
                    if (currentWaypoint + 1 < path.vectorPath.Count)
                    {
                        currentWaypoint++;
                    }
                    else
                    {
                        // Set a status variable to indicate that the agent has reached the end of the path.
                        // You can use this to trigger some special code if your game requires that.
                        reachedEndOfPath = true;

                        // Let behaviours know they can update what to do !
                        bot_Entity_Drone_MovementManager.Get_Bot_Entity_Drone().Get_Behaviour_State_Manager().Get_current_IBot_Behaviour_State().Do_when_target_destination_has_been_reached();

                        break;
                    }
                }
                else
                {
                    break;
                }
            }

            var speedFactor = reachedEndOfPath ? Mathf.Sqrt(distanceToWaypoint / nextWaypointDistance) : 1f;




            Vector3 dir = (path.vectorPath[currentWaypoint] - bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.transform.position).normalized; // took out a speedFactor multiplier
            // Unit direction to the current waypoint times the power from settings for this type,
            // difficulty and synced damage state. It is stored even on the step the end is
            // reached, so the thruster visuals still point at the last waypoint.
            bot_Entity_Drone.Get_Bot_Entity_Drone_Networked().Set_syncVar_main_thruster_force_vector(((Vector2)((path.vectorPath[currentWaypoint] - bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.transform.position).normalized
                * Static_Bot_Settings.Get_bot_thruster_power(ENUM_BOT_ENTITY_TYPE.BOT_ENTITY_DRONE, 
                                                             bot_Entity_Drone_MovementManager.Get_Bot_Entity_Drone().Get_Bot_Difficulty_Setting(),
                                                             bot_Entity_Drone_MovementManager.Get_Bot_Entity_Drone().Get_Bot_Entity_Drone_Networked().Get_syncVar_bot_ship_damaged_state()))));



            // No force is applied once the end has been reached.
            if (!reachedEndOfPath)
            {
                is_ship_main_thruster_powered_on = true;
                // Applies the vector just stored in networked state as a continuous force.
                bot_Entity_Drone_MovementManager.Get_Bot_Entity_Drone().Get_Rigidbody2D().AddForce(bot_Entity_Drone.Get_Bot_Entity_Drone_Networked().Get_syncVar_main_thruster_force_vector(), ForceMode2D.Force);
            }

            bot_Entity_Drone.Get_Bot_Entity_Drone_Networked().Set_syncVar_is_main_thruster_powered_ON(is_ship_main_thruster_powered_on);
        }





        /// <summary>
        /// While the behaviour is Idle, any burst is ended at once and only the off timer runs.
        /// Otherwise a burst applies torque until its random duration passes, then a random off
        /// period runs before the next burst.
        /// </summary>
        void update_rotation_movement_from_thrusters()
        {
            if (!bot_Entity_Drone_MovementManager.Get_Bot_Entity_Drone().Get_has_set_up_ship_on_both_Server_and_Client()) return;
            if (bot_Entity_Drone_MovementManager.Get_Bot_Entity_Drone().Get_Rigidbody2D() == null) return;


            // The off timer keeps counting while Idle, so if it already exceeds the drawn off
            // duration, a burst starts on the first non-Idle step.
            if (bot_Entity_Drone_MovementManager.Get_Bot_Entity_Drone().Get_Behaviour_State_Manager().Get_current_ENUM_Bot_Behaviour_State() == ENUM_Bot_Behaviour_State_Type.Idle)
            {
                if (bot_Entity_Drone.Get_Bot_Entity_Drone_Networked().Get_syncVar_is_rotating_thrusters_powered_ON())
                {
                    Set_End_Rotating();
                }
                else
                {
                    time_elapsed_since_rotation_ended += Time.deltaTime;
                }
            }

            else
            {
                // Torque is only applied while the networked rotation flag is on.
                if (bot_Entity_Drone.Get_Bot_Entity_Drone_Networked().Get_syncVar_is_rotating_thrusters_powered_ON())
                {
                    // thrust power adjust
                    float thrust_power = Static_Bot_Settings.Get_bot_rotation_thruster_power(ENUM_BOT_ENTITY_TYPE.BOT_ENTITY_DRONE,
                                                                                bot_Entity_Drone_MovementManager.Get_Bot_Entity_Drone().Get_Bot_Difficulty_Setting(),
                                                                                bot_Entity_Drone_MovementManager.Get_Bot_Entity_Drone().Get_Bot_Entity_Drone_Networked().Get_syncVar_bot_ship_damaged_state());

                    if (bot_Entity_Drone.Get_Bot_Entity_Drone_Networked().Get_syncVar_is_rotating_thrusters_rotating_RIGHT())
                    {
                        // Negative torque turns clockwise in Unity 2D, which is used for rotating
                        // right.
                        bot_Entity_Drone_MovementManager.Get_Bot_Entity_Drone().Get_Rigidbody2D().AddTorque(-thrust_power);
                    }
                    else
                    {
                        bot_Entity_Drone_MovementManager.Get_Bot_Entity_Drone().Get_Rigidbody2D().AddTorque(thrust_power);
                    }

                    // Time.deltaTime inside FixedUpdate gives the fixed time step.
                    time_elapsed_since_rotation_started += Time.deltaTime;
                    if (time_elapsed_since_rotation_started > duration_rotation_thrusters_should_stay_powered_ON)
                    {
                        Set_End_Rotating();
                    }
                }

                else
                {
                    time_elapsed_since_rotation_ended += Time.deltaTime;
                    if (time_elapsed_since_rotation_ended > duration_rotation_thrusters_should_stay_powered_OFF)
                    {
                        Set_Start_Rotating();
                    }

                }
            }
        }




        /// <summary>
        /// Runs on every peer and reads only networked flags, so clients hear the thrusters too.
        /// </summary>
        void update_audio_from_thrusters()
        {
            if (bot_Entity_Drone.Get_Ship() == null) return;
            if (bot_Entity_Drone.Get_Ship().mainShipBody == null) return;
            if (bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture == null) return;
            if (bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.isDestroyed) return;


            // The total assumes one main and two rotating thrusters.
            audio_weight_total_from_all_thrusters = audio_weight_main_thruster + (audio_weight_rotating_thrusters * 2);
            audio_weight_from_currently_active_thrusters = 0;
            // With default weights the active weight is 0, 1 or 2 out of a total of 3.
            if (bot_Entity_Drone.Get_Bot_Entity_Drone_Networked().Get_syncVar_is_main_thruster_powered_ON())
            {
                audio_weight_from_currently_active_thrusters += audio_weight_main_thruster;
            }
            if (bot_Entity_Drone.Get_Bot_Entity_Drone_Networked().Get_syncVar_is_rotating_thrusters_powered_ON())
            {
                audio_weight_from_currently_active_thrusters += audio_weight_rotating_thrusters;
            }


            // Passes active and total weights to the engine fixture's thruster sound.
            bot_Entity_Drone_MovementManager.Get_Bot_Entity_Drone().Get_Ship().mainShipBody.engineFixture.shipFixture_Engine.setAudio_ThrusterSound(audio_weight_from_currently_active_thrusters, audio_weight_total_from_all_thrusters);
        }





        /// <summary>
        /// Turns the rotation flag on, draws the burst length from the settings' min and max,
        /// resets the burst timer and picks right or left with equal chance.
        /// </summary>
        void Set_Start_Rotating()
        {
            bot_Entity_Drone.Get_Bot_Entity_Drone_Networked().Set_syncVar_is_rotating_thrusters_powered_ON(true);
            duration_rotation_thrusters_should_stay_powered_ON = UnityEngine.Random.Range(GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_drone_entity_duration_to_power_on_rotation_thrusters_MIN_MAX.x, GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_drone_entity_duration_to_power_on_rotation_thrusters_MIN_MAX.y);
            time_elapsed_since_rotation_started = 0;
            Set_Rotate_Right(UnityEngine.Random.value < 0.5f);
        }

        /// <summary>
        /// Turns the rotation flag off, draws the pause length from the settings' min and max and
        /// resets the pause timer.
        /// </summary>
        void Set_End_Rotating()
        {
            bot_Entity_Drone.Get_Bot_Entity_Drone_Networked().Set_syncVar_is_rotating_thrusters_powered_ON(false);
            duration_rotation_thrusters_should_stay_powered_OFF = UnityEngine.Random.Range(GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_drone_entity_time_between_powering_on_rotation_thrusters_MIN_MAX.x, GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_drone_entity_time_between_powering_on_rotation_thrusters_MIN_MAX.y);
            time_elapsed_since_rotation_ended = 0;
        }


        void Set_Rotate_Right(bool is_rotate_right)
        {
            bot_Entity_Drone.Get_Bot_Entity_Drone_Networked().Set_syncVar_is_rotating_thrusters_rotating_RIGHT(is_rotate_right);
        }






        /// <summary>
        /// Resets the waypoint index and the end flag so movement starts again from the first
        /// waypoint of the new path.
        /// </summary>
        public void Set_Path(Pathfinding.Path path)
        {
            currentWaypoint = 0;
            reachedEndOfPath = false;
            this.path = path;
        }




    }
}
