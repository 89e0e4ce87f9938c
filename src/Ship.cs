using System.Collections;
using System.Collections.Generic;
using Mirror;
using pelverio;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One spacecraft in a match. It is spawned by ShipAndSpawnManager with its player, team and the
/// saved ship it is built from; every machine then builds the same fixtures from that ship's block
/// array into a starting ship body. Fixtures destroyed on the server reach clients as packets of
/// the destroyed-fixture grid, and a body whose cells no longer hold together is split into more
/// bodies. The ShipMovement, Ship_SelfDestruct and Ship_Systems_Networked components sit on the
/// same object; lowercase update() and fixedUpdate() are driven by ShipAndSpawnManager.
/// </summary>
public class Ship : NetworkBehaviour
{
    public static int static_TotalNumberOfShips = 0;

    public delegate void Local_Player_Selected_New_Weapon_This_Update();
    public static event Local_Player_Selected_New_Weapon_This_Update On_Local_Player_Selected_New_Weapon_This_Update;

    [Header("Prefabs")]
    public GameObject prefab_ShipBody;
    public GameObject prefab_ShipFixture_ShipBuilder;
    public GameObject prefab_Bot_Entity_Drone;

    #region SyncVars
    [SyncVar] public byte shipTeamNumber;
    [SyncVar(hook = nameof(hook_syncVar_hasActivatedSelfDestructSequence_changed))] public bool syncVar_hasActivatedSelfDestructSequence = false;
    [SyncVar(hook = nameof(hook_syncVar_hasShipBeenCreatedAndIsInPlay_OnServer_changed))] private bool syncVar_hasShipBeenCreatedAndIsInPlay_OnServer = false;
    [SyncVar] private uint syncVar_player_netId;
    [SyncVar] private ulong syncVar_ship_shipStorage_owner_playerID;
    [SyncVar] private ulong syncVar_shipID;
    #endregion

    public Player player;

    public ShipBody mainShipBody;
    public ShipFixture_Engine engineFixture;
    public GameObject createShip_starterShipBody;

    public ShipWeaponManager weaponManager;
    public ShipShieldGeneratorManager shieldGeneratorManager;
    public Ship_Thruster_Manager ship_Thruster_Manager;

    public short[,] shipBlockInt2DArray_current;
    public ShipFixture[,] shipFixtures2DArray;
    public bool[,] bool2DArray_isShipFixturesDestroyed;
    public byte[,] byte2DArray_ShipFixtures_Health_DamagedStatus;

    /// <summary>
    /// Indexed by weapon ID; all groups start activated.
    /// </summary>
    public List<bool> list_isWeaponIDGroupActivated;

    public bool isCreatingStartingShipBodies = false;
    public bool wasShipCreatedPreviousFixedUpdate = false;
    public int total_number_of_thrusters_on_start = 0;

    public bool isOutsideMapBounds = false;
    public float time_counter_timeSpentOutsideMapBounds = 0f;

    public bool hasPlayerSuperWeaponThatIsNotEquipped_localOnly = false;
    public bool hasShipWeaponEquippedInAllWeaponSlots_localOnly = true;

    public ulong playerID_of_PlayerOrEnviroment_that_destroyed_EngineFixture_on_Main_ShipBody;
    public ulong playerID_of_PlayerOrEnviroment_that_last_destroyed_a_ShipFixture_on_Main_ShipBody;
    public ulong playerID_of_last_enemy_player_that_destroyed_a_ShipFixture_on_Main_ShipBody_this_update;
    public ulong playerID_of_last_enemy_player_that_destroyed_a_ThrusterFixture_on_Main_ShipBody_this_update;

    /// <summary>
    /// The block array as the ship was saved. The destroyed-fixture packets only carry the cells
    /// that hold a main block in this array, so both ends walk it the same way.
    /// </summary>
    private short[,] shipBlockInt2DArray_original;

    private ShipMovement shipMovement;
    private Ship_SelfDestruct ship_SelfDestruct;
    private Ship_Systems_Networked ship_Systems_Networked;
    private ShipCreator shipCreator;

    private List<ShipBody> list_ShipBodies = new List<ShipBody>();
    private Dictionary<int, ShipBody_Networked> dictionary_ShipBody_Networked_shipBodyNumber = new Dictionary<int, ShipBody_Networked>();
    private List<NetworkInGamePlayer> list_NetworkInGamePlayer_waiting_for_server_to_finish_creating_ship = new List<NetworkInGamePlayer>();
    private List<OutsideMapBoundsArea> list_OutsideMapBoundsAreas_engine_is_inside = new List<OutsideMapBoundsArea>();
    private List<ShipFixture> list_BOT_extra_shipFixtures = new List<ShipFixture>();
    private Bot_Entity_Drone bot_Entity_Drone;

    /// <summary>
    /// The netId the ship is listed under; the identity's own netId is cleared when it is
    /// unspawned, before OnDestroy.
    /// </summary>
    private uint netId_registered;
    private bool hasInitialized = false;
    private bool hasShipBeenCreatedAndIsReadyToPlay_Locally = false;
    private bool isShipSetToDestroyAllBelongingShipBodies = false;
    private bool hasAnyFixturesBeenDestroyedThisFixedUpdate = false;
    private bool has_any_shipBlocks_changed_damaged_status_since_last_packet_sent = false;
    private bool isMovedToFinalSpawnPositionThisFixedUpdate = false;
    private bool isPlayerSelectedNewWeaponThisUpdate = false;
    private bool isCheckIfPlayerHasWeaponsInInventoryThatIsNotEquipped_nextUpdate = false;

    #region Weaver SyncVar properties
    public byte NetworkshipTeamNumber
    {
        get { return shipTeamNumber; }
        set { SetSyncVar(value, ref shipTeamNumber, nameof(shipTeamNumber), null); }
    }

    public bool NetworksyncVar_hasActivatedSelfDestructSequence
    {
        get { return syncVar_hasActivatedSelfDestructSequence; }
        set { SetSyncVar(value, ref syncVar_hasActivatedSelfDestructSequence, nameof(syncVar_hasActivatedSelfDestructSequence), hook_syncVar_hasActivatedSelfDestructSequence_changed); }
    }
    #endregion

    #region Unity and Mirror callbacks
    private void Awake()
    {
        shipMovement = GetComponent<ShipMovement>();
        ship_SelfDestruct = GetComponent<Ship_SelfDestruct>();
        ship_Systems_Networked = GetComponent<Ship_Systems_Networked>();

        shipCreator = new ShipCreator(this);
        weaponManager = new ShipWeaponManager(this);
        shieldGeneratorManager = new ShipShieldGeneratorManager(this);
        ship_Thruster_Manager = new Ship_Thruster_Manager(this);

        list_isWeaponIDGroupActivated = new List<bool>();
        for (int i = 0; i < 16; i++)
        {
            list_isWeaponIDGroupActivated.Add(true);
        }
    }

    /// <summary>
    /// The server builds every ship as soon as its player is known.
    /// </summary>
    public override void OnStartServer()
    {
        base.OnStartServer();

        addShip_to_ShipAndSpawnManager();
        StartCoroutine(Coroutine_trySettingUp_player_afterSpawning());
    }

    /// <summary>
    /// A pure client builds the ship here only once its game manager has received the game data;
    /// before that, GameManager.setUpShips calls init for every ship.
    /// </summary>
    public override void OnStartClient()
    {
        base.OnStartClient();

        static_TotalNumberOfShips++;

        if (!NetworkServer.active)
        {
            addShip_to_ShipAndSpawnManager();
            StartCoroutine(Coroutine_trySettingUp_player_afterSpawning());
        }
    }

    private void OnDestroy()
    {
        if (GameMaster.GM != null && GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().shipAndSpawnManager != null)
        {
            ShipAndSpawnManager shipAndSpawnManager = GameMaster.GM.getGameManager().shipAndSpawnManager;
            if (shipAndSpawnManager.getDictionary_Ships_netID().TryGetValue(netId_registered, out Ship registeredShip) && ReferenceEquals(registeredShip, this))
            {
                shipAndSpawnManager.getDictionary_Ships_netID().Remove(netId_registered);
            }
            int index = shipAndSpawnManager.getList_Ships_canBeNull().IndexOf(this);
            if (index >= 0)
            {
                shipAndSpawnManager.getList_Ships_canBeNull()[index] = null;
            }
        }

        if (player != null)
        {
            player.list_Ships.Remove(this);
        }

        if (NetworkServer.active && bot_Entity_Drone != null)
        {
            NetworkServer.Destroy(bot_Entity_Drone.gameObject);
        }
    }
    #endregion

    #region Set up
    /// <summary>
    /// The server already put the ship in the manager's list when it spawned it; a client takes the
    /// first free slot.
    /// </summary>
    private void addShip_to_ShipAndSpawnManager()
    {
        ShipAndSpawnManager shipAndSpawnManager = GameMaster.GM.getGameManager().shipAndSpawnManager;

        netId_registered = netId;
        shipAndSpawnManager.getDictionary_Ships_netID()[netId_registered] = this;

        if (!shipAndSpawnManager.getList_Ships_canBeNull().Contains(this))
        {
            int index_free = shipAndSpawnManager.getList_Ships_canBeNull().IndexOf(null);
            if (index_free >= 0)
                shipAndSpawnManager.getList_Ships_canBeNull()[index_free] = this;
            else
                shipAndSpawnManager.getList_Ships_canBeNull().Add(this);
        }
    }

    /// <summary>
    /// The Player may reach a client after its ship, so the lookup is retried every frame.
    /// </summary>
    private IEnumerator Coroutine_trySettingUp_player_afterSpawning()
    {
        while (player == null)
        {
            if (GameMaster.GM.getGameManager().playerManager.dictionary_Players_netID.TryGetValue(syncVar_player_netId, out Player player_from_netID))
            {
                player = player_from_netID;
                player.list_Ships.Add(this);
            }
            else
            {
                yield return null;
            }
        }

        if (NetworkServer.active || GameMaster.GM.getGameManager().getHasSetUpStuffAfterReceivingGameDataFromServer())
        {
            init();
        }
    }

    /// <summary>
    /// Starts building the ship; calling it again does nothing. The building waits for the ship's
    /// player, and getHasInitialized turns true when it starts.
    /// </summary>
    public void init()
    {
        if (hasInitialized || isCreatingStartingShipBodies)
            return;

        StartCoroutine(Coroutine_createStartingShipBodies());
    }

    private IEnumerator Coroutine_createStartingShipBodies()
    {
        while (player == null)
        {
            yield return null;
        }

        if (hasInitialized)
            yield break;

        hasInitialized = true;
        isCreatingStartingShipBodies = true;

        createStartingShipBodies();

        // A pure client asks the server which fixtures are already lost; the answer finishes the
        // ship (NetworkInGamePlayer_Commands). The server's own copy is complete as it is.
        if (NetworkServer.active)
        {
            if (player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
            {
                spawnBotEntityDrone();
            }
            finishCreatingStartingShipBodies();
        }
        else
        {
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().network_commands.Cmd_RequestDestroyedShipFixturesBool2DArray_and_FixtureHealthArray(netId);
        }
    }

    /// <summary>
    /// Builds one ship body holding a fixture for every main block of the saved ship.
    /// </summary>
    private void createStartingShipBodies()
    {
        ShipStorageSavedShip_Multiplayer savedShip = GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(syncVar_ship_shipStorage_owner_playerID).getShipByShipID(syncVar_shipID);

        shipBlockInt2DArray_original = savedShip.shipBlockIntArray.Clone() as short[,];
        shipBlockInt2DArray_current = savedShip.shipBlockIntArray.Clone() as short[,];

        int rows = shipBlockInt2DArray_original.GetLength(0);
        int cols = shipBlockInt2DArray_original.GetLength(1);
        shipFixtures2DArray = new ShipFixture[rows, cols];
        bool2DArray_isShipFixturesDestroyed = new bool[rows, cols];
        byte2DArray_ShipFixtures_Health_DamagedStatus = new byte[rows, cols];

        ShipBody starterShipBody = createShipBody(transform.position, transform.rotation);
        createShip_starterShipBody = starterShipBody.gameObject;
        starterShipBody.shipBodyInt2DArray = shipBlockInt2DArray_original.Clone() as short[,];

        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < cols; j++)
            {
                if (isMainBlock(shipBlockInt2DArray_original[i, j]))
                {
                    shipFixtures2DArray[i, j] = shipCreator.createShipFixtureFromShipIntArrayIndex(shipBlockInt2DArray_original, i, j, createShip_starterShipBody, Vector2.zero).GetComponent<ShipFixture>();

                    // The weapon slot shares its preferred weapon with the saved ship's layout, so
                    // changes made in the ship selector reach this ship.
                    if (shipFixtures2DArray[i, j].get_isWeapon() && savedShip.preferredWeaponLayout != null)
                    {
                        shipFixtures2DArray[i, j].shipFixture_Weapon.weaponBlockPreferredWeapon = savedShip.preferredWeaponLayout.getWeaponBlockPrefferedWeaponData((short)i, (short)j);
                    }
                }
            }
        }

        starterShipBody.checkShipBodyIntArray(true);
    }

    /// <summary>
    /// A bot flies its ship through a drone: the server spawns it with the ship's netId, by which
    /// every machine links the drone to this ship (Bot_Entity_Drone_Networked).
    /// </summary>
    private void spawnBotEntityDrone()
    {
        GameObject drone_GO = Instantiate(prefab_Bot_Entity_Drone, transform.position, transform.rotation);
        drone_GO.GetComponent<Bot_Entity_Drone_Networked>().setSyncVar_ship_netId(netId);
        NetworkServer.Spawn(drone_GO);
    }

    /// <summary>
    /// Makes the ship ready to play on this machine. On the server the networked weapon and shield
    /// lists get one entry per fixture.
    /// </summary>
    public void finishCreatingStartingShipBodies()
    {
        isCreatingStartingShipBodies = false;
        hasShipBeenCreatedAndIsReadyToPlay_Locally = true;

        total_number_of_thrusters_on_start = 0;
        for (int i = 0; i < ship_Thruster_Manager.getList_ShipFixture_Thruster().Count; i++)
        {
            if (ship_Thruster_Manager.get_ShipFixture_Thruster_by_index(i) != null && !ship_Thruster_Manager.get_ShipFixture_Thruster_by_index(i).shipFixture.isDestroyed)
                total_number_of_thrusters_on_start++;
        }

        for (int i = 0; i < weaponManager.getList_ShipFixture_Weapons().Count; i++)
        {
            if (weaponManager.get_ShipFixture_Weapon_by_index(i) != null && !weaponManager.get_ShipFixture_Weapon_by_index(i).shipFixture.isDestroyed)
                weaponManager.get_ShipFixture_Weapon_by_index(i).do_after_ship_has_been_created();
        }
        for (int i = 0; i < shieldGeneratorManager.getList_ShipFixture_ShieldGenerators().Count; i++)
        {
            if (shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(i) != null && !shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(i).shipFixture.isDestroyed)
                shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(i).do_after_ship_has_been_created();
        }

        if (bot_Entity_Drone != null)
        {
            bot_Entity_Drone.Set_has_bot_has_finished_spawning_and_started_playing_LOCALLY();
        }

        if (NetworkServer.active)
        {
            ship_Systems_Networked.setWeaponFixtureWeaponIDs_AtStart(weaponManager.getList_ShipFixture_Weapons().Count);
            ship_Systems_Networked.setShieldGeneratorHealth_AtStart(shieldGeneratorManager.getList_ShipFixture_ShieldGenerators().Count);
        }

        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene && GameMaster.GM.getLoadingScreenUI() != null)
        {
            GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_LoadingTestShipScene, LoadingScreen_LoadingInfo.LoadingInfo_LoadingTestShipScene_ShipCreated);
        }
    }

    /// <summary>
    /// A new body has the ship's player and, on the server, is spawned with the ship's netId so
    /// clients can pair it with their own body of the same number.
    /// </summary>
    private ShipBody createShipBody(Vector3 position, Quaternion rotation)
    {
        GameObject shipBody_GO = Instantiate(prefab_ShipBody, position, rotation);
        ShipBody shipBody = shipBody_GO.GetComponent<ShipBody>();
        shipBody.ship = this;
        if (shipBody.shipBody_Networked == null)
        {
            shipBody.shipBody_Networked = shipBody_GO.GetComponent<ShipBody_Networked>();
        }
        shipBody.shipBody_Networked.shipBody = shipBody;
        list_ShipBodies.Add(shipBody);

        if (NetworkServer.active)
        {
            shipBody.shipBody_Networked.setSyncVar_ship_netId(netId);
            NetworkServer.Spawn(shipBody_GO);
        }

        return shipBody;
    }

    private static bool isMainBlock(short blockInt)
    {
        return blockInt != BlockSettings.empty && !BlockSettings.isBlockIDFillerBlock(blockInt / 10);
    }
    #endregion

    #region Update
    public void update()
    {
        if (!hasShipBeenCreatedAndIsReadyToPlay_Locally)
            return;

        weaponManager.update();
        shieldGeneratorManager.update();

        if (player != null && player.isPlayerLocal())
        {
            if (isPlayerSelectedNewWeaponThisUpdate && On_Local_Player_Selected_New_Weapon_This_Update != null)
            {
                On_Local_Player_Selected_New_Weapon_This_Update();
            }
            if (isCheckIfPlayerHasWeaponsInInventoryThatIsNotEquipped_nextUpdate)
            {
                checkIfPlayerHasWeaponsInInventoryThatIsNotEquipped();
            }
        }
        isPlayerSelectedNewWeaponThisUpdate = false;
        isCheckIfPlayerHasWeaponsInInventoryThatIsNotEquipped_nextUpdate = false;
    }

    public void fixedUpdate()
    {
        wasShipCreatedPreviousFixedUpdate = isMovedToFinalSpawnPositionThisFixedUpdate;
        isMovedToFinalSpawnPositionThisFixedUpdate = false;

        if (!hasShipBeenCreatedAndIsReadyToPlay_Locally)
            return;

        if (!NetworkServer.active)
        {
            pairShipBodies_with_ShipBody_Networked();
        }

        ship_Systems_Networked.fixedUpdate();

        if (getSyncVar_hasShipBeenCreatedAndIsInPlay_OnServer())
        {
            shipMovement.updateThrusterPower();
        }
        weaponManager.fixedUpdate();
        shieldGeneratorManager.fixedUpdate();
        ship_SelfDestruct.update_hasActivatedSelfDestructState_SERVER();

        fixedUpdate_outsideMapBounds();

        // Fixtures lost in the last physics step may have cut a body apart.
        List<ShipBody> list_ShipBodies_to_check = new List<ShipBody>(list_ShipBodies);
        for (int i = 0; i < list_ShipBodies_to_check.Count; i++)
        {
            if (list_ShipBodies_to_check[i] != null && list_ShipBodies_to_check[i].isFixtureDestroyedThisFixedUpdate)
            {
                list_ShipBodies_to_check[i].setIsFixtureDestroyedThisFixedUpdate(false);
                hasAnyFixturesBeenDestroyedThisFixedUpdate = true;
                checkIfShipBodyIsSplit(list_ShipBodies_to_check[i]);
            }
        }

        if (hasAnyFixturesBeenDestroyedThisFixedUpdate && NetworkServer.active)
        {
            GameMaster.GM.getGameManager().shipAndSpawnManager.hasAnyShipsGotDestroyedShipFixturesThisFixedUpdate = true;
        }
    }

    /// <summary>
    /// A client's bodies are its own; each follows the server's networked body with the same body
    /// number once that body has arrived.
    /// </summary>
    private void pairShipBodies_with_ShipBody_Networked()
    {
        for (int i = 0; i < list_ShipBodies.Count; i++)
        {
            ShipBody shipBody = list_ShipBodies[i];
            if (shipBody == null || shipBody.hasSetShipBody_Networked)
                continue;

            if (dictionary_ShipBody_Networked_shipBodyNumber.TryGetValue(shipBody.getShipBodyNumber(), out ShipBody_Networked shipBody_Networked) && shipBody_Networked != null)
            {
                shipBody.shipBody_Networked = shipBody_Networked;
                shipBody_Networked.shipBody = shipBody;
                shipBody.rigidBody.bodyType = RigidbodyType2D.Kinematic;
                shipBody.transform.SetParent(shipBody_Networked.transform);
                shipBody.hasSetShipBody_Networked = true;
            }
        }
    }

    /// <summary>
    /// On the server a ship whose engine stays in an outside-map-bounds area for longer than the
    /// game setting loses its main body.
    /// </summary>
    private void fixedUpdate_outsideMapBounds()
    {
        if (!isOutsideMapBounds || engineFixture == null || engineFixture.shipFixture.isDestroyed)
        {
            time_counter_timeSpentOutsideMapBounds = 0f;
            return;
        }

        time_counter_timeSpentOutsideMapBounds += Time.deltaTime;

        if (NetworkServer.active && time_counter_timeSpentOutsideMapBounds >= GameSettingsManager.getCurrentGameSettings().time_outsideMapBounds_beforeDestroyed)
        {
            if (mainShipBody != null && !mainShipBody.isDestroyed)
            {
                mainShipBody.destroyShipBody(isPlayFixtureDestroyedParticleEffectsAndExplosions());
            }
        }
    }

    public void setInside_OutsideMapBoundsArea(OutsideMapBoundsArea outsideMapBoundsArea, bool isInside)
    {
        if (isInside)
        {
            if (!list_OutsideMapBoundsAreas_engine_is_inside.Contains(outsideMapBoundsArea))
                list_OutsideMapBoundsAreas_engine_is_inside.Add(outsideMapBoundsArea);
        }
        else
        {
            list_OutsideMapBoundsAreas_engine_is_inside.Remove(outsideMapBoundsArea);
        }

        isOutsideMapBounds = list_OutsideMapBoundsAreas_engine_is_inside.Count > 0;

        if (player != null && player.isPlayerLocal() &&
            GameMaster.GM.getGameManager().inGameUIManager != null &&
            GameMaster.GM.getGameManager().inGameUIManager.getOutsideMapBoundsWarning() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getOutsideMapBoundsWarning().update_should_display_OutsideMapBounds_Warning();
        }
    }

    /// <summary>
    /// A slot counts as equipped when it holds a weapon or is changing to one. A pickup weapon the
    /// player owns counts as not equipped when no slot holds or is changing to it.
    /// </summary>
    private void checkIfPlayerHasWeaponsInInventoryThatIsNotEquipped()
    {
        hasShipWeaponEquippedInAllWeaponSlots_localOnly = true;
        List<int> list_weaponIDs_equipped = new List<int>();

        for (int i = 0; i < weaponManager.getList_ShipFixture_Weapons().Count; i++)
        {
            ShipFixture_Weapon shipFixture_Weapon = weaponManager.get_ShipFixture_Weapon_by_index(i);
            if (shipFixture_Weapon == null || shipFixture_Weapon.shipFixture.isDestroyed || !shipFixture_Weapon.shipFixture.shipBody.isMainShipBody)
                continue;

            list_weaponIDs_equipped.Add(shipFixture_Weapon.get_Selected_Weapon_ID());
            list_weaponIDs_equipped.Add(shipFixture_Weapon.getWeapon_id_to_change_to());

            if (shipFixture_Weapon.get_Selected_Weapon_ID() == FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID && shipFixture_Weapon.getWeapon_id_to_change_to() == FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID)
                hasShipWeaponEquippedInAllWeaponSlots_localOnly = false;
        }

        hasPlayerSuperWeaponThatIsNotEquipped_localOnly = false;
        for (int weaponID = 0; weaponID < player.getList_AvailableWeapons().Count; weaponID++)
        {
            if (player.getList_AvailableWeapons()[weaponID] > 0 &&
                StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).is_weapon_item_pickup &&
                !list_weaponIDs_equipped.Contains(weaponID))
            {
                hasPlayerSuperWeaponThatIsNotEquipped_localOnly = true;
            }
        }
    }
    #endregion

    #region Ship bodies
    /// <summary>
    /// Flood-fills the body's cells through the sides on which both neighbouring blocks connect
    /// (BlockSettings.canBlockConnect, as ShipConditionsManager checks a built ship). Each part
    /// after the first becomes a new body that takes its cells and fixtures; the part with the
    /// engine stays in this body. Both bodies then rebuild their lists and body numbers.
    /// </summary>
    public void checkIfShipBodyIsSplit(ShipBody shipBody)
    {
        if (shipBody == null || shipBody.isDestroyed || shipBody.shipBodyInt2DArray == null)
            return;

        short[,] shipBodyInt2DArray = shipBody.shipBodyInt2DArray;
        int rows = shipBodyInt2DArray.GetLength(0);
        int cols = shipBodyInt2DArray.GetLength(1);
        bool[,] hasIndexBeenVisitedArray = new bool[rows, cols];
        List<bool[,]> list_connectedParts = new List<bool[,]>();
        int index_part_with_engine = 0;

        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < cols; j++)
            {
                if (shipBodyInt2DArray[i, j] != BlockSettings.empty && !hasIndexBeenVisitedArray[i, j])
                {
                    bool[,] connectedPart = getConnectedPart(shipBodyInt2DArray, hasIndexBeenVisitedArray, i, j);
                    if (engineFixture != null && !engineFixture.shipFixture.isDestroyed && engineFixture.shipFixture.shipBody == shipBody &&
                        connectedPart[engineFixture.shipFixture.positionInShipArrayY, engineFixture.shipFixture.positionInShipArrayX])
                    {
                        index_part_with_engine = list_connectedParts.Count;
                    }
                    list_connectedParts.Add(connectedPart);
                }
            }
        }

        for (int p = 0; p < list_connectedParts.Count; p++)
        {
            if (p == index_part_with_engine)
                continue;

            ShipBody newShipBody = createShipBody(shipBody.transform.position, shipBody.transform.rotation);
            newShipBody.shipBodyInt2DArray = new short[rows, cols];

            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (!list_connectedParts[p][i, j])
                        continue;

                    newShipBody.shipBodyInt2DArray[i, j] = shipBodyInt2DArray[i, j];
                    shipBodyInt2DArray[i, j] = BlockSettings.empty;

                    if (shipFixtures2DArray[i, j] != null && !shipFixtures2DArray[i, j].isDestroyed)
                    {
                        if (shipBody.list_normal_shipFixtures_on_this_ShipBody.Remove(shipFixtures2DArray[i, j]))
                        {
                            newShipBody.list_normal_shipFixtures_on_this_ShipBody.Add(shipFixtures2DArray[i, j]);
                        }
                        shipFixtures2DArray[i, j].setNewParentShipBody(newShipBody);
                    }
                }
            }

            newShipBody.rigidBody.velocity = shipBody.rigidBody.velocity;
            newShipBody.rigidBody.angularVelocity = shipBody.rigidBody.angularVelocity;
            newShipBody.checkShipBodyIntArray(true);
        }

        shipBody.checkShipBodyIntArray(true);
    }

    /// <summary>
    /// Marks every cell reached from [startY, startX]. A stack is used instead of recursion, so a
    /// large body cannot overflow the call stack.
    /// </summary>
    private static bool[,] getConnectedPart(short[,] shipBodyInt2DArray, bool[,] hasIndexBeenVisitedArray, int startY, int startX)
    {
        int rows = shipBodyInt2DArray.GetLength(0);
        int cols = shipBodyInt2DArray.GetLength(1);
        bool[,] connectedPart = new bool[rows, cols];
        Stack<Vector2Int> stack_cells = new Stack<Vector2Int>();

        hasIndexBeenVisitedArray[startY, startX] = true;
        stack_cells.Push(new Vector2Int(startX, startY));

        while (stack_cells.Count > 0)
        {
            Vector2Int cell = stack_cells.Pop();
            int y = cell.y;
            int x = cell.x;
            connectedPart[y, x] = true;
            short blockInt = shipBodyInt2DArray[y, x];

            // Sides are numbered clockwise from the top-left: 1,2 top, 3,4 right, 5,6 bottom and
            // 7,8 left, and each half-side meets the facing half-side of the neighbour.
            tryAddConnectedCell(shipBodyInt2DArray, hasIndexBeenVisitedArray, stack_cells, blockInt, y - 1, x, 1, 6, 2, 5);
            tryAddConnectedCell(shipBodyInt2DArray, hasIndexBeenVisitedArray, stack_cells, blockInt, y, x + 1, 3, 8, 4, 7);
            tryAddConnectedCell(shipBodyInt2DArray, hasIndexBeenVisitedArray, stack_cells, blockInt, y + 1, x, 5, 2, 6, 1);
            tryAddConnectedCell(shipBodyInt2DArray, hasIndexBeenVisitedArray, stack_cells, blockInt, y, x - 1, 7, 4, 8, 3);
        }

        return connectedPart;
    }

    private static void tryAddConnectedCell(short[,] shipBodyInt2DArray, bool[,] hasIndexBeenVisitedArray, Stack<Vector2Int> stack_cells, short blockInt, int y, int x, byte side1, byte neighbourSide1, byte side2, byte neighbourSide2)
    {
        if (y < 0 || x < 0 || y >= shipBodyInt2DArray.GetLength(0) || x >= shipBodyInt2DArray.GetLength(1))
            return;
        if (hasIndexBeenVisitedArray[y, x] || shipBodyInt2DArray[y, x] == BlockSettings.empty)
            return;

        if ((BlockSettings.canBlockConnect(blockInt, side1) && BlockSettings.canBlockConnect(shipBodyInt2DArray[y, x], neighbourSide1)) ||
            (BlockSettings.canBlockConnect(blockInt, side2) && BlockSettings.canBlockConnect(shipBodyInt2DArray[y, x], neighbourSide2)))
        {
            hasIndexBeenVisitedArray[y, x] = true;
            stack_cells.Push(new Vector2Int(x, y));
        }
    }

    public List<ShipBody> getList_ShipBodies()
    {
        return list_ShipBodies;
    }

    public void Set_Main_ShipBody(ShipBody shipBody)
    {
        mainShipBody = shipBody;
    }

    /// <summary>
    /// Called when a body is destroyed, before its fixtures go, so their loss still reaches the
    /// next destroyed-fixture packet.
    /// </summary>
    public void removeShipBody_from_list_ShipBodies(ShipBody shipBody)
    {
        list_ShipBodies.Remove(shipBody);
        hasAnyFixturesBeenDestroyedThisFixedUpdate = true;
    }

    public Dictionary<int, ShipBody_Networked> getDictionary_ShipBody_Networked_shipBodyNumber()
    {
        return dictionary_ShipBody_Networked_shipBodyNumber;
    }

    public void Add_Dictionary_ShipBody_Networked_shipBodyNumber(int shipBodyNumber, ShipBody_Networked shipBody_Networked)
    {
        dictionary_ShipBody_Networked_shipBodyNumber[shipBodyNumber] = shipBody_Networked;
    }

    public void Remove_Dictionary_ShipBody_Networked_shipBodyNumber(int shipBodyNumber)
    {
        dictionary_ShipBody_Networked_shipBodyNumber.Remove(shipBodyNumber);
    }

    /// <summary>
    /// Places the finished ship with its engine on the spawn position, at rest, and puts it in play
    /// (server only). Players that asked for the ship's lost fixtures while it was being built get
    /// them now.
    /// </summary>
    [Server]
    public void moveShipToFinalSpawnPosition(Vector2 spawnPosition, float spawnAngleInDegrees)
    {
        Quaternion spawnRotation = Quaternion.Euler(0f, 0f, spawnAngleInDegrees);
        Vector2 engineLocalPosition = Vector2.zero;
        if (engineFixture != null)
        {
            engineLocalPosition = engineFixture.shipFixture.transform.localPosition;
        }
        Vector2 bodyPosition = spawnPosition - (Vector2)(spawnRotation * engineLocalPosition);

        for (int i = 0; i < list_ShipBodies.Count; i++)
        {
            if (list_ShipBodies[i] == null)
                continue;

            list_ShipBodies[i].transform.position = bodyPosition;
            list_ShipBodies[i].transform.rotation = spawnRotation;
            list_ShipBodies[i].rigidBody.position = bodyPosition;
            list_ShipBodies[i].rigidBody.rotation = spawnAngleInDegrees;
            list_ShipBodies[i].rigidBody.velocity = Vector2.zero;
            list_ShipBodies[i].rigidBody.angularVelocity = 0f;
        }

        isMovedToFinalSpawnPositionThisFixedUpdate = true;
        syncVar_hasShipBeenCreatedAndIsInPlay_OnServer = true;
        startVisuals_when_in_play();

        for (int i = 0; i < list_NetworkInGamePlayer_waiting_for_server_to_finish_creating_ship.Count; i++)
        {
            if (list_NetworkInGamePlayer_waiting_for_server_to_finish_creating_ship[i] != null)
            {
                list_NetworkInGamePlayer_waiting_for_server_to_finish_creating_ship[i].network_commands.send_SendDestroyedShipFixturesBool2DArray_and_FixtureHealthArray(this);
            }
        }
        list_NetworkInGamePlayer_waiting_for_server_to_finish_creating_ship.Clear();
    }

    private void startVisuals_when_in_play()
    {
        if (engineFixture != null && !engineFixture.shipFixture.isDestroyed)
        {
            engineFixture.startAllVisuals();
        }
        for (int i = 0; i < shieldGeneratorManager.getList_ShipFixture_ShieldGenerators().Count; i++)
        {
            if (shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(i) != null && !shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(i).shipFixture.isDestroyed)
            {
                shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(i).startAllVisuals();
            }
        }
    }

    /// <summary>
    /// Destroys every body of the ship once; the server removes the ship object from the network
    /// at once, and with it a bot's drone (OnDestroy). The bodies stay for their clients' RPCs
    /// (ShipBody_Networked), which allow for a ship that is gone.
    /// </summary>
    public void destroy_Ship_and_AllBelongingShipBodies()
    {
        if (isShipSetToDestroyAllBelongingShipBodies)
            return;
        isShipSetToDestroyAllBelongingShipBodies = true;

        List<ShipBody> list_ShipBodies_to_destroy = new List<ShipBody>(list_ShipBodies);
        for (int i = 0; i < list_ShipBodies_to_destroy.Count; i++)
        {
            if (list_ShipBodies_to_destroy[i] != null && !list_ShipBodies_to_destroy[i].isDestroyed)
            {
                list_ShipBodies_to_destroy[i].destroyShipBody(isPlayFixtureDestroyedParticleEffectsAndExplosions());
            }
        }

        if (NetworkServer.active)
        {
            // A bot's drone flies this ship alone: it stops at once and goes with it (OnDestroy).
            if (bot_Entity_Drone != null)
            {
                bot_Entity_Drone.gameObject.SetActive(false);
            }
            NetworkServer.Destroy(gameObject);
        }
    }

    public void Release_All_GrapplingHooks_On_Main_ShipBody()
    {
        if (mainShipBody != null && !mainShipBody.isDestroyed)
        {
            mainShipBody.Release_All_GrapplingHooks();
        }
    }
    #endregion

    #region Destroyed fixtures and fixture health packets
    /// <summary>
    /// Marks every main-block cell whose fixture has been lost since the last packet and returns a
    /// packet of the smallest rectangle holding those cells. With nothing new the packet's
    /// shipNetID is 0, which ShipAndSpawnManager does not send.
    /// </summary>
    public Bool_2DArray_Section_Packet_With_ShipNetID updateBool2DArray_destroyedShipFixtures_andGetPacket()
    {
        hasAnyFixturesBeenDestroyedThisFixedUpdate = false;

        int indexStartY = int.MaxValue, indexStartX = int.MaxValue, indexEndY = -1, indexEndX = -1;
        for (int i = 0; i < shipBlockInt2DArray_original.GetLength(0); i++)
        {
            for (int j = 0; j < shipBlockInt2DArray_original.GetLength(1); j++)
            {
                if (isMainBlock(shipBlockInt2DArray_original[i, j]) && !bool2DArray_isShipFixturesDestroyed[i, j] &&
                    (shipFixtures2DArray[i, j] == null || shipFixtures2DArray[i, j].isDestroyed))
                {
                    bool2DArray_isShipFixturesDestroyed[i, j] = true;
                    indexStartY = Mathf.Min(indexStartY, i);
                    indexEndY = Mathf.Max(indexEndY, i);
                    indexStartX = Mathf.Min(indexStartX, j);
                    indexEndX = Mathf.Max(indexEndX, j);
                }
            }
        }

        if (indexEndY == -1)
        {
            return new Bool_2DArray_Section_Packet_With_ShipNetID(0, 0, 0, 0, 0, 0, new byte[0]);
        }

        return NetworkPacketCreater.createBool2DArraySectionPacket_withShipNetID_from_bool2DArray(shipBlockInt2DArray_original, netId, bool2DArray_isShipFixturesDestroyed, (byte)indexStartX, (byte)indexStartY, (byte)indexEndX, (byte)indexEndY);
    }

    /// <summary>
    /// Reads the bools in the order NetworkPacketCreater packed them: row by row over the section,
    /// one per main-block cell of the saved ship. A true bool destroys that cell's fixture. Split
    /// bodies are handled in the next fixedUpdate.
    /// </summary>
    public void destroyShipFixtures_from_Bool2DArray_Section(bool[] boolArray, byte indexStartY, byte indexEndY, byte indexStartX, byte indexEndX)
    {
        int index_bool = 0;
        for (int i = indexStartY; i <= indexEndY; i++)
        {
            for (int j = indexStartX; j <= indexEndX; j++)
            {
                if (!isMainBlock(shipBlockInt2DArray_original[i, j]))
                    continue;

                if (index_bool < boolArray.Length && boolArray[index_bool])
                {
                    bool2DArray_isShipFixturesDestroyed[i, j] = true;
                    if (shipFixtures2DArray[i, j] != null && !shipFixtures2DArray[i, j].isDestroyed)
                    {
                        shipFixtures2DArray[i, j].destroyFixture(isPlayFixtureDestroyedParticleEffectsAndExplosions(), false);
                    }
                }
                index_bool++;
            }
        }
    }

    /// <summary>
    /// The damaged state of every fixture still on the ship.
    /// </summary>
    public Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID update_byte2DArray_ShipFixtures_Health_DamagedStatus_andGetPacket()
    {
        setHas_any_shipBlocks_changed_damaged_status_since_last_packet_sent(false);

        return NetworkPacketCreater.createByte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID(shipFixtures2DArray, netId, byte2DArray_ShipFixtures_Health_DamagedStatus, 0, 0, (byte)(shipFixtures2DArray.GetLength(1) - 1), (byte)(shipFixtures2DArray.GetLength(0) - 1));
    }

    /// <summary>
    /// Reads one damaged state per fixture that is present and not destroyed, row by row over the
    /// section, as NetworkPacketCreater wrote them.
    /// </summary>
    public void setShipBlockHealth_from_ByteArray_Section2(byte[] byteArray_damagedStatus, byte indexStartY, byte indexEndY, byte indexStartX, byte indexEndX)
    {
        int index_byte = 0;
        for (int i = indexStartY; i <= indexEndY; i++)
        {
            for (int j = indexStartX; j <= indexEndX; j++)
            {
                if (shipFixtures2DArray[i, j] == null || shipFixtures2DArray[i, j].isDestroyed)
                    continue;

                if (index_byte < byteArray_damagedStatus.Length)
                {
                    shipFixtures2DArray[i, j].setHealth_DamagedState_from_server(byteArray_damagedStatus[index_byte]);
                }
                index_byte++;
            }
        }
    }

    public bool getHasAnyFixturesBeenDestroyedThisFixedUpdate()
    {
        return hasAnyFixturesBeenDestroyedThisFixedUpdate;
    }

    public bool getHas_any_shipBlocks_changed_damaged_status_since_last_packet_sent()
    {
        return has_any_shipBlocks_changed_damaged_status_since_last_packet_sent;
    }

    public void setHas_any_shipBlocks_changed_damaged_status_since_last_packet_sent(bool has_any_shipBlocks_changed_damaged_status_since_last_packet_sent)
    {
        this.has_any_shipBlocks_changed_damaged_status_since_last_packet_sent = has_any_shipBlocks_changed_damaged_status_since_last_packet_sent;
    }

    /// <summary>
    /// No explosions while the ship is still being built, so a client catching up with fixtures
    /// lost before it joined shows no effects.
    /// </summary>
    public bool isPlayFixtureDestroyedParticleEffectsAndExplosions()
    {
        return !isCreatingStartingShipBodies;
    }
    #endregion

    #region Hooks and RPCs
    /// <summary>
    /// The server starts and stops the sequence itself; a pure client shows it from the hook.
    /// </summary>
    public void hook_syncVar_hasActivatedSelfDestructSequence_changed(bool old_value, bool new_value)
    {
        if (NetworkServer.active || !hasShipBeenCreatedAndIsReadyToPlay_Locally)
            return;

        if (new_value)
        {
            ship_SelfDestruct.setActivateSelfDestructSequence();
        }
        else if (engineFixture != null && !engineFixture.shipFixture.isDestroyed)
        {
            engineFixture.Stop_SelfDestructSequenceActivated_ParticleEffect();
        }
    }

    public void hook_syncVar_hasShipBeenCreatedAndIsInPlay_OnServer_changed(bool old_value, bool new_value)
    {
        if (NetworkServer.active || !new_value || !hasShipBeenCreatedAndIsReadyToPlay_Locally)
            return;

        startVisuals_when_in_play();
    }

    /// <summary>
    /// The server made its own explosion in Ship_SelfDestruct.selfDestruct, so only pure clients
    /// make theirs here.
    /// </summary>
    [ClientRpc]
    public void Rpc_createRaycastExplosion_on_selfDestruct()
    {
        if (NetworkServer.active)
            return;

        ship_SelfDestruct.createRaycastExplosion_on_selfDestruct();
    }
    #endregion

    #region Weapons and UI
    public bool isWeaponIDGroupActivated(short weaponID)
    {
        if (weaponID < 0 || weaponID >= list_isWeaponIDGroupActivated.Count)
            return false;

        return list_isWeaponIDGroupActivated[weaponID];
    }

    /// <summary>
    /// The local player's weapon bar hears of it once, in the next update.
    /// </summary>
    public void Set_player_selected_new_weapon_this_update()
    {
        isPlayerSelectedNewWeaponThisUpdate = true;
    }

    public void setCheckIfPlayerHasWeaponsInInventoryThatIsNotEquipped_nextUpdate(bool isCheck)
    {
        isCheckIfPlayerHasWeaponsInInventoryThatIsNotEquipped_nextUpdate = isCheck;
    }

    public void setShowUI(bool isShow)
    {
        for (int i = 0; i < weaponManager.getList_ShipFixture_Weapons().Count; i++)
        {
            if (weaponManager.get_ShipFixture_Weapon_by_index(i) != null && weaponManager.get_ShipFixture_Weapon_by_index(i).weaponBlock_UI_Visuals != null)
                weaponManager.get_ShipFixture_Weapon_by_index(i).weaponBlock_UI_Visuals.setShowUI(isShow);
        }
        for (int i = 0; i < shieldGeneratorManager.getList_ShipFixture_ShieldGenerators().Count; i++)
        {
            if (shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(i) != null && shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(i).shieldGenerator_UI_Visual != null)
                shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(i).shieldGenerator_UI_Visual.setShowUI(isShow);
        }
    }

    public void hideUIOnGameEnd()
    {
        for (int i = 0; i < weaponManager.getList_ShipFixture_Weapons().Count; i++)
        {
            if (weaponManager.get_ShipFixture_Weapon_by_index(i) != null && weaponManager.get_ShipFixture_Weapon_by_index(i).weaponBlock_UI_Visuals != null)
                weaponManager.get_ShipFixture_Weapon_by_index(i).weaponBlock_UI_Visuals.hideUIOnGameEnd();
        }
        for (int i = 0; i < shieldGeneratorManager.getList_ShipFixture_ShieldGenerators().Count; i++)
        {
            if (shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(i) != null && shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(i).shieldGenerator_UI_Visual != null)
                shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(i).shieldGenerator_UI_Visual.hideUIOnGameEnd();
        }
    }
    #endregion

    #region Getters and setters
    public bool getHasInitialized()
    {
        return hasInitialized;
    }

    public bool getIsCreatingStartingShipBodies()
    {
        return isCreatingStartingShipBodies;
    }

    public bool getHasShipBeenCreatedAndIsReadyToPlay_Locally()
    {
        return hasShipBeenCreatedAndIsReadyToPlay_Locally;
    }

    public bool getSyncVar_hasShipBeenCreatedAndIsInPlay_OnServer()
    {
        return syncVar_hasShipBeenCreatedAndIsInPlay_OnServer;
    }

    public bool getIsShipSetToDestroyAllBelongingShipBodies()
    {
        return isShipSetToDestroyAllBelongingShipBodies;
    }

    public List<NetworkInGamePlayer> getList_NetworkInGamePlayer_waiting_for_server_to_finish_creating_ship()
    {
        return list_NetworkInGamePlayer_waiting_for_server_to_finish_creating_ship;
    }

    public ShipCreator getShipCreator()
    {
        return shipCreator;
    }

    public ShipMovement getShipMovement()
    {
        return shipMovement;
    }

    public Ship_SelfDestruct getShip_SelfDestruct()
    {
        return ship_SelfDestruct;
    }

    public Ship_Systems_Networked getShip_Systems_Networked()
    {
        return ship_Systems_Networked;
    }

    [Server]
    public void setSyncVar_player_netId(uint player_netId)
    {
        syncVar_player_netId = player_netId;
    }

    [Server]
    public void setShip_shipStorage_owner_playerID(ulong ship_shipStorage_owner_playerID)
    {
        syncVar_ship_shipStorage_owner_playerID = ship_shipStorage_owner_playerID;
    }

    public ulong getShip_shipStorage_owner_playerID()
    {
        return syncVar_ship_shipStorage_owner_playerID;
    }

    [Server]
    public void setShipID(ulong shipID)
    {
        syncVar_shipID = shipID;
    }

    public ulong getShipID()
    {
        return syncVar_shipID;
    }

    /// <summary>
    /// Picks the sprite variants of the ship's blocks. It comes from the ship ID, so every machine
    /// draws the same ship alike.
    /// </summary>
    public int GetShipVariantSeed()
    {
        return unchecked((int)syncVar_shipID ^ (int)(syncVar_shipID >> 32));
    }

    public Bot_Entity_Drone Get_Bot_Entity_Drone()
    {
        return bot_Entity_Drone;
    }

    public void Set_Bot_Entity_Drone(Bot_Entity_Drone bot_Entity_Drone)
    {
        this.bot_Entity_Drone = bot_Entity_Drone;
    }

    /// <summary>
    /// Fixtures a drone bot carries outside the ship's grid.
    /// </summary>
    public List<ShipFixture> Get_list_BOT_extra_shipFixtures()
    {
        return list_BOT_extra_shipFixtures;
    }
    #endregion
}
