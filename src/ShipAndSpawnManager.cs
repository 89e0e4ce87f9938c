/*
 * Creates, tracks and updates the ships of a Mirror networked match. Ships live in a list whose
 * empty slots are reused, and Update and FixedUpdate pass each step on to every non-null ship. On
 * the server, the per-ship packets for destroyed fixtures and for fixture health or damaged status
 * are gathered into one RPC each. A new ship is built at a staging position and queued with its
 * creation time. FixedUpdate then moves it to its player's spawn point once it has initialized and
 * its delay has passed. init must run before Update or FixedUpdate, because the ship list is null
 * until then.
 */
using Mirror;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene component that owns ship creation and spawning, passes Unity's update loop on to the
/// ships, and answers lookups by network id and by distance.
/// </summary>
public class ShipAndSpawnManager : MonoBehaviour
{
    #region Variables

    #region PRIVATE

    /// <summary>
    /// Ships keyed by network id. This class only reads it, in getShip_from_Dictionary_Ships_netID,
    /// and hands the instance out through its getter to whatever code keeps it filled.
    /// </summary>
    private Dictionary<uint, Ship> dictionary_Ships_netID = new Dictionary<uint, Ship>();
    private Dictionary<uint, ShipBody_Networked> dictionary_ShipBody_Networked_netID = new Dictionary<uint, ShipBody_Networked>();

    /// <summary>
    /// Holds one entry per ship slot, and an entry can be null. A null slot is reused by the next
    /// ship that is created, and the slot index sets the ship's x offset in the staging area, so
    /// every loop over this list must skip nulls.
    /// </summary>
    private List<Ship> list_Ships_canBeNull;

    private List<Struct_ShipShieldGeneratorShieldHealth> list_shipShieldGeneratorShieldsDamaged;

    /// <summary>
    /// Reused buffers. Each send method fills one, passes it to a single RPC and clears it in the
    /// same call, so the lists are empty between calls.
    /// </summary>
    private List<Bool_2DArray_Section_Packet_With_ShipNetID> list_Bool_2DArray_Section_With_ShipNetID_Packets = new List<Bool_2DArray_Section_Packet_With_ShipNetID>();
    private List<Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID> list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets = new List<Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID>();

    /// <summary>
    /// Adds up the time since the last health or damaged-status send and is reset to zero when a
    /// send happens.
    /// </summary>
    private float timeElapsed_since_last_ship_fixtures_health_damaged_state_packets_sent = 0;

    /// <summary>
    /// Makes sure the test-scene init coroutine starts only once. The coroutine sets it before its
    /// first yield, so the flag is already true when StartCoroutine returns.
    /// </summary>
    private bool hasCoroutine_InitAllShips_Started = false;

    #endregion PRIVATE

    #region PUBLIC

    public GameObject prefab_Ship;
    public GameObject prefab_ShipSpawnPointManager;
    public ShipSpawnPointManager shipSpawnPointManager;
    public List<ShipInCreationSpawnObject> list_shipsInCreationSpawnObjects;
    /// <summary>
    /// Public flag that other code raises when fixtures are destroyed. It is cleared only by
    /// fixedUpdate_hasAnyShipsGotDestroyedShipFixturesThisFixedUpdate, which FixedUpdate calls only
    /// while the server is active.
    /// </summary>
    public bool hasAnyShipsGotDestroyedShipFixturesThisFixedUpdate = false;
    #endregion PUBLIC

    #endregion Variables

    #region Main Methods
    /// <summary>
    /// Creates the three lists and instantiates the spawn point manager from its prefab. The
    /// manager gets a reference back to this object, so spawn points can be assigned only after
    /// this has run.
    /// </summary>
    public void init(GameManager gameManager)
    {
        list_Ships_canBeNull = new List<Ship>();
        list_shipShieldGeneratorShieldsDamaged = new List<Struct_ShipShieldGeneratorShieldHealth>();
        list_shipsInCreationSpawnObjects = new List<ShipInCreationSpawnObject>();

        // INIT THE SHIP SPAWN POINT MANAGER
        GameObject shipSpawnPointManager_go = Instantiate(prefab_ShipSpawnPointManager);
        shipSpawnPointManager = shipSpawnPointManager_go.GetComponent<ShipSpawnPointManager>();
        shipSpawnPointManager.init(this);
    }
    /// <summary>
    /// Calls update on each ship slot that is not null.
    /// </summary>
    private void Update()
    {
        for(int i = 0; i < list_Ships_canBeNull.Count; i++)
        {
            if(list_Ships_canBeNull[i] != null)
            {
                list_Ships_canBeNull[i].update();
            }
        }
    }
    /// <summary>
    /// Order matters here. Queued ships are moved to their spawn points first, then every ship
    /// steps. The server sends happen last, so anything the ships record in this step goes out in
    /// the same step.
    /// </summary>
    private void FixedUpdate()
    {
        checkIfShipsHaveBeenSetUpAndCanSpawn();


        for (int i = 0; i < list_Ships_canBeNull.Count; i++)
        {
            if (list_Ships_canBeNull[i] != null)
            {
                list_Ships_canBeNull[i].fixedUpdate();
            }
        }

        if (NetworkServer.active)
        {
            fixedUpdate_hasAnyShipsGotDestroyedShipFixturesThisFixedUpdate();
            fixedUpdate_send_ship_fixtures_health_damaged_state();
        }
    }

    /// <summary>
    /// Sends the health and damaged-status packets on a fixed interval instead of every physics
    /// step.
    /// </summary>
    [Server]
    public void fixedUpdate_send_ship_fixtures_health_damaged_state()
    {
        if (!NetworkServer.active)
        {
            Debug.LogWarning("[Server] function 'System.Void ShipAndSpawnManager::fixedUpdate_send_ship_fixtures_health_damaged_state()' called when server was not active");
            return;
        }
        // Example with an interval of 0.1 and steps adding 0.02 each: the total reaches 0.1 on the
        // fifth call, the send happens, and the total goes back to 0. Any overshoot is dropped, so
        // the gap between sends is never shorter than the setting.
        timeElapsed_since_last_ship_fixtures_health_damaged_state_packets_sent += Time.unscaledDeltaTime;
        if (timeElapsed_since_last_ship_fixtures_health_damaged_state_packets_sent >= NetworkSettings.SERVER_TIME_BETWEEN_SHIP_FIXTURES_HEALTH_DAMAGED_STATE_PACKETS)
        {
            sendPacket_AllShips_FixturesHealth_DamagedStatus();
            timeElapsed_since_last_ship_fixtures_health_damaged_state_packets_sent = 0;
        }
    }
    /// <summary>
    /// Returns the live buffer itself, which the RPC call below receives before the buffer is
    /// cleared.
    /// </summary>
    public List<Bool_2DArray_Section_Packet_With_ShipNetID> getList_Bool_2DArray_Section_With_ShipNetID_Packets()
    {
        return list_Bool_2DArray_Section_With_ShipNetID_Packets;
    }
    public List<Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID> getList_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets()
    {
        return list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets;
    }
    /// <summary>
    /// Consumes the destroyed-fixtures flag. The flag is cleared even if the server is not active,
    /// so a request is not carried over to a later step.
    /// </summary>
    public void fixedUpdate_hasAnyShipsGotDestroyedShipFixturesThisFixedUpdate()
    {
        if(hasAnyShipsGotDestroyedShipFixturesThisFixedUpdate)
        {
            if(NetworkServer.active == true)
            {
                sendPacket_AllShips_DestroyedFixtures_bool2DArray();
            }
            hasAnyShipsGotDestroyedShipFixturesThisFixedUpdate = false;
        }
    }

    /// <summary>
    /// Builds one packet for each ship that lost fixtures in this step and is not being torn down.
    /// All of them go out together in one RPC.
    /// </summary>
    [Server]
    public void sendPacket_AllShips_DestroyedFixtures_bool2DArray()
    {
        if (!NetworkServer.active)
        {
            Debug.LogWarning("[Server] function 'System.Void ShipAndSpawnManager::sendPacket_AllShips_DestroyedFixtures_bool2DArray()' called when server was not active");
            return;
        }
        for (int i = 0; i < list_Ships_canBeNull.Count; i++)
        {
            if (list_Ships_canBeNull[i] != null)
            {
                if (list_Ships_canBeNull[i].getHasAnyFixturesBeenDestroyedThisFixedUpdate() && !list_Ships_canBeNull[i].getIsShipSetToDestroyAllBelongingShipBodies())
                {
                    Bool_2DArray_Section_Packet_With_ShipNetID packet = list_Ships_canBeNull[i].updateBool2DArray_destroyedShipFixtures_andGetPacket();
                    // A packet with network id 0 counts as no packet, because Mirror gives id 0
                    // only to objects that have not been spawned.
                    if (packet.shipNetID != 0)
                    {
                        list_Bool_2DArray_Section_With_ShipNetID_Packets.Add(packet);

                        Debug.Log("sendPacket_AllShipsDestroyedFixtures_bool2DArray!! , SHIP netId: " + list_Bool_2DArray_Section_With_ShipNetID_Packets[list_Bool_2DArray_Section_With_ShipNetID_Packets.Count - 1].shipNetID
                             + ", numberOfBlocks: " + list_Bool_2DArray_Section_With_ShipNetID_Packets[list_Bool_2DArray_Section_With_ShipNetID_Packets.Count - 1].numberOfBlocks
                             + ", StartY: " + list_Bool_2DArray_Section_With_ShipNetID_Packets[list_Bool_2DArray_Section_With_ShipNetID_Packets.Count - 1].indexStartY
                             + ", EndY: " + list_Bool_2DArray_Section_With_ShipNetID_Packets[list_Bool_2DArray_Section_With_ShipNetID_Packets.Count - 1].indexEndY
                             + ", StartX: " + list_Bool_2DArray_Section_With_ShipNetID_Packets[list_Bool_2DArray_Section_With_ShipNetID_Packets.Count - 1].indexStartX
                             + ", EndX: " + list_Bool_2DArray_Section_With_ShipNetID_Packets[list_Bool_2DArray_Section_With_ShipNetID_Packets.Count - 1].indexEndX
                            );
                    }
                    else
                    {
                        Debug.Log("Bool_2DArray_Section_Packet_With_ShipNetID PACKET IS NULL!");
                    }
                }
            }
        }
        // The RPC is skipped entirely when no ship produced a packet, and the buffer is cleared
        // right after the call.
        if(list_Bool_2DArray_Section_With_ShipNetID_Packets.Count > 0)
        {
            GameMaster.GM.getNetworkMaster().getNetworkRpcCaller().Rpc_Send_List_Bool2DArray_FixturesDestroyed_For_All_Ships_That_Got_Fixtures_Destroyed_This_Fixed_Update(getList_Bool_2DArray_Section_With_ShipNetID_Packets());

            list_Bool_2DArray_Section_With_ShipNetID_Packets.Clear();
        }
    }
    /// <summary>
    /// Same batching as the destroyed-fixtures send, but for ships whose block damaged status
    /// changed since the last packet. It is called from the timer method, not every step.
    /// </summary>
    [Server]
    public void sendPacket_AllShips_FixturesHealth_DamagedStatus()
    {
        if (!NetworkServer.active)
        {
            Debug.LogWarning("[Server] function 'System.Void ShipAndSpawnManager::sendPacket_AllShips_FixturesHealth_DamagedStatus()' called when server was not active");
            return;
        }
        for (int i = 0; i < list_Ships_canBeNull.Count; i++)
        {
            if (list_Ships_canBeNull[i] != null)
            {
                if (list_Ships_canBeNull[i].getHas_any_shipBlocks_changed_damaged_status_since_last_packet_sent() && !list_Ships_canBeNull[i].getIsShipSetToDestroyAllBelongingShipBodies())
                {
                    Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID packet = list_Ships_canBeNull[i].update_byte2DArray_ShipFixtures_Health_DamagedStatus_andGetPacket();
                    // A network id of 0 again means the ship gave back no packet, so it is only
                    // logged.
                    if(packet.shipNetID != 0)
                    {
                        list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets.Add(packet);
                    }
                    else
                    {
                        Debug.Log("Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID PACKET IS NULL!");
                    }
                }
            }
        }
        if (list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets.Count > 0)
        {
            GameMaster.GM.getNetworkMaster().getNetworkRpcCaller().Rpc_Send_List_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_For_All_Ships_With_Change_In_Damaged_Status(
                getList_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets());

            list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_Packets.Clear();

        }
    }
    /// <summary>
    /// Decides for each queued ship whether it can move to its spawn point. In the test ship scene
    /// only readiness matters. Elsewhere the creation delay must also have passed.
    /// </summary>
    public void checkIfShipsHaveBeenSetUpAndCanSpawn()
    {
        for (int i = 0; i < list_shipsInCreationSpawnObjects.Count; i++)
        {
            if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
            {
                if (list_shipsInCreationSpawnObjects[i].ship.getHasInitialized() && !list_shipsInCreationSpawnObjects[i].ship.getIsCreatingStartingShipBodies())
                {
                    setShipFinishedSettingUp_MovingToSpawnPoint(list_shipsInCreationSpawnObjects[i]);
                }
            }
            else
            {
                // Example: a ship queued at Time.time 10 with a delay of 3 qualifies from
                // Time.time 13 on. A ship that is due but not ready logs a warning every physics
                // step until it is ready.
                if (Time.time - list_shipsInCreationSpawnObjects[i].time_shipCreated >= list_shipsInCreationSpawnObjects[i].time_timeFromCreationToSpawning)
                {
                    if (list_shipsInCreationSpawnObjects[i].ship.getHasInitialized() && !(list_shipsInCreationSpawnObjects[i].ship.getIsCreatingStartingShipBodies()))
                    {
                        setShipFinishedSettingUp_MovingToSpawnPoint(list_shipsInCreationSpawnObjects[i]);
                    }
                    else
                    {
                        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
                        {
                        }
                        else
                        {
                            Debug.LogWarning("[ShipAndSpawnManager] ERROR: Unable to spawn ship. Ship is still in creation. getHasInitialized(): " + list_shipsInCreationSpawnObjects[i].ship.getHasInitialized().ToString() + ", getIsCreatingStartingShipBodies(): " + list_shipsInCreationSpawnObjects[i].ship.getIsCreatingStartingShipBodies().ToString());
                        }
                    }

                }
            }
            
        }
    }
    #endregion Main Methods

    #region Set Methods
    public void setShipSpawnPointManager(ShipSpawnPointManager shipSpawnPointManager)
    {
        this.shipSpawnPointManager = shipSpawnPointManager;
    }
    #endregion Set Methods

    #region Methods

    /// <summary>
    /// Gives the player the first free spawn point for their team. If the manager returns null, an
    /// error is logged and the player stays unassigned.
    /// </summary>
    [Server]
    public void assignPlayerToSpawnPoint(Player player)
    {
        if (!NetworkServer.active)
        {
            Debug.LogWarning("[Server] function 'System.Void ShipAndSpawnManager::assignPlayerToSpawnPoint(Player)' called when server was not active");
            return;
        }
        ShipSpawnPoint spawnPoint = shipSpawnPointManager.getAvailableSpawnPoint(player.getTeamNumber());
        if (spawnPoint == null)
        {
            Debug.LogError("[ShipAndSpawnManager] playerRequestSpawnPoint - spawn point returned null");
            return;
        }
        // Links the point and the player in both directions. The network-synced id lets clients
        // resolve the same spawn point object.
        player.NetworksyncVar_shipSpawnPoint_netID = spawnPoint.netId;
        player.shipSpawnPoint = spawnPoint;
        spawnPoint.setPlayer(player);
        player.setShipSpawnPoint(spawnPoint);
    }
    /// <summary>
    /// Like assignPlayerToSpawnPoint, but asks for the team's spawn point with the given priority
    /// instead of any free one.
    /// </summary>
    [Server]
    public void assignPlayerToSpawnPoint_With_SpawnPointPriority(Player player, short spawnPointPriority)
    {
        if (!NetworkServer.active)
        {
            Debug.LogWarning("[Server] function 'System.Void ShipAndSpawnManager::assignPlayerToSpawnPoint_With_SpawnPointPriority(Player,System.Int16)' called when server was not active");
            return;
        }
        Debug.Log($"[ShipAndSpawnManager] assignPlayerToSpawnPoint_With_SpawnPointPriority - name: {player.name}, team: {player.getTeamNumber()}, prio: {spawnPointPriority}");

            ShipSpawnPoint spawnPoint = shipSpawnPointManager.getSpawnPoint_by_spawnPointPriority(player.getTeamNumber(), spawnPointPriority);

            if (spawnPoint == null)
            {
                Debug.LogError("[SpawnManager] playerRequestSpawnPoint - spawn point returned null");
                return;
            }

            player.NetworksyncVar_shipSpawnPoint_netID = spawnPoint.netId;
            player.shipSpawnPoint = spawnPoint;
            spawnPoint.setPlayer(player);
            player.setShipSpawnPoint(spawnPoint);
    }
    /// <summary>
    /// Frees the player's spawn point by clearing its player. Nothing happens if the player has no
    /// spawn point.
    /// </summary>
    public void removePlayerFromSpawnPoint(Player player)
    {
        if (player.shipSpawnPoint != null)
        {
            player.shipSpawnPoint.setPlayer(null);
        }
    }
    /// <summary>
    /// Server entry point for building a player's ship. It marks the player as spawning, queues a
    /// creation record, places the ship in the staging row, copies the player's selection and team
    /// onto it and spawns it on the network.
    /// </summary>
    [Server]
    public void startCreatingAndSpawningShip(Player player)
    {
        if (!NetworkServer.active)
        {
            Debug.LogWarning("[Server] function 'System.Void ShipAndSpawnManager::startCreatingAndSpawningShip(Player)' called when server was not active");
            return;
        }
        player.setIsPlayerSpawningShip_ServerOnly(true);

        ShipInCreationSpawnObject shipInCreationSpawnObject;
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
        {
            // The test ship scene uses a zero delay, so only the ship's readiness decides when it
            // moves to its spawn point.
            shipInCreationSpawnObject = new ShipInCreationSpawnObject(null, 0);
        }
        else
        {
            shipInCreationSpawnObject = new ShipInCreationSpawnObject(null, GameSettingsManager.getCurrentGameSettings().time_fromStartingShipCreationToSpawningShip);
        }
        // The record is queued before the ship exists. Its ship field is filled later in this same
        // call, before the next FixedUpdate reads it.
        list_shipsInCreationSpawnObjects.Add(shipInCreationSpawnObject);

        // This section finds the available index in the list_Ships_canBeNull and also get a Vector3 for the new ship's position
        int availableIndex = -1;
        // Looks for the first null slot to reuse; if there is none, the new ship goes at the end
        // of the list.
        for (int i = 0; i < list_Ships_canBeNull.Count; i++)
        {
            if(list_Ships_canBeNull[i] == null)
            {
                availableIndex = i;
                break;
            }
        }
        if(availableIndex == -1)
        {
            availableIndex = list_Ships_canBeNull.Count;
        }
        // The x position is the staging start plus the slot index times the spawn radius diameter,
        // and z is 0. Example: a start x of 100, a radius of 5 and slot 2 give x = 120.
        Vector3 newShipPosition = new Vector3(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getCreateShipAreaStartPosition().transform.position.x + (availableIndex * (GameSettingsManager.getCurrentGameSettings().shipSpawnPointRadius * 2)), GameMaster.GM.getGameManager().mapManager.getTerrainManager().getCreateShipAreaStartPosition().transform.position.y, 0);

        GameObject newShip = Instantiate(prefab_Ship, newShipPosition, Quaternion.identity);
        Ship shipscript = newShip.GetComponent<Ship>();

        shipInCreationSpawnObject.ship = shipscript;

        // These values are set before NetworkServer.Spawn, so Mirror includes the synced ones in
        // the initial spawn data that clients receive.
        shipscript.setSyncVar_player_netId(player.netId);

        shipscript.setShip_shipStorage_owner_playerID(player.getSyncVar_selectedShipStruct().playerID);
        shipscript.setShipID(player.getSyncVar_selectedShipStruct().shipID);

        shipscript.NetworkshipTeamNumber = player.getTeamNumber();

        // Fills the reused slot, or appends when the slot index equals the current count.
        if (availableIndex == list_Ships_canBeNull.Count)
        {
            list_Ships_canBeNull.Add(shipscript);
        }
        else
        {
            list_Ships_canBeNull[availableIndex] = shipscript;
        }

        NetworkServer.Spawn(newShip);

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene && !hasCoroutine_InitAllShips_Started)
        {
            StartCoroutine(Coroutine_TestShipScene_InitAllShips_EveryFixedUpdate_OnlyAtStartOfTestShipScene());
        }
    }
    /// <summary>
    /// Waits one physics step, then calls init on each non-null ship and waits one more step after
    /// each. Example: three ships are initialized over three steps. The count is read on every
    /// pass, so ships added while this runs are included.
    /// </summary>
    IEnumerator Coroutine_TestShipScene_InitAllShips_EveryFixedUpdate_OnlyAtStartOfTestShipScene()
    {
        hasCoroutine_InitAllShips_Started = true;
        yield return new WaitForFixedUpdate();
        Debug.Log("[ShipAndSpawnManager] Coroutine_InitAllShips_EveryFixedUpdate. number of ships: " + getList_Ships_canBeNull().Count.ToString());
        for (int i = 0; i < GameMaster.GM.getGameManager().shipAndSpawnManager.getList_Ships_canBeNull().Count; i++)
        {
            if (GameMaster.GM.getGameManager().shipAndSpawnManager.getList_Ships_canBeNull()[i] != null)
            {
                Debug.Log("[ShipAndSpawnManager] ship.init() i: " + i.ToString() + ", netid: " + getList_Ships_canBeNull()[i].netId.ToString());
                GameMaster.GM.getGameManager().shipAndSpawnManager.getList_Ships_canBeNull()[i].init();
                yield return new WaitForFixedUpdate();
            }
        }
    }
    /// <summary>
    /// Starts the game once every non-null ship reports that it is created and in play on the
    /// server. With no ships at all the check passes and the game starts.
    /// </summary>
    [Server]
    public void checkIfAllSceneShipBodiesAreReady_TestShipSceneOnly()
    {
        if (!NetworkServer.active)
        {
            Debug.LogWarning("[Server] function 'System.Void ShipAndSpawnManager::checkIfAllSceneShipBodiesAreReady_TestShipSceneOnly()' called when server was not active");
            return;
        }

        bool areAllShipBodiesCreated = true;
        for(int i = 0; i < list_Ships_canBeNull.Count; i++)
        {
            if(list_Ships_canBeNull[i] != null)
            {
                if(!list_Ships_canBeNull[i].getSyncVar_hasShipBeenCreatedAndIsInPlay_OnServer())
                {
                    areAllShipBodiesCreated = false;
                    break;
                }
            }
        }

        if(areAllShipBodiesCreated)
        {
            GameMaster.GM.getGameManager().startGame();
        }
    }

    /// <summary>
    /// Hands a ready ship to its player's spawn point and removes the record from the queue. The
    /// record is removed even when its ship is null, so it is not retried.
    /// </summary>
    public void setShipFinishedSettingUp_MovingToSpawnPoint(ShipInCreationSpawnObject shipInCreationObject)
    {
        if (shipInCreationObject.ship != null)
        {
            // Follows ship.player.shipSpawnPoint, so the player must have been given a spawn point
            // before the ship is ready.
            shipInCreationObject.ship.player.shipSpawnPoint.moveFinishedShipToSpawnPoint(shipInCreationObject.ship);
        }
        else
        {
            Debug.Log("[ShipAndSpawnManager] ERROR setShipFinishedSettingUp_MovingToSpawnPoint() SHIP IS NULL");
        }
        list_shipsInCreationSpawnObjects.Remove(shipInCreationObject);
    }
    public Dictionary<uint, Ship> getDictionary_Ships_netID()
    {
        return dictionary_Ships_netID;
    }

    public Dictionary<uint, ShipBody_Networked> getDictionary_ShipBody_Networked_netID()
    {
        return dictionary_ShipBody_Networked_netID;
    }

    public List<Ship> getList_Ships_canBeNull()
    {
        return list_Ships_canBeNull;
    }
    /// <summary>
    /// Returns the ship only when it is ready locally and is not still creating its starting
    /// bodies. A null result therefore covers both an unknown id and a ship that is not ready yet.
    /// </summary>
    public Ship getShip_from_Dictionary_Ships_netID(uint shipNetID)
    {
        Ship ship_ret;
        if (getDictionary_Ships_netID().TryGetValue(shipNetID, out ship_ret))
        {
            if(ship_ret.getHasShipBeenCreatedAndIsReadyToPlay_Locally() && !ship_ret.getIsCreatingStartingShipBodies())
            {
                return ship_ret;
            }
        }
        return null;
    }

    /// <summary>
    /// Plain lookup by network id that returns null when the id is unknown, with no readiness
    /// check.
    /// </summary>
    public ShipBody_Networked getShipBody_Networked_from_Dictionary_ShipBody_Networked_netID(uint shipBodyNetID)
    {
        ShipBody_Networked shipBody_Networked_ret;
        if (getDictionary_ShipBody_Networked_netID().TryGetValue(shipBodyNetID, out shipBody_Networked_ret))
        {
            return shipBody_Networked_ret;
        }
        return null;
    }
    /// <summary>
    /// Collects the ship bodies of one team whose engine fixture lies within the radius of the
    /// point, with the edge included. Only ships that are fully created locally and on the server
    /// take part. Bodies that are destroyed or have no engine are skipped. Distance is measured in
    /// 2D, so z is ignored.
    /// </summary>
    public List<ShipBody> Create_List_of_ShipBodies_within_radius_of_point(short ship_bodies_team_number, bool is_return_only_main_ship_bodies, Vector2 area_center_position, float radius)
    {
        List<ShipBody> list_shipBodies_to_return = new List<ShipBody>();

        for(int i = 0; i < list_Ships_canBeNull.Count; i++)
        {
            if(list_Ships_canBeNull[i] == null)
            {
                continue;
            }
            if(!list_Ships_canBeNull[i].getIsCreatingStartingShipBodies() && list_Ships_canBeNull[i].getHasShipBeenCreatedAndIsReadyToPlay_Locally() && (list_Ships_canBeNull[i].getSyncVar_hasShipBeenCreatedAndIsInPlay_OnServer() == true))
            {
                if (list_Ships_canBeNull[i].shipTeamNumber == ship_bodies_team_number)
                {
                    // When only main bodies are wanted, each ship adds at most one body. Otherwise
                    // every body in the ship's body list is checked.
                    if (is_return_only_main_ship_bodies)
                    {
                        if (is_ship_body_or_engine_null_or_destroyed(list_Ships_canBeNull[i].mainShipBody) == false)
                        {
                            if (Vector2.Distance(area_center_position, list_Ships_canBeNull[i].mainShipBody.engineFixture.transform.position) <= radius)
                            {
                                list_shipBodies_to_return.Add(list_Ships_canBeNull[i].mainShipBody);
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < list_Ships_canBeNull[i].getList_ShipBodies().Count; j++)
                        {
                            if (is_ship_body_or_engine_null_or_destroyed(list_Ships_canBeNull[i].getList_ShipBodies()[j]) == false)
                            {
                                if (Vector2.Distance(area_center_position, list_Ships_canBeNull[i].getList_ShipBodies()[j].engineFixture.transform.position) <= radius)
                                {
                                    list_shipBodies_to_return.Add(list_Ships_canBeNull[i].getList_ShipBodies()[j]);
                                }
                            }
                        }
                    }
                }
            }
        }

        return list_shipBodies_to_return;
    }
    /// <summary>
    /// True when the body or its engine fixture is missing or marked destroyed. Bodies like these
    /// have no position to measure from.
    /// </summary>
    private bool is_ship_body_or_engine_null_or_destroyed(ShipBody shipBody)
    {
        if(shipBody == null || shipBody.isDestroyed || shipBody.engineFixture == null || shipBody.engineFixture.isDestroyed)
        {
            return true;
        }

        return false;
    }

    #endregion
}
/// <summary>
/// Queue entry for a ship that is still being built. It stores the ship, the time it was queued and
/// how long to wait before it may be moved to its spawn point.
/// </summary>
public class ShipInCreationSpawnObject
{
    public Ship ship;
    public float time_shipCreated;
    public float time_timeFromCreationToSpawning;

    public ShipInCreationSpawnObject(Ship ship, float time_timeFromCreationToSpawning)
    {
        this.ship = ship;
        this.time_timeFromCreationToSpawning = time_timeFromCreationToSpawning;
        // The timestamp is taken at construction, so the delay counts from the moment
        // startCreatingAndSpawningShip queued the record.
        time_shipCreated = Time.time;
    }
}
