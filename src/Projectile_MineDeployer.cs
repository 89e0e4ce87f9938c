/*
 * Awake copies the HE or ION settings into the rigidbody and private fields. Start registers the
 * mine by netId in the matching ProjectileManager list and dictionary, and init_server sets its
 * health, arming stamp and launch velocity. Each server step runs a state machine held in
 * SyncVars: NotActivated until the arming time passes, Activated while it searches with a circle
 * cast, and PursuingTarget while it steers at the chosen fixture, falling back to Activated once
 * that fixture is lost. Clients only move the mine; explosions and removal reach them through
 * Rpc_Set_Projectile_Destroyed and the server's destroy.
 */
using Mirror;
using UnityEngine;

/// <summary>
/// A mine from the HE or ION mine deployer (mine_type picks the settings and the blast). It is
/// laid with the ship's velocity added and slows with its drag. After mine_time_before_activation
/// it arms, looks for a ship fixture within mine_seeking_distance (enemies, and friendlies when
/// is_seek_and_pursue_friendlies) and pursues it; an armed mine explodes when it touches a ship it
/// may hit. It has health: explosions (RaycastExplosion) damage it, and at zero it explodes. An
/// ION explosion resets it to not activated, so it has to arm again.
/// </summary>
public class Projectile_MineDeployer : NetworkBehaviour, IProjectile
{
    [SerializeField] private ProjectileBase projectileBase;
    /// <summary>
    /// Every settings read, list, dictionary and explosion branches on this, and any value other
    /// than Mine_HE is treated as ION.
    /// </summary>
    [SerializeField] private Enum_Projectile_MineDeployer_Type mine_type;
    [SerializeField] private GameObject prefab_RaycastExplosion;
    [SerializeField] private GameObject prefab_ION_Explosion;

    /// <summary>
    /// Missile blasts are multiplied by this before they reach the mine's health.
    /// </summary>
    public float damage_multiplier_taken_from_Missile_Launcher_projectile_explosion = 1f;

    /// <summary>
    /// Set first in removeProjectile_from_lists; every update, collision, damage and destroy path
    /// checks it, so a mine explodes and is unregistered only once.
    /// </summary>
    public bool isDestroyed = false;

    /// <summary>
    /// Starts NotActivated, so a freshly laid mine can neither chase nor explode on contact.
    /// </summary>
    [SyncVar] private Enum_Projectile_MineDeployerMine_State syncVar_enum_Projectile_MineDeployerMine_State = Enum_Projectile_MineDeployerMine_State.NotActivated;
    /// <summary>
    /// A network-time stamp, not a countdown: arming compares NetworkTime.time against it, so
    /// stamping it again restarts the wait.
    /// </summary>
    [SyncVar] private double syncVar_networkTime_mine_started_activating;
    [SyncVar] private float syncVar_projectile_health;
    /// <summary>
    /// Holds the target as a ship netId and a fixture grid cell rather than a reference, so it can
    /// sync; getTargetedShipFixture turns it back into a fixture.
    /// </summary>
    [SyncVar] private Struct_Projectile_MineDeployerMine_TargetedObject syncVar_targetedObject;

    private Rigidbody2D rigidBody;

    /// <summary>
    /// These five fields are read from settings once, in Awake, and are not read again while the
    /// mine exists.
    /// </summary>
    private bool is_seek_and_pursue_friendlies;
    private bool is_explode_when_colliding_with_friendlies;
    private float mine_time_before_activation;
    private float mine_seeking_distance;
    private float mine_seeking_velocity;

    private void Awake()
    {
        rigidBody = GetComponent<Rigidbody2D>();
        // Must come after rigidBody is fetched, because readSettings writes drag onto it.
        readSettings();
    }

    private void Start()
    {
        if (mine_type == Enum_Projectile_MineDeployer_Type.Mine_HE)
        {
            ProjectileManager.addProjectile_MineDeployer_HE_to_list(this);
            projectileBase.netId_listed = projectileBase.netId;
            ProjectileManager.dictionary_Projectile_MineDeployer_HE_netID[projectileBase.netId_listed] = this;
        }
        else
        {
            ProjectileManager.addProjectile_MineDeployer_ION_to_list(this);
            projectileBase.netId_listed = projectileBase.netId;
            ProjectileManager.dictionary_Projectile_MineDeployer_ION_netID[projectileBase.netId_listed] = this;
        }
    }

    /// <summary>
    /// The HE and ION settings hold the same mine fields under separate structs.
    /// </summary>
    private void readSettings()
    {
        GameSettings gameSettings = GameSettingsManager.getCurrentGameSettings();
        if (mine_type == Enum_Projectile_MineDeployer_Type.Mine_HE)
        {
            rigidBody.drag = gameSettings.weapon_MineDeployer_HE.mine_linear_drag;
            rigidBody.angularDrag = gameSettings.weapon_MineDeployer_HE.mine_angular_drag;
            is_seek_and_pursue_friendlies = gameSettings.weapon_MineDeployer_HE.is_seek_and_pursue_friendlies;
            is_explode_when_colliding_with_friendlies = gameSettings.weapon_MineDeployer_HE.is_explode_when_colliding_with_friendlies;
            mine_time_before_activation = gameSettings.weapon_MineDeployer_HE.mine_time_before_activation.value;
            mine_seeking_distance = gameSettings.weapon_MineDeployer_HE.mine_seeking_distance.value;
            mine_seeking_velocity = gameSettings.weapon_MineDeployer_HE.mine_seeking_velocity.value;
        }
        else
        {
            rigidBody.drag = gameSettings.weapon_MineDeployer_ION.mine_linear_drag;
            rigidBody.angularDrag = gameSettings.weapon_MineDeployer_ION.mine_angular_drag;
            is_seek_and_pursue_friendlies = gameSettings.weapon_MineDeployer_ION.is_seek_and_pursue_friendlies;
            is_explode_when_colliding_with_friendlies = gameSettings.weapon_MineDeployer_ION.is_explode_when_colliding_with_friendlies;
            mine_time_before_activation = gameSettings.weapon_MineDeployer_ION.mine_time_before_activation.value;
            mine_seeking_distance = gameSettings.weapon_MineDeployer_ION.mine_seeking_distance.value;
            mine_seeking_velocity = gameSettings.weapon_MineDeployer_ION.mine_seeking_velocity.value;
        }
    }

    public void init_server(ulong ownerPlayerID, float mine_deploy_velocity, Vector2 shipVelocity, float angleInDegrees)
    {
        projectileBase.ownerPlayerID = ownerPlayerID;
        // HE and ION have separate health settings; health is set only here and in
        // damageProjectile, both on the server.
        syncVar_projectile_health = mine_type == Enum_Projectile_MineDeployer_Type.Mine_HE ?
            GameSettingsManager.getCurrentGameSettings().weapon_MineDeployer_HE.mine_health.value :
            GameSettingsManager.getCurrentGameSettings().weapon_MineDeployer_ION.mine_health.value;
        Set_syncVar_networkTime_mine_started_activating();
        // Vector sum: if the direction-times-speed term is (0,-3) and the ship's velocity is
        // (0,4), the mine starts at (0,1), and drag then slows it.
        projectileBase.setVelocity_on_start(ProjectileBase.getDirection(angleInDegrees) * mine_deploy_velocity + shipVelocity);
    }

    public void FixedUpdateProjectile_client_and_server()
    {
        if (isDestroyed)
            return;

        projectileBase.FixedUpdate_projectile_ignoreOwnerWeaponFixture();

        // State changes happen only on the server and reach clients through the SyncVars.
        if (!NetworkServer.active)
            return;

        if (syncVar_enum_Projectile_MineDeployerMine_State == Enum_Projectile_MineDeployerMine_State.NotActivated)
        {
            // Example: with an arming time of 2 s and a stamp of 10.0, the mine arms on the first
            // server step at NetworkTime.time 12.0 or later.
            if (NetworkTime.time - syncVar_networkTime_mine_started_activating >= mine_time_before_activation)
            {
                Set_syncVar_enum_Projectile_MineDeployerMine_State(Enum_Projectile_MineDeployerMine_State.Activated);
            }
        }
        else if (syncVar_enum_Projectile_MineDeployerMine_State == Enum_Projectile_MineDeployerMine_State.Activated)
        {
            findTarget_SERVER_ONLY();
        }
        else if (syncVar_enum_Projectile_MineDeployerMine_State == Enum_Projectile_MineDeployerMine_State.PursuingTarget)
        {
            ShipFixture targetedShipFixture = getTargetedShipFixture();
            // A missing ship, a destroyed fixture or one beyond seeking distance sends the mine
            // back to searching on its next step.
            if (targetedShipFixture == null)
            {
                Set_syncVar_enum_Projectile_MineDeployerMine_State(Enum_Projectile_MineDeployerMine_State.Activated);
            }
            else
            {
                Vector2 towardsTarget = (Vector2)(targetedShipFixture.transform.position - transform.position);
                // Velocity is overwritten each step rather than pushed by a force, so the mine
                // heads at mine_seeking_velocity straight for the fixture's current position and
                // drops its previous heading.
                rigidBody.velocity = towardsTarget.normalized * mine_seeking_velocity;
            }
        }
    }

    /// <summary>
    /// Picks the nearest live fixture the mine may chase inside its seeking distance.
    /// </summary>
    [Server]
    private void findTarget_SERVER_ONLY()
    {
        // The mask depends on the mine's team; any team number other than team1Number uses the
        // team2 mask.
        int layerMask = projectileBase.syncVar_teamNumber == FinalSettings.team1Number ? FinalSettings.layer_projectile_mineDeployer_check_for_target_layer_team1 : FinalSettings.layer_projectile_mineDeployer_check_for_target_layer_team2;
        // A cast of no length finds everything the circle overlaps.
        RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, mine_seeking_distance, Vector2.zero, 0f, layerMask);

        ShipFixture nearestShipFixture = null;
        float nearestDistance = float.MaxValue;
        for (int i = 0; i < hits.Length; i++)
        {
            ShipFixture shipFixture = hits[i].collider.GetComponent<ShipFixture>();
            // Skips colliders without a ShipFixture, destroyed fixtures, fixtures whose
            // Get_is_BOT_extra_fixture is true, and ships of the mine's own team unless friendlies
            // are sought.
            if (shipFixture == null || shipFixture.isDestroyed || shipFixture.Get_is_BOT_extra_fixture() || !isTargetTeam(shipFixture.shipBody.ship, is_seek_and_pursue_friendlies))
                continue;

            // Measured to the fixture's centre, not its collider edge; because the comparison is
            // strict, ties keep the earlier hit.
            float distance = Vector2.Distance(transform.position, shipFixture.transform.position);
            if (distance < nearestDistance)
            {
                nearestDistance = distance;
                nearestShipFixture = shipFixture;
            }
        }

        if (nearestShipFixture != null)
        {
            Struct_Projectile_MineDeployerMine_TargetedObject targetedObject = new Struct_Projectile_MineDeployerMine_TargetedObject();
            targetedObject.targeted_ship_netID = nearestShipFixture.shipBody.ship.netId;
            // Grid positions are narrowed to byte for the synced struct and read back as array
            // indices in getTargetedShipFixture.
            targetedObject.targeted_fixture_pos_x = (byte)nearestShipFixture.positionInShipArrayX;
            targetedObject.targeted_fixture_pos_y = (byte)nearestShipFixture.positionInShipArrayY;
            // The target is written before the state, so any later step that sees PursuingTarget
            // has a target to resolve.
            syncVar_targetedObject = targetedObject;
            Set_syncVar_enum_Projectile_MineDeployerMine_State(Enum_Projectile_MineDeployerMine_State.PursuingTarget);
        }
    }

    private ShipFixture getTargetedShipFixture()
    {
        // A missing ship, a null ship or a ship without its fixture array all yield null, which
        // makes the caller fall back to Activated.
        if (!GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().TryGetValue(syncVar_targetedObject.targeted_ship_netID, out Ship ship) ||
            ship == null || ship.shipFixtures2DArray == null)
            return null;

        // The array is indexed [y, x], row first.
        ShipFixture shipFixture = ship.shipFixtures2DArray[syncVar_targetedObject.targeted_fixture_pos_y, syncVar_targetedObject.targeted_fixture_pos_x];
        if (shipFixture == null || shipFixture.isDestroyed)
            return null;
        // The seeking distance also bounds the chase, so a fixture that moves out of the radius is
        // dropped.
        if (Vector2.Distance(transform.position, shipFixture.transform.position) > mine_seeking_distance)
            return null;

        return shipFixture;
    }

    private bool isTargetTeam(Ship ship, bool isFriendliesIncluded)
    {
        // True for any other team, or for every ship when friendlies are included; for example, a
        // team 1 mine, a team 1 ship and false give false.
        return ship.shipTeamNumber != projectileBase.syncVar_teamNumber || isFriendliesIncluded;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (!NetworkServer.active || isDestroyed)
            return;
        // An unarmed mine touches ships without exploding.
        if (syncVar_enum_Projectile_MineDeployerMine_State == Enum_Projectile_MineDeployerMine_State.NotActivated)
            return;

        ShipFixture shipFixture = collision.gameObject.GetComponent<ShipFixture>();
        // Only ship fixtures can set it off; a collision with anything else leaves the mine
        // intact.
        if (shipFixture != null && !shipFixture.isDestroyed && isTargetTeam(shipFixture.shipBody.ship, is_explode_when_colliding_with_friendlies))
        {
            destroyProjectile(Enum_Projectile_MineDeployerMine_DestroyType.Explode);
        }
    }

    /// <summary>
    /// Server side. Damage is a negative number; at zero health the mine explodes.
    /// </summary>
    public void damageProjectile(float changeInHealth_negativeNumber, ulong takingDamageFromPlayerID)
    {
        if (!NetworkServer.active || isDestroyed)
            return;

        // Adding the negative change lowers health: 30 with -12 leaves 18, and a further -18
        // reaches 0 and explodes the mine.
        syncVar_projectile_health += changeInHealth_negativeNumber;
        if (syncVar_projectile_health <= 0)
        {
            destroyProjectile(Enum_Projectile_MineDeployerMine_DestroyType.Explode);
        }
    }

    public float GetProjectileHealth()
    {
        return syncVar_projectile_health;
    }

    /// <summary>
    /// On the server an exploding mine makes its blast, and clients are told where and how the
    /// mine went. The mine leaves the ship's mine list before this returns, which the mine limit
    /// in ShipProjectileManager relies on.
    /// </summary>
    public void destroyProjectile(Enum_Projectile_MineDeployerMine_DestroyType destroyType)
    {
        if (isDestroyed)
            return;

        // Any damageProjectile or destroyProjectile call made while the blast is being built finds
        // isDestroyed already set and returns.
        removeProjectile_from_lists();

        // On a client this only unregisters the mine; the object goes when the server's destroy
        // arrives.
        if (NetworkServer.active)
        {
            if (destroyType == Enum_Projectile_MineDeployerMine_DestroyType.Explode)
            {
                createExplosion(false);
            }

            Struct_Projectile_MineDeployer_DestroyedPosition_and_type destroyedPosition_and_type = new Struct_Projectile_MineDeployer_DestroyedPosition_and_type();
            // The position travels with the type, so clients place the visual blast exactly where
            // the server's mine ended.
            destroyedPosition_and_type.projectileDestroyedPosition = transform.position;
            destroyedPosition_and_type.enum_Projectile_MineDeployerMine_DestroyType = destroyType;
            Rpc_Set_Projectile_Destroyed(destroyedPosition_and_type);

            // Destroyed after the Rpc is sent, while the object still exists on clients.
            NetworkServer.Destroy(gameObject);
        }
    }

    [ClientRpc]
    private void Rpc_Set_Projectile_Destroyed(Struct_Projectile_MineDeployer_DestroyedPosition_and_type destroyedPosition_and_type)
    {
        // A host already built the real blast in destroyProjectile.
        if (NetworkServer.active)
            return;

        transform.position = destroyedPosition_and_type.projectileDestroyedPosition;
        if (destroyedPosition_and_type.enum_Projectile_MineDeployerMine_DestroyType == Enum_Projectile_MineDeployerMine_DestroyType.Explode)
        {
            createExplosion(true);
        }
    }

    private void createExplosion(bool isVisualsOnly)
    {
        // HE makes a RaycastExplosion with damage and impulse; ION makes an ION_Explosion with
        // damage and radius only.
        if (mine_type == Enum_Projectile_MineDeployer_Type.Mine_HE)
        {
            Struct_Settings_Weapon_MineDeployer_HE settings = GameSettingsManager.getCurrentGameSettings().weapon_MineDeployer_HE;
            GameObject raycastExplosion_GO = Instantiate(prefab_RaycastExplosion, transform.position, Quaternion.identity);
            raycastExplosion_GO.GetComponent<RaycastExplosion>().initExplosion(isVisualsOnly, Enum_ExplosionType.PROJECTILE_MINE_DEPLOYER_MINE_HE,
                settings.mine_explosion_damage.value, settings.mine_explosion_damage_radius.value,
                settings.mine_explosion_impulse_power.value, settings.mine_explosion_impulse_radius.value,
                projectileBase.ownerPlayerID, projectileBase.syncVar_teamNumber);
        }
        else
        {
            Struct_Settings_Weapon_MineDeployer_ION settings = GameSettingsManager.getCurrentGameSettings().weapon_MineDeployer_ION;
            GameObject ION_Explosion_GO = Instantiate(prefab_ION_Explosion, transform.position, Quaternion.identity);
            ION_Explosion_GO.GetComponent<ION_Explosion>().initExplosion(isVisualsOnly, Enum_ION_Explosion_Type.PROJECTILE_MINE_DEPLOYER_MINE_ION,
                settings.mine_ION_explosion_damage.value, settings.mine_ION_explosion_damage_radius.value,
                projectileBase.ownerPlayerID, projectileBase.syncVar_teamNumber);
        }
    }

    private void removeProjectile_from_lists()
    {
        isDestroyed = true;
        // Fetched once; a null result means there is no ship manager to remove the mine from.
        ShipProjectileManager shipProjectileManager = projectileBase.getShipProjectileManager();
        if (mine_type == Enum_Projectile_MineDeployer_Type.Mine_HE)
        {
            ProjectileManager.list_active_projectile_MineDeployer_HE.Remove(this);
            ProjectileManager.dictionary_Projectile_MineDeployer_HE_netID.Remove(projectileBase.netId_listed);
            if (shipProjectileManager != null) shipProjectileManager.remove_Projectile_MineDeployer_HE(this);
        }
        else
        {
            ProjectileManager.list_active_projectile_MineDeployer_ION.Remove(this);
            ProjectileManager.dictionary_Projectile_MineDeployer_ION_netID.Remove(projectileBase.netId_listed);
            if (shipProjectileManager != null) shipProjectileManager.remove_Projectile_MineDeployer_ION(this);
        }
    }

    private void OnDestroy()
    {
        // Covers destruction that did not go through destroyProjectile, such as a client removing
        // the object on the server's order.
        if (!isDestroyed)
        {
            removeProjectile_from_lists();
        }
    }

    [Server]
    public void Set_syncVar_enum_Projectile_MineDeployerMine_State(Enum_Projectile_MineDeployerMine_State state)
    {
        syncVar_enum_Projectile_MineDeployerMine_State = state;
    }

    /// <summary>
    /// The arming time counts from now.
    /// </summary>
    [Server]
    public void Set_syncVar_networkTime_mine_started_activating()
    {
        // Stamping the current time, rather than adjusting the old stamp, makes the mine wait the
        // full mine_time_before_activation again.
        syncVar_networkTime_mine_started_activating = NetworkTime.time;
    }

    public void Do_when_weapon_fixture_has_been_set()
    {
        // Adds the mine to the owner ship's HE or ION list, the same list
        // removeProjectile_from_lists takes it out of.
        if (mine_type == Enum_Projectile_MineDeployer_Type.Mine_HE)
            projectileBase.getShipProjectileManager().addProjectile_MineDeployer_HE(this);
        else
            projectileBase.getShipProjectileManager().addProjectile_MineDeployer_ION(this);
    }

    public Rigidbody2D getRigidbody2D()
    {
        return rigidBody;
    }

    public ProjectileBase getProjectileBase()
    {
        return projectileBase;
    }
}
