/*
 * Represents one networked ship spawn point. It carries a team number, a priority and flags that
 * Mirror syncs from server to clients, and it gives a finished ship its position and rotation. On
 * start it registers with the terrain manager and the ShipSpawnPointManager list, retrying every
 * fixed update until those exist. It also adds itself to the manager's netId dictionary on both
 * server and client. A player is linked through setPlayer, which also drives the colour, collider
 * and compass. Collisions fill a list of overlapping objects, and
 * Coroutine_MoveFinishedShipToSpawnPoint waits for that list to empty before placing the ship,
 * raising a synced blocked flag meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;
using DG.Tweening;
using Mirror;
using pelverio;

public class ShipSpawnPoint : NetworkBehaviour
{
    [SerializeField]
    private bool isBOTShipSpawnPoint = false;
    [SerializeField]
    private bool isDummyShipSpawnPoint = false;

    [SerializeField]
    private ShipSpawnPoint_Visuals shipSpawnPointVisuals;

    /// <summary>
    /// Owner of this spawn point; null means unowned, which is the state ShipSpawnPointManager
    /// treats as available.
    /// </summary>
    private Player player;
    private bool isSpawningInShip = false;

    /// <summary>
    /// Static, so one counter is shared by every ShipSpawnPoint. Start increments it for each spawn
    /// point in the test ship scene, and dummy points take its current value as priority. For
    /// example, if three points run Start there, a dummy gets 0, 1 or 2 depending on its order.
    /// </summary>
    private static short spawnPointIDCounter = 0;
    /// <summary>
    /// Lower numbers are preferred by ShipSpawnPointManager.getAvailableSpawnPoint, and
    /// getSpawnPoint_by_spawnPointPriority matches it exactly.
    /// </summary>
    [SerializeField]
    [SyncVar]
    private short spawnPointPriorityNumber;
    [SerializeField]
    [SyncVar(hook = nameof(hook_TeamNumber_Changed))]
    private short spawnPoint_TeamNumber;
    /// <summary>
    /// The hook reapplies the value on clients so their collider and visuals follow the server.
    /// </summary>
    [SerializeField]
    [SyncVar(hook = nameof(hook_isDisableColliderAndVisuals_Changed))]
    private bool isDisableColliderAndVisuals = false;
    /// <summary>
    /// Written only on the server through
    /// setUnableToSpawnShip_because_something_is_inside_spawnPoint; the hook reacts when it turns
    /// true.
    /// </summary>
    [SerializeField]
    [SyncVar(hook = nameof(hook_unableToSpawnShip_because_something_is_inside_spawnPoint_Changed))]
    private bool syncVar_is_unableToSpawnShip_because_something_is_inside_spawnPoint;
    /// <summary>
    /// Zero means no parent. Otherwise it is resolved to a SpawnArea in
    /// getSpawnArea_parent_from_netID.
    /// </summary>
    [SerializeField]
    [SyncVar(hook = nameof(hook_SpawnArea_parent_netID_Changed))]
    private uint syncVar_SpawnArea_parent_netID = 0;

    [SerializeField]
    private Transform transform_spawnPointDirectionIndicator;

    // Client.
    private bool hasSet_SpawnArea_parent_from_netID = false;

    /// <summary>
    /// Ends the registration coroutine's loop and tells removeSelfFromTerrainManager whether there
    /// is anything to unregister.
    /// </summary>
    private bool hasAddedSelfToTerrainManager = false;

    private bool isShipSpawnPoint_created_by_SpawnArea = false;

    /// <summary>
    /// Objects currently touching the collider; any entry means the point is blocked. An object
    /// that enters twice is listed twice, and each exit removes one entry.
    /// </summary>
    public List<GameObject> list_gameObjects_inside_shipSpawnPoint;
    /// <summary>
    /// In the map maker scene, collisions with children of this transform are not counted as
    /// blocking.
    /// </summary>
    public Transform t_isShipSpawnPoint_created_by_SpawnArea_mapMakerColliders;
    [SerializeField]
    private CircleCollider2D collider_shipSpawnPoint;

    [SerializeField]
    private CompassObject compassObject;

    private float time_timeTo_spawnInShip = 1f;
    private float time_timeElapsed_spawnInShip = 0f;

    private SpawnArea spawnArea_parent;

    /// <summary>
    /// Plain storage reached only through the getters and setters below; nothing in this class
    /// reads them.
    /// </summary>
    private byte optional_byte_value1;
    private int optional_int_value1;
    private float optional_float_value1;

    [Header("Pathfinding")]
    [SerializeField]
    private GraphUpdateScene_Extension graphUpdateScene_ext;
    /// <summary>
    /// Holds the enumerator of the placement coroutine started by moveFinishedShipToSpawnPoint.
    /// </summary>
    private IEnumerator coroutine_MoveFinishedShipToSpawnPoint; 

    /// <summary>
    /// Creates the overlap list before any collision callback can use it. The direction indicator
    /// is shown only in the map maker scene; other scenes apply the starting colour, which is
    /// neutral because no player is set yet.
    /// </summary>
    private void Awake()
    {
        list_gameObjects_inside_shipSpawnPoint = new List<GameObject>();

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            this.transform_spawnPointDirectionIndicator.gameObject.SetActive(true);
        }
        else
        {
            this.updateSpawnPointColors();
            this.transform_spawnPointDirectionIndicator.gameObject.SetActive(false);
        }
    }

    private void Start()
    {
        // The blocking radius comes from the current game settings rather than from the prefab's
        // collider.
        this.collider_shipSpawnPoint.radius = GameSettingsManager.getCurrentGameSettings().shipSpawnPointRadius;

        // In the test ship scene the serialized team number is applied directly. Dummy and BOT
        // points are also given a random rotation and a hidden collider and visuals.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
        {
            setSpawnPointTeamNumber(this.spawnPoint_TeamNumber);

            if (isDummyShipSpawnPoint || isBOTShipSpawnPoint)
            {
                setRandomSpawnPointAngle();
                setDisableColliderAndVisuals(true);

                if (isBOTShipSpawnPoint)
                {
                    // BOT points get priority 1. If a point is flagged both ways, the dummy branch
                    // below runs after this one, so the counter value wins.
                    this.spawnPointPriorityNumber = 1;

                    if (isDummyShipSpawnPoint)
                    {
                        Debug.LogError("ERROR ShipSpawnPoint is BOTH set as BOT and Dummy spawn point.");
                    }
                }

                if (isDummyShipSpawnPoint)
                {
                    this.spawnPointPriorityNumber = spawnPointIDCounter;
                }
            }

            // Incremented for every spawn point in this scene, not only dummies, so dummy
            // priorities can skip numbers.
            spawnPointIDCounter++;
        }
        else
        {
            // Outside the test scene the serialized or already synced flag is applied, so the
            // collider and visuals match it from the start.
            setDisableColliderAndVisuals(this.isDisableColliderAndVisuals);
        }

        // Add self to terrain manager.
        StartCoroutine(this.Coroutine_addSelfToTerrainManager());
    }

    // Client.
    public void getSpawnArea_parent_from_netID()
    {
        // Runs its body at most once per point. The flag is set only after the netID resolves to a
        // GameObject, so a failed lookup can be retried by a later call. On a pure client the
        // point adds itself to the parent's list, skipping duplicates; when a server is active
        // that list is not touched here.
        if (this.syncVar_SpawnArea_parent_netID != 0 && !this.hasSet_SpawnArea_parent_from_netID)
        {
            GameObject go = GameMaster.GM.getGameManager().Find_GameObject_By_NetID(this.syncVar_SpawnArea_parent_netID);

            if (go != null)
            {
                this.spawnArea_parent = go.GetComponent<SpawnArea>();

                // Client add self to spawn area list.
                if (!NetworkServer.active)
                {
                    if (!spawnArea_parent.getList_belongingShipSpawnPoints().Contains(this))
                    {
                        spawnArea_parent.getList_belongingShipSpawnPoints().Add(this);
                    }
                }

                this.hasSet_SpawnArea_parent_from_netID = true;
            }
        }
    }

    /// <summary>
    /// The hook resolves the parent only when a server is running in this process. OnStartClient
    /// calls the same method on clients.
    /// </summary>
    public void hook_SpawnArea_parent_netID_Changed(uint old_value, uint new_value)
    {
        if (NetworkServer.active)
        {
            getSpawnArea_parent_from_netID();
        }
    }

    /// <summary>
    /// Only the z rotation changes, to a value from 0 to 360 degrees; getSpawnAngleInDegrees later
    /// reads it back as the ship's angle.
    /// </summary>
    public void setRandomSpawnPointAngle()
    {
        Vector3 angles = this.transform.eulerAngles;
        angles.z = Random.Range(0, 360f);
        this.transform.eulerAngles = angles;
    }

    /// <summary>
    /// Polls once per fixed update until the map manager, terrain manager and its spawn point list
    /// all exist. It then registers once with both the terrain manager and ShipSpawnPointManager.
    /// While it waits, the transform stays in the GameMaster list of transforms not yet set up, and
    /// it leaves that list when registration succeeds.
    /// </summary>
    private IEnumerator Coroutine_addSelfToTerrainManager()
    {
        while (!this.hasAddedSelfToTerrainManager)
        {
            if (GameMaster.GM.getMapManager() != null && GameMaster.GM.getMapManager().getTerrainManager() != null &&
                GameMaster.GM.getMapManager().getTerrainManager().getList_ShipSpawnPoints() != null)
            {
                GameMaster.GM.getMapManager().getTerrainManager().addShipSpawnPoint(this);
                GameMaster.GM.getGameManager().shipAndSpawnManager.shipSpawnPointManager.addShipSpawnPointToList(this);
                this.hasAddedSelfToTerrainManager = true;

                if (GameMaster.GM.getList_transforms_not_finished_setting_up().Contains(this.transform))
                    GameMaster.GM.getList_transforms_not_finished_setting_up().Remove(this.transform);
            }

            // Checked again so the pass that succeeds leaves the loop without waiting another
            // fixed update.
            if (!this.hasAddedSelfToTerrainManager)
            {
                if (!GameMaster.GM.getList_transforms_not_finished_setting_up().Contains(transform))
                    GameMaster.GM.getList_transforms_not_finished_setting_up().Add(this.transform);

                yield return new WaitForFixedUpdate();
            }
        }
    }

    /// <summary>
    /// Unregisters only if registration happened. Otherwise it stops the polling coroutine, and any
    /// other coroutine on this component, so a point being removed is not registered later.
    /// </summary>
    public void removeSelfFromTerrainManager()
    {
        if (hasAddedSelfToTerrainManager)
        {
            GameMaster.GM.getMapManager().getTerrainManager().removeShipSpawnPoint(this);
            GameMaster.GM.getGameManager().shipAndSpawnManager.shipSpawnPointManager.removeShipSpawnPointFromList(this);
        }
        else
        {
            StopAllCoroutines();
        }
    }

    /// <summary>
    /// Stores the enumerator before starting it, so the running placement coroutine stays
    /// referenced.
    /// </summary>
    public void moveFinishedShipToSpawnPoint(Ship ship)
    {
        coroutine_MoveFinishedShipToSpawnPoint = Coroutine_MoveFinishedShipToSpawnPoint(ship);
        StartCoroutine(coroutine_MoveFinishedShipToSpawnPoint);
    }

    public IEnumerator Coroutine_MoveFinishedShipToSpawnPoint(Ship ship)
    {
        Debug.Log("[ShipSpawnPoint] trying moveFinishedShipToSpawnPoint()");

        // Checked once per fixed update. The blocked flag is set true on every pass, but only a
        // server's write takes effect. Only an empty overlap list ends the wait.
        while (this.getIsShipSpawnPoint_colliding_with_something())
        {
            Debug.Log("[ShipSpawnPoint] unable to moveFinishedShipToSpawnPoint(). list_gameObjects_inside_shipSpawnPoint.Count: " + this.list_gameObjects_inside_shipSpawnPoint.Count);
            setUnableToSpawnShip_because_something_is_inside_spawnPoint(true);

            yield return new WaitForFixedUpdate();
        }


        // Cleared before placing, so clients see the point as free by the time the ship moves.
        setUnableToSpawnShip_because_something_is_inside_spawnPoint(false);

        // The point's current world position and z rotation become the ship's final pose.
        ship.moveShipToFinalSpawnPosition(getSpawnPosition(), getSpawnAngleInDegrees());
        ship.player.setActiveShip(ship); // Make ship selectable in hangar by player.
    }

    /// <summary>
    /// Owner colour appears only on the local player's own point; unowned points and points of
    /// other players both show neutral.
    /// </summary>
    public void updateSpawnPointColors()
    {
        if (this.player == null)
        {
            this.shipSpawnPointVisuals.setColor_neutral();
        }
        else if (player.isPlayerLocal())
        {
            this.shipSpawnPointVisuals.setColor_owner();
        }
        else
        {
            this.shipSpawnPointVisuals.setColor_neutral();
        }
    }

    /// <summary>
    /// Both OnStartClient and OnStartServer add to the dictionary. On a host both run, and the
    /// ContainsKey check in addShipSpawnPoint_to_Dictionary keeps Dictionary.Add from throwing on
    /// the repeated netId.
    /// </summary>
    public override void OnStartClient()
    {
        base.OnStartClient();

        getSpawnArea_parent_from_netID();

        addShipSpawnPoint_to_Dictionary();

        // Minimap UI.
        try_add_self_to_minimap();
    }

    public override void OnStartServer()
    {
        base.OnStartServer();

        addShipSpawnPoint_to_Dictionary();
    }

    public void setSyncValuesFromServer()
    {
    }

    private void hook_TeamNumber_Changed(short oldValue, short newValue)
    {

    }

    private void hook_isDisableColliderAndVisuals_Changed(bool oldValue, bool newValue)
    {
        // Clients apply the synced value through the same method the server uses.
        setDisableColliderAndVisuals(newValue);
    }

    private void hook_unableToSpawnShip_because_something_is_inside_spawnPoint_Changed(bool oldValue, bool newValue)
    {
        // Only a change to true acts: if the owning player is local, the in-game camera follows
        // this spawn point.
        if (newValue == true)
        {
            if (getPlayer().isPlayerLocal())
            {
                CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().setTransformToFollow(transform);
            }
        }

    }

    public bool get_is_unableToSpawnShip_because_something_is_inside_spawnPoint()
    {
        return this.syncVar_is_unableToSpawnShip_because_something_is_inside_spawnPoint;
    }

    // Server only function.
    public void setSpawnPointTeamNumber(short teamNumber)
    {
        // Run on the server, this SyncVar write reaches clients. Team colours are applied only in
        // the map maker scene, where any number other than team1Number or team2Number shows
        // neutral.
        this.spawnPoint_TeamNumber = teamNumber;

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            if (teamNumber == FinalSettings.team1Number)
            {
                this.shipSpawnPointVisuals.setColor_blue();
            }
            else if (teamNumber == FinalSettings.team2Number)
            {
                this.shipSpawnPointVisuals.setColor_red();
            }
            else 
            {
                this.shipSpawnPointVisuals.setColor_neutral();
            }
        }

        // The pathfinding graph update component is optional; when assigned, it is initialised
        // with the same team number.
        if (this.graphUpdateScene_ext != null)
        {
            this.graphUpdateScene_ext.init(teamNumber);
        }
    }

    // Server only function.
    public void setSpawnPointPriorityNumber(short spawnPointPriorityNumber)
    {
        this.spawnPointPriorityNumber = spawnPointPriorityNumber;
    }

    public short getSpawnPointPriorityNumber()
    {
        return spawnPointPriorityNumber;
    }

    public short getSpawnPointTeamNumber()
    {
        return this.spawnPoint_TeamNumber;
    }

    public bool getIsDisableColliderAndVisuals()
    {
        return this.isDisableColliderAndVisuals;
    }

    // The rotation of the ship.
    public float getSpawnAngleInDegrees()
    {
        // Euler z in degrees, in the 0 to 360 range that Unity returns.
        return this.transform.rotation.eulerAngles.z;
    }

    public Vector2 getSpawnPosition()
    {
        // The implicit Vector3 to Vector2 conversion keeps only x and y.
        return this.transform.position;
    }

    public void setDisableColliderAndVisuals(bool isDisableColliderAndVisuals)
    {
        // Called on the server to set the SyncVar and by the hook on clients. Disabling turns the
        // collider off, which stops new collision callbacks from filling the overlap list, and
        // hides the visuals object.
        this.isDisableColliderAndVisuals = isDisableColliderAndVisuals;

        if (isDisableColliderAndVisuals == true)
        {
            this.collider_shipSpawnPoint.enabled = false;
            this.shipSpawnPointVisuals.gameObject.SetActive(false);
        }
        else
        {
            this.collider_shipSpawnPoint.enabled = true;
            this.shipSpawnPointVisuals.gameObject.SetActive(true);
        }
    }

    private void Update()
    {
    }

    public void startSpawnInPlayerShip()
    {
        isSpawningInShip = true;
    }

    public void spawnPlayerShip()
    {
        isSpawningInShip = false;
    }

    public Player getPlayer()
    {
        return player;
    }

    public void setPlayer(Player player)
    {
        if (player == null)
        {
            Debug.Log("[ShipSpawnPoint] setPlayer(): null");
        }
        else
        {
            Debug.Log("[ShipSpawnPoint] setPlayer(): " + player.get_playerName());
        }

        // Non-null players get this point as their shipSpawnPoint, linking both sides. Passing
        // null clears only this side.
        this.player = player;

        if (player != null)
        {
            player.shipSpawnPoint = this;
        }

        // The local player's own point turns its collider on and shows the compass marker. For
        // anyone else the compass is hidden, and the collider keeps whatever state it had.
        if (player != null && player.isPlayerLocal())
        {
            this.collider_shipSpawnPoint.enabled = true;
            compassObject.setEnableCompassObject(true);
        }
        else
        {
            compassObject.setEnableCompassObject(false);
        }


        this.updateSpawnPointColors();
    }

    public void addShipSpawnPoint_to_Dictionary()
    {
        // Keyed by Mirror netId, which is assigned by the time OnStartServer or OnStartClient
        // runs.
        if (!GameMaster.GM.getGameManager().shipAndSpawnManager.shipSpawnPointManager.getDictionary_ShipSpawnPoints().ContainsKey(this.netId))
        {
            GameMaster.GM.getGameManager().shipAndSpawnManager.shipSpawnPointManager.getDictionary_ShipSpawnPoints().Add(this.netId, this);
        }
    }

    public void setIsShipSpawnPoint_created_by_SpawnArea(bool isShipSpawnPoint_created_by_SpawnArea)
    {
        this.isShipSpawnPoint_created_by_SpawnArea = isShipSpawnPoint_created_by_SpawnArea;
    }

    public bool getIsShipSpawnPoint_created_by_SpawnArea()
    {
        return this.isShipSpawnPoint_created_by_SpawnArea;
    }

    private void OnDestroy()
    {
        // Cleanup runs only when the point is destroyed while its scene is still loaded.
        if (this.gameObject.scene.isLoaded) // Prevent this function on client disconnect.
        {
            removeSelfFromTerrainManager();

            // Minimap UI.
            try_remove_self_from_minimap();
        }
    }

    public void setUnableToSpawnShip_because_something_is_inside_spawnPoint(bool isSomethingInsideSpawnPoint)
    {
        // Only an active server writes the SyncVar. On clients the call does nothing, and they
        // receive the value through sync.
        if (NetworkServer.active)
        {
            syncVar_is_unableToSpawnShip_because_something_is_inside_spawnPoint = isSomethingInsideSpawnPoint;
        }
    }

    public bool getIsShipSpawnPoint_colliding_with_something()
    {
        if (list_gameObjects_inside_shipSpawnPoint.Count > 0) return true;
        else return false;
    }

    public CircleCollider2D get_collider_shipSpawnPoint()
    {
        return this.collider_shipSpawnPoint;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {       
        // In the map maker scene every collider blocks except children of the SpawnArea map maker
        // collider transform and the aim cursor.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            if (collision.transform.parent != null &&
                collision.transform.parent == this.t_isShipSpawnPoint_created_by_SpawnArea_mapMakerColliders)
            {
                return;
            }
            else
            {
                if (collision.gameObject.CompareTag(StaticVariables.tag_PlayerAimCursor))
                {
                    return;
                }

                list_gameObjects_inside_shipSpawnPoint.Add(collision.gameObject);
            }
        }
        else
        {
            // In play, only the server tracks overlaps, and only with objects tagged as dynamic
            // terrain; objects with any other tag are never added.
            if (NetworkServer.active)
            {
                if (collision.gameObject.CompareTag(StaticVariables.tag_DynamicTerrain))
                {
                    list_gameObjects_inside_shipSpawnPoint.Add(collision.gameObject);
                }
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            // In the map maker scene an exit removes the object whatever its tag; removing an
            // object that was never added leaves the list unchanged.
            list_gameObjects_inside_shipSpawnPoint.Remove(collision.gameObject);
        }
        else
        {
            if (NetworkServer.active)
            {
                if (collision.gameObject.CompareTag(StaticVariables.tag_DynamicTerrain))
                {
                    list_gameObjects_inside_shipSpawnPoint.Remove(collision.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Mirror's Server attribute keeps this from running unless the server is active. The hook then
    /// resolves the parent.
    /// </summary>
    [Server]
    public void set_SyncVar_SpawnArea_parent_netID(uint syncVar_SpawnArea_parent_netID)
    {
        this.syncVar_SpawnArea_parent_netID = syncVar_SpawnArea_parent_netID;
    }

    // Server function.
    public void setSpawnArea_parent(SpawnArea spawnArea_parent)
    {
        // Sets the reference directly without going through getSpawnArea_parent_from_netID, so no
        // list of the parent is changed here.
        this.spawnArea_parent = spawnArea_parent;
    }

    public SpawnArea getSpawnArea_parent()
    {
        return this.spawnArea_parent;
    }

    public byte get_optional_byte_value1()
    {
        return this.optional_byte_value1;
    }

    public void set_optional_byte_value1(byte optional_byte_value1)
    {
        this.optional_byte_value1 = optional_byte_value1;
    }

    public int get_optional_int_value1()
    {
        return this.optional_int_value1;
    }

    public void set_optional_int_value1(int optional_int_value1)
    {
        this.optional_int_value1 = optional_int_value1;
    }

    public float get_optional_float_value1()
    {
        return this.optional_float_value1;
    }

    public void set_optional_float_value1(float optional_float_value1)
    {
        this.optional_float_value1 = optional_float_value1;
    }

    public ShipSpawnPoint_Visuals Get_ShipSpawnPoint_Visuals()
    {
        return this.shipSpawnPointVisuals;
    }

    private void try_add_self_to_minimap()
    {
        // Adds a minimap marker only if the in-game UI manager, minimap manager and minimap
        // terrain manager all exist. Otherwise nothing is added, and nothing here retries.
        if (GameMaster.GM.getGameManager().inGameUIManager != null &&
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null &&
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager().add_Minimap_UI_Ship_Spawn_Point_Object(this);
        }
    }

    private void try_remove_self_from_minimap()
    {
        // The same null chain guards removal, so destroying a point without minimap UI does
        // nothing here.
        if (GameMaster.GM.getGameManager().inGameUIManager != null &&
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null &&
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager().remove_Minimap_UI_Ship_Spawn_Point_Object(this);
        }
    }

    public bool Get_isBOTShipSpawnPoint()
    {
        return this.isBOTShipSpawnPoint;
    }
}
