using System.Collections;
using System.Collections.Generic;
using Mirror;
using UnityEngine;

/// <summary>
/// The part every projectile shares: who fired it (ship netId, team, the weapon fixture's index in
/// the ship's weapon list and the owner's player ID), where the owner aimed, and the magazine count
/// after the shot. The weapon scripts fill these on the server before the projectile is spawned.
/// It also keeps the projectile off the weapon fixture that fired it and finds what it flew into
/// during the last physics step.
/// </summary>
public class ProjectileBase : NetworkBehaviour
{
    #region SyncVars
    [SyncVar] public uint syncVar_ownerShip_netID;
    [SyncVar] public short syncVar_teamNumber;
    [SyncVar] public byte syncVar_weaponFixtureIndex;
    [SyncVar] public Vector2 syncVar_aimCursortargetPos;
    [SyncVar] public byte syncVar_weaponFixture_ammoInMagazineAfterFiring;
    [SyncVar] public Vector2 syncVar_velocity_on_start;
    [SyncVar] public ulong ownerPlayerID;
    #endregion

    /// <summary>
    /// The netId the projectile is listed under in ProjectileManager; the identity's own netId is
    /// cleared when it is unspawned, before OnDestroy.
    /// </summary>
    public uint netId_listed;

    private List<Collider2D> list_ProjectileColliders;
    private Rigidbody2D rigidBody;
    private ShipFixture_Weapon shipFixture_Weapon;
    private bool hasIgnoredOwnerWeaponFixture = false;
    private Vector2 position_previous_fixedUpdate;

    #region Weaver SyncVar properties
    public uint NetworksyncVar_ownerShip_netID
    {
        get { return syncVar_ownerShip_netID; }
        set { SetSyncVar(value, ref syncVar_ownerShip_netID, nameof(syncVar_ownerShip_netID), null); }
    }

    public short NetworksyncVar_teamNumber
    {
        get { return syncVar_teamNumber; }
        set { SetSyncVar(value, ref syncVar_teamNumber, nameof(syncVar_teamNumber), null); }
    }

    public byte NetworksyncVar_weaponFixtureIndex
    {
        get { return syncVar_weaponFixtureIndex; }
        set { SetSyncVar(value, ref syncVar_weaponFixtureIndex, nameof(syncVar_weaponFixtureIndex), null); }
    }

    public Vector2 NetworksyncVar_aimCursortargetPos
    {
        get { return syncVar_aimCursortargetPos; }
        set { SetSyncVar(value, ref syncVar_aimCursortargetPos, nameof(syncVar_aimCursortargetPos), null); }
    }
    #endregion

    private void Awake()
    {
        list_ProjectileColliders = new List<Collider2D>(GetComponentsInChildren<Collider2D>());
        rigidBody = GetComponent<Rigidbody2D>();
        position_previous_fixedUpdate = transform.position;
    }

    /// <summary>
    /// A client starts the projectile with the velocity the server gave it, then, once the firing
    /// weapon fixture is known there, shows the shot on it. The host already did both when it fired.
    /// </summary>
    public override void OnStartClient()
    {
        base.OnStartClient();

        if (NetworkServer.active)
            return;

        if (rigidBody != null)
        {
            rigidBody.velocity = syncVar_velocity_on_start;
        }
        StartCoroutine(Coroutine_set_weapon_fixture_values_when_found());
    }

    /// <summary>
    /// The owner ship may still be building on this client, so the lookup is retried for up to one
    /// second.
    /// </summary>
    private IEnumerator Coroutine_set_weapon_fixture_values_when_found()
    {
        float time_waited = 0f;
        while (getShipFixture_Weapon() == null)
        {
            if (time_waited > 1f)
                yield break;

            time_waited += Time.deltaTime;
            yield return null;
        }

        getShipFixture_Weapon().setValuesFromFiredProjectile(syncVar_weaponFixture_ammoInMagazineAfterFiring);

        IProjectile iProjectile = GetComponent<IProjectile>();
        if (iProjectile != null)
        {
            iProjectile.Do_when_weapon_fixture_has_been_set();
        }
    }

    /// <summary>
    /// Every collider of the projectile, children included.
    /// </summary>
    public List<Collider2D> Get_List_ProjectileColliders()
    {
        return list_ProjectileColliders;
    }

    public Ship getOwnerShip()
    {
        if (GameMaster.GM == null || GameMaster.GM.getGameManager() == null)
            return null;

        GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().TryGetValue(syncVar_ownerShip_netID, out Ship ship);
        return ship;
    }

    /// <summary>
    /// Null until the owner ship is ready on this machine, and when the fixture has been destroyed.
    /// </summary>
    public ShipFixture_Weapon getShipFixture_Weapon()
    {
        if (shipFixture_Weapon == null)
        {
            Ship ship = getOwnerShip();
            if (ship != null && ship.getHasShipBeenCreatedAndIsReadyToPlay_Locally())
            {
                shipFixture_Weapon = ship.weaponManager.get_ShipFixture_Weapon_by_index(syncVar_weaponFixtureIndex);
            }
        }
        return shipFixture_Weapon;
    }

    public ShipProjectileManager getShipProjectileManager()
    {
        Ship ship = getOwnerShip();
        if (ship == null)
            return null;

        return ship.weaponManager.getShipProjectileManager();
    }

    /// <summary>
    /// The weapon already took the round; this is the count left, which clients show on the
    /// fixture.
    /// </summary>
    public void setSyncVar_weaponFixture_ammoInMagazineAfterFiring(byte ammoInMagazineAfterFiring)
    {
        syncVar_weaponFixture_ammoInMagazineAfterFiring = ammoInMagazineAfterFiring;
    }

    /// <summary>
    /// Server side: sets the velocity now and for every client that spawns the projectile.
    /// </summary>
    public void setVelocity_on_start(Vector2 velocity)
    {
        syncVar_velocity_on_start = velocity;
        rigidBody.velocity = velocity;
    }

    /// <summary>
    /// Runs every physics step on server and clients. The first time the firing weapon fixture is
    /// known, the projectile stops colliding with it, so a shot never hits its own barrel.
    /// </summary>
    public void FixedUpdate_projectile_ignoreOwnerWeaponFixture()
    {
        if (!hasIgnoredOwnerWeaponFixture && getShipFixture_Weapon() != null)
        {
            ShipFixture ownerShipFixture = getShipFixture_Weapon().shipFixture;
            for (int i = 0; i < list_ProjectileColliders.Count; i++)
            {
                Physics2D.IgnoreCollision(list_ProjectileColliders[i], ownerShipFixture.getBoxCollider2D_1(), true);
                Physics2D.IgnoreCollision(list_ProjectileColliders[i], ownerShipFixture.getBoxCollider2D_2(), true);
                Physics2D.IgnoreCollision(list_ProjectileColliders[i], ownerShipFixture.getPolygonCollider2D(), true);
            }
            hasIgnoredOwnerWeaponFixture = true;
        }
    }

    /// <summary>
    /// The first thing on the line from last physics step's position to the current one that a
    /// projectile of this team collides with (CollisionLayerManager's projectile masks), or no
    /// collider. Fast projectiles use this so they cannot pass through a thin block in one step.
    /// </summary>
    public RaycastHit2D Get_hit_since_previous_fixedUpdate()
    {
        int layerMask = syncVar_teamNumber == FinalSettings.team1Number ? FinalSettings.layer_projectile_collider_team1 : FinalSettings.layer_projectile_collider_team2;
        Vector2 position_current = transform.position;

        RaycastHit2D hit = Physics2D.Raycast(position_previous_fixedUpdate, (position_current - position_previous_fixedUpdate).normalized, Vector2.Distance(position_previous_fixedUpdate, position_current), layerMask);
        position_previous_fixedUpdate = position_current;
        return hit;
    }

    /// <summary>
    /// Whether the collider hit stops a projectile: a live fixture, an active enemy (or, with
    /// friendly fire, any) shield, or terrain, spawn points and spawn areas.
    /// </summary>
    public bool isProjectileStoppedBy(Collider2D collider)
    {
        GameObject hitObject = collider.gameObject;

        if (hitObject.CompareTag(StaticVariables.tag_ShieldGeneratorShield))
        {
            ShipFixture_ShieldGenerator_Shield shield = hitObject.GetComponent<ShipFixture_ShieldGenerator_Shield>();
            return shield != null && shield.isShieldActive && !shield.isShieldBroken && !shield.shieldGeneratorFixture.shipFixture.isDestroyed &&
                StaticMethods.Is_damage_target(syncVar_teamNumber, shield.shieldGeneratorFixture.shipFixture.shipBody.ship.shipTeamNumber);
        }

        ShipFixture shipFixture = hitObject.GetComponent<ShipFixture>();
        if (shipFixture != null)
        {
            return !shipFixture.isDestroyed;
        }

        return hitObject.CompareTag(StaticVariables.tag_StaticTerrain) || hitObject.CompareTag(StaticVariables.tag_DynamicTerrain) ||
            hitObject.CompareTag(StaticVariables.tag_SpawnPoint) || hitObject.CompareTag(StaticVariables.tag_SpawnArea) ||
            hitObject.CompareTag(StaticVariables.tag_SpawnAreaShield) || hitObject.CompareTag(StaticVariables.tag_Terrain_OuterMapBorder);
    }

    /// <summary>
    /// Server side. Deals damage to the fixture or shield the projectile hit, when the team rules
    /// let it. Returns whether the projectile is stopped.
    /// </summary>
    public bool damageHitObject_server(Collider2D collider, float damage)
    {
        if (!isProjectileStoppedBy(collider))
            return false;

        ShipFixture_ShieldGenerator_Shield shield = collider.gameObject.GetComponent<ShipFixture_ShieldGenerator_Shield>();
        if (shield != null && collider.gameObject.CompareTag(StaticVariables.tag_ShieldGeneratorShield))
        {
            shield.damageShield(-damage, ownerPlayerID, transform.position);
            return true;
        }

        ShipFixture shipFixture = collider.gameObject.GetComponent<ShipFixture>();
        if (shipFixture != null && StaticMethods.Is_damage_target(syncVar_teamNumber, shipFixture.shipBody.ship.shipTeamNumber))
        {
            shipFixture.deal_damage_to_ship_fixture_negative_number(-damage, ownerPlayerID);
        }
        return true;
    }

    /// <summary>
    /// Facing of a projectile whose z rotation is angleInDegrees; 0 points along world up.
    /// </summary>
    public static Vector2 getDirection(float angleInDegrees)
    {
        return Quaternion.Euler(0f, 0f, angleInDegrees) * Vector2.up;
    }
}
