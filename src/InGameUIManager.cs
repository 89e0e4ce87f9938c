/*
 * Runs the in-game HUD: it holds references to every screen panel and its canvas, creates the ship
 * selector, capture-the-point panel and compass at runtime, and passes ship, weapon-damage,
 * visibility and game-end events on to those panels. The game first calls init and
 * setUpInGameUIManager, and calls initGameModeUI when a mode needs extra panels. Other scripts
 * then fetch panels through the getters. Screen visibility is stored both here and in static
 * ClientSettings flags, and the destroyed weapon fixture list is shared with the ship selector and
 * weapons bar.
 */
using Mirror;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameUIManager : MonoBehaviour
{
    /// <summary>
    /// Prefabs created at runtime by initShipSelector, initGameModeUI and initCompass rather than
    /// placed in the scene.
    /// </summary>
    public GameObject prefab_ShipSelector;
    public GameObject prefab_GameObjective_CaptureThePoint_UI;
    public GameObject prefab_Compass;

    public GameManager gameManager;

    [SerializeField]
    private ShipSelector shipSelector;
    [SerializeField]
    private ActiveWeaponsBar activeWeaponsBar;
    [SerializeField]
    private SelfDestructLoadingBar selfDestructLoadingBar;
    [SerializeField]
    private OutsideMapBoundsWarning outsideMapBoundsWarning;
    [SerializeField]
    private GameStatusInfoBar gameStatusInfoBar;
    [SerializeField]
    private Compass compass;
    [SerializeField]
    private ItemPickup_UI itemPickupUI;
    [SerializeField]
    private pelverio.Action_Helper_Overlay2 Action_Helper_Overlay_UI;
    [SerializeField]
    private EscMenu_UI escMenu_UI;
    [SerializeField]
    private Scoreboard scoreboard;
    [SerializeField]
    private SystemScreenMessage systemScreenMessage;
    [SerializeField]
    private GameEndedUI gameEndedUI;
    [SerializeField]
    private Options_Main options_main;
    [SerializeField]
    private TeamSelector teamSelector;
    [SerializeField]
    private RaceTrackUI raceTrackUI;
    [SerializeField]
    private MinimapManager minimapManager;
    [SerializeField]
    private ShipNameplateManager shipPlayerNameTagsManager;
    [SerializeField]
    private Spectating_UI spectatingUI;

    /// <summary>
    /// Fixtures destroyed on the local player's active ship, filled by setWeaponFixtureDestroyed
    /// and emptied whenever the active ship changes or is destroyed. It is created in Start, so
    /// calls that use it before Start find it null.
    /// </summary>
    public List<DestroyedWeaponFixtureIndexes> list_activeShipdestroyedWeaponFixtureIndexes;

    /// <summary>
    /// Set only when initGameModeUI creates the capture-the-point panel, so every reader must
    /// handle null in other game modes.
    /// </summary>
    private CaptureThePoint_UI captureThePointUI;
    [SerializeField]
    private WeaponFixture_WeaponAiming_UI_Manager weaponFixture_WeaponAiming_UI_Manager;

    public void init(GameManager gameManager)
    {
        this.gameManager = gameManager;
    }

    public bool isShowScreenUI = false;

    /// <summary>
    /// The disconnect event is static, so the handler is removed in OnDisable; otherwise the static
    /// event would keep calling a disabled or destroyed manager.
    /// </summary>
    private void OnEnable()
    {
        EscMenu_UI.OnEvent_DisconnectFromGame += onEscMenuDisconnectFromGame;
    }

    private void OnDisable()
    {
        EscMenu_UI.OnEvent_DisconnectFromGame -= onEscMenuDisconnectFromGame;
    }

    /// <summary>
    /// Ship fixture HUDs start visible before any Start runs; setShowShipFixturesUI can later
    /// switch them off.
    /// </summary>
    private void Awake()
    {
        ClientSettings.IS_SHOW_WEAPON_HUD = true;
        ClientSettings.IS_SHOW_SHIELDGENERATOR_HUD = true;
    }

    // Start is called before the first frame update
    void Start()
    {
        list_activeShipdestroyedWeaponFixtureIndexes = new List<DestroyedWeaponFixtureIndexes>();

        isShowScreenUI = true;

        // The race track panel is not used in the multiplayer in-game scene. After Destroy takes
        // effect, Unity reports the field as null, so the null check in setShowScreenUI skips it.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
        {
            Destroy(raceTrackUI.gameObject);
        }
    }

    [SerializeField]
    private Canvas canvas_ShipSelector;
    [SerializeField]
    private Canvas canvas_ShipSelector_unsavedChangedWindow;
    [SerializeField]
    private Canvas canvas_ActiveWeaponsBar;
    [SerializeField]
    private Canvas canvas_SelfDestructLoadingBar;
    [SerializeField]
    private Canvas canvas_ShowControlsUI;
    [SerializeField]
    private Canvas canvas_OutsideMapBoundsWarning;
    [SerializeField]
    private Canvas canvas_GameStatusInfoBar;
    [SerializeField]
    private Canvas canvas_Compass;
    [SerializeField]
    private Canvas canvas_ItemPickup_UI;
    [SerializeField]
    private Canvas canvas_UI_ScreenButtons;
    [SerializeField]
    private Canvas canvas_EscMenu_UI;
    [SerializeField]
    private Canvas canvas_Scoreboard;
    [SerializeField]
    private Canvas canvas_SystemScreenMessage;
    [SerializeField]
    private Canvas canvas_GameEndedUI;
    [SerializeField]
    private Canvas canvas_TeamSelector;
    [SerializeField]
    private Canvas canvas_RaceTrackUI;
    [SerializeField]
    private Canvas canvas_Minimap;
    [SerializeField]
    private Canvas canvas_ShipNameplateManager;
    [SerializeField]
    private Canvas canvas_WeaponsAimingConeUI;

    /// <summary>
    /// The ship selector must be created first so that its two canvases exist when the sort orders
    /// are applied.
    /// </summary>
    public void setUpInGameUIManager()
    {
        initShipSelector();
        setCanvasSortOrders();
    }

    public void initShipSelector()
    {
        GameObject tempGameObject = Instantiate(prefab_ShipSelector, new Vector3(0, 0, 0), Quaternion.identity);
        shipSelector = tempGameObject.GetComponent<ShipSelector>();
        // Relies on the prefab's child order: child 0 is the selector's main canvas and child 1
        // the unsaved-changes window canvas.
        canvas_ShipSelector = shipSelector.transform.GetChild(0).GetComponent<Canvas>();
        canvas_ShipSelector_unsavedChangedWindow = shipSelector.transform.GetChild(1).GetComponent<Canvas>();
    }

    /// <summary>
    /// Only ID 1 creates anything: the capture-the-point panel and a compass centred on the in-game
    /// camera. Any other ID leaves both fields as they were. If this runs after
    /// setCanvasSortOrders, the capture-the-point canvas keeps its prefab sort order.
    /// </summary>
    public void initGameModeUI(byte gameModeTypeID)
    {
        if(gameModeTypeID == 1)
        {
            GameObject tempGameObject = Instantiate(prefab_GameObjective_CaptureThePoint_UI);
            captureThePointUI = tempGameObject.GetComponent<CaptureThePoint_UI>();
            initCompass(CameraManager_InGame.cameraManager_InGame.getCamera().transform);
        }
    }

    public void initCompass(Transform transform_centerOfCompass)
    {
        GameObject tempGameObject = Instantiate(prefab_Compass);
        compass = tempGameObject.GetComponent<Compass>();
        compass.setTransform_centerOfCompass(transform_centerOfCompass);
    }

    public Compass getCompass()
    {
        return compass;
    }

    public CaptureThePoint_UI getCaptureThePoint_UI()
    {
        return captureThePointUI;
    }

    /// <summary>
    /// The destroyed fixture list is cleared first so that the weapons bar and ship selector, which
    /// are refreshed next, do not carry damage over from the previous ship.
    /// </summary>
    public void setNewActiveShip()
    {
        resetDestroyedWeaponFixtures();
        if (activeWeaponsBar != null)
        {
            activeWeaponsBar.setNewActiveShip();
        }
        if (shipSelector != null)
        {
            shipSelector.newActiveShipSet();
        }
        if(weaponFixture_WeaponAiming_UI_Manager != null)
        {
            weaponFixture_WeaponAiming_UI_Manager.setShowUI(true);
        }
    }

    /// <summary>
    /// Unlike setNewActiveShip, this calls the ship selector without a null check, so a selector
    /// must already have been created.
    /// </summary>
    public void setActiveShipDestroyed(ulong playerID, ulong shipID)
    {
        resetDestroyedWeaponFixtures();
        shipSelector.activeShipDestroyed(playerID, shipID);
    }

    public OutsideMapBoundsWarning getOutsideMapBoundsWarning()
    {
        return outsideMapBoundsWarning;
    }

    public ShipSelector getShipSelector()
    {
        return shipSelector;
    }

    public ActiveWeaponsBar getActiveWeaponsBar()
    {
        return activeWeaponsBar;
    }

    public SelfDestructLoadingBar getSelfDestructLoadingBar()
    {
        return selfDestructLoadingBar;
    }

    public TeamSelector getTeamSelector()
    {
        return teamSelector;
    }

    /// <summary>
    /// Adds the fixture to the shared list and refreshes the selector at once. The weapons bar is
    /// only flagged through a static field, so it rebuilds on its own next update. Repeated calls
    /// for the same fixture add duplicate entries.
    /// </summary>
    public void setWeaponFixtureDestroyed(short index_i, short index_j, short weaponID)
    {
        list_activeShipdestroyedWeaponFixtureIndexes.Add(new DestroyedWeaponFixtureIndexes(index_i, index_j, weaponID));
        shipSelector.updateDestroyedWeaponFixtureIndexes();
        ActiveWeaponsBar.STATIC_is_update_AciveWeaponsBar_next_update = true;
    }

    public void resetDestroyedWeaponFixtures()
    {
        list_activeShipdestroyedWeaponFixtureIndexes.Clear();
    }

    public void errorMessage(int errorReason)
    {

    }

    public GameStatusInfoBar getGameStatusInfoBar()
    {
        return gameStatusInfoBar;
    }

    public ItemPickup_UI getItemPickupUI()
    {
        return itemPickupUI;
    }

    public pelverio.Action_Helper_Overlay2 Get_Action_Helper_Overlay()
    {
        return Action_Helper_Overlay_UI;
    }

    public EscMenu_UI getEscMenu_UI()
    {
        return escMenu_UI;
    }

    public Scoreboard getScoreboard()
    {
        return scoreboard;
    }

    public GameEndedUI getGameEndedUI()
    {
        return gameEndedUI;
    }

    public RaceTrackUI getRaceTrackUI()
    {
        return raceTrackUI;
    }

    public MinimapManager getMinimapManager()
    {
        return minimapManager;
    }

    public SystemScreenMessage getSystemScreenMessage()
    {
        return systemScreenMessage;
    }

    public ShipNameplateManager getShipPlayerNameTagsManager()
    {
        return shipPlayerNameTagsManager;
    }

    public Spectating_UI getSpectatingUI()
    {
        return spectatingUI;
    }

    public Options_Main getOptionsUI()
    {
        return options_main;
    }

    /// <summary>
    /// Both hide groups run right away. The scoreboard's own game-end hide therefore runs before it
    /// is opened again, this time with victory or defeat text and toggling allowed.
    /// </summary>
    public void setGameEnded()
    {
        hideUIOnGameEnd_instant();
        hideUIOnGameEnd_when_scoreboard_opening();
        getScoreboard().setScoreboardOpen(true);
        getScoreboard().isCanToggleScoreboardAfterGameEnd = true;
        getScoreboard().setShowVictoryDefeatText(true);
        getGameEndedUI().setShowGameEndedUI(true);
    }

    /// <summary>
    /// Hides HUD parts that have no role once the game is over. Each panel is null-checked, because
    /// some exist only in certain modes or scenes.
    /// </summary>
    public void hideUIOnGameEnd_instant()
    {
        if(getActiveWeaponsBar() != null)                   getActiveWeaponsBar().hideUIOnGameEnd();
        if(getSelfDestructLoadingBar() != null)             getSelfDestructLoadingBar().hideUIOnGameEnd();
        if(getOutsideMapBoundsWarning() != null)            getOutsideMapBoundsWarning().hideUIOnGameEnd();
        if(getCompass() != null)                            getCompass().hideUIOnGameEnd();
        if(getItemPickupUI() != null)                       getItemPickupUI().hideUIOnGameEnd();
        if(Get_Action_Helper_Overlay() != null)             Get_Action_Helper_Overlay().hideUIOnGameEnd();
        if(getCaptureThePoint_UI() != null)                 getCaptureThePoint_UI().hideUIOnGameEnd();
        if(get_weaponFixture_WeaponAiming_UI_Manager() != null) get_weaponFixture_WeaponAiming_UI_Manager().hideUIOnGameEnd();

        hideShipFixturesUI_OnGameEnd();
        hidePlayerAimCursor_OnGameEnd();
    }

    public void hideUIOnGameEnd_when_scoreboard_opening()
    {
        if (getGameStatusInfoBar() != null)                 getGameStatusInfoBar().hideUIOnGameEnd();
        if (getScoreboard() != null)                        getScoreboard().hideUIOnGameEnd();
    }

    /// <summary>
    /// The static IS_SHOW_SCREEN_HUD flag is written before any panel is touched. The panels that
    /// recompute their own display state receive no flag, so they only see the new value if it is
    /// already set. The weapons bar, action helper overlay, nameplates, system message and weapon
    /// aiming manager are called without null checks, so they must all be assigned. The game status
    /// bar takes the inverted value because its setter hides the canvas.
    /// </summary>
    public void setShowScreenUI(bool isShow)
    {
        isShowScreenUI = isShow;
        ClientSettings.IS_SHOW_SCREEN_HUD = isShow;
        getActiveWeaponsBar().setShowActiveWeaponsBar(isShow);
        if (getCompass() != null)                           getCompass().setShowCompassArrows(isShow);
        if (getItemPickupUI() != null)                      getItemPickupUI().setShow(isShow);
        Get_Action_Helper_Overlay().update_if_should_display_Action_Helper_Hotkey_UI();
        if (getCaptureThePoint_UI() != null)                getCaptureThePoint_UI().update_if_should_display_capture_the_point_UI();
        getShipPlayerNameTagsManager().setShowCanvas(isShow);
        getSystemScreenMessage().setShowCanvas(isShow);
        if (GameMaster.GM.getNetworkMaster().getTextChatManager() != null)   GameMaster.GM.getNetworkMaster().getTextChatManager().setShow(isShow);
        
        get_weaponFixture_WeaponAiming_UI_Manager().setShowUI(isShow);

        if (getRaceTrackUI() != null)                       getRaceTrackUI().setShowRaceTrackUI(isShow);

        if (getMinimapManager() != null)                    getMinimapManager().update_if_should_display_minimap();

        if (gameStatusInfoBar != null)                        gameStatusInfoBar.setHideCanvas(!isShow);

        setShowShipFixturesUI(isShow);
    }

    /// <summary>
    /// The static flags are always updated, even with no active ship, so a ship spawned later can
    /// use them. The live ship is updated only when the whole chain from local player to player to
    /// active ship is non-null.
    /// </summary>
    public void setShowShipFixturesUI(bool isShow)
    {
        ClientSettings.IS_SHOW_WEAPON_HUD = isShow;
        ClientSettings.IS_SHOW_SHIELDGENERATOR_HUD = isShow;

        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() != null && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() != null && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null)
        {
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().setShowUI(isShow);
        }
    }

    /// <summary>
    /// Uses the same chain guard as setShowShipFixturesUI, so this does nothing if the local player
    /// has no active ship at game end.
    /// </summary>
    public void hideShipFixturesUI_OnGameEnd()
    {
        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() != null && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() != null && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null)
        {
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().hideUIOnGameEnd();
        }
    }

    public void hidePlayerAimCursor_OnGameEnd()
    {
        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() != null && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().player_aimCursor != null)
        {
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().player_aimCursor.hideUIOnGameEnd();
        }
    }

    /// <summary>
    /// Leaving the game hides all screen HUD and closes the team selector, which setShowScreenUI
    /// does not cover.
    /// </summary>
    private void onEscMenuDisconnectFromGame()
    {
        setShowScreenUI(false);
        getTeamSelector().setOpenTeamSelector(false);
    }

    /// <summary>
    /// Each canvas is null-checked, so unassigned or mode-specific canvases are skipped. The order
    /// values come from FinalSettings, which decides which canvas draws over which. The
    /// capture-the-point canvas is reached through its panel, so it is only sorted if
    /// initGameModeUI created that panel before this call.
    /// </summary>
    public void setCanvasSortOrders()
    {
        if(canvas_EscMenu_UI != null)                   canvas_EscMenu_UI.sortingOrder = FinalSettings.Canvas_Sorting_Order_EscMenu_UI;
        if(canvas_GameEndedUI != null)                  canvas_GameEndedUI.sortingOrder = FinalSettings.Canvas_Sorting_Order_GameEndedUI;
        if(canvas_SystemScreenMessage != null)          canvas_SystemScreenMessage.sortingOrder = FinalSettings.Canvas_Sorting_Order_SystemScreenMessage;
        if(canvas_Scoreboard != null)                   canvas_Scoreboard.sortingOrder = FinalSettings.Canvas_Sorting_Order_Scoreboard;
        if(canvas_TeamSelector != null)                 canvas_TeamSelector.sortingOrder = FinalSettings.Canvas_Sorting_Order_TeamSelector;
        if(canvas_ShipSelector_unsavedChangedWindow != null) canvas_ShipSelector_unsavedChangedWindow.sortingOrder = FinalSettings.Canvas_Sorting_Order_ShipSelector_unsavedChangesWindow;
        if(canvas_ShipSelector != null)                 canvas_ShipSelector.sortingOrder = FinalSettings.Canvas_Sorting_Order_ShipSelector;
        if(canvas_GameStatusInfoBar != null)            canvas_GameStatusInfoBar.sortingOrder = FinalSettings.Canvas_Sorting_Order_GameStatusInfoBar;
        if(canvas_ShowControlsUI != null)               canvas_ShowControlsUI.sortingOrder = FinalSettings.Canvas_Sorting_Order_ShowControlsUI;
        if(canvas_RaceTrackUI != null)                  canvas_RaceTrackUI.sortingOrder = FinalSettings.Canvas_Sorting_Order_RaceTrackUI;
        if(canvas_Minimap != null)                      canvas_Minimap.sortingOrder = FinalSettings.Canvas_Sorting_Order_Minimap;
        if(canvas_SelfDestructLoadingBar != null)       canvas_SelfDestructLoadingBar.sortingOrder = FinalSettings.Canvas_Sorting_Order_SelfDestructLoadingBar;
        if(canvas_OutsideMapBoundsWarning != null)      canvas_OutsideMapBoundsWarning.sortingOrder = FinalSettings.Canvas_Sorting_Order_OutsideMapBoundsWarning;
        if(canvas_ActiveWeaponsBar != null)             canvas_ActiveWeaponsBar.sortingOrder = FinalSettings.Canvas_Sorting_Order_ActiveWeaponsBar;
        if(canvas_UI_ScreenButtons != null)             canvas_UI_ScreenButtons.sortingOrder = FinalSettings.Canvas_Sorting_Order_UI_ScreenButtons;
        if(canvas_Compass != null)                      canvas_Compass.sortingOrder = FinalSettings.Canvas_Sorting_Order_CompassArrows;
        if(canvas_ShipNameplateManager != null)         canvas_ShipNameplateManager.sortingOrder = FinalSettings.Canvas_Sorting_Order_ShipNameplates;
        if(canvas_ItemPickup_UI != null)                canvas_ItemPickup_UI.sortingOrder = FinalSettings.Canvas_Sorting_Order_ItemPickup_UI;
        if(canvas_WeaponsAimingConeUI != null)          canvas_WeaponsAimingConeUI.sortingOrder = FinalSettings.Canvas_Sorting_Order_WeaponsAimingConeUI;
        if(captureThePointUI != null)                   captureThePointUI.GetCanvas().sortingOrder = FinalSettings.Canvas_Sorting_Order_GameOverviewPanel;
    }

    public WeaponFixture_WeaponAiming_UI_Manager get_weaponFixture_WeaponAiming_UI_Manager()
    {
        return weaponFixture_WeaponAiming_UI_Manager;
    }
}

/// <summary>
/// Value holder for one destroyed weapon fixture: two grid indices and the weapon ID. No checks are
/// made on the values.
/// </summary>
public class DestroyedWeaponFixtureIndexes
{
    public short index_i;
    public short index_j;
    public short weaponID;

    public DestroyedWeaponFixtureIndexes(short index_i, short index_j, short weaponID)
    {
        this.index_i = index_i;
        this.index_j = index_j;
        this.weaponID = weaponID;
    }

}
