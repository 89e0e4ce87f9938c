/*
 * Holds the single persistent GameMaster, reached through the static GM field; scene managers
 * register with it through setters and are read back through getters. Awake claims the instance
 * and keeps it across scene loads. It switches to batch mode settings when running headless,
 * applies vsync, collision layers and default game and server settings, and loads ship storage
 * data. Each frame it records the cursor position and checks for window resolution changes. Each
 * fixed step it checks application focus, and on a change it refreshes cursor visibility and
 * releases input held in the current scene. It also sets Steam rich presence and the localization
 * language, and queues saves of the ships selected for combat.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using Mirror;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;
using pelverio;
public class GameMaster : MonoBehaviour
{
    /// <summary>
    /// Signature for handlers of OnWindowResolutionChanged, which update_hasScreenResolutionChanged
    /// raises when the screen width or height differs from the last stored size.
    /// </summary>
    public delegate void WindowResolutionChanged();
    public static event WindowResolutionChanged OnWindowResolutionChanged;
    /// <summary>
    /// Copied to Time.captureFramerate in setRunningInBatchMode.
    /// </summary>
    public int batchMode_captureFramerate = 60;
    /// <summary>
    /// Replaced in Start by gameVersionNumber_when_running_game_in_editor when running in the
    /// editor.
    /// </summary>
    public static int gameVersionNumber = 260205;
    /// <summary>
    /// Set only by setRunningInBatchMode. While true, Awake skips resolution setup and the error UI
    /// check, and setSettings leaves vsync as batch mode set it.
    /// </summary>
    public static bool isRunningInBatchMode = false;
    public static bool isDevTesting = false;
    public static bool is_Testing_REMOVE_CAMERA_LIMITS = false;
    public static int gameVersionNumber_when_running_game_in_editor = 80085;
    public static bool isDebugLogMap = false;
    /// <summary>
    /// Set by the first Awake; any later GameMaster destroys its own GameObject, so every class
    /// reaches the one instance through this field.
    /// </summary>
    public static GameMaster GM;
    [SerializeField]
    private SteamManager steamManager = null;
    [SerializeField]
    private SO_WeaponLibrary so_WeaponLibrary = null;
    public GameObject prefab_texture2DManager;
    [SerializeField]
    private Texture2DManager texture2DManager;
    private GameManager gameManager;
    private MapManager mapManager;
    private NetworkMaster networkMaster;
    private ServerListManager serverListManager = null;
    private MultiplayerLobbyManager multiplayerLobbyManager = null;
    private ShipBuilderManager shipBuilderManager = null;
    private MapMakerManager mapMakerManager = null;
    private MainMenu mainMenuManager = null;
    private TutorialManager tutorialManager = null;
    public SpriteAtlas spriteAtlas_shipFixtures;
    [SerializeField]
    private AudioManager audioManager = null;
    private ShipStorageManager local_shipStorageManager = null;
    private MapStorageManager local_mapStorageManager = null;
    private MutedBannedPlayersManager mutedBannedPlayersManager = null;
    /// <summary>
    /// Created and configured in setSettings.
    /// </summary>
    public CollisionLayerManager collisionLayerManager = null;

    [SerializeField]
    private ErrorOccuredUI errorOccuredUI = null;
    [SerializeField]
    private LoadingScreen_UI loadingScreenUI;

    /// <summary>
    /// Refreshed from Input.mousePosition on every Update.
    /// </summary>
    public Vector3 cursorScreenPosition = new Vector3();
    [SerializeField]
    private ScreenMessagesUIManager screenMessagesUIManager;

    [SerializeField]
    private Pause_and_Time_Manager pause_and_Time_Manager;

    [SerializeField]
    private GameMaster_ErrorHandler gameMaster_ErrorHandler;

    [SerializeField]
    private Discord_ServerList_BOT discord_ServerList_BOT = null;

    [SerializeField]
    private SpacecraftTexture_Manager spacecraftTexture_Manager;

    private int current_gameStateInt = 0; //0=inactive, 1=setupNewScene, 2=loading, 3=loadingComplete

    /// <summary>
    /// When false, Awake hides the error UI outside batch mode.
    /// </summary>
    private bool isUseLogCallback = true;

    private bool isApplicationFocused = true;

    /// <summary>
    /// Blocks new save requests and stays true across retries until a save succeeds.
    /// </summary>
    private bool is_already_running_coroutine_ShipsSelectedForCombatManager_Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file = false;

    /// <summary>
    /// Created by init during Awake, so it is null before then.
    /// </summary>
    private List<Transform> list_transforms_not_finished_setting_up; //used to fix bug with tutorial

    /// <summary>
    /// Last screen size seen; seeded in Awake and compared on every Update.
    /// </summary>
    private Vector2 resolution_used_to_check_if_resolution_changed = new Vector2();

    private Options_Main options_Main;

    /// <summary>
    /// Holds GameSyncVars handed over while no GameManager is registered; see
    /// setGameSyncVars_to_GameManager.
    /// </summary>
    GameSyncVars temp_gameSyncVars = null;


    public static string LanguageName_English;
    //Awake is always called before any Start functions
    void Awake()
    {
        //Check if instance already exists
        if (GM == null)
        {
            //if not, set instance to this

            GM = this;

            //Sets this to not be destroyed when reloading scene
            DontDestroyOnLoad(this);

            // Batch mode is flagged before setSettings, so the vsync choice from player prefs is
            // skipped on headless runs.
            if (Application.isBatchMode)
            {
                setRunningInBatchMode();
            }

            init();

            setSettings();

            //Confine the mouse cursor to the game window at the start of the game
            Cursor.lockState = CursorLockMode.Confined;

            if (!isRunningInBatchMode)
            {
                setGameResolution();

                init_SteamClient();

                if (!isUseLogCallback)
                {
                    errorOccuredUI.gameObject.SetActive(false);
                }
            }

            // Seeding with the current size keeps the first Update from reporting a change.
            resolution_used_to_check_if_resolution_changed.x = Screen.width;
            resolution_used_to_check_if_resolution_changed.y = Screen.height;
        }
        else if (GM != this)
        {
            //then destroy this, this enforces our singleton pattern, meaning there can only ever be one instance of a GameMaster class
            Destroy(gameObject);
            // Returning here keeps a duplicate from running the ship storage setup.
            return;
        }


        // Reached only by the instance held in GM.
        setUpShipStorageStuff();
    }

    public LoadingScreen_UI getLoadingScreenUI()
    {
        return loadingScreenUI;
    }
    void Start()
    {
        // Done in Start, so code that reads gameVersionNumber during Awake still sees the build
        // value.
        if (Application.isEditor)
        {
            gameVersionNumber = gameVersionNumber_when_running_game_in_editor;
        }

        initManagers();
    }

    #region --Set Up ShipStorage stuff (call on gameStart)--
    void setUpShipStorageStuff()
    {
        ShipStorageManager.DO_ON_GAME_START();
        //load in file that contains a save of what custom ships were selected for combat
        ShipsSelectedForCombatManager.Load_SHIP_IDS_SELECTED_FOR_COMBAT_from_file_createNewIfDoesNotExist();
    }

    public void ShipsSelectedForCombatManager_Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file()
    {
        // Any save already running or retrying absorbs the call, so repeated requests start only
        // one save loop.
        if(is_already_running_coroutine_ShipsSelectedForCombatManager_Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file)
            return;

        StartCoroutine(coroutine_ShipsSelectedForCombatManager_Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file());
    }
    IEnumerator coroutine_ShipsSelectedForCombatManager_Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file()
    {
        is_already_running_coroutine_ShipsSelectedForCombatManager_Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file = true;
        // On failure the flag stays true, one frame passes and a fresh coroutine tries again. This
        // repeats every frame until the save returns true, and only success clears the flag.
        if (!ShipsSelectedForCombatManager.Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file())
        {
            Debug.Log("AAA coroutine_ShipsSelectedForCombatManager_Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file FAILED. trying again next frame..");
            yield return null;
            StartCoroutine(coroutine_ShipsSelectedForCombatManager_Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file());
        }
        else
        {
            Debug.Log("AAA coroutine_ShipsSelectedForCombatManager_Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file SUCCESSFUL");
            is_already_running_coroutine_ShipsSelectedForCombatManager_Save_SHIP_IDS_SELECTED_FOR_COMBAT_to_file = false;
        }
    }

    #endregion

    private void FixedUpdate()
    {
        //NOTE: fixedUpdate is good to use for checking Application.isFocused, since big fps drops can cause Application.isFocused to be false.
        if (isApplicationFocused != Application.isFocused)
        {
            // Stored first, so setIsApplicationFocusedChanged reads the new state.
            isApplicationFocused = Application.isFocused;

            setIsApplicationFocusedChanged();
        }
    }

    public void setIsApplicationFocusedChanged()
    {
        // Cursor visibility is recomputed on both gaining and losing focus. Input is released only
        // on losing focus, and only in the in-game multiplayer and ship builder scenes.
        checkIfCursorShouldShowOrHide();

        if (!isApplicationFocused)
        {
            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
            {
                // Each link is checked because the local player or its controls may not exist yet.
                if (getGameManager() != null && getGameManager().getLocalNetworkInGamePlayer() != null && getGameManager().getLocalNetworkInGamePlayer().controls_InGame != null)
                {
                    getGameManager().getLocalNetworkInGamePlayer().controls_InGame.releaseAllPlayerInput();
                }
            }
            else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_shipBuilder)
            {
                if (getShipBuilderManager() != null)
                {
                    Player_Input_Manager.player_Input_Manager.getControls_ShipBuilder().releaseMouseInput();
                }
            }
        }

    }
    void Update()
    {
        if (!isRunningInBatchMode)
        {
            update_SteamClient();
        }

        //update the cursor position on game window
        cursorScreenPosition = Input.mousePosition;

        // Runs each frame, so a resize is reported on the first frame that sees the new size.
        update_hasScreenResolutionChanged();
    }

    public void update_hasScreenResolutionChanged()
    {
        // Example: with 1920x1080 stored and the screen now 1280x720, the event fires once and the
        // lobby UI refreshes if the lobby scene is active. Then 1280x720 is stored, so later
        // frames stay quiet until the size changes again.
        if (resolution_used_to_check_if_resolution_changed.x != Screen.width || resolution_used_to_check_if_resolution_changed.y != Screen.height)
        {
            if (OnWindowResolutionChanged != null)
            {
                OnWindowResolutionChanged();
            }

            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerLobby)
            {
                // Expects a MultiplayerLobbyManager to be registered whenever the lobby scene is
                // active.
                GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().updateUI_On_Resolution_Changed();
            }

            resolution_used_to_check_if_resolution_changed.x = Screen.width;
            resolution_used_to_check_if_resolution_changed.y = Screen.height;
        }
    }

    public void init_SteamClient()
    {
    }

    public void init()
    {
        list_transforms_not_finished_setting_up = new List<Transform>();
    }

    public List<Transform> getList_transforms_not_finished_setting_up()
    {
        return list_transforms_not_finished_setting_up;
    }

    public void setSettings()
    {
        StringSettings.Set_Number_Decimal_Separatpor_Character();
        if (!isRunningInBatchMode)
        {
            // A missing key reads as 1, so vsync is on unless the player turned it off.
            if (PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_isVsyncOn, 1) == 1)
            {
                QualitySettings.vSyncCount = 1; //1 = VSYNC ON. //0 = VSYNC OFF <- FPS can drop way below your monitors refresh rate if you turn off vsync.
                Debug.Log("VSYNC ON");
            }
            else
                QualitySettings.vSyncCount = 0;
        }

        // Collision layers are configured on every start, before the default game and server
        // settings are applied.
        collisionLayerManager = new CollisionLayerManager();
        collisionLayerManager.setLayerSettings();

        GameSettingsManager.setCurrentGameSettings_to_DefaultSettings(); //set current ship settings to default (will change, based on if ship list options are loaded in)
        StaticServerSettings.setStaticServerSettings_To_DefaultSettings_ALL_SETTINGS(); //HAVE TO BE SERVER SIDE TO WORK//set current weapon settings to default (will change, based on if ship list options are loaded in)
    }

    public void initManagers()
    {
        //Create MutedBannedPlayersManager, to save mute and ban states
        mutedBannedPlayersManager = new MutedBannedPlayersManager();
    }

    public void setMapStorageManager(MapStorageManager mapStorageManager)
    {
        local_mapStorageManager = mapStorageManager;
    }

    public void setShipStorageManager(ShipStorageManager shipStorageManager)
    {
        local_shipStorageManager = shipStorageManager;
    }

    public void setRunningInBatchMode()
    {
        GameMaster.isRunningInBatchMode = true;
        Debug.Log("[GameMaster] is running in BatchMode");
        // With vsync also off, the frame rate is not capped. captureFramerate then advances game
        // time by 1/60 s per frame at the default of 60, whatever the real frame duration.
        Application.targetFrameRate = -1; //disable capped FPS
        QualitySettings.vSyncCount = 0; //disable V-Sync since our server is very lightweight, we don't need this setting?
        Time.captureFramerate = batchMode_captureFramerate;
    }

    public void setGameResolution()
    {
        // Switches to fullscreen at the monitor's current resolution.
        Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
    }

    public Sprite getWeaponIcon_byWeaponID(short weaponID)
    {
        // Looks up the weapon's base settings in the current game settings and fetches the sprite
        // named there from the ship fixtures atlas.
        return getSpriteAtlas_shipFixtures().GetSprite(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).weapon_icon_sprite_file_name);
    }

    public void update_SteamClient()
    {
    }

    public void setNewGameStateInt(int newGameStateInt)
    {
        // Only recorded here; the value meanings are on current_gameStateInt.
        current_gameStateInt = newGameStateInt;
    }

    void OnApplicationQuit()
    {
        if (!isRunningInBatchMode)
        {
            shutdown_SteamClient();
        }
    }

    public void shutdown_SteamClient()
    {
    }

    public NetworkMaster getNetworkMaster()
    {
        return networkMaster;
    }

    public void setNetworkMaster(NetworkMaster networkMaster)
    {
        this.networkMaster = networkMaster;
    }

    public Texture2DManager getManager_Texture2D()
    {
        return texture2DManager;
    }

    public SpriteAtlas getSpriteAtlas_shipFixtures()
    {
        return spriteAtlas_shipFixtures;
    }

    public ShipStorageManager getShipStorageManager()
    {
        return local_shipStorageManager;
    }

    public MapStorageManager GetMapStorageManager()
    {
        return local_mapStorageManager;
    }

    public MutedBannedPlayersManager getMutedBannedPlayersManager()
    {
        return mutedBannedPlayersManager;
    }

    public GameManager getGameManager()
    {
        return gameManager;
    }

    public void setGameManager(GameManager gameManager)
    {
        this.gameManager = gameManager;
    }

    public MapManager getMapManager()
    {
        return mapManager;
    }

    public void setMapManager(MapManager mapManager)
    {
        this.mapManager = mapManager;
    }

    public Pause_and_Time_Manager Get_Pause_and_Time_Manager()
    {
        return pause_and_Time_Manager;
    }

    /// <summary>
    /// GameSyncVars can arrive before a GameManager registers. It is then buffered in
    /// temp_gameSyncVars and cleared once delivered, so a GameManager registering later can collect
    /// it through gameManager_get_gameSyncVars.
    /// </summary>
    public void setGameSyncVars_to_GameManager(GameSyncVars gameSyncVars)
    {
        if (getGameManager() != null)
        {
            getGameManager().setGameSyncVars(gameSyncVars);
            temp_gameSyncVars = null;
        }
        else
        {
            temp_gameSyncVars = gameSyncVars;
        }
    }

    public GameSyncVars gameManager_get_gameSyncVars()
    {
        // Returns null once the vars have been handed to a registered GameManager.
        return temp_gameSyncVars;
    }

    public void setServerListManager(ServerListManager serverListManager)
    {
        this.serverListManager = serverListManager;
    }

    public ServerListManager getServerListManager()
    {
        return serverListManager;
    }

    public void setMultiplayerLobbyManager(MultiplayerLobbyManager multiplayerLobbyManager)
    {
        this.multiplayerLobbyManager = multiplayerLobbyManager;
    }

    public MultiplayerLobbyManager getMultiplayerLobbyManager()
    {
        return multiplayerLobbyManager;
    }

    public ShipBuilderManager getShipBuilderManager()
    {
        return shipBuilderManager;
    }

    public void setShipBuilderManager(ShipBuilderManager shipBuilderManager)
    {
        this.shipBuilderManager = shipBuilderManager;
    }

    public void setMapMakerManager(MapMakerManager mapMakerManager)
    {
        this.mapMakerManager = mapMakerManager;
    }

    public MapMakerManager getMapMakerManager()
    {
        return mapMakerManager;
    }

    public TutorialManager getTutorialManager()
    {
        return tutorialManager;
    }

    public void setTutorialManager(TutorialManager tutorialManager)
    {
        this.tutorialManager = tutorialManager;
    }

    public void checkIfCursorShouldShowOrHide()
    {
        // The cursor stays visible outside the in-game and test ship scenes, and inside them while
        // no GameManager or in-game UI exists.
        bool isShowCursor = true;

        if (Application.isFocused == false)
        {
            isShowCursor = true; //show the cursor when game is not active. Hide the cursor on OnApplicationFocus while hovering mouse over the game.
        }
        else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame || SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
        {
            if (getGameManager() != null && getGameManager().inGameUIManager != null)
            {
                // Each menu check pairs a null test with its open flag through &&, which binds
                // tighter than ||, so a null menu counts as closed.
                if (getGameManager().inGameUIManager.getShipSelector() != null && getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen || getGameManager().inGameUIManager.getEscMenu_UI() != null && getGameManager().inGameUIManager.getEscMenu_UI().getIsEscMenu_open() || getGameManager().inGameUIManager.getScoreboard() != null && getGameManager().inGameUIManager.getScoreboard().get_isScoreboardOpen() || getGameManager().inGameUIManager.getTeamSelector() != null && getGameManager().inGameUIManager.getTeamSelector().getIsTeamSelectorOpen())
                {
                    isShowCursor = true;
                }
                else if (getNetworkMaster().getTextChatManager() != null && getNetworkMaster().getTextChatManager().getIsShowChatBox() && getNetworkMaster().getTextChatManager().getIsCursorInsideChatBox())
                {
                    isShowCursor = true;
                }
                else if (getNetworkMaster().getClickPlayerActions() != null && getNetworkMaster().getClickPlayerActions().getIsOpen())
                {
                    isShowCursor = true;
                }
                else if (getGameManager().getGameSyncVars().getSyncVar_isGameEnded())
                {
                    isShowCursor = true;
                }
                else
                {
                    // The cursor is hidden only when no menu, chat box under the cursor, player
                    // action panel or game end applies. Reaching these checks expects a
                    // NetworkMaster and GameSyncVars to be present.
                    isShowCursor = false;
                }
            }
        }
        setShowCursor(isShowCursor);
    }

    public AudioManager getAudioManager()
    {
        return audioManager;
    }

    public void setShowCursor(bool isShow)
    {
        if (isShow)
        {
            Cursor.visible = true;
        }
        else
        {
            Cursor.visible = false;
        }
    }

    public void Do_when_exiting_a_game()
    {
        //unpause game time scale:
        Pause_and_Time_Manager.Set_Pause_Game(false);

        // Leaving a game both clears the pause and turns the screen HUD flag back on.
        ClientSettings.IS_SHOW_SCREEN_HUD = true;
    }

    public void setSteamDisplay(short steamDisplayStatus)
    {
        // Each status code maps to one token under the steam_display key, and Steam resolves #
        // tokens through the app's rich presence localization. A code that matches none leaves the
        // current presence unchanged.
        if (steamDisplayStatus == FinalSettings.steamDiscplayStatus_AtMainMenu)
        {
            SteamFriends.SetRichPresence("steam_display", "#Status_AtMainMenu");
        }
        else if (steamDisplayStatus == FinalSettings.steamDiscplayStatus_InTutorial)
        {
            SteamFriends.SetRichPresence("steam_display", "#Status_InTutorial");
        }
        else if (steamDisplayStatus == FinalSettings.steamDiscplayStatus_AtShipBuilder)
        {
            SteamFriends.SetRichPresence("steam_display", "#Status_AtShipBuilder");
        }
        else if (steamDisplayStatus == FinalSettings.steamDiscplayStatus_InTestingShipScene)
        {
            SteamFriends.SetRichPresence("steam_display", "#Status_TestingShipScene");
        }
        else if (steamDisplayStatus == FinalSettings.steamDiscplayStatus_AtServerList)
        {
            SteamFriends.SetRichPresence("steam_display", "#Status_AtServerList");
        }
        else if (steamDisplayStatus == FinalSettings.steamDiscplayStatus_InGameLobby)
        {
            SteamFriends.SetRichPresence("steam_display", "#Status_InGameLobby");
        }
        else if (steamDisplayStatus == FinalSettings.steamDiscplayStatus_InMultiplayerGame)
        {
            SteamFriends.SetRichPresence("steam_display", "#Status_InMultiplayerGame");
        }
        else if (steamDisplayStatus == FinalSettings.steamDiscplayStatus_InMapEditor)
        {
            SteamFriends.SetRichPresence("steam_display", "#Status_InMapEditor");
        }
    }
    public void setOptions_Main(Options_Main options_Main)
    {
        this.options_Main = options_Main;
    }

    public Options_Main getOptions_Main()
    {
        return options_Main;
    }

    public ScreenMessagesUIManager getScreenMessagesUIManager()
    {
        return screenMessagesUIManager;
    }

    public void setChangeLanguage(string languageName)
    {
        //if languageName is a language that exists:
        if (LocalizationManager.HasLanguage(languageName, true, true, true))
        {
            // A name the localization manager does not know leaves the current language unchanged.
            LocalizationManager.CurrentLanguage = languageName;
        }
    }

    public SteamManager getSteamManager()
    {
        return steamManager;
    }

    public void setMainMenuManager(MainMenu mainMenuManager)
    {
        this.mainMenuManager = mainMenuManager;
    }

    public MainMenu getMainMenuManager()
    {
        return mainMenuManager;
    }

    public SO_WeaponLibrary Get_SO_WeaponLibrary() { return so_WeaponLibrary; }

    public Discord_ServerList_BOT Get_Discord_ServerList_BOT()
    {
        return discord_ServerList_BOT;
    }

    public SpacecraftTexture_Manager Get_SpacecraftTexture_Manager()
    {
        return spacecraftTexture_Manager;
    }

    public void Set_Discord_ServerList_BOT(Discord_ServerList_BOT discord_ServerList_BOT)
    {
    }
}
