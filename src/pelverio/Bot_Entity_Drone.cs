/*
 * Serves as the hub for one bot drone, holding its networked, movement, weapon, health and
 * behaviour-state components along with the ship it controls. Set_Ship has to run first: it links
 * ship and bot both ways, copies the team number and, on the server, sets starting health. After
 * that, the server's spawn-finished call raises the networked flag, readies weapons, applies
 * difficulty values, registers the bot in its team's runtime set and starts movement. Each peer
 * also calls the local spawn-finished setter, and the bot counts as set up only when both flags
 * are true. Behaviour changes are forwarded to the behaviour-state manager.
 */
using System.Collections.Generic;
using UnityEngine;
using Mirror;


namespace pelverio
{
    public class Bot_Entity_Drone : NetworkBehaviour, IBotEntity
    {
        [Header("Belonging Scripts")]

        [SerializeField]
        private Bot_Entity_Drone_Networked bot_Entity_Drone_Networked;

        [SerializeField]
        private Bot_Entity_Drone_MovementManager movementManager;

        [SerializeField]
        private Bot_Entity_Drone_WeaponManager weaponManager;

        [SerializeField]
        private Bot_Entity_Drone_Health_Manager healthManager;

        [SerializeField]
        private Bot_Entity_Drone_Behaviour_State_Manager behaviour_State_Manager;


        /// <summary>
        /// Team runtime sets; a bot joins at most one, chosen by its ship's team number when
        /// spawning finishes.
        /// </summary>
        [Header("Runtime sets")]

        [SerializeField]
        private IBotEntity_RuntimeSet_SO iBotEntity_Team_1_RuntimeSet_SO;

        [SerializeField]
        private IBotEntity_RuntimeSet_SO iBotEntity_Team_2_RuntimeSet_SO;


        [Header("Other")]

        private Bot_Expression_Display_Manager expression_Display_Manager;

        /// <summary>
        /// Assigned by Set_Ship; the difficulty, runtime-set, rigidbody and local-setup paths all
        /// read it, so they need Set_Ship to have run first.
        /// </summary>
        private Ship ship;
        private Rigidbody2D rigidbody2D;
        /// <summary>
        /// Copied from the ship in Set_Ship. It is kept on every peer, while only the server also
        /// passes it to the movement manager.
        /// </summary>
        private short team_number;


        void Awake()
        {
            Debug.Log("[Bot_Entity_Drone] Awake()");
        }

        private void OnDisable()
        {
            // Removes the bot from both team sets without checking its team, so disabling does not
            // need to know which set it joined.
            iBotEntity_Team_1_RuntimeSet_SO.Remove(this);
            iBotEntity_Team_2_RuntimeSet_SO.Remove(this);
        }

        #region Start/Spawn

        // ----- ENABLE BOT MOVEMENT BEHAVIOUR -----
        [Server]
        public void Do_when_bot_has_finished_spawning_and_starts_playing_SERVER_ONLY()
        {
            // Ends with a warning when no server is active, so a client call changes nothing.
            if (!NetworkServer.active)
            {
                Debug.LogWarning("[Server] function 'System.Void pelverio.Bot_Entity_Drone::Do_when_bot_has_finished_spawning_and_starts_playing_SERVER_ONLY()' called when server was not active");
                return;
            }

            // The networked flag is set first; Get_has_set_up_ship_on_both_Server_and_Client
            // combines it with the local flag.
            Get_Bot_Entity_Drone_Networked().Set_syncVar_has_bot_has_finished_spawning_and_started_playing_on_Server(true);

            weaponManager.Do_when_bot_has_finished_spawning_and_starts_playing();
            // Runs after the weapon manager's spawn step, so the aiming and targeting values
            // written here are in place before movement starts.
            set_difficulty_settings();

            // Registration happens before movement starts, so the bot is already in its team set
            // once it begins moving.
            Add_bot_to_RuntimeSet();
            movementManager.Start_Movement_Manager();
        }

        public ENUM_Bot_Difficulty_Setting Get_Bot_Difficulty_Setting()
        {
            // Difficulty comes from the player that owns the ship, so this requires Set_Ship to
            // have run.
            return ship.player.Get_BOT_Difficulty_Setting();
        }

        [Server]
        private void set_difficulty_settings()
        {
            if (!NetworkServer.active)
            {
                Debug.LogWarning("[Server] function 'System.Void pelverio.Bot_Entity_Drone::set_difficulty_settings()' called when server was not active");
                return;
            }

            // Both settings come from the same difficulty entry, which is looked up once for the
            // aiming radius and again for the scan range.
            Get_Drone_WeaponManager().Get_Weapon_Aiming().Set_aiming_inaccuracy_offset_radius(Static_Bot_Settings.Get_Bot_Difficulty_Settings(Get_Bot_Difficulty_Setting()).aiming_inaccuracy_offset_radius);

            Get_Drone_WeaponManager().Get_Weapon_Targeting().Set_target_scan_range(Static_Bot_Settings.Get_Bot_Difficulty_Settings(Get_Bot_Difficulty_Setting()).targeting_scan_range);
        }

        public void Set_Team_Number(short team_number)
        {
            // Only the server forwards the team to movement, which suggests movement steering is
            // decided on the server; every peer still stores the value locally.
            if (NetworkServer.active)
            {
                movementManager.Set_Team_Number(team_number);
            }

            this.team_number = team_number;
        }

        public short Get_Team_Number()
        {
            return this.team_number;
        }

        private void Add_bot_to_RuntimeSet()
        {
            // Team numbers that match neither team1Number nor team2Number put the bot in no set.
            if (ship.shipTeamNumber == FinalSettings.team1Number)
            {
                iBotEntity_Team_1_RuntimeSet_SO.Add(this);
            }
            else if (ship.shipTeamNumber == FinalSettings.team2Number)
            {
                iBotEntity_Team_2_RuntimeSet_SO.Add(this);
            }
        }


        public Ship Get_Ship()
        {
            return ship;
        }


        /// <summary>
        /// Steps run in a fixed order: store the ship, register the back-link, copy the team, and
        /// then, on the server only, set starting health.
        /// </summary>
        public void Set_Ship(Ship ship)
        {
            this.ship = ship;
            this.ship.Set_Bot_Entity_Drone(this);

            Set_Team_Number(ship.shipTeamNumber);

            if (NetworkServer.active)
            {
                healthManager.set_bot_ship_starting_health();
            }
        }

        #endregion

        #region Death/Destroy

        public void Do_before_destroying_bot_ship_body()
        {
            healthManager.Do_before_destroying_bot_ship_body();
        }


        #endregion

        #region Getters, Setters


        public void Set_Rigidbody2D(Rigidbody2D rigidbody2D)
        {
            this.rigidbody2D = rigidbody2D;
        }

        public Rigidbody2D Get_Rigidbody2D()
        {
            // Reads the rigidbody through the ship's main body, not from the field set above.
            return ship.mainShipBody.rigidBody;
        }


        public Bot_Entity_Drone_MovementManager Get_Bot_Entity_Drone_MovementManager()
        {
            return this.movementManager;
        }

        public Bot_Entity_Drone_WeaponManager Get_Drone_WeaponManager()
        {
            return this.weaponManager;
        }

        public Bot_Entity_Drone_Health_Manager Get_Bot_Entity_Drone_Health_Manager()
        {
            return this.healthManager;
        }

        public Bot_Entity_Drone_Behaviour_State_Manager Get_Behaviour_State_Manager()
        {
            return this.behaviour_State_Manager;
        }


        /// <summary>
        /// Changes the state first, then marks it as chosen by the Team Task Manager only when the
        /// flag is true. The other three setters below follow the same pattern.
        /// </summary>
        public void Set_new_bot_behaviour_state_Idle(bool is_behaviour_set_by_Team_Task_Manager)
        {
            Get_Behaviour_State_Manager().Set_new_bot_behaviour_state_Idle();
            if (is_behaviour_set_by_Team_Task_Manager == true)
            {
                Get_Behaviour_State_Manager().Set_behaviour_state_was_set_by_Team_Task_Manager();
            }
        }
        
        public void Set_new_bot_behaviour_state_Patrol_whole_map_randomly(bool is_behaviour_set_by_Team_Task_Manager)
        {
            Get_Behaviour_State_Manager().Set_new_bot_behaviour_state_Patrol_whole_map_randomly();
            if (is_behaviour_set_by_Team_Task_Manager == true)
            {
                Get_Behaviour_State_Manager().Set_behaviour_state_was_set_by_Team_Task_Manager();
            }
        }
        public void Set_new_bot_behaviour_state_Capture_Capture_Point(bool is_behaviour_set_by_Team_Task_Manager, CaptureThePoint_Point point_to_capture, Bot_Task bot_team_task)
        {
            Get_Behaviour_State_Manager().Set_new_bot_behaviour_state_Capture_Capture_Point(point_to_capture, bot_team_task);
            if (is_behaviour_set_by_Team_Task_Manager == true)
            {
                Get_Behaviour_State_Manager().Set_behaviour_state_was_set_by_Team_Task_Manager();
            }
        }
        public void Set_new_bot_behaviour_state_Defend_Capture_Point(bool is_behaviour_set_by_Team_Task_Manager, CaptureThePoint_Point point_to_defend, Bot_Task bot_team_task)
        {
            Get_Behaviour_State_Manager().Set_new_bot_behaviour_state_Defend_Capture_Point(point_to_defend, bot_team_task);
            if (is_behaviour_set_by_Team_Task_Manager == true)
            {
                Get_Behaviour_State_Manager().Set_behaviour_state_was_set_by_Team_Task_Manager();
            }
        }

        public bool Get_is_requesting_new_task_from_Team_Task_Manager()
        {
            return this.behaviour_State_Manager.Get_is_requesting_new_task_from_Team_Task_Manager();
        }

        public Bot_Task Get_currently_doing_bot_team_task_CAN_BE_NULL()
        {
            return Get_Behaviour_State_Manager().Get_currently_doing_bot_team_task_CAN_BE_NULL();
        }
        #endregion

        private void OnDestroy() 
        {
            // Destruction goes through the same health-manager cleanup that callers can also run
            // directly.
            Do_before_destroying_bot_ship_body();
        }

       
        /// <summary>
        /// Starts false and is set to true only by
        /// Set_has_bot_has_finished_spawning_and_started_playing_LOCALLY; no shown code clears it
        /// again.
        /// </summary>
        private bool has_bot_has_finished_spawning_and_started_playing_LOCALLY = false;

        public Bot_Entity_Drone_Networked Get_Bot_Entity_Drone_Networked()
        {
            return this.bot_Entity_Drone_Networked;
        }

        public bool Get_has_set_up_ship_on_both_Server_and_Client() // USEFUL WHEN WAITING FOR BOT PREFAB AND SHIP PREFAB TO UPDATE BEING ON CLIENT MANAGER
        {
            // Gives true only when the server's synced flag and this peer's local flag are both
            // set. For example, a client that has received the synced flag but not finished local
            // setup gets false.
            if (Get_Bot_Entity_Drone_Networked().Get_syncVar_has_bot_has_finished_spawning_and_started_playing_on_Server() && this.has_bot_has_finished_spawning_and_started_playing_LOCALLY)
            {
                return true;
            }
            else
                return false;
        }

        public void Set_has_bot_has_finished_spawning_and_started_playing_LOCALLY()
        {
            this.has_bot_has_finished_spawning_and_started_playing_LOCALLY = true;

            // Caches the expression display from the ship's engine fixture, which requires
            // Set_Ship to have run earlier.
            this.expression_Display_Manager = Get_Ship().mainShipBody.engineFixture.shipFixture_Engine.Get_Bot_Expression_Display_Manager();

            // Clients only: applies the damage state the server has already synced, so the ship
            // body looks correct as soon as local setup finishes.
            if (!NetworkServer.active)
            {
                Get_Bot_Entity_Drone_Health_Manager().Get_Bot_Entity_Drone_Health_Visuals().Set_New_Bot_ShipBody_Damaged_State(Get_Bot_Entity_Drone_Networked().Get_syncVar_bot_ship_damaged_state());
            }
        }

    }

}
