/*
 * Links a networked ship-body object to its owning Ship once that Ship can be found by net ID, and
 * keeps two lookups in step: the Ship's dictionary keyed by body number and the spawn manager's
 * dictionary keyed by this object's net ID. On server start, and on client start when no server
 * runs locally, a coroutine retries the lookup every frame until it succeeds. Success stores the
 * Ship, registers by body number, then through setHasSetUp_NetID_references_afterSpawning calls
 * init to register by net ID. Body-number changes run through setNewShipBodyNumber on the server
 * and the SyncVar hook on pure clients. Destruction unregisters, destroys the ShipBody, and on the
 * server repeats this on clients before removing the object.
 */
using System.Collections;
using System.Collections.Generic;
using Mirror;
using UnityEngine;

public class ShipBody_Networked : NetworkBehaviour, ISetNetIDReferencesAfterSpawning {
    /// <summary>
    /// Net ID of the owning Ship, 0 until the server sets it; the retry loop looks this value up in
    /// the manager's Ship dictionary.
    /// </summary>
    [SyncVar] public uint syncVar_ship_netId = 0;
    /// <summary>
    /// -1 means no body number, and both the add and the remove methods return early while it
    /// holds.
    /// </summary>
    [SyncVar(hook = nameof(hook_ShipBodyNumberChanged))] public int syncVar_shipBodyNumber = -1;
    [SyncVar] public float syncVar_shipBodyThrusterPowerMultiplier = 1f;

    [SerializeField] private bool hasSetShipBody = false;
    public bool hasSetUp_NetID_references_afterSpawning = false;

    [SerializeField] private Ship ship;
    [SerializeField] public ShipBody shipBody;
    [SyncVar] public bool syncVar_isCanMove = false;

    /// <summary>
    /// Set on the first destroyShipBody_Networked call so later calls return at once.
    /// </summary>
    private bool isDestroyed;

    public void hook_ShipBodyNumberChanged(int oldValue, int newValue) {
        Debug.Log("[ShipBody_Networked] hook_ShipBodyNumberChanged. old = " + oldValue + ", new = " + newValue);
        // The server already moved its dictionary entry in setNewShipBodyNumber, so a host skips
        // the hook to avoid doing it twice.
        if (NetworkServer.active) return;
        
        // Passing true removes the entry at the old number only if it is empty or still points at
        // this object, so a body that now owns that number keeps it.
        removeShipBody_Networked_from_dictionary_shipBodyNumber(oldValue, true);
        addShipBody_Networked_to_Dictionary_shipBodyNumber();
    }

    private void Awake() {
        Debug.Log("[ShipBody_Networked] Awake()");
    }

    [Server]
    public void setNewShipBodyNumber(int newShipBodyNumber) {
        Debug.Log("[ShipBody_Networked] setNewShipBodyNumber = " + newShipBodyNumber);
        // Removal must use the number before the SyncVar changes, then the add registers under the
        // new one; in the other order the old entry would stay behind.
        removeShipBody_Networked_from_dictionary_shipBodyNumber(Get_syncVar_shipBodyNumber(), true);
        Set_syncVar_shipBodyNumber(newShipBodyNumber);
        addShipBody_Networked_to_Dictionary_shipBodyNumber();
    }
    
    public int Get_syncVar_shipBodyNumber() {
        return syncVar_shipBodyNumber;
    }

    [Server]
    public void Set_syncVar_shipBodyNumber(int syncVar_shipBodyNumber) {
        this.syncVar_shipBodyNumber = syncVar_shipBodyNumber;
    }
    
    public override void OnStartServer() {
        base.OnStartServer();
        Debug.Log("[ShipBody_Networked] test8 OnStartServer()");
        StartCoroutine(Coroutine_trySettingUp_NetID_references_afterSpawning());
    }
    
    public override void OnStartClient() {
        base.OnStartClient();
        Debug.Log("[ShipBody_Networked] OnStartClient()");
        // On a host OnStartServer has already started the coroutine, so this avoids a second one.
        if (!NetworkServer.active) {
            StartCoroutine(Coroutine_trySettingUp_NetID_references_afterSpawning());
        }
    }

    public void init() {
        Debug.Log("[ShipBody_Networked] init(). shipBodyNumber: " + Get_syncVar_shipBodyNumber() + ", netID: " + netId);
        addShipBody_Networked_to_Dictionary_netID();
        Debug.Log("[ShipBody_Networked] init() - DONE");
    }
    
    public bool getHasSetUp_NetID_references_afterSpawning() {
        return hasSetUp_NetID_references_afterSpawning;
    }
    
    
    /// <summary>
    /// Tries once at once, then once per frame with no limit until the Ship is found.
    /// </summary>
    public IEnumerator Coroutine_trySettingUp_NetID_references_afterSpawning()
    {
        trySettingUp_NetID_references_afterSpawning();
        
        while (!getHasSetUp_NetID_references_afterSpawning())
        {
            Debug.Log("ShipBody_Networked trySettingUp_NetID_references_afterSpawning FAILED. Trying again next update. - " +  "Ship NETID: " + getSyncVar_ship_netId());
            yield return null;
            trySettingUp_NetID_references_afterSpawning();
        } 
    }
    
    public void trySettingUp_NetID_references_afterSpawning()
    {
        if (!hasSetUp_NetID_references_afterSpawning) {
            Debug.Log("[ShipBody_Networked] - trySettingUp_NetID_references_afterSpawning");
            
            // Looks up the Ship by the synced net ID; if the Ship has not spawned here yet,
            // nothing changes and the coroutine tries again next frame.
            if (GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().ContainsKey(getSyncVar_ship_netId()) &&
                GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().TryGetValue(getSyncVar_ship_netId(), out Ship tempShip)) {
                Debug.Log("[ShipBody_Networked] trySettingUp_NetID_references_afterSpawning SUCCESSFUL - " +  "Ship NETID: " + getSyncVar_ship_netId() + ", time: " + Time.time);
                ship = tempShip;
                
                
                // Must follow the assignment of ship, because the add returns early while ship is
                // null.
                addShipBody_Networked_to_Dictionary_shipBodyNumber();
                setHasSetUp_NetID_references_afterSpawning(true);
                 
                // Only a ship owned by the local player asks the weapons bar to refresh on the
                // next update.
                if (tempShip != null && tempShip.player != null &&
                    tempShip.player.isPlayerLocal()) {
                    ActiveWeaponsBar.STATIC_is_update_AciveWeaponsBar_next_update = true;
                } 
            }
        }
    }
    
    public void setHasSetUp_NetID_references_afterSpawning(bool hasSetUp_NetID_references_afterSpawning) {
        this.hasSetUp_NetID_references_afterSpawning = hasSetUp_NetID_references_afterSpawning;
        // Only a true value triggers init, which adds this object to the net ID dictionary.
        if (hasSetUp_NetID_references_afterSpawning) {
            init();
        }
    }

    [Server]
    public void setSyncVar_ship_netId(uint syncVar_ship_netId)
    {
        this.syncVar_ship_netId = syncVar_ship_netId;
    }
    
    public uint getSyncVar_ship_netId() {
        return syncVar_ship_netId;
    }
    
    
    public void addShipBody_Networked_to_Dictionary_netID() {
        // The key check makes repeat calls do nothing, where Dictionary.Add would throw on a
        // duplicate key.
        if (!GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_ShipBody_Networked_netID().ContainsKey(netId)) {
            Debug.Log("Adding ShipBody_Networked to dictionary!");
            GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_ShipBody_Networked_netID().Add(netId, this);
        }
    }
    
    public void removeShipBody_Networked_from_dictionary() {
        // Skips the removal when the game manager is null.
        if (GameMaster.GM.getGameManager() != null) {
            GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_ShipBody_Networked_netID().Remove(netId);
        }
    }

    public void addShipBody_Networked_to_Dictionary_shipBodyNumber() {
        Debug.Log("[ShipBody_Networked] 1/3 addShipBody_Networked_to_Dictionary_shipBodyNumber() netID: " + netId + ", shipBodyNumber: " + Get_syncVar_shipBodyNumber());
        if (Get_syncVar_shipBodyNumber() == -1) {
            return;
        }
        
        
        Debug.Log("[ShipBody_Networked] 2/3 addShipBody_Networked_to_Dictionary_shipBodyNumber() netID: " + netId + ", shipBodyNumber: " + Get_syncVar_shipBodyNumber());
        if (ship == null) {
            return;
        }

        // Any entry already under this number, even another body's, is removed without the
        // ownership check so this object replaces it.
        if (ship.getDictionary_ShipBody_Networked_shipBodyNumber().ContainsKey(Get_syncVar_shipBodyNumber())) {
            removeShipBody_Networked_from_dictionary_shipBodyNumber(Get_syncVar_shipBodyNumber(), false);
        }
        
        Debug.Log("[ShipBody_Networked] 3/3 addShipBody_Networked_to_Dictionary_shipBodyNumber() SUCCESS! netID: " + netId + ", shipBodyNumber: " + Get_syncVar_shipBodyNumber());
        ship.Add_Dictionary_ShipBody_Networked_shipBodyNumber(Get_syncVar_shipBodyNumber(), this);
    }
    
    /// <summary>
    /// The early return checks the current SyncVar value, not the shipBodyNumber argument; with the
    /// flag false the entry is removed whatever it holds.
    /// </summary>
    public void removeShipBody_Networked_from_dictionary_shipBodyNumber(int shipBodyNumber, bool isOnlyRemoveSelf_ignore_if_other_ShipBody) {
        if (Get_syncVar_shipBodyNumber() == -1) {
            return;
        }
        if (ship == null) {
            return;
        }
        if (isOnlyRemoveSelf_ignore_if_other_ShipBody) {
            if (ship.getDictionary_ShipBody_Networked_shipBodyNumber().TryGetValue(shipBodyNumber, out ShipBody_Networked tempShipBody_Networked)) {
                // Unity's null comparison is also true for destroyed objects, so stale entries are
                // cleared as well as real nulls.
                if (tempShipBody_Networked == null) {
                    ship.Remove_Dictionary_ShipBody_Networked_shipBodyNumber(shipBodyNumber);
                } else if (tempShipBody_Networked.netId == netId) {
                    ship.Remove_Dictionary_ShipBody_Networked_shipBodyNumber(shipBodyNumber);
                }
            }
        } else {
            ship.Remove_Dictionary_ShipBody_Networked_shipBodyNumber(shipBodyNumber);
        }
    }

    public void remove_ShipBodyNetworked_from_dictionaries()
    {
        removeShipBody_Networked_from_dictionary_shipBodyNumber(Get_syncVar_shipBodyNumber(), true);
        removeShipBody_Networked_from_dictionary();
    }

    public void destroyShipBody_Networked() {
        Debug.Log("destroyShipBody_Networked() netId: " + netId);
        if (isDestroyed) return;
        isDestroyed = true;
        
        remove_ShipBodyNetworked_from_dictionaries();
        
        if (shipBody != null) {
            shipBody.destroyShipBody(true);
        } else {
            Debug.Log("[ShipBody_Networked] shipBody is NULL");
        }
        
        if (NetworkServer.active) {
            // Clients run the same destroy path; on a host the RPC also runs locally and stops at
            // the isDestroyed check.
            Rpc_Set_ShipBody_Destroyed_release_all_ShipFixtures();
            // The server removes the networked object for everyone ten seconds after it is marked
            // destroyed.
            StartCoroutine(Coroutine_NetworkDestroy_AfterSeconds(10f));
        }
    }

    [ClientRpc]
    private void Rpc_Set_ShipBody_Destroyed_release_all_ShipFixtures() {
        destroyShipBody_Networked();
    }
    
    private IEnumerator Coroutine_NetworkDestroy_AfterSeconds(float seconds) {
        yield return new WaitForSeconds(seconds);
        NetworkServer.Destroy(this.gameObject);
    }

    private void OnDestroy() {
        Debug.Log("[ShipBody_Networked] OnDestroy() netID: " + netId + ", time: " + Time.time);
    }
}
