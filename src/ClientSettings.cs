using UnityEngine;

public class ClientSettings {
    // ========== PING ==========
    public static float PingSetting_PingFrequency = 1; // how often to ping ( in seconds )
    /// <summary>
    /// A window of 1 makes the median equal to the latest ping sample.
    /// </summary>
    public static int PingSetting_PingWindowSize = 1; // to use for medianPing

    // ========== SHIP ==========
    public static float ACTIVATE_SELFDESTRUCT_HOLD_TIME = 2; // how many seconds ( cannot set it to lower than 0.5 sec ), please let it be a whole number or half number ( 1.5, 2, 2.5, 3 etc.)
    public static float ACTIVATE_SELFDESTRUCT_HOLD_TIME_TEST_SHIP_SCENE = 0.5f; // how many seconds

    // ========== CAMERA SYSTEM ==========
    // Rotating the camera with the ship, or controlling the camera not based on the ship's forward axis ( specially good when cameraPan is enabled )
    public static bool IS_ROTATE_CAMERA_WITH_SHIP = false;
    
    // You can choose to reverse the Grab when using right mouse button to pan the camera in a different direction.
    public static bool IS_REVERSE_CAMERA_GRIP = false;

    // Edge panning, panning the game world even if you have no roll on the scroll weel and thereby that you won't need to grab it using the left mouse button.
    // e.g. using IJKL to pan the world when not scolling the ship
    public static bool IS_ENABLE_EDGE_PAN = false;
    // ( when enabled ) how quickly the camera will pan ?
    public static float EDGE_PAN_CAMERA_SPEED = 2;


    // ========== PILOT ASSIST / RECOIL CONTROL SYSTEM ==========
    /// <summary>
    /// "Pilot Assist" Mechanism is enabled ( also the name of a recoil control system that I made )
    /// </summary>
    public static bool IS_ENABLE_PILOTASSIST = false;


    // ========== AUDIO ==========
    public static bool IS_MUTE_ALL_PLAYERS = false;
    public static bool IS_AUTO_SAVE_MAP = false;


    // ========== SHIPBUILDER ==========
    public static short SHIPBUILDER_SHIP_WIDTH_AND_HEIGHT = 24; // you need to change the sprite in that case.
    /// <summary>
    /// Added to the builder size for the preview, so 24 + 2 gives a 26-cell preview edge.
    /// </summary>
    public static short SHIPSELECTOR_SHIPPREVIEW_EXTRA_WIDTH_AND_HEIGHT = 2; 
    public static bool SHIPBUILDER_IS_SHOW_CENTER_OF_MASS_MARKER = true;

    public static int STRING_SHIP_NAME_MAX_LENGTH = 24;

    public static bool IS_SPAWN_ENEMY_DUMMY_AND_BOT_SHIPS_IN_TEST_SHIP_SCENE = true;
    public static bool IS_NO_WEAPON_COOLDOWNS_IN_TEST_SHIP_SCENE = true;
    public static float playerShipSelfDestructSequenceTime_in_TEST_SHIP_SCENE = 0.8f;


    // ========== MAPMAKER ==========
    public static int MAPMAKER_MAPSIZE_MIN = 200;
    public static int MAPMAKER_MAPSIZE_MAX = 3000;
    public static int MAPMAKER_MAPSIZE_NEW_MAP = 600;
    public static short MAPMAKER_SpawnArea_ShipSpawnPoint_Starting_Priority = 10;
    public static int STRING_MAP_NAME_MAX_LENGTH = 42;

    // to prevent crazy performance in physics, set a limit, like 250, in ImportantGameSettings_Client, used by Ingame MapMaker, that will detect if this number is hit, and then it will trigger a closure.
    public static int MAPMAKER_MAX_NUMBER_OF_PLACED_MAP_OBJECTS_ALLOWED = 250;

    // ========== IN-GAME ==========
    public static bool IS_CREATE_SHIPFIXTURE_PARTICLESYSTEM = true;

    // ========== HUD in-game ==========
    public static bool IS_SHOW_WEAPON_HUD = true;
    public static bool IS_SHOW_SHIELDGENERATOR_HUD = true;
    public static bool IS_SHOW_SCREEN_HUD = true;

    // ========== VISUAL EFFECTS ==========
    public static bool IS_ENABLE_LONG_LASTING_VISUAL_EFFECTS_ON_TERRAIN = true;
    public static bool IS_ENABLE_LONG_LASTING_VISUAL_EFFECTS_ON_SHIPS = false;
    public static bool IS_ENABLE_GRAPPLING_HOOK_WIRE_WAVE_EFFECT = true;
    public static bool IS_DISPLAY_FRIENDLY_MINES_TARGETING_RADIUS = true;

    /// <summary>
    /// When the local player has picked up a powerup, we need a kind of reminder of this to show on the GameMode_Screen HUD. This is for how long time.
    /// </summary>
    public static float time_to_show_local_player_just_picked_up_powerup = 10;

    /// <summary>
    /// Display a ability icon, when the player has selected a selfdestruct probe.
    /// </summary>
    public static bool IS_DISPLAY_SELF_DESTRUCT_ABILITY_ICON = true;


    // ========== VISUAL EFFECTS - WEAPON VISUALS ========== 
    public static float WeaponVisual_BarrelHeatColorFading_BurstLaser_time_for_lerp_to_go_from_1_to_0 = 0.33f;
    /// <summary>
    /// Caps the alpha of the barrel heat colour; keep it between 0 and 1.
    /// </summary>
    public static float WeaponVisual_BarrelHeatColorFading_BurstLaser_maxColor_alphaValue = 0.5f; // if you want a weaker value use this setting. range from 0-1.


    // ========== NETWORK HUD ==========
    public static bool IS_SHOW_NETWORK_HUD_WHEN_INGAME = false;


    // ========== MULTIPLAYER ==========
    #region GameState_Number_ClientStates
    public static int GAMESTATE_IN_MAIN_MENU = 1;
    #region Ip-adressing via DIRECT Connect
    public static int GAMESTATE_IN_GAME_SERVER_LIST = 2;
    public static int GAMESTATE_IS_CONNECTING_TO_SERVER = 3; // e.g. First state when doing connecting steps, like IP, Port, accept, etc. Can't switch to another state if we are not yet connected, need to confirm everything first.
    #endregion Ip-adressing via DIRECT Connect
    public static int GAMESTATE_IN_ONLINE_GAME_LOBBY_NOT_LOADED = 10;
    public static int GAMESTATE_IN_ONLINE_GAME_LOBBY = 11;
    public static int GAMESTATE_IN_ONLINE_GAME_NOT_LOADED = 20;
    public static int GAMESTATE_IN_ONLINE_GAME_LOADED_WAITING_FOR_GAME_TO_START = 21;
    public static int GAMESTATE_IN_ONLINE_GAME_IN_PROGRESS = 22;
    #endregion GameState_Number_ClientStates





    // ========== TEXTCHAT ==========
    public static float time_to_show_received_textMessage_before_fading = 10; // seconds
    public static float time_received_textMessage_fade_time = 0.3f; // seconds

    public static float TextChat_ChatBox_fade_out_time = 0.3f; // seconds
    public static float time_betweenCreatingTimestamps = 60f; // 1 minute = 60 seconds

    /// <summary>
    /// (clientside) If the client spam the keyboard button that sends a message, then each time a Message is sent and accepted by the server, the client will gain more adding more frozen time in their keyboard.
    /// </summary>
    public static float TextChat_SpamProtectionTimer_TimeAddedPerMessageSent = 2;

    /// <summary>
    /// (clientside) If the client spam the keyboard button that sends a message, this is the maximum time they risk failing, and needs to wait before they can send message again.
    /// </summary>
    public static float TextChat_SpamProtectionTimer_TimeLimit = 10;

    /// <summary>
    /// (in-game) How many message should we keep before we remove un-nessecary data?
    /// </summary>
    public static short TextChat_MaximumNumberOfChatMessageToKeep = 50;




    // ========== SAVE SELECTED SHIP TO WHEN ENTERING TEST SHIP SCENE ========== 
    /// <summary>
    /// We remember what shipID's the player has selected for the SHIP BUILDER SCENE, and also what a selected ship for the TEST SHIP SCENE, when the player goes back to the Main Menu.
    /// </summary>
    public static ulong shipID_Selected_when_entering_TestShipScene = 0;
    public static SavedShip_v1 selected_SavedShip_v1_when_entering_TestShipScene = null;



    public static bool IS_USE_TOP_MOUNTED_BASE_SPRITE = false;




    // ========== STATIC FIELD THAT STORES OTHER MANAGERS ==========
    public static GameManager gameManager = null;
}
