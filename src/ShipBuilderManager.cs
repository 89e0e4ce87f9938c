/*
 * Runs the ship-builder scene: it resets leftover static game state, keeps the currently edited
 * SavedShip_v1 saved to disk, and sends whole-grid edits and ship testing through the grid
 * manager. Awake caches components and registers this instance with GameMaster. Start restores
 * toggle settings from PlayerPrefs, rebuilds the network room manager and starts a two-second
 * autosave loop. Two copies of the selected ship are kept: the live object that each save fills
 * from the building grid, and a copy taken after every save that holds the name currently on disk.
 * Actions that would lose blocks store a request number and open a confirmation window, and the
 * confirm handler reads that number back to run the chosen action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using TMPro;
using UnityEngine.UI;
using HeathenEngineering.SteamworksIntegration;
using pelverio;

public class ShipBuilderManager : MonoBehaviour
{
    /// <summary>
    /// Fallback values for PlayerPrefs when no setting is stored: 1 means on and 0 means off,
    /// because the reads below test the stored int with "&gt; 0".
    /// </summary>
    private int defaultSetting_isMirrorVertically = 1;
    private int defaultSetting_isMirrorHorizontally = 0;
    private int defaultSetting_isShowCenterOfMass = 1;
    private int defaultSetting_isNoWeaponCooldowns = 1;
    private int defaultSetting_isSpawnEnemySpacecrafts = 1;

    /// <summary>
    /// Enabled or disabled by setIsShipBreakingConditionRules, so the test button follows the
    /// ship's condition check.
    /// </summary>
    [SerializeField] private UI_Button_ChangeColorOnPointerEnter UI_button_TestShip;

    [SerializeField] private ShipBuilderInventory shipBuilderInventory;
    [SerializeField] private ShipBuilder_BuildingGridManager shipBuilder_BuildingGridManager;
    [SerializeField] private ShipBuilder_ShipSelectorManager shipBuilder_ShipSelectorManager;
    [SerializeField] private ShipBuilder_ShipCreator shipBuilder_ShipCreator;

    /// <summary>
    /// Only the component of each public GameObject is used; Awake caches it into the matching
    /// private field, and the rest of the class reads the cached field.
    /// </summary>
    public GameObject obj_ShipConditionsManager;
    private ShipConditionsManager shipConditionsManager;

    public GameObject obj_toggle_mirrorHorizontally;
    private Toggle toggle_mirrorHorizontally;

    public GameObject obj_toggle_mirrorVertically;
    private Toggle toggle_mirrorVertically;

    [SerializeField] private Toggle toggle_showCenterOfMass;
    [SerializeField] private Toggle toggle_noWeaponCooldowns;
    [SerializeField] private Toggle toggle_spawnEnemyShips_in_testShipArea;

    public GameObject obj_TMP_Text_shipChangesSaved;
    private TMP_Text tmp_shipChangesSaved;

    /// <summary>
    /// True while the ship name field has focus; is_able_to_autoSave_Ship reads it so autosave does
    /// not run while the name is being typed.
    /// </summary>
    private bool isInputFieldSelected;
    public GameObject obj_InputField_shipName;
    private TMP_InputField tmp_InputField_shipName;
    private bool isResetingShipName = false;

    public GameObject obj_UI_confirmationWindow;
    /// <summary>
    /// Awake overwrites this serialized reference with a lookup through the window's child
    /// hierarchy, so that lookup decides which text component is used.
    /// </summary>
    [SerializeField] private TMP_Text tmp_UI_confirmationWindow_text;
    /// <summary>
    /// Static, so it is shared by every instance and this class never resets it. Once any
    /// move-blocks action has been confirmed, later moves that push blocks off the grid run without
    /// asking.
    /// </summary>
    public static bool hasShipBuilder_ConfirmationWindow_for_movingBlockOutsideGrid_been_shown;

    /// <summary>
    /// The live ship object that saves write into. It is the same reference passed to
    /// setSelectedShip, not a copy.
    /// </summary>
    private SavedShip_v1 current_selected_SavedShip_v1;
    /// <summary>
    /// Deep copy taken on selection and after each save. Its shipName is the name of the file
    /// currently on disk, which is needed to build the old path when renaming.
    /// </summary>
    private SavedShip_v1 current_selected_SavedShip_v1_lastSaved;

    /// <summary>
    /// Dirty flag. Only setHas_Any_Unsaved_Changes_Been_Made_To_Ship writes it, so the saved-state
    /// label always changes together with it.
    /// </summary>
    private bool has_Any_Unsaved_Changes_Been_Made_To_Ship;
    public static bool STATIC_IS_RETURNING_FROM_TEST_SHIP_SCENE;

    void Awake()
    {
        // To prevent errors if the previous game wasn't properly exited on the previous scene
        GameMaster.GM.Do_when_exiting_a_game();

        toggle_mirrorHorizontally = obj_toggle_mirrorHorizontally.GetComponent<Toggle>();
        toggle_mirrorVertically = obj_toggle_mirrorVertically.GetComponent<Toggle>();
        shipConditionsManager = obj_ShipConditionsManager.GetComponent<ShipConditionsManager>();
        tmp_shipChangesSaved = obj_TMP_Text_shipChangesSaved.GetComponent<TMP_Text>();
        tmp_InputField_shipName = obj_InputField_shipName.GetComponent<TMP_InputField>();

        // Finds the text through child 1, then child 0, then child 0. Reordering the window's
        // children would make this pick up the wrong object or fail. The window is then hidden so
        // it always starts closed.
        tmp_UI_confirmationWindow_text = obj_UI_confirmationWindow.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<TMP_Text>();
        obj_UI_confirmationWindow.SetActive(false);

        // Clears statics that another scene may have left set, so race checkpoints and dummy
        // players do not carry over into this scene.
        RaceTrackManager.static_TotalNumberOfCheckpoints = 0;
        NetworkSpawner_Players.NUMBER_OF_DUMMY_PLAYERS = 0;

        // Registers this manager with GameMaster so other components can reach it through GM.
        GameMaster.GM.setShipBuilderManager(this);

		GameMaster.GM.getScreenMessagesUIManager().destroyAllScreenMessages();

		Terrain_MaskedSpriteManager.RESET_STATIC_VALUES();

		ClientSettings.IS_SHOW_SCREEN_HUD = true;

		Player_Input_Manager.player_Input_Manager.Set_Update_Action_Maps_On_Scene_Change();
	}

    // Start is called before the first frame update
    void Start()
    {
        if (GameMaster.GM != null)
            GameMaster.GM.checkIfCursorShouldShowOrHide();

        // Steam display status is set only when the game is not running in batch mode.
        if (!GameMaster.isRunningInBatchMode)
        {
            GameMaster.GM.setSteamDisplay(FinalSettings.steamDiscplayStatus_AtShipBuilder);
        }

        // Runs before the autosave loop starts, so the mirroring tools and settings are in place
        // before any save can happen.
        setUpToggleButtons();

        // Recreates the network room manager. OnClick_TestShip later asks that manager to host the
        // test scene.
        GameMaster.GM.getNetworkMaster().startCoroutine_destroy_and_createNewNetworkRoomManagerExt(Enum_LeavingLobbyReason.LeavingLobbyReason_ShipBuilderSceneStart);

        // To turn off the loading screen when entering the test ship scene
        GameMaster.GM.getLoadingScreenUI().setShowLoadingScreen(false);
        // Starts the self-restarting autosave loop. It stops when this object is destroyed or
        // disabled, as every Unity coroutine does.
        StartCoroutine(Coroutine_checkForUnsavedShipChanges_and_saveShip_every_x_seconds());
    }

    /// <summary>
    /// Listeners are added before isOn is assigned. Assigning isOn from PlayerPrefs then fires
    /// onValueChanged and activates mirroring, but only when the value actually changes. The direct
    /// setMirroringActivated calls that follow cover the case where the stored value already equals
    /// the toggle state and no event fires. Example: no stored vertical value gives the default 1,
    /// so isOn becomes true.
    /// </summary>
    public void setUpToggleButtons()
    {
        toggle_mirrorVertically.onValueChanged.AddListener(getShipBuilder_BuildingGridManager().getGridMirroringTool_vertical().setMirroringActivated);
        toggle_mirrorHorizontally.onValueChanged.AddListener(getShipBuilder_BuildingGridManager().getGridMirroringTool_horizontal().setMirroringActivated);

        toggle_mirrorVertically.isOn = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_ShipBuilder_IsVerticalMirror_Toggled, defaultSetting_isMirrorVertically) > 0;
        toggle_mirrorHorizontally.isOn = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_ShipBuilder_IsHorizontalMirror_Toggled, defaultSetting_isMirrorHorizontally) > 0;

        getShipBuilder_BuildingGridManager().getGridMirroringTool_vertical().setMirroringActivated(toggle_mirrorVertically.isOn);
        getShipBuilder_BuildingGridManager().getGridMirroringTool_horizontal().setMirroringActivated(toggle_mirrorHorizontally.isOn);

        // Each handler sets the static setting, the toggle and PlayerPrefs. Calling it with the
        // stored value syncs the UI and writes the value back. If the toggle changes inside the
        // handler, the event calls the handler a second time; by then the value matches, so no
        // further event fires.
        toggle_showCenterOfMass.onValueChanged.AddListener(setShowCenterOfMassToggled);
        setShowCenterOfMassToggled(PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_ShipBuilder_isShowCenterOfMass, defaultSetting_isShowCenterOfMass) > 0);

        toggle_noWeaponCooldowns.onValueChanged.AddListener(setNoWeaponCooldownsToggled);
        setNoWeaponCooldownsToggled(PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_ShipBuilder_isNoWeaponCooldowns_in_TestShipScene, defaultSetting_isNoWeaponCooldowns) > 0);

        toggle_spawnEnemyShips_in_testShipArea.onValueChanged.AddListener(setSpawnEnemyShipsToggled);
        setSpawnEnemyShipsToggled(PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_ShipBuilder_isSpawnEnemyShips_in_TestShipScene, defaultSetting_isSpawnEnemySpacecrafts) > 0);
    }

    /// <summary>
    /// Sets the static that controls the marker, saves the choice, then has the grid manager redraw
    /// the center-of-mass marker and ship stats so the change shows at once.
    /// </summary>
    public void setShowCenterOfMassToggled(bool isOn)
    {
        ClientSettings.SHIPBUILDER_IS_SHOW_CENTER_OF_MASS_MARKER = isOn;
        toggle_showCenterOfMass.isOn = isOn;
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_ShipBuilder_isShowCenterOfMass, isOn ? 1 : 0);
        Debug.Log("setShowCenterOfMassToggled " + ClientSettings.SHIPBUILDER_IS_SHOW_CENTER_OF_MASS_MARKER);
        getShipBuilder_BuildingGridManager().updateCenterOfMassMarker_and_ship_stats();
    }

    public void setNoWeaponCooldownsToggled(bool isNoCooldowns)
    {
        // Kept in a static field so the value is still available after the test ship scene loads.
        GameSettingsManager.static_isNoWeaponCooldowns_inTestShipScene = isNoCooldowns;
        toggle_noWeaponCooldowns.isOn = isNoCooldowns;
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_ShipBuilder_isNoWeaponCooldowns_in_TestShipScene, isNoCooldowns ? 1 : 0);
        Debug.Log("setNoWeaponCooldownsToggled " + GameSettingsManager.static_isNoWeaponCooldowns_inTestShipScene);
    }

    public void setSpawnEnemyShipsToggled(bool isSpawnEnemyShips)
    {
        // Stored in a static for the same reason; this handler does not redraw anything in the
        // builder.
        ClientSettings.IS_SPAWN_ENEMY_DUMMY_AND_BOT_SHIPS_IN_TEST_SHIP_SCENE = isSpawnEnemyShips;
        toggle_spawnEnemyShips_in_testShipArea.isOn = isSpawnEnemyShips;
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_ShipBuilder_isSpawnEnemyShips_in_TestShipScene, isSpawnEnemyShips ? 1 : 0);
    }

    /// <summary>
    /// Loads a ship into the editor. It keeps the passed object as the live ship, snapshots a copy
    /// as last-saved, feeds the block array to the grid, shows the name, and builds the visual ship
    /// from the same array. When is_Test_Ship_after_selecting_ship is true, it shows the test scene
    /// loading info and starts testing after physics has run.
    /// </summary>
    public void setSelectedShip(SavedShip_v1 savedShip, bool is_Test_Ship_after_selecting_ship)
    {
        Debug.Log($"[ShipBuilderManager] setSelectedShip() - is_Test_Ship_after_selecting: {is_Test_Ship_after_selecting_ship}");

		this.current_selected_SavedShip_v1 = savedShip;

        // This prevent us from changing the lastSavedShip is changing the selected ship
        this.current_selected_SavedShip_v1_lastSaved = savedShip.CopySavedShip_v1();

        // Set up building grid
        shipBuilder_BuildingGridManager.setSelectedShip_2DIntArray(savedShip.shipBlockIntArray);

        tmp_InputField_shipName.text = savedShip.shipName;

        shipBuilder_ShipCreator.createNewFullShip(savedShip.shipBlockIntArray);

        if (is_Test_Ship_after_selecting_ship)
        {
			GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_LoadingTestShipScene, LoadingScreen_LoadingInfo.LoadingInfo_LoadingTestShipScene_LoadingMap);
            // Testing is delayed through a coroutine instead of being called directly, so the new
            // ship's colliders have settled first.
            StartCoroutine(Coroutine_Test_Spacecraft_after_fixed_update());
        }
    }

    IEnumerator Coroutine_Test_Spacecraft_after_fixed_update()
    {
        // Need to wait for two fixed updates because there's the colliders are destroyed and added. 
        // and we need to wait for colliders to be destroyed first. Since destroying a collider takes two fixed updates before the collider is destroyed
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();

        // OnClick_TestShip saves the ship and checks its conditions before hosting, so this path
        // needs no separate check.
        OnClick_TestShip();
    }

    public short getInventorySelectedBlockInt()
    {
        // Returns the block id of the inventory entry currently selected. It fails if no entry is
        // selected.
        return getShipBuilderInventory().getInventoryBlocksManager().getSelected_ShipBuilder_InventoryBlock().shipBlockInt;
    }

    public void inventorySelectedBlockInt_changed()
    {
        // Redraws the hovered cells so the placement preview shows the newly chosen block.
        getShipBuilder_BuildingGridManager().refreshHoveredBuildingGridCells();
    }

    public ShipBuilderInventory getShipBuilderInventory()
    {
        return shipBuilderInventory;
    }

    public ShipBuilder_BuildingGridManager getShipBuilder_BuildingGridManager()
    {
        return shipBuilder_BuildingGridManager;
    }

    public ShipBuilder_ShipSelectorManager getShipBuilder_ShipSelectorManager()
    {
        return shipBuilder_ShipSelectorManager;
    }

    /////////////////////////////////////////////////////////////////////////////////////////
    #region Unity Actions

    public void OnClick_SelectShip()
    {
        // We save the current ship before selecting a new ship to replace the current ship
        saveSelected_SavedShip_v1_changes_EXCLUDING_shipName(false);

        // The save above is not forced, so it writes only when something changed. Unsaved edits
        // are therefore stored before another ship can replace the current one.
        GameMaster.GM.getShipStorageManager().setOpenShipSelecter(true);
    }

    public void OnClick_Back()
    {
        // Saves before leaving, because loading the main menu destroys this object along with any
        // unsaved edits.
        saveSelected_SavedShip_v1_changes_EXCLUDING_shipName(false);

        GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_MainMenu, LoadingScreen_LoadingInfo.LoadingInfo_NoText);

        // Disconnects and removes the network room manager before the scene switch.
        GameMaster.GM.getNetworkMaster().disconnectServerAndClient_and_destroyNetworkRoomManagerExt();

        UnityEngine.SceneManagement.SceneManager.LoadScene(FinalSettings.sceneName_mainMenu);
    }

    public void OnClick_CopyShip()
    {
        getShipBuilder_BuildingGridManager().OnClick_CopyShip();
        GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.ShipBuilder_Spacecraft_copied, null);
    }

    public void OnClick_PasteShip()
    {
        // An empty grid has nothing to lose, so the paste runs at once. Otherwise the user must
        // confirm replacing the current blocks.
        if (StaticMethods.isShort_2DArray_empty(getShipBuilder_BuildingGridManager().getShipInt2DArray_to_edit()))
        {
            getShipBuilder_BuildingGridManager().OnClick_PasteShip();
        }
        else
        {
            setOpenConfirmationWindow(true, FinalSettings.shipBuilder_confirmationWindowRequestNumber_pasteShip);
        }
    }

    public void OnClick_MoveAllBlocks_Left()
    {
        // The grid is indexed [row, column], and the left edge is column 0. Any non-empty cell in
        // that column would be pushed off the grid. Example: on a 10x10 grid, a block at [3,0]
        // sets the flag and opens the confirmation window, unless a move has already been
        // confirmed once.
        bool hasLeftNonEmptyColumnBeenFound = false;

        for (int x = 0; x < getShipBuilder_BuildingGridManager().getShipInt2DArray_to_edit().GetLength(0); x++)
        {
            if (getShipBuilder_BuildingGridManager().getShipInt2DArray_to_edit()[x, 0] != BlockSettings.empty)
            {
                hasLeftNonEmptyColumnBeenFound = true;
                break;
            }
        }

        if (!hasLeftNonEmptyColumnBeenFound || hasShipBuilder_ConfirmationWindow_for_movingBlockOutsideGrid_been_shown)
        {
            getShipBuilder_BuildingGridManager().OnClick_MoveAllBlocks_Left();
        }
        else
        {
            setOpenConfirmationWindow(true, FinalSettings.shipBuilder_confirmationWindowRequestNumber_moveAllBlocksLeft);
        }
    }

    public void OnClick_MoveAllBlocks_Right()
    {
        // Same check as moving left, but on the last column, GetLength(1) - 1. On a 10x10 grid
        // that is column 9.
        bool hasRightNonEmptyColumnBeenFound = false;

        for (int x = 0; x < getShipBuilder_BuildingGridManager().getShipInt2DArray_to_edit().GetLength(0); x++)
        {
            if (getShipBuilder_BuildingGridManager().getShipInt2DArray_to_edit()[x, getShipBuilder_BuildingGridManager().getShipInt2DArray_to_edit().GetLength(1) - 1] != BlockSettings.empty)
            {
                hasRightNonEmptyColumnBeenFound = true;
                break;
            }
        }

        if (!hasRightNonEmptyColumnBeenFound || hasShipBuilder_ConfirmationWindow_for_movingBlockOutsideGrid_been_shown)
        {
            getShipBuilder_BuildingGridManager().OnClick_MoveAllBlocks_Right();
        }
        else
        {
            setOpenConfirmationWindow(true, FinalSettings.shipBuilder_confirmationWindowRequestNumber_moveAllBlocksRight);
        }
    }

    public void OnClick_MoveAllBlocks_Up()
    {
        // The top edge is row 0. A non-empty cell [0,y] in any column would leave the grid when
        // moving up.
        bool hasTopiNonEmptyRowBeenFound = false;

        for (int y = 0; y < getShipBuilder_BuildingGridManager().getShipInt2DArray_to_edit().GetLength(1); y++)
        {
            if (getShipBuilder_BuildingGridManager().getShipInt2DArray_to_edit()[0, y] != BlockSettings.empty)
            {
                hasTopiNonEmptyRowBeenFound = true;
                break;
            }
        }

        if (!hasTopiNonEmptyRowBeenFound || hasShipBuilder_ConfirmationWindow_for_movingBlockOutsideGrid_been_shown)
        {
			getShipBuilder_BuildingGridManager().OnClick_MoveAllBlocks_Up();
		}
        else
        {
            setOpenConfirmationWindow(true, FinalSettings.shipBuilder_confirmationWindowRequestNumber_moveAllBlocksUp);
        }
    }

    public void OnClick_MoveAllBlocks_Down()
    {
        // The bottom edge is the last row, GetLength(0) - 1. Blocks there would be lost when
        // moving down.
        bool hasBottomNonEmptyRowBeenFound = false;

        for (int y = 0; y < getShipBuilder_BuildingGridManager().getShipInt2DArray_to_edit().GetLength(1); y++)
        {
            if (getShipBuilder_BuildingGridManager().getShipInt2DArray_to_edit()[getShipBuilder_BuildingGridManager().getShipInt2DArray_to_edit().GetLength(0) - 1, y] != BlockSettings.empty)
            {
                hasBottomNonEmptyRowBeenFound = true;
                break;
            }
        }

        if (!hasBottomNonEmptyRowBeenFound  || hasShipBuilder_ConfirmationWindow_for_movingBlockOutsideGrid_been_shown)
        {
            getShipBuilder_BuildingGridManager().OnClick_MoveAllBlocks_Down();
        }
        else
        {
            setOpenConfirmationWindow(true, FinalSettings.shipBuilder_confirmationWindowRequestNumber_moveAllBlocksDown);
        }
    }

    public void OnClick_RemoveAllBlocks()
    {
        // Clearing an already empty grid loses nothing, so it runs without asking; otherwise the
        // user must confirm.
        if (StaticMethods.isShort_2DArray_empty(getShipBuilder_BuildingGridManager().getShipInt2DArray_to_edit()))
        {
            getShipBuilder_BuildingGridManager().OnClick_RemoveAllBlocks();
        }
        else
        {
            setOpenConfirmationWindow(true, FinalSettings.shipBuilder_confirmationWindowRequestNumber_removeAllBlocks);
        }
    }

    public void OnClick_TestShip()
    {
        // Saves without forcing, so the stored file matches the ship about to be tested whenever
        // there were edits.
        saveSelected_SavedShip_v1_changes_EXCLUDING_shipName(false);

        // Only a ship that passes the condition rules is tested. The selected ship and its ID are
        // placed in ClientSettings statics so the test scene can read them after loading.
        if (!getShipConditionsManager().getShipInt2DArrayCondition().getIsBreakingConditionRules())
        {
            ClientSettings.selected_SavedShip_v1_when_entering_TestShipScene = getSelectedSavedShip_v1();
            ClientSettings.shipID_Selected_when_entering_TestShipScene = getSelectedSavedShip_v1().shipID;

            ShipsSelectedForCombatManager.Create_ShipStorageMultiplayer_from_ships_selected_for_combat(true);

            GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_LoadingTestShipScene, LoadingScreen_LoadingInfo.LoadingInfo_LoadingTestShipScene_LoadingMap);

            // Allow us to move into a new scene if we're the host but only if the ship is working. 
            GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().hostTestShipScene();
        }
        else
        {
            // Hides the loading screen, which the test-after-select path may already have shown,
            // before telling the user the ship does not meet the requirements.
            GameMaster.GM.getLoadingScreenUI().setShowLoadingScreen(false);
            GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.ShipBuilder_Ship_does_not_meet_requirements, null);
        }
    }
    #endregion

    public ShipConditionsManager getShipConditionsManager()
    {
        return shipConditionsManager;
    }

    public void setHas_Any_Unsaved_Changes_Been_Made_To_Ship(bool has_Any_Unsaved_Changes_Been_Made_To_Ship)
    {
        // Sets the flag and the saved-state label together: green with the saved term when clean,
        // red with the unsaved term when dirty.
        this.has_Any_Unsaved_Changes_Been_Made_To_Ship = has_Any_Unsaved_Changes_Been_Made_To_Ship;

        if (!has_Any_Unsaved_Changes_Been_Made_To_Ship)
        {
			tmp_shipChangesSaved.GetComponent<Localize>().SetTerm(StringSettings.SHIPBUILDER_SAVEDSTATE_SHIP_SAVED);
			tmp_shipChangesSaved.color = Color.green;
		}
        else
        {
            tmp_shipChangesSaved.GetComponent<Localize>().SetTerm(StringSettings.SHIPBUILDER_SAVEDSTATE_UNSAVED_SHIP_CHANGES);
            tmp_shipChangesSaved.color = Color.red;
        }
    }

    /// <summary>
    /// Renames and saves the ship under a sanitized name. The old path uses the last-saved name,
    /// because that is the file on disk. If a file with the new name exists, it is loaded and its
    /// shipID compared. A different ID means another ship owns the name, so the name-exists window
    /// opens and nothing is saved. A matching ID means the file is this ship, for example when the
    /// name is unchanged, so the rename goes ahead.
    /// </summary>
    public void try_save_shipName_change(string new_shipName)
    {
        new_shipName = StaticMethods.string_GetSafeFilename(new_shipName);

        string oldFilePath = getSelectedSavedShip_v1().folderPath + System.IO.Path.DirectorySeparatorChar + getSelectedSavedShip_v1_lastSaved().shipName + FinalSettings.fileExtension_SavedShip_v1;
        string newFilePath = getSelectedSavedShip_v1().folderPath + System.IO.Path.DirectorySeparatorChar + new_shipName + FinalSettings.fileExtension_SavedShip_v1;

        // If there's already an existing spaceship file with the same shipName, we check whether it holds the same ship
        if (StaticMethods.Does_file_with_the_same_name_already_exist_in_folder(new_shipName + FinalSettings.fileExtension_SavedShip_v1, getSelectedSavedShip_v1().folderPath))
        {
            SavedShip_v1 loaded_SavedShip_v1 = GameMaster.GM.getShipStorageManager().Load_SavedShip_v1_file_from_path(newFilePath);

            Debug.Log("[ShipBuilderManager] try_save_shipName_change() - selected ship id: " + getSelectedSavedShip_v1().shipID + ", existing ship id: " + loaded_SavedShip_v1.shipID);

            // If the file we're trying to overwrite doesn't have the same ship as the ship we're try to save, then we need another shipName
            if (loaded_SavedShip_v1.shipID != getSelectedSavedShip_v1().shipID)
            {
                GameMaster.GM.getShipStorageManager().setOpen_EnterShipName_ShipNameAlreadyExist_window(true, newFilePath, FinalSettings.fileExtension_SavedShip_v1);
                return;
            }
        }

        // Rename the oldFile and then overwrite it with the new ship save
        StaticMethods.Rename_existing_file(oldFilePath, newFilePath);

        // The save is forced, because a name change alone does not set the unsaved flag.
        saveSelected_SavedShip_v1_changes_INCLUDING_shipName(new_shipName);
    }

	/// <summary>
	/// Applies the name to the live ship, force-saves it, shows the stored name in the input field,
	/// and records the returned path as the last selected ship in PlayerPrefs.
	/// </summary>
	public void saveSelected_SavedShip_v1_changes_INCLUDING_shipName(string new_shipName)
	{
		getSelectedSavedShip_v1().shipName = StaticMethods.string_GetSafeFilename(new_shipName);
		string pathToSavedShip = saveSelected_SavedShip_v1_changes_EXCLUDING_shipName(true);

		tmp_InputField_shipName.text = getSelectedSavedShip_v1().shipName;

		PlayerPrefs.SetString(FinalSettings.PlayerPrefKey_ShipSelecter_LastSelectedShipPath, pathToSavedShip);
	}

	// Save selected ship and then return the path of the saved ship
	public string saveSelected_SavedShip_v1_changes_EXCLUDING_shipName(bool isForceSave)
	{
        if (getSelectedSavedShip_v1() == null)
        {
            return null;
        }
		else if (!has_Any_Unsaved_Changes_Been_Made_To_Ship && !isForceSave)
        {
            return null;
		}
		else
		{
            // The ID from before this save is passed to the file save together with the ship,
            // which carries its new ID.
            ulong previous_shipID = getSelectedSavedShip_v1().shipID;
			getSelectedSavedShip_v1().shipID = StaticMethods.generate_ShipID();
			getSelectedSavedShip_v1().shipBuildVersionNumber = ShipCreater_Ship_v1.current_shipBuildVersionNumber;
			getSelectedSavedShip_v1().last_edited_by_playerName = UserData.Me.Name;
			getSelectedSavedShip_v1().unixTime_lastTimeEdited = StaticMethods.GetUnixTime_from_DateTimeNow();
			getSelectedSavedShip_v1().supported_shipPreview_version = ShipCreater_Ship_v1.getSupportedShipPreviewType(getSelectedSavedShip_v1());

			/////////////////////////////////////////////////////////////////////////////////////////////
			/// Set shipArray       
			/////
			for (int i = 0; i < getShipBuilder_BuildingGridManager().getGridCell_2DArray().GetLength(0); i++)
			{
				for (int j = 0; j < getShipBuilder_BuildingGridManager().getGridCell_2DArray().GetLength(1); j++)
				{
					getSelectedSavedShip_v1().shipBlockIntArray[i, j] = getShipBuilder_BuildingGridManager().getShipInt2DArray_to_edit()[i, j];
				}
			}

			// Requirements are computed from the array just copied, so the stored flag matches the
			// saved blocks.
			Ship_v1_ShipRequirementsObject tempShipRequirementsObject = new Ship_v1_ShipRequirementsObject(getSelectedSavedShip_v1().shipBlockIntArray);
			getSelectedSavedShip_v1().isShipRequirementsMet = ShipCreater_Ship_v1.checkIfShipRequirementsMet(tempShipRequirementsObject);

			string saveAtPath = ShipStorageManager_ShipFileManager.Save_SavedShip_v1_to_file(previous_shipID, getSelectedSavedShip_v1(), getSelectedSavedShip_v1().folderPath, SaveShipFile_Type.Normal_Overwrite_Existing_File);

			// The snapshot is taken after the write, so its shipName and contents match the file
			// now on disk.
			current_selected_SavedShip_v1_lastSaved = getSelectedSavedShip_v1().CopySavedShip_v1();

			setHas_Any_Unsaved_Changes_Been_Made_To_Ship(false);

			return saveAtPath;
		}
	}

    /// <summary>
    /// Autosave is blocked while the name field has focus or while the ship selector or either
    /// ship-name window is open. This keeps saves from running during selection or renaming.
    /// </summary>
    private bool is_able_to_autoSave_Ship()
    {
        if (getIsInputFieldSelected() ||
            GameMaster.GM.getShipStorageManager().get_obj_ShipSelecter().activeInHierarchy ||
            GameMaster.GM.getShipStorageManager().get_obj_EnterShipNameWindow_ShipAlreadyExist().activeInHierarchy ||
            GameMaster.GM.getShipStorageManager().get_obj_EnterShipNameWindow().activeInHierarchy)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Waits two real-time seconds, so time scale does not affect it. It then polls every two
    /// seconds until autosave is allowed, saves only if the ship is dirty, and starts a new copy of
    /// itself. Example: an edit at 0.5 s with no window open is saved at about 2 s.
    /// </summary>
    IEnumerator Coroutine_checkForUnsavedShipChanges_and_saveShip_every_x_seconds()
    {
        yield return new WaitForSecondsRealtime(2f);
        while (!is_able_to_autoSave_Ship())
        {
            yield return new WaitForSecondsRealtime(2f);
        }

        if (has_Any_Unsaved_Changes_Been_Made_To_Ship)
        {
            saveSelected_SavedShip_v1_changes_EXCLUDING_shipName(false);
        }

        StartCoroutine(Coroutine_checkForUnsavedShipChanges_and_saveShip_every_x_seconds());
    }

    public void inputField_shipName_OnValueChanged()
    {
        // Sanitizes the text and caps it at the maximum name length on every change, so the field
        // never shows a name that cannot be used.
        string newShipName = StaticMethods.FormatString_Get_Safe_Spacecraft_Name(tmp_InputField_shipName.text, ClientSettings.STRING_SHIP_NAME_MAX_LENGTH);
        tmp_InputField_shipName.text = newShipName;
    }

    public void inputField_shipName_OnEndEdit()
    {
        Debug.Log($"[ShipBuilderManager] inputField_shipName_OnEndEdit()");

        // Sanitizes again when editing ends, then tries the rename. That step may open the
        // name-exists window instead of saving.
        string newShipName = StaticMethods.FormatString_Get_Safe_Spacecraft_Name(tmp_InputField_shipName.text, ClientSettings.STRING_SHIP_NAME_MAX_LENGTH);
        tmp_InputField_shipName.text = newShipName;
        try_save_shipName_change(newShipName);
    }

    public SavedShip_v1 getSelectedSavedShip_v1()
    {
        return current_selected_SavedShip_v1;
    }

    public SavedShip_v1 getSelectedSavedShip_v1_lastSaved()
    {
        return current_selected_SavedShip_v1_lastSaved;
    }

    public void inputField_shipName_OnSelect()
    {
        // Marks the field as focused to block autosave, then saves any pending grid edits right
        // away so they are not held back while the name is edited.
        isInputFieldSelected = true;

        saveSelected_SavedShip_v1_changes_EXCLUDING_shipName(false);
    }

    public void inputField_shipName_OnDeselect()
    {
        // Clears the focus flag so the autosave loop can save again.
        isInputFieldSelected = false;
    }

    public bool getIsInputFieldSelected()
    {
        return isInputFieldSelected;
    }

    /// <summary>
    /// Stores the request number even when closing, which sets it to 0. The confirm handler reads
    /// this stored value. All four move requests share one warning text. A number that matches no
    /// branch opens the window with whatever text it last showed.
    /// </summary>
    public void setOpenConfirmationWindow(bool isOpen, int confirmationWindowRequestNumber)
    {
        this.confirmationWindowRequestNumber = confirmationWindowRequestNumber;

        if (isOpen)
        {
            obj_UI_confirmationWindow.SetActive(true);

            if (confirmationWindowRequestNumber == FinalSettings.shipBuilder_confirmationWindowRequestNumber_removeAllBlocks)
            {
                tmp_UI_confirmationWindow_text.GetComponent<Localize>().SetTerm(StringSettings.SHIPBUILDER_CONFIRMATIONWINDOW_REMOVE_ALL_BLOCKS_TEXT);
            }
            else if (confirmationWindowRequestNumber == FinalSettings.shipBuilder_confirmationWindowRequestNumber_pasteShip)
            {
                tmp_UI_confirmationWindow_text.GetComponent<Localize>().SetTerm(StringSettings.SHIPBUILDER_CONFIRMATIONWINDOW_PASTE_AND_REPLACE_SHIP_TEXT);
            }
            else if (confirmationWindowRequestNumber == FinalSettings.shipBuilder_confirmationWindowRequestNumber_moveAllBlocksLeft ||
                confirmationWindowRequestNumber == FinalSettings.shipBuilder_confirmationWindowRequestNumber_moveAllBlocksRight ||
                confirmationWindowRequestNumber == FinalSettings.shipBuilder_confirmationWindowRequestNumber_moveAllBlocksUp ||
                confirmationWindowRequestNumber == FinalSettings.shipBuilder_confirmationWindowRequestNumber_moveAllBlocksDown)
            {
                tmp_UI_confirmationWindow_text.GetComponent<Localize>().SetTerm(StringSettings.SHIPBUILDER_CONFIRMATIONWINDOW_MOVE_BLOCKS_OUTSIDE_GRID_TEXT);
            }
        }
        else
        {
            obj_UI_confirmationWindow.SetActive(false);
        }
    }

    /// <summary>
    /// Runs the action matching the stored request number, then closes the window. Confirming any
    /// move sets the static flag, so later moves that would push blocks off the grid skip this
    /// window.
    /// </summary>
    public void ConfirmationWindow_OnClickConfirm()
    {
        if (confirmationWindowRequestNumber == FinalSettings.shipBuilder_confirmationWindowRequestNumber_removeAllBlocks)
        {
            getShipBuilder_BuildingGridManager().OnClick_RemoveAllBlocks();
        }
        else if (confirmationWindowRequestNumber == FinalSettings.shipBuilder_confirmationWindowRequestNumber_pasteShip)
        { 
            getShipBuilder_BuildingGridManager().OnClick_PasteShip(); 
        }
        else if (confirmationWindowRequestNumber == FinalSettings.shipBuilder_confirmationWindowRequestNumber_moveAllBlocksLeft)
        {
            getShipBuilder_BuildingGridManager().OnClick_MoveAllBlocks_Left(); 
            hasShipBuilder_ConfirmationWindow_for_movingBlockOutsideGrid_been_shown = true;
        }
        else if (confirmationWindowRequestNumber == FinalSettings.shipBuilder_confirmationWindowRequestNumber_moveAllBlocksRight)
        { 
            getShipBuilder_BuildingGridManager().OnClick_MoveAllBlocks_Right(); 
            hasShipBuilder_ConfirmationWindow_for_movingBlockOutsideGrid_been_shown = true;
        }
        else if (confirmationWindowRequestNumber == FinalSettings.shipBuilder_confirmationWindowRequestNumber_moveAllBlocksUp)
        { 
            getShipBuilder_BuildingGridManager().OnClick_MoveAllBlocks_Up();
            hasShipBuilder_ConfirmationWindow_for_movingBlockOutsideGrid_been_shown = true;
        }
        else if (confirmationWindowRequestNumber == FinalSettings.shipBuilder_confirmationWindowRequestNumber_moveAllBlocksDown)
        { 
            getShipBuilder_BuildingGridManager().OnClick_MoveAllBlocks_Down();
            hasShipBuilder_ConfirmationWindow_for_movingBlockOutsideGrid_been_shown = true;
        }

        setOpenConfirmationWindow(false, 0);
    }

    public void ConfirmationWindow_OnClickDecline()
    {
        // Declining only closes the window, so the grid is left unchanged.
        setOpenConfirmationWindow(false, 0);
    }

    public void setIsShipBreakingConditionRules(bool isBreakingConditionRules)
    {
        if (isBreakingConditionRules)
        {
            // Called with the result of the ship condition check, so the test button is usable
            // only while the ship meets the rules.
            UI_button_TestShip.setDisableButton(true);
        }
        else
        {
            UI_button_TestShip.setDisableButton(false);
        }
    }
    /// <summary>
    /// Set by setOpenConfirmationWindow and read by ConfirmationWindow_OnClickConfirm; it is 0
    /// after the window closes.
    /// </summary>
    private int confirmationWindowRequestNumber;

    public ShipBuilder_ShipCreator getShipBuilder_ShipCreator()
    {
        return shipBuilder_ShipCreator;
    }

    public void reset_ShipName_to_last_saved()
    {
        // Puts the last-saved name back in the input field, sanitized as a filename, so the field
        // matches the file on disk.
        tmp_InputField_shipName.text = StaticMethods.string_GetSafeFilename(getSelectedSavedShip_v1_lastSaved().shipName);
    }
}
