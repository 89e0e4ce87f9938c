/*
 * Chooses and tracks what a bot drone's weapons shoot at, on the server. A coroutine started at
 * spawn scans at a random 0.5 to 0.6 second interval for enemy ship bodies within the scan range.
 * It prefers the ship a hunt behaviour wants attacked, and otherwise tries the in-range bodies in
 * random order, keeping the first one it can see. Seeing a body means a clear targeting line from
 * the bot's engine to the target's engine, a weapon fixture or an outermost fixture; that
 * fixture's transform becomes the aim point. Update derives has_target, target velocity and
 * distance every frame, and Get_has_target repairs a missing or disabled aim transform before
 * answering.
 */
using System.Collections;
using System.Collections.Generic;
using Mirror;
using UnityEngine;

namespace pelverio
{
    public class Bot_Entity_Drone_Weapon_Targeting : MonoBehaviour
    {
        // Components
        [SerializeField] Bot_Entity_Drone bot_Entity_Drone;
        [SerializeField] Bot_Entity_Drone_WeaponManager bot_weaponManager;
        /// <summary>
        /// Transform of the specific fixture being aimed at, which may differ from the ship body's
        /// engine.
        /// </summary>
        private Transform t_target; // Stores the targets transform.
        private ShipBody target_shipBody; // If shipBody
        private Projectile_MineDeployer target_Projectile_Mine; // If mine
        Vector2 target_velocity = Vector2.zero;
        /// <summary>
        /// Interval bounds in seconds: x is the minimum and y the maximum.
        /// </summary>
        Vector2 time_between_scanning_for_targets_range = new Vector2(0.5f, 0.6f);
        float time_between_scanning_for_targets;
        /// <summary>
        /// Used as the search radius of each scan and by the aiming component to scale inaccuracy.
        /// It stays 0 until Set_target_scan_range is called.
        /// </summary>
        float target_scan_range; // If target gets out of this range it is UNTARGETED.
        float time_since_current_target_was_set = 0;
        /// <summary>
        /// Recomputed by Update from whether a ship body or mine is stored, and cleared by
        /// reset_targets in between.
        /// </summary>
        bool has_target;
        /// <summary>
        /// Once failed scans add up to more than this many seconds, the stored target is dropped at
        /// the next scan.
        /// </summary>
        float time_with_no_valid_target_before_reseting_targets = 5;
        float time_elapsed_since_last_valid_target_was_found = 0;
        float distance_from_bot_engine_to_target;
        /// <summary>
        /// Reset to 0 with each new target and raised by the firing component once per step in
        /// which no weapon had a clear line.
        /// </summary>
        int number_of_updates_weapon_firing_failed_to_have_line_of_sight_on_target = 0;

        //###

        private void Awake()
        {
            time_between_scanning_for_targets = Random.Range(time_between_scanning_for_targets_range.x, time_between_scanning_for_targets_range.y);
        }
        public void Do_when_bot_has_finished_spawning_and_starts_playing()
        {
            StartCoroutine(Coroutine_Scan_for_targets_and_set_target_if_possible());
        }
        private void Update()
        {
            if (!bot_weaponManager.Get_bot_Entity_Drone().Get_has_set_up_ship_on_both_Server_and_Client()) return;

            if (NetworkServer.active)
            {
                if (target_shipBody == null && target_Projectile_Mine == null)
                {
                    has_target = false;
                }
                else
                {
                    has_target = true;

                    time_since_current_target_was_set += Time.deltaTime;

                    target_velocity = Set_Target_Linear_Velocity();

                    // Measured from the bot's engine fixture to the aim transform, not to the
                    // centre of the ship body.
                    distance_from_bot_engine_to_target = Vector2.Distance(bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.transform.position, Get_Target_Transform().position);
                }
            }
        }
        public void Set_Weapons_Failed_to_have_line_of_sight_to_target()
        {
            number_of_updates_weapon_firing_failed_to_have_line_of_sight_on_target++;
        }
        IEnumerator Coroutine_Scan_for_targets_and_set_target_if_possible()
        {
            yield return null; // Initially must wait for one frame, to give all systems time to receive data and update.

            while (true)
            {
                // The wait comes before each scan, so the first scan happens one interval after
                // start.
                yield return new WaitForSeconds(time_between_scanning_for_targets);

                // Reset the targets if haven't found a valid target in some seconds. {Helps get the bot unstuck, because sometimes the bot HAS a target, but the target is not in the 'list_ShipBodies_within_range'.}
                if (time_elapsed_since_last_valid_target_was_found > time_with_no_valid_target_before_reseting_targets)
                {
                    reset_targets();
                }

                // Fetch all ShipBodies within target scan range and store in list.
                List<ShipBody> list_ShipBodies_within_range = GameMaster.GM.getGameManager().shipAndSpawnManager.Create_List_of_ShipBodies_within_radius_of_point(StaticMethods.Get_Enemy_Team_Number(bot_Entity_Drone.Get_Team_Number()), true, bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.transform.position, target_scan_range);
                
                if (Static_Bot_Settings.STATIC_IS_ENABLE_BOT_DEBUG_DRAWING)
                {
                }

                // ### 1. IF bot are hunt and attacking a perticular enemy
                if (bot_Entity_Drone.Get_Behaviour_State_Manager().Get_current_ENUM_Bot_Behaviour_State() == ENUM_Bot_Behaviour_State_Type.Hunt_and_attack_specific_enemy)
                {
                    // Fetch the current 'ShipBody' the bot are hunting and attacking
                    ShipBody target_shipBody = bot_Entity_Drone.Get_Behaviour_State_Manager().Get_Bot_Entity_Drone_Behaviour_State_Hunt_and_Attack_Player().Get_ShipBody_to_hunt_and_attack();

                    // The hunted body must be alive and have a live engine before line of sight is
                    // tried.
                    if (target_shipBody != null && !target_shipBody.isDestroyed && target_shipBody.engineFixture != null && !target_shipBody.engineFixture.isDestroyed)
                    {
                        ShipFixture temp_ShipFixture = Get_does_bot_have_line_of_sight_on_ship_body(target_shipBody);
                        if (temp_ShipFixture != null)
                        {
                            Set_Target_ShipBody(target_shipBody, temp_ShipFixture);
                            bot_Entity_Drone.Get_Behaviour_State_Manager().Get_Bot_Entity_Drone_Behaviour_State_Hunt_and_Attack_Player().Set_bot_has_been_able_to_fire_at_target_player();
                            // The continue skips the general search, so a visible hunted ship
                            // takes priority over the other bodies in range.
                            continue;
                        }
                    }
                }

                // 2. Try set target - Try to set a target based on a certain priority, BUT if the desired target cannot be achived, we try set next priority target, etc.
                if (Attempt_to_Set_Target(ENUM_Bot_Target_Selecting_Type.Random_target_within_range, list_ShipBodies_within_range))
                {

                }
                else
                {
                    // A failed scan leaves the previous target in place; only the elapsed-time
                    // counter moves toward a reset.
                    do_when_no_valid_target_is_found();
                }
            }
        }
        /// <summary>
        /// Adds one scan interval per failed scan, so the counter approximates the seconds spent
        /// without finding a target.
        /// </summary>
        void do_when_no_valid_target_is_found()
        {
            // Note that duration has passed since last time valid target was found.
            time_elapsed_since_last_valid_target_was_found += time_between_scanning_for_targets;
        }
        bool Attempt_to_Set_Target(ENUM_Bot_Target_Selecting_Type enum_Bot_Target_Selecting_Type, List<ShipBody> list_ShipBodies_within_range)
        {
            // Sort list if need be.
            if (enum_Bot_Target_Selecting_Type == ENUM_Bot_Target_Selecting_Type.Closest_available_target)
            {
                StaticMethods.Sort_List_ShipBody_by_distance_from_position(list_ShipBodies_within_range, bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.transform.position); // Sort by distance
            }
            else if (enum_Bot_Target_Selecting_Type == ENUM_Bot_Target_Selecting_Type.Random_target_within_range)
            {
                // Shuffle the 'list_ShipBodies_within_range'
                StaticMethods.Shuffle_List<ShipBody>(list_ShipBodies_within_range);
            }

            // The first body in the chosen order with any visible fixture wins. Returns false on
            // an empty list or when no body is visible.
            for (int i = 0; i < list_ShipBodies_within_range.Count; i++)
            {
                ShipFixture temp_ShipFixture = Get_does_bot_have_line_of_sight_on_ship_body(list_ShipBodies_within_range[i]);
                if (temp_ShipFixture != null)
                {
                    Set_Target_ShipBody(list_ShipBodies_within_range[i], temp_ShipFixture);
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Tries the engine fixture first, then each weapon fixture, then each outermost fixture.
        /// Returns the first one with a clear targeting line from the bot's engine, or null when
        /// none has one.
        /// </summary>
        ShipFixture Get_does_bot_have_line_of_sight_on_ship_body(ShipBody target_shipBody)
        {
            Vector3 engine_pos = bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.transform.position;

            // If there is line of sight to target shipbody position,
            if (bot_weaponManager.Get_is_line_of_sight_for_TARGETING_from_world_position_to_target_ok(engine_pos, target_shipBody.engineFixture.transform.position))
            {
                // Try set the targets engine fixtures transform
                return target_shipBody.engineFixture;
            }
            else
            {
                // 2. Try an already available weapon fixture of the target
                for (int i = 0; i < target_shipBody.list_weaponFixtures_on_this_ShipBody.Count; i++)
                {
                    if (bot_weaponManager.Get_is_line_of_sight_for_TARGETING_from_world_position_to_target_ok(engine_pos, target_shipBody.list_weaponFixtures_on_this_ShipBody[i].transform.position))
                    {
                        return target_shipBody.list_weaponFixtures_on_this_ShipBody[i];
                    }
                }

                // 3. Try any of the outermost ship fixtures of target.
                for (int i = 0; i < target_shipBody.Get_List_Outermost_ShipFixtures().Count; i++)
                {
                    if (bot_weaponManager.Get_is_line_of_sight_for_TARGETING_from_world_position_to_target_ok(engine_pos, target_shipBody.Get_List_Outermost_ShipFixtures()[i].transform.position))
                    {
                        return target_shipBody.Get_List_Outermost_ShipFixtures()[i];
                    }
                }
                return null;
            }
        }
        bool is_able_to_hit_target()
        {
            return false;
        }

        // ## GETTERS and SETTERS

        public Transform Get_Target_Transform()
        {
            return t_target;
        }
        public Vector2 Get_Target_Velocity()
        {
            return target_velocity;
        }
        Vector2 Set_Target_Linear_Velocity()
        {
            // Reads the rigidbody of whichever target kind is set; a ship body takes precedence if
            // both are set.
            if (target_shipBody != null) return target_shipBody.rigidBody.velocity;
            else if (target_Projectile_Mine != null) return target_Projectile_Mine.getRigidbody2D().velocity;
            else
            {
                Debug.LogError("[Bot_Entity_Drone_Weapon_Aiming] ERROR Unable to fetch Get_Target_Linear_Velocity()");
                return Vector2.zero;
            }
        }
        /// <summary>
        /// Leaves time_elapsed_since_last_valid_target_was_found untouched, so a reset does not
        /// restart the countdown toward the next reset.
        /// </summary>
        void reset_targets()
        {
            t_target = null;
            target_shipBody = null;
            target_Projectile_Mine = null;
            has_target = false;
            time_since_current_target_was_set = 0;
            number_of_updates_weapon_firing_failed_to_have_line_of_sight_on_target = 0;
        }
        /// <summary>
        /// Called when the aim transform is gone or inactive. A ship body that is alive with a live
        /// engine is re-aimed at its engine; anything else clears the target.
        /// </summary>
        public void Do_when_Target_is_NULL_or_disabled()
        {
            if (target_shipBody != null && !target_shipBody.isDestroyed && target_shipBody.engineFixture != null && !target_shipBody.engineFixture.isDestroyed)
            {
                Set_Target_ShipBody(target_shipBody, target_shipBody.engineFixture);
            }
            else
            {
                reset_targets();
            }
        }
        public void Set_Target_ShipBody(ShipBody target_shipBody, ShipFixture shipFixture_to_target)
        {
            // Clears everything first, so setting a ship body also drops any mine target and
            // zeroes the target age and the line-of-sight failure count.
            reset_targets();

            this.target_shipBody = target_shipBody;

            // A null fixture falls back to the target body's engine fixture.
            if (shipFixture_to_target == null)
            {
                // Select a engine fixture
                shipFixture_to_target = target_shipBody.engineFixture;
            }

            Set_Target_Transform(shipFixture_to_target.transform);
        }
        public ShipBody Get_Target_ShipBody()
        {
            return target_shipBody;
        }
        public Projectile_MineDeployer Get_target_Projectile_Mine()
        {
            return target_Projectile_Mine;
        }
        void Set_Target_Transform(Transform t)
        {
            t_target = t;

            // The refresh runs after t_target is assigned, so the aiming component reads the new
            // transform.
            bot_weaponManager.Get_Weapon_Aiming().update_ALL_aiming_position_for_weapon_fixtures();

            time_elapsed_since_last_valid_target_was_found = 0;
        }
        public bool Get_has_target()
        {
            // A destroyed or deactivated aim transform triggers a retarget or reset before the
            // flag is returned. The flag itself comes from the last Update or reset, so it can
            // trail a retarget done here by a frame.
            if (t_target == null || !t_target.gameObject.activeInHierarchy)
            {
                Do_when_Target_is_NULL_or_disabled();
            }

            return has_target;
        }
        public void Set_target_scan_range(float target_scan_range)
        {
            this.target_scan_range = target_scan_range;
        }
        public float Get_target_scan_range()
        {
            return target_scan_range;
        }
        public float Get_distance_from_bot_engine_to_target()
        {
            return distance_from_bot_engine_to_target;
        }
    }
}
