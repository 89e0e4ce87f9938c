/*
 * Runs one networked pickup zone that ships capture by staying inside it. The server keeps two
 * lists of engine fixtures in the area and picks the capturer from the front of one of them. It
 * grants the contained weapon when the capture time has passed, and it switches the area off when
 * the active window runs out with no capturer. SyncVars carry the active flag, the capturer's
 * netId and the timestamps to clients. Their hooks drive the visuals, compass arrow, minimap and
 * local-player flag. Clients register with the terrain manager, the pickup manager and the UI,
 * retrying until each one exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Mirror;

public class ItemPickupCaptureArea : NetworkBehaviour
{
    public ItemPickupManager itemPickupManager;

    [SerializeField]
    public ItemPickupCaptureArea_Visuals itemPickupCaptureArea_Visuals;

    /// <summary>
    /// Served by getItemPickupArea_type; nothing in this class changes it, so the value comes from
    /// the serialized default or the inspector.
    /// </summary>
    [SyncVar]
    [SerializeField]
    private byte itemPickupArea_type = 1;

    [SyncVar]
    [SerializeField]
    private byte syncVar_itemPickupArea_groupNumber;

    [SyncVar(hook = nameof(hook_syncVar_isAreaActive_changed))]
    [SerializeField]
    private bool syncVar_isAreaActive = false;

    [SyncVar(hook = nameof(hook_syncVar_ship_capturing_area_netID_changed))]
    [SerializeField]
    private uint syncVar_ship_capturing_area_netID;

    /// <summary>
    /// NetworkTime at which the current capturer began, on the same clock as NetworkTime.time, so
    /// the difference is elapsed seconds.
    /// </summary>
    [SyncVar]
    [SerializeField]
    private double syncVar_gameTime_ship_started_capturing;

    [SyncVar]
    [SerializeField]
    private byte syncVar_containing_itemID;

    [SyncVar]
    [SerializeField]
    private double syncVar_gameTime_areaSetActive;

    /// <summary>
    /// Seconds the area may stay active without a capturer, counted from
    /// syncVar_gameTime_areaSetActive; a short, so it is limited to 32767.
    /// </summary>
    [SyncVar]
    [SerializeField]
    private short syncVar_active_duration_before_despawning_item;

    /// <summary>
    /// Stays false until a compass exists; fixedUpdate retries the setup every physics step until
    /// this becomes true.
    /// </summary>
    private bool hasSetUp_UI_stuff = false;
    private bool hasAddedSelfToTerrainManager = false;

    private float angularVelocity_onGameStart;
    private Vector2 linearVelocity_onGameStart;

    public byte redirector_layer_ID;

    public byte optional_byteValue1;
    public int optional_intValue1;
    public float optional_floatValue1;
    public float optional_floatValue2;

    [SerializeField] private GameObject obj_mapMakerVisualCircle;

    /// <summary>
    /// Server side, this is the first entry of the eligible list, or null. Client side, it is
    /// whichever ship the netId hook last resolved.
    /// </summary>
    private ShipFixture_Engine shipFixture_Engine_playerCapturingArea;
    /// <summary>
    /// Ships in the area that may capture; only index 0 is the capturer, so order of entry decides
    /// priority.
    /// </summary>
    private List<ShipFixture_Engine> list_shipFixture_Engines_in_capturing_area;
    /// <summary>
    /// Ships in the area whose player already carries a pickup; they are parked here and cannot
    /// capture until moved back.
    /// </summary>
    private List<ShipFixture_Engine> list_shipFixture_Engines_in_capturing_area_player_already_carrying_itemPickup;

    private CompassArrow compassArrow;

    /// <summary>
    /// Fraction of the capture time elapsed, recomputed only in update(); it is not clamped and can
    /// pass 1 before the server resolves the capture.
    /// </summary>
    private float captureProgress;
    private bool isFriendlyPlayerCapturing;
    private bool isItemPickupArea_to_activate_next;
    private bool isLocalShipFixture_Engine_inside_capture_area_localOnly;

    [SerializeField] private Rigidbody2D rigidBody;
    [SerializeField] private CircleCollider2D circleCollider_capture_area_trigger;

    public bool hasClientSetUp;

    /// <summary>
    /// Compass centre fill for an area waiting to activate; zero whenever no countdown is shown.
    /// </summary>
    private float compass_progress_timeUntilActive;

    private void Awake()
    {
        // Both lists are created here rather than in Start because server trigger handling may add
        // ships before Start runs.
        list_shipFixture_Engines_in_capturing_area = new List<ShipFixture_Engine>();
        list_shipFixture_Engines_in_capturing_area_player_already_carrying_itemPickup = new List<ShipFixture_Engine>();

        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene) 
        {

        }
    }


    // Start is called before the first frame update
    void Start()
    {
        // Registration with the terrain manager waits in a coroutine because the map manager may
        // not exist yet.
        StartCoroutine(Coroutine_addSelfToTerrainManager());

        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {

        }
        else
        {
            // Outside the map maker scene, the stored start velocities are applied to the body.
            setBodyValues();
        }
    }

    public void setBodyValues()
    {
        rigidBody.angularVelocity = angularVelocity_onGameStart;
        rigidBody.velocity = linearVelocity_onGameStart;
        // A body with any non-zero spin or speed is kept awake. Otherwise the physics engine could
        // put a slowly drifting area to sleep and freeze it.
        if (angularVelocity_onGameStart != 0 || linearVelocity_onGameStart.x != 0 || linearVelocity_onGameStart.y != 0)
        {
            rigidBody.sleepMode = RigidbodySleepMode2D.NeverSleep;
        }
    }

    public override void OnStartServer()
    {
        // Registers with the pickup manager on the server. On a host this already covers the
        // client side, which is why OnStartClient skips registration there.
        base.OnStartClient();

        addSelfToCaptureThePointManagerList();
    }

    public override void OnStartClient()
    {
        base.OnStartClient();

        // Only pure clients register here; on a host the server start already did it, and a second
        // call would add the area twice.
        if (!NetworkServer.active)
        {
            addSelfToCaptureThePointManagerList();
        }

        // The progress canvas must exist before the visuals' active state is set and before the
        // compass setup looks for the UI.
        itemPickupCaptureArea_Visuals.createCaptureProgressCanvas();

        setUp_UI_stuff();

        itemPickupCaptureArea_Visuals.setActiveState(getSyncVar_isAreaActive());

        //Call this function at the start to update the isActive status. Sometimes useless
        hook_syncVar_isAreaActive_changed(!syncVar_isAreaActive, syncVar_isAreaActive);

        try_add_self_to_minimap();

        hasClientSetUp = true;
    }

    /// <summary>
    /// Runs only when another object calls it each frame. It refreshes capture progress and the
    /// compass countdown fill.
    /// </summary>
    public void update() 
    {
        if (getSyncVar_isAreaActive() && syncVar_ship_capturing_area_netID != 0)
        {
            updateCaptureProgress();
        }

        if (compassArrow != null && compassArrow.getIsShowCompassArrow()) 
        {
            if (!getSyncVar_isAreaActive() && isItemPickupArea_to_activate_next && itemPickupManager.getTime_until_next_powerUp_spawning() > 0)
            {
                // The fill is the time left over the decision window, e.g. 3 s left of a 10 s
                // window gives 0.3. The fill drains toward zero as activation nears.
                compass_progress_timeUntilActive = (itemPickupManager.getTime_until_next_powerUp_spawning() / GameSettingsManager.getCurrentGameSettings().settings_PowerupArea.time_to_decide_itemPickupAreaGroups_before_they_go_active);
                compassArrow.set_CenterIcon_img_fillAmount(compass_progress_timeUntilActive);
            }
            else
            {
                // Resets the fill once when the countdown ends or the area turns active, so a
                // stale partial fill is not left on the arrow.
                if (compass_progress_timeUntilActive != 0) 
                {
                    compass_progress_timeUntilActive = 0f;
                    compassArrow.set_CenterIcon_img_fillAmount(compass_progress_timeUntilActive);
                }

                compass_progress_timeUntilActive = 0f;
            }

            compassArrow.set_CenterIcon_img_fillAmount(compass_progress_timeUntilActive);
        }
    }

    public void updateCaptureProgress() 
    {
        // Elapsed capture seconds over the required time, e.g. started 2 s ago with a 5 s
        // requirement gives 0.4.
        captureProgress = (float)(NetworkTime.time - syncVar_gameTime_ship_started_capturing) / GameSettingsManager.getCurrentGameSettings().settings_PowerupArea.time_it_takes_to_capture_powerup_area.value;
    }

    /// <summary>
    /// Returns zero unless the area is active and has a capturer, so callers never see a value left
    /// over from an earlier capture.
    /// </summary>
    public float getCaptureProgress() 
    {
        if (getSyncVar_isAreaActive() && syncVar_ship_capturing_area_netID != 0)
        {
            return captureProgress;
        }

        return 0f;
    }

    /// <summary>
    /// Server work comes first. Capture completion is checked before expiry, so a capture that
    /// finishes on the same step as the timeout still grants the item, because setAreaCaptured
    /// turns the area off and the second check then fails.
    /// </summary>
    public void fixedUpdate()
    {
        if (NetworkServer.active) 
        {
            if (syncVar_isAreaActive && shipFixture_Engine_playerCapturingArea != null)
            {
                if (NetworkTime.time - syncVar_gameTime_ship_started_capturing >= GameSettingsManager.getCurrentGameSettings().settings_PowerupArea.time_it_takes_to_capture_powerup_area.value)
                {
                    setAreaCaptured();
                }
            }

            if (syncVar_isAreaActive)
            {
                // Expiry applies only while no capturer netId is set, so a ship that is capturing
                // keeps the area alive past its duration.
                if (NetworkTime.time - syncVar_gameTime_areaSetActive >= syncVar_active_duration_before_despawning_item && syncVar_ship_capturing_area_netID == 0)
                {
                    setActive(false, 0, 0);
                }
            }
        }
      
        //We need to use fixedUpdate Because off the setUp of the ui_stuff. we need to be certain that the canvases of the ipCAs are all setUp. Update is too unpredictable and a waiting coroutine is not possible either
        update_trySetUp_UI_stuff();
    }

    /// <summary>
    /// Activation stamps the start time before the current capturer is synced. The netId setter
    /// then sees zero elapsed time, so with a duration of 0 it switches the area straight back off.
    /// </summary>
    [Server]
    public void setActive(bool isActive, byte itemID, short time_until_despawning)
    {
        if (isActive)
        {
            syncVar_isAreaActive = true;
            syncVar_containing_itemID = itemID;
            syncVar_gameTime_areaSetActive = NetworkTime.time;
            syncVar_active_duration_before_despawning_item = time_until_despawning;

            // A ship that was already inside when the area switched on starts capturing at once,
            // from the activation time.
            setSyncVar_ship_capturing_area_netID(shipFixture_Engine_playerCapturingArea);
            if (syncVar_ship_capturing_area_netID != 0)
            {
                syncVar_gameTime_ship_started_capturing = NetworkTime.time;
            }
        }
        else
        {
            syncVar_isAreaActive = false;

            // The current capturer is removed and re-added. Removal promotes the next eligible
            // ship, and re-adding moves the old capturer to the back of whichever list its
            // carrying flag now selects. For example, with [A,B] and A capturing, the result is
            // [B,A] with B capturing.
            if (shipFixture_Engine_playerCapturingArea != null)
            {
                ShipFixture_Engine temp_shipFixture = shipFixture_Engine_playerCapturingArea;
                removeShipFixture_Engine_from_list(shipFixture_Engine_playerCapturingArea);
                addShipFixture_Engine_to_list(temp_shipFixture);
            }
        }
    }

    /// <summary>
    /// Client hook for the active flag. It keeps visuals, compass, item-pickup UI text, minimap and
    /// the local player's capture flag in step with the synced value.
    /// </summary>
    public void hook_syncVar_isAreaActive_changed(bool old_value, bool new_value)
    {
        if (itemPickupCaptureArea_Visuals != null)
        {
            itemPickupCaptureArea_Visuals.setActiveState(new_value);
        }

        if (compassArrow != null)
        {
            compassArrow.setCompassArrowActive(new_value);
        }

        if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null)
        {
            if (GameMaster.GM.getGameManager().inGameUIManager.getItemPickupUI() != null)
            {
                GameMaster.GM.getGameManager().inGameUIManager.getItemPickupUI().update_time_until_itemPickupActivation_Text();
            }
        }

        // Re-applies the stored activate-next flag so compass colour and minimap status are
        // refreshed after an active change.
        setIsItemPickupArea_to_activate_next(getIsItemPickupArea_to_activate_next());

        // The local player's capture flag is updated only if the local ship is inside the area, so
        // leaving ships are not affected.
        if (getIsLocalShipFixture_Engine_inside_capture_area_localOnly()) 
        {
            if (GameMaster.GM.getGameManager() != null)
            {
                GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().setIsLocalPlayerTryingToCaptureItemPickupArea_LocalOnly(new_value);
            }
        }

        update_minimap_status();
    }

    /// <summary>
    /// Client hook that maps the synced netId to a ship through the ship dictionary. An id that is
    /// not in the dictionary leaves the local capturer field unchanged.
    /// </summary>
    public void hook_syncVar_ship_capturing_area_netID_changed(uint old_value, uint new_value)
    {
        if (GameMaster.GM.getGameManager() == null) { return; }
        if (GameMaster.GM.getGameManager().shipAndSpawnManager == null) { return; }
        if (GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID() == null) { return; }

        if (GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().ContainsKey(new_value))
        {
            Ship ship;
            GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().TryGetValue(new_value, out ship);

            set_capturing_ShipFixture_Engine_Client(ship.engineFixture);

            // Team colours are recomputed only after the capturer field has been updated from the
            // looked-up ship.
            checkIfFriendlyPlayerIsCapturing();
        }
    }

    public void setUp_UI_stuff() 
    {
        bool bool_hasSetUp = false;

        // Needs the in-game UI manager and the compass to exist. If either is missing, nothing is
        // set up and the fixedUpdate retry tries again.
        if (!hasSetUp_UI_stuff && GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getCompass() != null)
        {
            CompassArrow temp_compassArrow;
            // The arrow tracks the first child transform and uses the child's bounds checker to
            // tell when the area is on screen.
            GameMaster.GM.getGameManager().inGameUIManager.getCompass().addCompassArrow(transform.GetChild(0), CompassArrowType.PowerupSpawnArea, GetComponentInChildren<CompassObject_InsideCameraBoundsChecker>(), out temp_compassArrow);

            compassArrow = temp_compassArrow;

            // An area that is active or next in line shows its arrow from the start; any other
            // area hides it.
            if (getSyncVar_isAreaActive() || getIsItemPickupArea_to_activate_next())
            {
                compassArrow.setCompassArrowActive(true);
            }
            else 
            {
                compassArrow.setCompassArrowActive(false);
            }

            bool_hasSetUp = true;
            hasSetUp_UI_stuff = bool_hasSetUp;
        }

        // Logs on every call, including each failed retry from fixedUpdate.
        Debug.Log("[ItemPickupCaptureArea] setUp_UI_stuff: " + hasSetUp_UI_stuff);
    }

    public void update_trySetUp_UI_stuff()
    {
        if (!hasSetUp_UI_stuff) 
        {
            setUp_UI_stuff();
        }
    }

    public CompassArrow getCompassArrow() { return compassArrow; }


    /// <summary>
    /// Grants the item before deactivating, because setActive(false) reshuffles the lists and can
    /// replace the capturer field.
    /// </summary>
    [Server]
    public void setAreaCaptured()
    {
        giveItemToPlayer();

        setActive(false, 0, 0);
    }

    [Server]
    public void giveItemToPlayer()
    {
        // Only weapon item ids grant anything here; other ids are consumed without effect.
        if (FinalSettings.isItemID_weapon(syncVar_containing_itemID))
        {
            shipFixture_Engine_playerCapturingArea.shipFixture.shipBody.ship.player.addAvailableWeaponToPlayer(syncVar_containing_itemID, 1);
        }
    }

    /// <summary>
    /// The field is always stored, but the netId is synced only while the area is active, so
    /// clients learn of a capturer only during an active window.
    /// </summary>
    [Server]
    public void set_capturing_ShipFixture_Engine_Server(ShipFixture_Engine shipFixture_Engine)
    {
        shipFixture_Engine_playerCapturingArea = shipFixture_Engine;

        if (getSyncVar_isAreaActive())
        {
            setSyncVar_ship_capturing_area_netID(shipFixture_Engine);
        }
    }

    public void set_capturing_ShipFixture_Engine_Client(ShipFixture_Engine shipFixture_Engine)
    {
        shipFixture_Engine_playerCapturingArea = shipFixture_Engine;
    }

    /// <summary>
    /// The null check reads the field, not the parameter; every call in this class passes the field
    /// itself, so both are the same reference.
    /// </summary>
    [Server]
    public void setSyncVar_ship_capturing_area_netID(ShipFixture_Engine shipFixture_Engine)
    {
        if (shipFixture_Engine_playerCapturingArea == null)
        {
            setSyncVar_ship_capturing_area_netID(0);
        }
        else 
        {
            setSyncVar_ship_capturing_area_netID(shipFixture_Engine.shipFixture.shipBody.ship.netId);

            // Restarts the capture clock whenever a non-null capturer is synced, so switching
            // capturers resets progress to zero.
            syncVar_gameTime_ship_started_capturing = NetworkTime.time;
        }
        
    }

    [Server]
    public void setSyncVar_ship_capturing_area_netID(uint shipNetID)
    {
        syncVar_ship_capturing_area_netID = shipNetID;

        if (NetworkTime.time - syncVar_gameTime_areaSetActive >= syncVar_active_duration_before_despawning_item) 
        {
            setActive(false, 0, 0);
        }
    }

    [Server]
    public void update_capturing_ShipFixture_Engine()
    {
        if (list_shipFixture_Engines_in_capturing_area.Count > 0)
        {
            if (shipFixture_Engine_playerCapturingArea != list_shipFixture_Engines_in_capturing_area[0])
            {
                set_capturing_ShipFixture_Engine_Server(list_shipFixture_Engines_in_capturing_area[0]);
            }
        }
        else
        {
            set_capturing_ShipFixture_Engine_Server(null);
        }
    }

    [Server]
    public void addShipFixture_Engine_to_list(ShipFixture_Engine shipFixture_Engine)
    {
        //Double check object to be added
        if (shipFixture_Engine != null && shipFixture_Engine.shipFixture != null && !shipFixture_Engine.shipFixture.isDestroyed)
        {
            // A ship whose player already carries a pickup is moved out of the eligible list and
            // parked, so it cannot capture a second item.
            if (shipFixture_Engine.shipFixture.shipBody.ship.player.syncVar_isPlayerShipCarryingItemPickup)
            {
                if (list_shipFixture_Engines_in_capturing_area.Contains(shipFixture_Engine)) 
                {
                    list_shipFixture_Engines_in_capturing_area.Remove(shipFixture_Engine);
                }
                    
                list_shipFixture_Engines_in_capturing_area_player_already_carrying_itemPickup.Add(shipFixture_Engine);
            }
            else 
            {
                if (list_shipFixture_Engines_in_capturing_area_player_already_carrying_itemPickup.Contains(shipFixture_Engine)) 
                {
                    list_shipFixture_Engines_in_capturing_area_player_already_carrying_itemPickup.Remove(shipFixture_Engine);
                }
                
                list_shipFixture_Engines_in_capturing_area.Add(shipFixture_Engine);
            }
        }

        update_capturing_ShipFixture_Engine();
    }

    /// <summary>
    /// Drops the engine from both lists. An engine missing from either list is ignored, and the
    /// capturer is re-picked afterwards.
    /// </summary>
    [Server]
    public void removeShipFixture_Engine_from_list(ShipFixture_Engine shipFixture_Engine)
    {
        if (list_shipFixture_Engines_in_capturing_area_player_already_carrying_itemPickup.Contains(shipFixture_Engine))
        {
            list_shipFixture_Engines_in_capturing_area_player_already_carrying_itemPickup.Remove(shipFixture_Engine);
        }

        if (list_shipFixture_Engines_in_capturing_area.Contains(shipFixture_Engine))
        {
            list_shipFixture_Engines_in_capturing_area.Remove(shipFixture_Engine);
        }

        update_capturing_ShipFixture_Engine();
    }

    //Checks players that have the itemPickup at the start of the game
    [Server]
    public void check_list_shipFixture_Engines_in_capturing_area_player_already_carrying_itemPickup() 
    {
        // Both loops run backwards because addShipFixture_Engine_to_list moves the entry out of
        // the list being walked. Counting down keeps the remaining indices valid.
        for (int i = list_shipFixture_Engines_in_capturing_area_player_already_carrying_itemPickup.Count - 1; i >= 0; i--) 
        {
            if (!list_shipFixture_Engines_in_capturing_area_player_already_carrying_itemPickup[i].shipFixture.shipBody.ship.player.syncVar_isPlayerShipCarryingItemPickup) 
            {
                addShipFixture_Engine_to_list(list_shipFixture_Engines_in_capturing_area_player_already_carrying_itemPickup[i]);
            }
        }

        // This second pass parks eligible ships whose player has since picked up an item, the
        // reverse of the first pass.
        for (int i = list_shipFixture_Engines_in_capturing_area.Count - 1; i >= 0; i--)
        {
            if (list_shipFixture_Engines_in_capturing_area[i].shipFixture.shipBody.ship.player.syncVar_isPlayerShipCarryingItemPickup) 
            {
                addShipFixture_Engine_to_list(list_shipFixture_Engines_in_capturing_area[i]);
            }
        }
    }

    public void addSelfToCaptureThePointManagerList()
    {
        // If the pickup manager does not exist yet, the area waits in a temporary list on the
        // objective manager.
        if (GameMaster.GM.getGameManager().gameObjectiveManager.getItemPickupManager() != null)
        {
            GameMaster.GM.getGameManager().gameObjectiveManager.getItemPickupManager().add_ItemPickupCaptureArea_to_list(this);
        }
        else
        {
            GameMaster.GM.getGameManager().gameObjectiveManager.addItemPickupCaptureArea_to_temporary_list(this);
        }
    }

    IEnumerator Coroutine_addSelfToTerrainManager()
    {
        // Retries on every physics step until the map manager, terrain manager and its spawn-area
        // list all exist.
        while (!hasAddedSelfToTerrainManager)
        {
            if (GameMaster.GM.getMapManager() != null)
            {
                if (GameMaster.GM.getMapManager().getTerrainManager() != null && GameMaster.GM.getMapManager().getTerrainManager().getList_powerupSpawnArea() != null)
                {
                    GameMaster.GM.getMapManager().getTerrainManager().addItemPickupCaptureArea(this);
                    hasAddedSelfToTerrainManager = true;

                    // On success, the transform leaves the global not-finished-setting-up list.
                    if (GameMaster.GM.getList_transforms_not_finished_setting_up().Contains(transform))
                        GameMaster.GM.getList_transforms_not_finished_setting_up().Remove(transform);
                }
            }

            if (!hasAddedSelfToTerrainManager)
            {
                // While waiting, the transform stays in the global not-finished-setting-up list,
                // added only once.
                if (!GameMaster.GM.getList_transforms_not_finished_setting_up().Contains(transform))
                    GameMaster.GM.getList_transforms_not_finished_setting_up().Add(transform);

                yield return new WaitForFixedUpdate();
            }
        }
    }

    public void removeSelfFromTerrainManager()
    {
        if (hasAddedSelfToTerrainManager)
        {
            GameMaster.GM.getMapManager().getTerrainManager().removeItemPickupCaptureArea(this);
        }
        else
        {
            // If registration never succeeded, the retry coroutine is stopped, so it cannot
            // register the area after destruction; every other coroutine on this object stops as
            // well.
            StopAllCoroutines();
        }
    }

    public void checkIfFriendlyPlayerIsCapturing()
    {
        if (shipFixture_Engine_playerCapturingArea != null)
        {
            // Friendliness is judged from the capturer player's team number. With no capturer the
            // previous flag and colours are kept.
            if (GameManager.isTeamNumberFriendly(shipFixture_Engine_playerCapturingArea.shipFixture.shipBody.ship.player.getTeamNumber()))
            {
                setIsFriendlyPlayerCapturing(true);
            }
            else
            {
                setIsFriendlyPlayerCapturing(false);
            }
        }
    }

    public void setIsFriendlyPlayerCapturing(bool isFriendlyPlayerCapturing)
    {
        this.isFriendlyPlayerCapturing = isFriendlyPlayerCapturing;

        itemPickupCaptureArea_Visuals.updateFriendlyEnemyColors();
    }

    public bool getIsFriendlyPlayerCapturing() { return isFriendlyPlayerCapturing; }

    public bool getSyncVar_isAreaActive() { return syncVar_isAreaActive; }

    public void setItemPickupArea_groupNumber(byte itemPickupArea_groupNumber) 
    {
        // Writes happen only in the map maker scene or on the server; on other clients the call is
        // ignored and the synced value stands.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene || NetworkServer.active) 
        {
            syncVar_itemPickupArea_groupNumber = itemPickupArea_groupNumber;
        }
    }

    public byte getItemPickupArea_groupNumber() { return syncVar_itemPickupArea_groupNumber; }

    /// <summary>
    /// While the area is active, only the flag is stored; compass colour, visuals and minimap are
    /// changed only for inactive areas.
    /// </summary>
    public void setIsItemPickupArea_to_activate_next(bool isItemPickupArea_to_activate_next) 
    {
        this.isItemPickupArea_to_activate_next = isItemPickupArea_to_activate_next;

        if (getSyncVar_isAreaActive()) 
        {
            //Do Nothing
        }
        else
        {
            if (this.isItemPickupArea_to_activate_next)
            {
                if (compassArrow != null)
                {
                    compassArrow.setCompassArrowActive(true);
                    // A waiting area shows its arrow in the countdown colour and tells the visuals
                    // it is next.
                    compassArrow.setColor(StaticColorVariables.color_item_pickup_capture_area_compassArrow_activating_after_countdown);
                }

                if (itemPickupCaptureArea_Visuals != null)
                {
                    itemPickupCaptureArea_Visuals.activateNext();
                }
            }
            else
            {
                if (compassArrow != null)
                {
                    // When the flag clears, the arrow goes back to the active colour but is not
                    // hidden here.
                    compassArrow.setColor(StaticColorVariables.color_item_pickup_capture_area_compassArrow_active);
                }

            }

            update_minimap_status();
        }
    }

    private void update_minimap_status() 
    {
        if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager().update_Item_Pickup_Capture_Area_active_status(this);
        }
    }

    public bool getIsItemPickupArea_to_activate_next() { return isItemPickupArea_to_activate_next; }

    public void setIsLocalShipFixture_Engine_inside_capture_area_localOnly(bool isLocalShipFixture_Engine_inside_capture_area_localOnly) 
    {
        this.isLocalShipFixture_Engine_inside_capture_area_localOnly = isLocalShipFixture_Engine_inside_capture_area_localOnly;

        // The local player is marked as trying to capture only if the area is active when the ship
        // enters, while leaving always clears the mark.
        if (isLocalShipFixture_Engine_inside_capture_area_localOnly)
        {
            if (getSyncVar_isAreaActive()) 
            {
                GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().setIsLocalPlayerTryingToCaptureItemPickupArea_LocalOnly(true);
            }
        }
        else
        {
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().setIsLocalPlayerTryingToCaptureItemPickupArea_LocalOnly(false);
        }
    }

    public bool getIsLocalShipFixture_Engine_inside_capture_area_localOnly() 
    {
        return isLocalShipFixture_Engine_inside_capture_area_localOnly;
    }

    public byte getItemPickupArea_type()
    {
        return itemPickupArea_type;
    }

    public void setAngularVelocity_onGameStart(float angularVelocity)
    {
        angularVelocity_onGameStart = angularVelocity;
    }
    public float getAngularVelocity_onGameStart() { return angularVelocity_onGameStart; }

    public void setLinearVelocity_onGameStart(Vector2 linearVelocity)
    {
        linearVelocity_onGameStart = linearVelocity;
    }
    public Vector2 getLinearVelocity_onGameStart() { return linearVelocity_onGameStart; }

    public byte getRedirector_layer_ID() { return redirector_layer_ID; }

    //Set Methods: Should only be used in the Map Maker or PowerUp Manager
    public void set_redirector_layerID(byte redirector_layer_ID)
    {
        this.redirector_layer_ID = redirector_layer_ID;
    }

    public void setOptional_byte_value1(byte optional_byte_value1)
    {
        this.optional_byteValue1 = optional_byte_value1;
    }
    public void setOptional_int_value1(int optional_itemPickupCaptureArea_int1)
    {
        this.optional_intValue1 = optional_itemPickupCaptureArea_int1;
    }

    public void setOptional_float_value1(float optional_itemPickupCaptureArea_float1)
    {
        this.optional_floatValue1 = optional_itemPickupCaptureArea_float1;
    }

    public void setOptional_float_value2(float optional_itemPickupCaptureArea_float2)
    {
        this.optional_floatValue2 = optional_itemPickupCaptureArea_float2;
    }

    public void setItemPickupManager(ItemPickupManager itemPickupManager) 
    {
        this.itemPickupManager = itemPickupManager;

        // The server and a host return early here. Only pure clients compare their group number
        // against the manager's synced next group to mark themselves as next.
        if (NetworkServer.active)
            return;

        if (getItemPickupArea_groupNumber() == itemPickupManager.getSyncVar_ItemPickupArea_groupNumber_to_activate_next()) 
        {
            setIsItemPickupArea_to_activate_next(true);
        }
    }

    public CircleCollider2D get_ItemCapturePoint_CircleCollider() { return circleCollider_capture_area_trigger; }

    private void OnDestroy()
    {
        // Deregistration runs only while the scene is still loaded. When the whole scene unloads,
        // the terrain manager and minimap are left alone.
        if (gameObject.scene.isLoaded)
        {
            removeSelfFromTerrainManager();
            try_remove_self_from_minimap();
        }
        else 
        {

        }
        
    }

    private void try_add_self_to_minimap() 
    {
        // Each link in the UI chain is checked first; if any is missing the area simply does not
        // appear on the minimap.
        if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager() != null) 
        {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager().add_Minimap_UI_Item_Pickup_Capture_Area_Object(this);
        }
    }

    private void try_remove_self_from_minimap() 
    {
        // Uses the same checks as adding, so an area that was never added is not removed from a
        // minimap that never existed.
        if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager().remove_Minimap_UI_Item_Pickup_Capture_Area_Object(this);
        }
    }
}
