/*
 * Keeps one Input System action map per scene turned on, plus the always-enabled map and, while
 * dev testing, the dev map. A single instance survives scene loads: Awake caches every map by
 * name, and Start picks the scene map from the active scene's name. Other code calls
 * Set_Update_Action_Maps_On_Scene_Change or Set_Enable_Action_Maps to re-pick the map, and
 * Set_Disable_Action_Maps to release held input and turn every map off. The getters hand out the
 * per-scene control components assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace pelverio
{
    public class Player_Input_Manager : MonoBehaviour
    {
        //Serializabled variables
        [Header("Set in editor")]
        [SerializeField] private PlayerInput playerInput;

        /// <summary>
        /// Inspector references to the per-scene control components. Inside this class only the
        /// ship builder one is used, by release_all_current_player_inputs; the rest are reached
        /// through the getters.
        /// </summary>
        [SerializeField] private Controls_MainMenu controls_MainMenu;
        [SerializeField] private Controls_Tutorial controls_Tutorial;
        [SerializeField] private Controls_ShipBuilder controls_ShipBuilder;
        [SerializeField] private Controls_MapMaker controls_MapMaker;
        [SerializeField] private Controls_ServerList controls_ServerList;
        [SerializeField] private Controls_MultiplayerLobby controls_MultiplayerLobby;
        [SerializeField] private Controls_InGame controls_InGame;
        [SerializeField] private Controls_Always_Enabled controls_Always_Enabled;
        [SerializeField] private Controls_DevInput controls_DevInput;

        [Header("Set through code")]
        private InputActionMap actionMap_No_Input;
        private InputActionMap actionMap_Main_Menu;
        private InputActionMap actionMap_Tutorial;
        private InputActionMap actionMap_Hangar;
        private InputActionMap actionMap_Map_Editor;
        private InputActionMap actionMap_Server_List;
        private InputActionMap actionMap_Multiplayer_Lobby;
        private InputActionMap actionMap_In_Game_Controls;
        private InputActionMap actionMap_Always_Enabled;
        private InputActionMap actionMap_Dev_Input;

        [Header("Other")]
        public static Player_Input_Manager player_Input_Manager;
        /// <summary>
        /// Each name must match an action map in the PlayerInput asset. FindActionMap returns null
        /// for an unknown name, and disable_all_action_maps would then throw on that map. These
        /// fields are not readonly, but changing one after Awake does not affect the cached maps.
        /// </summary>
        public static string STATIC_Action_Map_name_No_Input = "No_Input";
        public static string STATIC_Action_Map_name_Main_Menu = "Main_Menu";
        public static string STATIC_Action_Map_name_Tutorial = "Tutorial";
        public static string STATIC_Action_Map_name_Hangar = "Hangar";
        public static string STATIC_Action_Map_name_Map_Editor = "Map_Editor";
        public static string STATIC_Action_Map_name_Server_List = "Server_List";
        public static string STATIC_Action_Map_name_Multiplayer_Lobby = "Multiplayer_Lobby";
        public static string STATIC_Action_Map_name_In_Game_Controls = "In_Game_Controls";
        public static string STATIC_Action_Map_name_Always_Enabled = "Always_Enabled";
        public static string STATIC_Action_Map_name_Dev_Input = "Dev_Input";
        private void Awake()
        {
            // The first instance wins: it becomes the static, survives scene loads and caches the
            // maps. Any later instance destroys its own GameObject and caches nothing.
            if (player_Input_Manager == null)
            {
                player_Input_Manager = this;
                DontDestroyOnLoad(this);
                set_all_action_maps_on_awake();
            }
            else
            {
                Destroy(gameObject);
            }
        }

        private void Start()
        {
            // Start runs after every Awake in the scene, so the maps are cached before the first
            // switch.
            set_action_map_automatically();
        }

        



        //=====Action Maps-Related Functions=====
        private void set_all_action_maps_on_awake()
        {
            actionMap_No_Input = playerInput.actions.FindActionMap(STATIC_Action_Map_name_No_Input);
            actionMap_Main_Menu = playerInput.actions.FindActionMap(STATIC_Action_Map_name_Main_Menu);
            actionMap_Tutorial = playerInput.actions.FindActionMap(STATIC_Action_Map_name_Tutorial);
            actionMap_Hangar = playerInput.actions.FindActionMap(STATIC_Action_Map_name_Hangar);
            actionMap_Map_Editor = playerInput.actions.FindActionMap(STATIC_Action_Map_name_Map_Editor);
            actionMap_Server_List = playerInput.actions.FindActionMap(STATIC_Action_Map_name_Server_List);
            actionMap_Multiplayer_Lobby = playerInput.actions.FindActionMap(STATIC_Action_Map_name_Multiplayer_Lobby);
            actionMap_In_Game_Controls = playerInput.actions.FindActionMap(STATIC_Action_Map_name_In_Game_Controls);
            actionMap_Always_Enabled = playerInput.actions.FindActionMap(STATIC_Action_Map_name_Always_Enabled);
            actionMap_Dev_Input = playerInput.actions.FindActionMap(STATIC_Action_Map_name_Dev_Input);
        }

        private void set_action_map_automatically()
        {
            // Disabling first means an unmatched scene name leaves every map off, including
            // Always_Enabled.
            disable_all_action_maps();
            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mainMenu)
            {
                Switch_Current_Action_Map(Enum_Player_Input_Action_Maps.Main_Menu);
            }
            else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_tutorial)
            {
                Switch_Current_Action_Map(Enum_Player_Input_Action_Maps.Tutorial);
            }
            else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_shipBuilder)
            {
                Switch_Current_Action_Map(Enum_Player_Input_Action_Maps.Hangar);
            }
            else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
            {
                Switch_Current_Action_Map(Enum_Player_Input_Action_Maps.Map_Editor);
            }
            else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_serverList)
            {
                Switch_Current_Action_Map(Enum_Player_Input_Action_Maps.Server_List);
            }
            else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerLobby)
            {
                Switch_Current_Action_Map(Enum_Player_Input_Action_Maps.Multiplayer_Lobby);
            }
            else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame ||
                     SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
            {
                // The test ship scene shares the in-game map.
                Switch_Current_Action_Map(Enum_Player_Input_Action_Maps.In_Game);
            }
            else
            {
                Debug.LogError("[Player_Input_Manager] set_action_map_automatically() NO MAP");
            }
        }

        public void Set_Update_Action_Maps_On_Scene_Change()
        {
            Debug.Log("[Player_Input_Manager] Set_Update_Action_Maps_On_Scene_Change()");

            // This method and Set_Enable_Action_Maps do the same work: both re-read the active
            // scene name and enable that scene's map.
            set_action_map_automatically();
        }

        public void Set_Enable_Action_Maps()
        {
            Debug.Log("[Player_Input_Manager] Set_Enable_Action_Maps()");

            set_action_map_automatically();
        }

        public void Set_Disable_Action_Maps()
        {
            Debug.Log("[Player_Input_Manager] Set_Disable_Action_Maps()");
            // Held input is released before the maps are disabled. Afterwards no map stays on, not
            // even Always_Enabled, until Set_Enable_Action_Maps or
            // Set_Update_Action_Maps_On_Scene_Change runs.
            release_all_current_player_inputs();
            disable_all_action_maps();
        }

        private void release_all_current_player_inputs()
        {
            // Only the in-game, test ship and ship builder scenes release anything. In-game, each
            // link to the local player's controls is null-checked, so a missing game manager,
            // player or controls skips the release.
            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame ||
                SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
            {
                if (GameMaster.GM.getGameManager() != null &&
                    GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() != null &&
                    GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame != null)
                {
                    GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.releaseAllPlayerInput();
                }
            }
            else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_shipBuilder)
            {
                // Uses this manager's own inspector reference, so it must be assigned whenever
                // this runs in the ship builder scene.
                getControls_ShipBuilder().releaseMouseInput();
            }
        }

        public void Switch_Current_Action_Map(Enum_Player_Input_Action_Maps new_active_action_map)
        {
            Debug.Log("[Player_Input_Manager] Switch_Current_Action_Map() new_active_action_map: " + new_active_action_map.ToString());
            // Disabling everything first leaves at most one scene map on after the switch.
            disable_all_action_maps();

            switch (new_active_action_map)
            {
                case Enum_Player_Input_Action_Maps.Main_Menu:
                    actionMap_Main_Menu.Enable();
                    break;
                case Enum_Player_Input_Action_Maps.Tutorial:
                    actionMap_Tutorial.Enable();
                    break;
                case Enum_Player_Input_Action_Maps.Hangar:
                    actionMap_Hangar.Enable();
                    break;
                case Enum_Player_Input_Action_Maps.Map_Editor:
                    actionMap_Map_Editor.Enable();
                    break;
                case Enum_Player_Input_Action_Maps.Server_List:
                    actionMap_Server_List.Enable();
                    break;
                case Enum_Player_Input_Action_Maps.Multiplayer_Lobby:
                    actionMap_Multiplayer_Lobby.Enable();
                    break;
                case Enum_Player_Input_Action_Maps.In_Game:
                    actionMap_In_Game_Controls.Enable();
                    break;
                // An unhandled value leaves every scene map off, but the lines after the switch
                // still enable Always_Enabled.
                default:
                    Debug.LogError("[Player_Input_Manager] NO CASE FOR ACTION MAP: " + new_active_action_map.ToString());
                    break;
            }

            //Do Always_Enabled and Dev_Input Maps
            actionMap_Always_Enabled.Enable();
            // Dev_Input is enabled only if GameMaster.isDevTesting is true at switch time;
            // otherwise it stays off, because disable_all_action_maps has already run.
            if (GameMaster.isDevTesting)
            {
                actionMap_Dev_Input.Enable();
            }
        }

        private void disable_all_action_maps()
        {
            // No_Input is not touched here. Every other cached map is disabled, and a map left
            // null by a failed lookup throws at its line.
            actionMap_Main_Menu.Disable();
            actionMap_Tutorial.Disable();
            actionMap_Hangar.Disable();
            actionMap_Map_Editor.Disable();
            actionMap_Server_List.Disable();
            actionMap_Multiplayer_Lobby.Disable();
            actionMap_In_Game_Controls.Disable();
            actionMap_Always_Enabled.Disable();
            actionMap_Dev_Input.Disable();
        }

        private void OnDestroy()
        {
            // The identity check stops a duplicate destroyed in Awake from clearing the live
            // instance.
            if (player_Input_Manager == this)
            {
                player_Input_Manager = null;
            }
        }




        //========= Getters ==========
        public Controls_MainMenu getControls_MainMenu() { return controls_MainMenu; }
        /// <summary>
        /// These return the inspector references as assigned, so each is null if left unset.
        /// </summary>
        public Controls_Tutorial getControls_Tutorial() { return controls_Tutorial; }
        public Controls_ShipBuilder getControls_ShipBuilder() { return controls_ShipBuilder; }
        public Controls_MapMaker getControls_MapMaker() { return controls_MapMaker; }
        public Controls_ServerList getControls_ServerList() { return controls_ServerList; }
        public Controls_MultiplayerLobby getControls_MultiplayerLobby() { return controls_MultiplayerLobby; }
        public Controls_InGame getControls_InGame() { return controls_InGame; }
        public Controls_Always_Enabled getControls_Always_Enabled() { return controls_Always_Enabled; }
        public Controls_DevInput getControls_DevInput() { return controls_DevInput; }
    }
}
