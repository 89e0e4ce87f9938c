/*
 * Carries a bot drone's networked state with Mirror: synced variables for its ship netId, a
 * spawning-finished flag, the ship damaged state, thruster power and direction, and the aiming
 * cursor. The server writes them through the [Server] setters and they are read through the
 * getters, while hooks push the damaged state to the health visuals and the cursor position to the
 * ship's aim cursor on clients. After start, the server and each non-host client poll the ship
 * dictionary until the synced netId resolves to a Ship, then give it to Bot_Entity_Drone.
 */
using System.Collections;
using System.Collections.Generic;
using Mirror;
using UnityEngine;

namespace pelverio
{
    public class Bot_Entity_Drone_Networked : NetworkBehaviour
    {
        [SerializeField] private Bot_Entity_Drone bot_Entity_Drone;

        [Header("Setup")]
        [SyncVar] private uint syncVar_ship_netId;
        [SyncVar] private bool syncVar_has_bot_has_finished_spawning_and_started_playing_on_Server = false;

        [Header("Health")]
        [SyncVar(hook = (nameof(hook_syncVar_bot_ship_damaged_state_changed)))] private ENUM_ShipFixture_DamagedState syncVar_bot_ship_damaged_state;

        [Header("Thrusters")]
        [SyncVar]  private bool syncVar_is_main_thruster_powered_ON;
        [SyncVar] private Vector2 syncVar_main_thruster_force_vector;

        [SyncVar] private bool syncVar_is_rotating_thrusters_powered_ON;
        [SyncVar] private bool syncVar_is_rotating_thrusters_rotating_RIGHT;

        [Header("Aiming cursor")]
        [SyncVar(hook = (nameof(hook_syncVar_bot_aiming_cursor_position_changed)))] private Vector2 syncVar_bot_aiming_cursor_position;
        [SyncVar(hook = (nameof(hook_syncVar_bot_aiming_cursor_scale_changed)))] private float syncVar_bot_aiming_cursor_scale;

        [Header("Bot Expression Display")]
        [SyncVar] private ENUM_BOT_Display_Expression syncVar_Bot_Display_Expression;        // Not currently used.

        /// <summary>
        /// The server resolves its own ship reference from the netId as well, through the same
        /// polling coroutine.
        /// </summary>
        public override void OnStartServer()
        {
            base.OnStartServer();
            StartCoroutine(Coroutine_trySettingUp_NetID_references_afterSpawning());
        }

        public override void OnStartClient()
        {
            base.OnStartClient();
            // On a host OnStartServer has already started the coroutine, so only a client without
            // an active server starts it here, avoiding a second concurrent lookup.
            if (!NetworkServer.active)
            {
                StartCoroutine(Coroutine_trySettingUp_NetID_references_afterSpawning());
            }
        }

        #region Hooks

        /// <summary>
        /// Runs when the synced damaged state changes and hands the new value to the health visuals
        /// through the health manager.
        /// </summary>
        public void hook_syncVar_bot_ship_damaged_state_changed(ENUM_ShipFixture_DamagedState old_value, ENUM_ShipFixture_DamagedState new_value)
        {
            bot_Entity_Drone.Get_Bot_Entity_Drone_Health_Manager().Get_Bot_Entity_Drone_Health_Visuals().Set_New_Bot_ShipBody_Damaged_State(new_value);
        }

        public void hook_syncVar_bot_aiming_cursor_position_changed(Vector2 old_value, Vector2 new_value)
        {
            // Returns on any active server, host included, and before the ship is resolved, so
            // only a pure client with a ship moves that ship's aim cursor to the synced position.
            if (NetworkServer.active) return;
            if (!bot_Entity_Drone.Get_has_set_up_ship_on_both_Server_and_Client()) return;
            bot_Entity_Drone.Get_Ship().player.getPlayer_AimCursor().setPosition(new_value);
        }

        public void hook_syncVar_bot_aiming_cursor_scale_changed(float old_value, float new_value)
        {
        }

        #endregion 

        /// <summary>
        /// Server-set flag telling peers the bot has finished spawning and started playing.
        /// </summary>
        public bool Get_syncVar_has_bot_has_finished_spawning_and_started_playing_on_Server()
        {
            return syncVar_has_bot_has_finished_spawning_and_started_playing_on_Server;
        }

        /// <summary>
        /// Mirror's [Server] attribute stops these setters from running where no server is active,
        /// so clients only ever read the synced values.
        /// </summary>
        [Server]
        public void Set_syncVar_has_bot_has_finished_spawning_and_started_playing_on_Server(bool syncVar_has_bot_has_finished_spawning_and_started_playing_on_Server)
        {
            this.syncVar_has_bot_has_finished_spawning_and_started_playing_on_Server = syncVar_has_bot_has_finished_spawning_and_started_playing_on_Server;
        }

        public ENUM_ShipFixture_DamagedState Get_syncVar_bot_ship_damaged_state()
        {
            return syncVar_bot_ship_damaged_state;
        }

        [Server]
        public void Set_syncVar_bot_ship_damaged_state(ENUM_ShipFixture_DamagedState syncVar_bot_ship_damaged_state)
        {
            this.syncVar_bot_ship_damaged_state = syncVar_bot_ship_damaged_state;
        }

        public bool Get_syncVar_is_main_thruster_powered_ON()
        {
            return syncVar_is_main_thruster_powered_ON;
        }

        [Server]
        public void Set_syncVar_is_main_thruster_powered_ON(bool syncVar_is_main_thruster_powered_ON)
        {
            this.syncVar_is_main_thruster_powered_ON = syncVar_is_main_thruster_powered_ON;
        }

        public Vector2 Get_syncVar_main_thruster_force_vector()
        {
            return syncVar_main_thruster_force_vector;
        }

        [Server]
        public void Set_syncVar_main_thruster_force_vector(Vector2 syncVar_main_thruster_force_vector)
        {
            this.syncVar_main_thruster_force_vector = syncVar_main_thruster_force_vector;
        }

        public bool Get_syncVar_is_rotating_thrusters_powered_ON()
        {
            return syncVar_is_rotating_thrusters_powered_ON;
        }

        [Server]
        public void Set_syncVar_is_rotating_thrusters_powered_ON(bool syncVar_is_rotating_thrusters_powered_ON)
        {
            this.syncVar_is_rotating_thrusters_powered_ON = syncVar_is_rotating_thrusters_powered_ON;
        }

        public bool Get_syncVar_is_rotating_thrusters_rotating_RIGHT()
        {
            return syncVar_is_rotating_thrusters_rotating_RIGHT;
        }

        [Server]
        public void Set_syncVar_is_rotating_thrusters_rotating_RIGHT(bool syncVar_is_rotating_thrusters_rotating_RIGHT)
        {
            this.syncVar_is_rotating_thrusters_rotating_RIGHT = syncVar_is_rotating_thrusters_rotating_RIGHT;
        }

        [Server]
        public void Set_syncVar_bot_aiming_cursor_position(Vector2 syncVar_bot_aiming_cursor_position)
        {
            this.syncVar_bot_aiming_cursor_position = syncVar_bot_aiming_cursor_position;
        }

        [Server]
        public void Set_syncVar_bot_aiming_cursor_scale(float syncVar_bot_aiming_cursor_scale)
        {
            this.syncVar_bot_aiming_cursor_scale = syncVar_bot_aiming_cursor_scale;
        }

        // ---- used for setting up references to Ship from NetID when players first spawn AFTER they've connected. -----

        public bool hasSetUp_NetID_references_afterSpawning = false;

        [Server]
        public void setSyncVar_ship_netId(uint syncVar_ship_netId)
        {
            this.syncVar_ship_netId = syncVar_ship_netId;
        }

        public uint getSyncVar_ship_netId()
        {
            return syncVar_ship_netId;
        }

        public bool getHasSetUp_NetID_references_afterSpawning()
        {
            return hasSetUp_NetID_references_afterSpawning;
        }

        /// <summary>
        /// Tries at once, then once per frame after yielding null, logging every failure, until the
        /// flag is true; with no matching ship in the dictionary it keeps retrying each frame.
        /// </summary>
        public IEnumerator Coroutine_trySettingUp_NetID_references_afterSpawning()
        {
            trySettingUp_NetID_references_afterSpawning();
            while (!getHasSetUp_NetID_references_afterSpawning())
            {
                Debug.Log("[Bot_Entity_Drone_Networked] trySettingUp_NetID_references_afterSpawning FAILED. Trying again next update. - Ship NETID: " + getSyncVar_ship_netId());
                yield return null;
                trySettingUp_NetID_references_afterSpawning();
            }
        }

        public void trySettingUp_NetID_references_afterSpawning()
        {
            // After success the flag makes later calls do nothing, so the ship is handed over only
            // once unless the flag is reset.
            if (!hasSetUp_NetID_references_afterSpawning)
            {
                Debug.Log("[Bot_Entity_Drone_Networked] - trySettingUp_NetID_references_afterSpawning");
                // The lookup can fail while no ship is yet registered under the synced netId,
                // which is what the coroutine's retries wait out.
                if (GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().ContainsKey(getSyncVar_ship_netId()) && GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().TryGetValue(getSyncVar_ship_netId(), out Ship ship))
                {
                    Debug.Log("[Bot_Entity_Drone_Networked] trySettingUp_NetID_references_afterSpawning SUCCESSFUL - Ship NETID: " + getSyncVar_ship_netId() + ", time: " + Time.time);
                    // The ship is stored on the drone before the flag is set, so once the
                    // coroutine sees the flag the ship reference is already in place.
                    bot_Entity_Drone.Set_Ship(ship);
                    setHasSetUp_NetID_references_afterSpawning(true);
                }
            }
        }

        /// <summary>
        /// Setting true ends the coroutine's loop; setting false lets the next trySettingUp call
        /// look the ship up again.
        /// </summary>
        public void setHasSetUp_NetID_references_afterSpawning(bool hasSetUp_NetID_references_afterSpawning)
        {
            this.hasSetUp_NetID_references_afterSpawning = hasSetUp_NetID_references_afterSpawning;

            if (hasSetUp_NetID_references_afterSpawning)
            {
                // ---------- Run any function here, that only gets called AFTER the references are set up correctly. So these functions can use these references in their scripts  -----------
            }
        }

    }
}
