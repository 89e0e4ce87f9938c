using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// Settings and helpers shared by every bot: player ids and names, the difficulty settings, the
    /// thruster power, how long a bot keeps each behaviour, and the ship storage the bots pick their
    /// ships from.
    /// </summary>
    public static class Static_Bot_Settings
    {
        /// <summary>
        /// Toggled from the dev and in-game controls; the drone parts draw their paths, aiming lines
        /// and targets while it is on.
        /// </summary>
        public static bool STATIC_IS_ENABLE_BOT_DEBUG_DRAWING = false;

        #region Bot Player IDs and names

        /// <summary>
        /// Counts the bot ids handed out in this process. It is never reset, so a bot added in the
        /// lobby keeps an id that no bot spawned later in the match can get.
        /// </summary>
        private static ulong number_of_BOT_Player_IDs_given = 0;

        /// <summary>
        /// Bot ids count up from PLAYER_ID_BOT_PLAYER_START_ID + 1 (10001, 10002, ...): above the
        /// dummy ids (from 1000) and far below any Steam id, so they never meet a human player's id.
        /// </summary>
        public static ulong Get_new_BOT_Player_ID()
        {
            number_of_BOT_Player_IDs_given++;
            return (ulong)Enum_Player_IDs.PLAYER_ID_BOT_PLAYER_START_ID + number_of_BOT_Player_IDs_given;
        }

        /// <summary>
        /// Built from the id alone, so every client names a bot the same without the name being
        /// synced: id 10003 gives "BOT 3".
        /// </summary>
        public static string Get_BOT_name(ulong bot_player_ID)
        {
            return "BOT " + (bot_player_ID - (ulong)Enum_Player_IDs.PLAYER_ID_BOT_PLAYER_START_ID).ToString();
        }

        /// <summary>
        /// The in-game name also shows the difficulty, for example "BOT 3 (Hard)".
        /// </summary>
        public static string Get_BOT_name(ulong bot_player_ID, ENUM_Bot_Difficulty_Setting bot_Difficulty_Setting)
        {
            return Get_BOT_name(bot_player_ID) + " (" + bot_Difficulty_Setting.ToString() + ")";
        }

        #endregion

        #region Difficulty settings

        private static readonly Bot_Difficulty_Settings bot_Difficulty_Settings_BRAINDEAD = new Bot_Difficulty_Settings_BRAINDEAD();
        private static readonly Bot_Difficulty_Settings bot_Difficulty_Settings_EASY = new Bot_Difficulty_Settings_EASY();
        private static readonly Bot_Difficulty_Settings bot_Difficulty_Settings_NORMAL = new Bot_Difficulty_Settings_NORMAL();
        private static readonly Bot_Difficulty_Settings bot_Difficulty_Settings_HARD = new Bot_Difficulty_Settings_HARD();
        private static readonly Bot_Difficulty_Settings bot_Difficulty_Settings_INSANE = new Bot_Difficulty_Settings_INSANE();

        /// <summary>
        /// One shared settings object per level; a value outside the enum gets the Normal settings.
        /// </summary>
        public static Bot_Difficulty_Settings Get_Bot_Difficulty_Settings(ENUM_Bot_Difficulty_Setting bot_Difficulty_Setting)
        {
            switch (bot_Difficulty_Setting)
            {
                case ENUM_Bot_Difficulty_Setting.Braindead: return bot_Difficulty_Settings_BRAINDEAD;
                case ENUM_Bot_Difficulty_Setting.Easy: return bot_Difficulty_Settings_EASY;
                case ENUM_Bot_Difficulty_Setting.Hard: return bot_Difficulty_Settings_HARD;
                case ENUM_Bot_Difficulty_Setting.Insane: return bot_Difficulty_Settings_INSANE;
                default: return bot_Difficulty_Settings_NORMAL;
            }
        }

        #endregion

        #region Thruster power

        /// <summary>
        /// The force of the main thruster: the server's base drone power, times the lobby's thruster
        /// percentage, the difficulty's multiplier and the damage multiplier. With the defaults a
        /// Normal drone with medium damage gets 75000 * 1.0 * 0.8 * 0.75 = 45000.
        /// </summary>
        public static float Get_bot_thruster_power(ENUM_BOT_ENTITY_TYPE bot_entity_type, ENUM_Bot_Difficulty_Setting bot_Difficulty_Setting, ENUM_ShipFixture_DamagedState damaged_state)
        {
            float thruster_power = 0f;
            if (bot_entity_type == ENUM_BOT_ENTITY_TYPE.BOT_ENTITY_DRONE)
            {
                thruster_power = GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_drone_entity_thruster_power;
            }

            return thruster_power * Get_bot_thruster_power_multiplier(bot_Difficulty_Setting, damaged_state);
        }

        /// <summary>
        /// The torque of the rotation thrusters, scaled the same way as the main thruster.
        /// </summary>
        public static float Get_bot_rotation_thruster_power(ENUM_BOT_ENTITY_TYPE bot_entity_type, ENUM_Bot_Difficulty_Setting bot_Difficulty_Setting, ENUM_ShipFixture_DamagedState damaged_state)
        {
            float rotation_thruster_power = 0f;
            if (bot_entity_type == ENUM_BOT_ENTITY_TYPE.BOT_ENTITY_DRONE)
            {
                rotation_thruster_power = GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_drone_entity_rotation_thruster_power;
            }

            return rotation_thruster_power * Get_bot_thruster_power_multiplier(bot_Difficulty_Setting, damaged_state);
        }

        private static float Get_bot_thruster_power_multiplier(ENUM_Bot_Difficulty_Setting bot_Difficulty_Setting, ENUM_ShipFixture_DamagedState damaged_state)
        {
            Struct_Settings_Bots settings_Bots = GameSettingsManager.getCurrentGameSettings().settings_Bots;

            float damaged_state_multiplier = 1f;
            if (damaged_state == ENUM_ShipFixture_DamagedState.Lightly_Damaged) damaged_state_multiplier = settings_Bots.bot_drone_entity_thruster_power_multiplier_when_DAMAGED_LIGHTLY;
            else if (damaged_state == ENUM_ShipFixture_DamagedState.Medium_Damaged) damaged_state_multiplier = settings_Bots.bot_drone_entity_thruster_power_multiplier_when_DAMAGED_MEDIUM;
            else if (damaged_state == ENUM_ShipFixture_DamagedState.Heavily_Damaged) damaged_state_multiplier = settings_Bots.bot_drone_entity_thruster_power_multiplier_when_DAMAGED_HEAVILY;

            return settings_Bots.bot_drone_thruster_power_percentage.value / 100f
                * Get_Bot_Difficulty_Settings(bot_Difficulty_Setting).bot_drone_thruster_power_multiplier
                * damaged_state_multiplier;
        }

        #endregion

        #region Time a bot keeps doing a behaviour (x = MIN, y = MAX seconds)

        /// <summary>
        /// Replaces the behaviour's time once the bot reaches the point, so the travel there is not
        /// counted.
        /// </summary>
        public static Vector2 max_time_bot_should_be_doing_behaviour_CAPTURE_POINT_time_on_point_MIN_MAX = new Vector2(20f, 40f);
        public static Vector2 max_time_bot_should_be_doing_behaviour_DEFEND_POINT_time_on_point_MIN_MAX = new Vector2(20f, 40f);
        /// <summary>
        /// Replaces the hunt's time once the bot has fired at its target for the first time.
        /// </summary>
        public static Vector2 max_time_bot_should_be_doing_behaviour_HUNT_AND_ATTACK_PLAYER_attacking_player_MIN_MAX = new Vector2(10f, 20f);

        /// <summary>
        /// The time set when a behaviour starts. Capture and defend allow for the travel to the
        /// point, and the hunt for closing in on the target, before their own times above take over.
        /// </summary>
        public static Vector2 Get_max_time_bot_should_be_doing_behaviour_MIN_MAX(ENUM_Bot_Behaviour_State_Type behaviour_State_Type)
        {
            switch (behaviour_State_Type)
            {
                case ENUM_Bot_Behaviour_State_Type.Idle: return new Vector2(1f, 4f);
                case ENUM_Bot_Behaviour_State_Type.Patrol_whole_map_randomly: return new Vector2(15f, 30f);
                case ENUM_Bot_Behaviour_State_Type.Capture_point: return new Vector2(60f, 90f);
                case ENUM_Bot_Behaviour_State_Type.Defend_point: return new Vector2(45f, 60f);
                case ENUM_Bot_Behaviour_State_Type.Hunt_and_attack_specific_enemy: return new Vector2(15f, 25f);
                default: return new Vector2(10f, 20f);
            }
        }

        #endregion

        #region Bot ship storage

        /// <summary>
        /// The bots' ship storage, owned by the fixed id Bot_ShipStorage_Player_ID (69). The server
        /// adds it to the multiplayer ship storages, so every bot selects its ship from it.
        /// </summary>
        public static ShipStorage_Multiplayer shipStorage_Multiplayer;

        public static ulong Bot_Ship_MEDIUM_Ship_ID = 1;

        /// <summary>
        /// Made again in every game scene's GameManager.Awake, before the ship storage manager adds
        /// it to its list.
        /// </summary>
        public static void Create_ShipStorage_Multiplayer()
        {
            shipStorage_Multiplayer = new ShipStorage_Multiplayer();
            shipStorage_Multiplayer.owner_playerID = (ulong)Enum_Player_IDs.Bot_ShipStorage_Player_ID;
            shipStorage_Multiplayer.owner_playerName = "BOTS";

            shipStorage_Multiplayer.addShipToList(new ShipStorageSavedShip_Multiplayer(Bot_Ship_MEDIUM_Ship_ID, Create_Bot_Ship_MEDIUM_shipBlockIntArray(), "BOT Drone Medium", "Drone flown by bots.", 0, 0f, true));
        }

        /// <summary>
        /// A 6 x 6 drone in rows and columns 9 to 14 of the 24 x 24 grid, the square whose edge
        /// cells Bot_Entity_Drone_Health_Visuals sets on fire: a big engine in the middle, a
        /// top-mounted weapon slot on each side turned outward so its base faces the engine, and
        /// plain blocks filling the corners. Cells hold id * 10 + rotation, and the three filler
        /// cells of a 2 x 2 part sit where BlockSettings.get2x2Block_*_index puts them for that
        /// rotation.
        /// </summary>
        private static short[,] Create_Bot_Ship_MEDIUM_shipBlockIntArray()
        {
            short[,] shipBlockIntArray = new short[24, 24];

            // Engine [rows 11-12, columns 11-12], rotation 0.
            Set_2x2_block(shipBlockIntArray, 11, 11, BlockSettings.bigEngine_topLeft_main, BlockSettings.bigEngine_topRight_filler, BlockSettings.bigEngine_bottomLeft_filler, BlockSettings.bigEngine_bottomRight_filler, 0);

            // Weapon slots above (rotation 0), right (1), below (2) and left (3) of the engine.
            Set_2x2_block(shipBlockIntArray, 9, 11, BlockSettings.weaponSlot_topMounted_topLeft_main, BlockSettings.weaponSlot_topMounted_topRight_filler, BlockSettings.weaponSlot_topMounted_bottomLeft_filler, BlockSettings.weaponSlot_topMounted_bottomRight_filler, 0);
            Set_2x2_block(shipBlockIntArray, 11, 14, BlockSettings.weaponSlot_topMounted_topLeft_main, BlockSettings.weaponSlot_topMounted_topRight_filler, BlockSettings.weaponSlot_topMounted_bottomLeft_filler, BlockSettings.weaponSlot_topMounted_bottomRight_filler, 1);
            Set_2x2_block(shipBlockIntArray, 14, 12, BlockSettings.weaponSlot_topMounted_topLeft_main, BlockSettings.weaponSlot_topMounted_topRight_filler, BlockSettings.weaponSlot_topMounted_bottomLeft_filler, BlockSettings.weaponSlot_topMounted_bottomRight_filler, 2);
            Set_2x2_block(shipBlockIntArray, 12, 9, BlockSettings.weaponSlot_topMounted_topLeft_main, BlockSettings.weaponSlot_topMounted_topRight_filler, BlockSettings.weaponSlot_topMounted_bottomLeft_filler, BlockSettings.weaponSlot_topMounted_bottomRight_filler, 3);

            // Corners [rows 9-10 and 13-14, columns 9-10 and 13-14].
            foreach (int i in new int[] { 9, 10, 13, 14 })
            {
                foreach (int j in new int[] { 9, 10, 13, 14 })
                {
                    shipBlockIntArray[i, j] = (short)(BlockSettings.regular_square * 10);
                }
            }

            return shipBlockIntArray;
        }

        private static void Set_2x2_block(short[,] shipBlockIntArray, int i, int j, short main_blockID, short topRight_fillerID, short bottomLeft_fillerID, short bottomRight_fillerID, byte rotation)
        {
            int[] m_index;

            shipBlockIntArray[i, j] = (short)(main_blockID * 10 + rotation);

            m_index = BlockSettings.get2x2Block_TopRight_index(rotation);
            shipBlockIntArray[i + m_index[1], j + m_index[0]] = (short)(topRight_fillerID * 10 + rotation);

            m_index = BlockSettings.get2x2Block_BottomLeft_index(rotation);
            shipBlockIntArray[i + m_index[1], j + m_index[0]] = (short)(bottomLeft_fillerID * 10 + rotation);

            m_index = BlockSettings.get2x2Block_BottomRight_index(rotation);
            shipBlockIntArray[i + m_index[1], j + m_index[0]] = (short)(bottomRight_fillerID * 10 + rotation);
        }

        #endregion
    }
}
