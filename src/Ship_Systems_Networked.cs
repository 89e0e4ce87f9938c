/*
 * Keeps a ship's movement input, per-fixture selected weapon IDs and per-generator shield health
 * in step between the server and clients through Mirror. The server writes the movement SyncVar
 * from the local ship's movement flags and fills and updates the two SyncLists; clients apply
 * replicated values to the ship's own movement, weapon and shield objects. Each apply step only
 * runs once the ship is ready both locally and on the server. Weapon changes are applied through a
 * flag that stays set until a pass over the list succeeds.
 */
using Mirror;
using System.Collections.Generic;
using UnityEngine;

public partial class Ship_Systems_Networked : NetworkBehaviour
{
    private Ship ship;

    #region vars, bools
    /// <summary>
    /// Replicated to clients; the hook copies the six movement flags into the client's ship
    /// movement.
    /// </summary>
    [SyncVar(hook = nameof(hook_shipMovementStruct_changed))] private Struct_ShipMovementStruct syncVar_shipMovementStruct;
    #endregion

    #region syncLists
    private readonly SyncList_WeaponFixturesWeaponID syncList_WeaponFixturesSelectedWeaponIDs = new SyncList_WeaponFixturesWeaponID();
    private readonly SyncList_ShieldGeneratorFixturesHealth syncList_ShieldGeneratorFixturesHealth = new SyncList_ShieldGeneratorFixturesHealth();
    #endregion

    /// <summary>
    /// Set in Awake so the first fixedUpdate call pushes the list's weapon IDs onto the fixtures;
    /// cleared only when that push runs with the ship ready.
    /// </summary>
    private bool isChangeInSyncListWeaponFixtureWeaponID;
    private bool isNeedUpdateShipMovementStruct = false;

    #region Unity Callback Functions
    private void Awake()
    {
        ship = transform.GetComponent<Ship>();

        isChangeInSyncListWeaponFixtureWeaponID = true;
    }

    public override void OnStartClient()
    {
        base.OnStartClient();

        // A host is also the server and has already subscribed in OnStartServer, so returning here
        // keeps each callback from being attached twice.
        if (NetworkServer.active) { return; }

        syncList_WeaponFixturesSelectedWeaponIDs.Callback += SyncListWeaponFixtureWeaponID_Callback;
        syncList_ShieldGeneratorFixturesHealth.Callback += SyncListShieldGeneratorFixturesHealth_Callback;
    }

    public override void OnStartServer()
    {
        base.OnStartServer();

        syncList_WeaponFixturesSelectedWeaponIDs.Callback += SyncListWeaponFixtureWeaponID_Callback;
        syncList_ShieldGeneratorFixturesHealth.Callback += SyncListShieldGeneratorFixturesHealth_Callback;
    }

    public void fixedUpdate()
    {
        if (isChangeInSyncListWeaponFixtureWeaponID) { setWeaponFixturesWeapons_from_syncList(); }
        return;
    }
    #endregion

    #region FixedUpdate
    [ServerCallback]
    private void FixedUpdate()
    {
        // Rebuilds the SyncVar only when the movement input changed, so unchanged input sends
        // nothing.
        if (ship.getShipMovement().isChangeInMovementInput)
        {
            updateShipMovementStruct();
        }
    }
    #endregion

    #region Hooks
    public void hook_shipMovementStruct_changed(Struct_ShipMovementStruct old_value, Struct_ShipMovementStruct new_value)
    {
        setShipMovement_from_ShipMovementStruct();
    }
    #endregion

    #region ShipMovement
    [Server]
    public void updateShipMovementStruct()
    {
        // Assigning a new struct to the SyncVar is what marks it dirty and triggers the hook on
        // clients.
        syncVar_shipMovementStruct = new Struct_ShipMovementStruct(ship.getShipMovement().isMoveForward, ship.getShipMovement().isMoveReverse, ship.getShipMovement().isMoveStrafeRight, ship.getShipMovement().isMoveStrafeLeft, ship.getShipMovement().isMoveRotateRight, ship.getShipMovement().isMoveRotateLeft);

        setIsNeedUpdateShipMovementStruct(false);
    }

    public void setShipMovement_from_ShipMovementStruct()
    {
        // Applies only on a pure client whose ship bodies are built and which both the server flag
        // and the local flag mark as ready; earlier hook calls are dropped.
        if (!NetworkServer.active && !ship.isCreatingStartingShipBodies && ship.getSyncVar_hasShipBeenCreatedAndIsInPlay_OnServer() && ship.getHasShipBeenCreatedAndIsReadyToPlay_Locally())
        {
            ship.getShipMovement().setMoveForward(syncVar_shipMovementStruct.isMoveForward);
            ship.getShipMovement().setMoveReverse(syncVar_shipMovementStruct.isMoveReverse);
            ship.getShipMovement().setMoveStrafeRight(syncVar_shipMovementStruct.isMoveStrafeRight);
            ship.getShipMovement().setMoveStrafeLeft(syncVar_shipMovementStruct.isMoveStrafeLeft);
            ship.getShipMovement().setMoveRotateRight(syncVar_shipMovementStruct.isMoveRotateRight);
            ship.getShipMovement().setMoveRotateLeft(syncVar_shipMovementStruct.isMoveRotateLeft);
        }
    }

    public void setIsNeedUpdateShipMovementStruct(bool isNeedUpdateShipMovementStruct)
    {
        // Only the server keeps this flag; clients ignore the call.
        if (!NetworkServer.active) { return; }
        this.isNeedUpdateShipMovementStruct = isNeedUpdateShipMovementStruct;
    }
    #endregion

    #region WeaponManager
    [Server]
    public void setWeaponFixtureWeaponIDs_AtStart(int weaponFixtureCount)
    {
        // Each fixture starts with the empty-slot ID, so the list index matches the fixture index;
        // the index is stored as a byte, spanning 0 to 255.
        for(int i = 0; i < weaponFixtureCount; i++)
        {
            syncList_WeaponFixturesSelectedWeaponIDs.Add(new Struct_WeaponFixtureWeaponID((byte)i, FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID));
        }
    }

    [Server]
    public void setShieldGeneratorHealth_AtStart(int shieldGeneratorFixtureCount)
    {
        for (int i = 0; i < shieldGeneratorFixtureCount; i++)
        {
            // Each generator starts at 100 health percentage, no damage taken and angle 0.
            syncList_ShieldGeneratorFixturesHealth.Add(new Struct_ShipShieldGeneratorShieldHealth((byte)i, 100, false, 0));
        }
    }

    [Server]
    public void setWeaponFixtureWeaponID(byte weaponFixtureIndex, byte weaponFixtureWeaponID)
    {
        // Saves the fixture's current ID as its previous one before the list entry is overwritten;
        // the index must already exist, as set up by setWeaponFixtureWeaponIDs_AtStart.
        ship.weaponManager.get_ShipFixture_Weapon_by_index(weaponFixtureIndex).previouslySelectedWeaponID_serverOnly = syncList_WeaponFixturesSelectedWeaponIDs[weaponFixtureIndex].weaponFixtureWeaponID;
        syncList_WeaponFixturesSelectedWeaponIDs[weaponFixtureIndex] = new Struct_WeaponFixtureWeaponID(weaponFixtureIndex, weaponFixtureWeaponID);
    }
    #endregion

    #region ShieldGeneratorManager
    [Server]
    public void addNewShieldGeneratorHealthStruct(byte shieldGeneratorFixtureIndex, byte shieldHealthPercentage, bool did_take_damage, float angle_tookMostDamageFrom)
    {
        // Mirror's SyncList setter skips a value equal to the stored one. When health and angle
        // both match, the angle is nudged so the entry still changes, for example health 80 and
        // angle 45 stored twice becomes angle 45.01 the second time.
        if (syncList_ShieldGeneratorFixturesHealth[shieldGeneratorFixtureIndex].new_shieldHealthPercentage == shieldHealthPercentage && syncList_ShieldGeneratorFixturesHealth[shieldGeneratorFixtureIndex].angle_tookMostDamageFromAngle == angle_tookMostDamageFrom)
        {
            syncList_ShieldGeneratorFixturesHealth[shieldGeneratorFixtureIndex] = new Struct_ShipShieldGeneratorShieldHealth(shieldGeneratorFixtureIndex, shieldHealthPercentage, did_take_damage, angle_tookMostDamageFrom + 0.01f);
        }
        else
        {
            syncList_ShieldGeneratorFixturesHealth[shieldGeneratorFixtureIndex] = new Struct_ShipShieldGeneratorShieldHealth(shieldGeneratorFixtureIndex, shieldHealthPercentage, did_take_damage, angle_tookMostDamageFrom);
        }
    }

    [Server]
    public void damageShieldsFromPosition()
    {
    }

    [ClientRpc]
    public void Rpc_damageShieldsFromPosition(Vector2 damaged_from_worldPosition, List<byte> list_shieldGeneratorFixtureIndexes)
    {

    }
    #endregion

    #region Getters & Setters
    public SyncList_WeaponFixturesWeaponID getList_WeaponFixtureWeaponIDs() { return syncList_WeaponFixturesSelectedWeaponIDs; }

    public SyncList_ShieldGeneratorFixturesHealth getList_ShieldGeneratorFixturesHealth() { return syncList_ShieldGeneratorFixturesHealth; }

    public void setShipShieldGeneratorShieldHealthFromStruct(Struct_ShipShieldGeneratorShieldHealth newStruct)
    {
        if (!NetworkServer.active)
        {
            // Runs only on a pure client, and only once the ship is ready both locally and per the
            // server flag.
            if (!ship.isCreatingStartingShipBodies && ship.getHasShipBeenCreatedAndIsReadyToPlay_Locally() && ship.getSyncVar_hasShipBeenCreatedAndIsInPlay_OnServer())
            {
                // Checks the index is within the generator list, the entry is not null and its
                // fixture is not destroyed before applying the packet.
                if (ship.shieldGeneratorManager.getList_ShipFixture_ShieldGenerators().Count > newStruct.shieldGeneratorIndexInList && ship.shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(newStruct.shieldGeneratorIndexInList) != null && !ship.shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(newStruct.shieldGeneratorIndexInList).shipFixture.isDestroyed)
                {
                    ship.shieldGeneratorManager.get_ShipFixture_ShieldGenerator_by_index(newStruct.shieldGeneratorIndexInList).shieldGeneratorShield.setShieldValuesFromPacket(newStruct.new_shieldHealthPercentage, newStruct.did_take_damage, newStruct.angle_tookMostDamageFromAngle);
                }
            }
        }
    }

    public void setWeaponFixturesWeapons_from_syncList()
    {
        Debug.Log($"[Ship_Systems_Networked] setWeaponFixturesWeapons_from_syncList() - Weapon fixture count: {ship.weaponManager.getList_ShipFixture_Weapons().Count}");

        // If the ship is not ready yet, the flag stays set so a later fixedUpdate call retries.
        if (!ship.isCreatingStartingShipBodies && ship.getHasShipBeenCreatedAndIsReadyToPlay_Locally() && ship.getSyncVar_hasShipBeenCreatedAndIsInPlay_OnServer())
        {
            // Iterates over the synced list, so any fixture without an entry is left as it is.
            for (int i = 0; i < syncList_WeaponFixturesSelectedWeaponIDs.Count; i++)
            {
                if (ship.weaponManager.get_ShipFixture_Weapon_by_index(i) != null && ship.weaponManager.get_ShipFixture_Weapon_by_index(i).shipFixture != null && !ship.weaponManager.get_ShipFixture_Weapon_by_index(i).shipFixture.isDestroyed)
                {
                    // Reissues the change when the ID differs or a change is still in progress;
                    // for example a fixture showing ID 3 while the list holds 5 is told to change
                    // to 5.
                    if (ship.weaponManager.get_ShipFixture_Weapon_by_index(i).get_Selected_Weapon_ID() != syncList_WeaponFixturesSelectedWeaponIDs[i].weaponFixtureWeaponID || ship.weaponManager.get_ShipFixture_Weapon_by_index(i).getIsChangingWeapon())
                    {
                        ship.weaponManager.get_ShipFixture_Weapon_by_index(i).setWeapon_id_to_change_to(syncList_WeaponFixturesSelectedWeaponIDs[i].weaponFixtureWeaponID);
                    }
                }
            }

            isChangeInSyncListWeaponFixtureWeaponID = false;
        }
    }
    #endregion

    [ClientRpc]
    public void Rpc_StartChargingWeaponVisuals(byte weaponFixture_list_index)
    {
        // Checks the manager, its list and the indexed fixture for null before starting the charge
        // visuals; otherwise it only logs.
        if (ship.weaponManager != null && ship.weaponManager.getList_ShipFixture_Weapons() != null && ship.weaponManager.get_ShipFixture_Weapon_by_index(weaponFixture_list_index) != null)
        {
            ship.weaponManager.get_ShipFixture_Weapon_by_index(weaponFixture_list_index).chargeWeaponProjectile();
        }
        else
        {
            Debug.Log($"[Ship_Systems_Networked] Rpc_StartChargingWeaponVisuals - Something is NULL");
        }
    }
}
