using Mirror;
using UnityEngine;
using static Weapon_GrapplingHook;

/// <summary>
/// The grappling hook's head. It flies from the barrel until it reaches something on the hook's
/// layers, or gives up after its flight time or the rope's length. On the server it then attaches:
/// a Projectile_GrapplingHook_Connected_to_object marks the spot on the object hit, and the firing
/// Weapon_GrapplingHook joins its ship to that spot with rope joints. The hook lets go after the
/// hold time, when the rope breaks or is released, or when the object it holds is destroyed.
/// Clients attach their own marker from the synced connection.
/// </summary>
public class Projectile_GrapplingHook : NetworkBehaviour, IProjectile
{
    [SerializeField] private ProjectileBase projectileBase;
    [SerializeField] private Projectile_GrapplingHook_visuals projectile_GrapplingHook_visuals;
    [SerializeField] private GameObject prefab_Projectile_GrapplingHook_Connected_to_object;
    public bool isDestroyed = false;

    [SyncVar] private float syncVar_grapplingRope_max_distance;
    [SyncVar(hook = nameof(hook_syncVar_connected_to_object_changed))] private Struct_GrappleHook_Connected_to_object syncVar_connected_to_object;

    private Enum_GrapplingHookState grapplingHookState = Enum_GrapplingHookState.Active_in_motion;
    private Rigidbody2D rigidBody;
    private Rigidbody2D rigidbody2D_connected_to;
    private Vector2 rigidbody2D_connected_to_localPosition;
    private GrapplingHookCanAttachToThisGameObject grapplingHookCanAttachToThisGameObject_connected_to;
    private GameObject connected_to_object_GO;
    private Transform t_rope_attachment_position;
    private float time_alive = 0f;
    private float time_attached = 0f;

    private void Awake()
    {
        rigidBody = GetComponent<Rigidbody2D>();
        t_rope_attachment_position = transform;
    }

    private void Start()
    {
        ProjectileManager.addProjectile_GrapplingHook_to_list(this);
        projectileBase.netId_listed = projectileBase.netId;
        ProjectileManager.dictionary_Projectile_GrapplingHook_netID[projectileBase.netId_listed] = this;
    }

    /// <summary>
    /// The barrel's local angle is not needed here; the flight follows the barrel exit's world
    /// angle.
    /// </summary>
    public void init_server(ulong ownerPlayerID, float grappling_hook_projectile_velocity, float angleInDegrees, float weaponBarrel_localAngleInDegrees)
    {
        projectileBase.ownerPlayerID = ownerPlayerID;
        projectileBase.setVelocity_on_start(ProjectileBase.getDirection(angleInDegrees) * grappling_hook_projectile_velocity);
        setHookState_on_weapon(Enum_GrapplingHookState.Active_in_motion);
    }

    public void FixedUpdateProjectile_client_and_server()
    {
        if (isDestroyed)
            return;

        projectileBase.FixedUpdate_projectile_ignoreOwnerWeaponFixture();

        if (!NetworkServer.active)
            return;

        Struct_Settings_Weapon_GrapplingHook settings = GameSettingsManager.getCurrentGameSettings().weapon_GrapplingHook;

        if (grapplingHookState == Enum_GrapplingHookState.Active_in_motion)
        {
            int layerMask = projectileBase.syncVar_teamNumber == FinalSettings.team1Number ? FinalSettings.layer_projectile_grapplingHook_collision_IGNORE_SHIELDS_team1 : FinalSettings.layer_projectile_grapplingHook_collision_IGNORE_SHIELDS_team2;
            Vector2 step = rigidBody.velocity * Time.deltaTime;
            RaycastHit2D hit = Physics2D.Raycast((Vector2)transform.position - step, step.normalized, step.magnitude, layerMask);
            if (hit.collider != null && !isOwnShipFixture(hit.collider))
            {
                attach_SERVER_ONLY(hit.collider, hit.point);
                return;
            }

            time_alive += Time.deltaTime;
            if (time_alive >= settings.max_projectile_time_alive_before_hitting_something.value || getDistance_to_weaponBarrel() > settings.grappling_line_max_distance.value)
            {
                destroyProjectile();
            }
        }
        else if (grapplingHookState == Enum_GrapplingHookState.Active_attached)
        {
            time_attached += Time.deltaTime;
            if (time_attached >= settings.max_grappling_hook_hold_time_after_hitting_something.value)
            {
                Set_JointBroken();
            }
        }
    }

    private bool isOwnShipFixture(Collider2D collider)
    {
        ShipFixture shipFixture = collider.GetComponent<ShipFixture>();
        return shipFixture != null && shipFixture.shipBody != null && shipFixture.shipBody.ship == projectileBase.getOwnerShip();
    }

    private float getDistance_to_weaponBarrel()
    {
        if (projectileBase.getShipFixture_Weapon() == null)
            return 0f;

        return Vector2.Distance(transform.position, projectileBase.getShipFixture_Weapon().weaponBarrel.weaponBarrelExitPosition.transform.position);
    }

    /// <summary>
    /// Ships are held by the fixture hit (unless the settings forbid hooking ships), mines and
    /// missiles and dynamic terrain by their rigidbody; anything else holds the hook in world
    /// space as static terrain.
    /// </summary>
    [Server]
    private void attach_SERVER_ONLY(Collider2D collider, Vector2 attachPosition)
    {
        Struct_GrappleHook_Connected_to_object connected_to_object = new Struct_GrappleHook_Connected_to_object();
        ShipFixture shipFixture = collider.GetComponent<ShipFixture>();

        if (shipFixture != null)
        {
            if (!GameSettingsManager.getCurrentGameSettings().weapon_GrapplingHook.can_hook_ships)
            {
                destroyProjectile();
                return;
            }
            connected_to_object.enum_GrapplingHook_is_connected_to_type = Enum_GrapplingHook_is_connected_to_type.Ship;
            connected_to_object.networkIdentity = shipFixture.shipBody.ship.netIdentity;
            connected_to_object.netID_connected_to_object = shipFixture.shipBody.ship.netId;
            connected_to_object.shipFixture_x = (byte)shipFixture.positionInShipArrayX;
            connected_to_object.shipFixture_y = (byte)shipFixture.positionInShipArrayY;
        }
        else if (collider.GetComponentInParent<Projectile_MineDeployer>() != null)
        {
            connected_to_object.enum_GrapplingHook_is_connected_to_type = Enum_GrapplingHook_is_connected_to_type.Projectile_MineDeployerMine;
        }
        else if (collider.GetComponentInParent<Projectile_Missile>() != null)
        {
            connected_to_object.enum_GrapplingHook_is_connected_to_type = Enum_GrapplingHook_is_connected_to_type.Missile;
        }
        else if (collider.gameObject.CompareTag(StaticVariables.tag_DynamicTerrain))
        {
            connected_to_object.enum_GrapplingHook_is_connected_to_type = Enum_GrapplingHook_is_connected_to_type.DynamicTerrain;
        }
        else
        {
            connected_to_object.enum_GrapplingHook_is_connected_to_type = Enum_GrapplingHook_is_connected_to_type.StaticTerrain;
        }

        if (connected_to_object.enum_GrapplingHook_is_connected_to_type != Enum_GrapplingHook_is_connected_to_type.Ship &&
            connected_to_object.enum_GrapplingHook_is_connected_to_type != Enum_GrapplingHook_is_connected_to_type.StaticTerrain)
        {
            NetworkIdentity networkIdentity = collider.GetComponentInParent<NetworkIdentity>();
            if (networkIdentity != null)
            {
                connected_to_object.networkIdentity = networkIdentity;
                connected_to_object.netID_connected_to_object = networkIdentity.netId;
            }
        }

        Transform t_connected_to = connected_to_object.enum_GrapplingHook_is_connected_to_type == Enum_GrapplingHook_is_connected_to_type.StaticTerrain ? null : collider.transform;
        Vector2 localPosition = t_connected_to == null ? attachPosition : (Vector2)t_connected_to.InverseTransformPoint(attachPosition);
        connected_to_object.localPosition_x = localPosition.x;
        connected_to_object.localPosition_y = localPosition.y;

        syncVar_grapplingRope_max_distance = Mathf.Min(getDistance_to_weaponBarrel(), GameSettingsManager.getCurrentGameSettings().weapon_GrapplingHook.grappling_line_max_distance.value);
        syncVar_connected_to_object = connected_to_object;

        setAttached(t_connected_to, localPosition, connected_to_object.enum_GrapplingHook_is_connected_to_type, collider.attachedRigidbody);
    }

    /// <summary>
    /// A client attaches its marker to the same object the server's hook holds.
    /// </summary>
    public void hook_syncVar_connected_to_object_changed(Struct_GrappleHook_Connected_to_object old_value, Struct_GrappleHook_Connected_to_object new_value)
    {
        if (NetworkServer.active || grapplingHookState == Enum_GrapplingHookState.Active_attached)
            return;

        Transform t_connected_to = null;
        if (new_value.enum_GrapplingHook_is_connected_to_type == Enum_GrapplingHook_is_connected_to_type.Ship)
        {
            if (GameMaster.GM.getGameManager().shipAndSpawnManager.getDictionary_Ships_netID().TryGetValue(new_value.netID_connected_to_object, out Ship ship) &&
                ship.shipFixtures2DArray != null && ship.shipFixtures2DArray[new_value.shipFixture_y, new_value.shipFixture_x] != null)
            {
                t_connected_to = ship.shipFixtures2DArray[new_value.shipFixture_y, new_value.shipFixture_x].transform;
            }
        }
        else if (new_value.netID_connected_to_object != 0)
        {
            GameObject connected_to_GO = GameMaster.GM.getGameManager().Find_GameObject_By_NetID(new_value.netID_connected_to_object);
            if (connected_to_GO != null)
                t_connected_to = connected_to_GO.transform;
        }

        Rigidbody2D connected_to_rigidbody = t_connected_to == null ? null : t_connected_to.GetComponentInParent<Rigidbody2D>();
        setAttached(t_connected_to, new Vector2(new_value.localPosition_x, new_value.localPosition_y), new_value.enum_GrapplingHook_is_connected_to_type, connected_to_rigidbody);
    }

    /// <summary>
    /// The head stops, the marker is placed (at the local position on the object held, or in world
    /// space with nothing to hold), and the weapon is told the hook is attached.
    /// </summary>
    private void setAttached(Transform t_connected_to, Vector2 localPosition, Enum_GrapplingHook_is_connected_to_type connected_to_type, Rigidbody2D connected_to_rigidbody)
    {
        grapplingHookState = Enum_GrapplingHookState.Active_attached;
        rigidBody.velocity = Vector2.zero;
        rigidBody.bodyType = RigidbodyType2D.Kinematic;

        Vector3 attachWorldPosition = t_connected_to == null ? (Vector3)localPosition : t_connected_to.TransformPoint(localPosition);
        connected_to_object_GO = Instantiate(prefab_Projectile_GrapplingHook_Connected_to_object, attachWorldPosition, transform.rotation, t_connected_to);
        t_rope_attachment_position = connected_to_object_GO.GetComponent<Projectile_GrapplingHook_Connected_to_object>().get_t_rope_attachment_position();

        // The weapon anchors static terrain and missiles in world space and everything else on
        // the connected rigidbody.
        if (connected_to_type == Enum_GrapplingHook_is_connected_to_type.StaticTerrain || connected_to_type == Enum_GrapplingHook_is_connected_to_type.Missile || connected_to_rigidbody == null)
        {
            rigidbody2D_connected_to = null;
            rigidbody2D_connected_to_localPosition = attachWorldPosition;
        }
        else
        {
            rigidbody2D_connected_to = connected_to_rigidbody;
            rigidbody2D_connected_to_localPosition = connected_to_rigidbody.transform.InverseTransformPoint(attachWorldPosition);
        }

        if (t_connected_to != null)
        {
            grapplingHookCanAttachToThisGameObject_connected_to = t_connected_to.GetComponent<GrapplingHookCanAttachToThisGameObject>();
            if (grapplingHookCanAttachToThisGameObject_connected_to != null)
                grapplingHookCanAttachToThisGameObject_connected_to.Add_Projectile_GrapplingHook_Connected_to_object(this);
        }

        projectile_GrapplingHook_visuals.setGrapplingHookState(Enum_GrapplingHookState.Active_attached);
        setHookState_on_weapon(Enum_GrapplingHookState.Active_attached);
    }

    /// <summary>
    /// The fixture the hook holds now belongs to another ship body, so the rope follows that body.
    /// </summary>
    [Server]
    public void Set_attached_to_new_ShipBody_SERVER_ONLY(ShipBody newShipBody)
    {
        rigidbody2D_connected_to = newShipBody.rigidBody;
        rigidbody2D_connected_to_localPosition = newShipBody.transform.InverseTransformPoint(t_rope_attachment_position.position);

        if (projectileBase.getShipFixture_Weapon() != null && projectileBase.getShipFixture_Weapon().get_weapon_GrapplingHook() != null)
        {
            projectileBase.getShipFixture_Weapon().get_weapon_GrapplingHook().Set_Projectile_attached_to_new_ShipBody();
        }
    }

    /// <summary>
    /// The rope broke or was released: the hook lets go.
    /// </summary>
    public void Set_JointBroken()
    {
        destroyProjectile();
    }

    private void setHookState_on_weapon(Enum_GrapplingHookState state)
    {
        ShipFixture_Weapon shipFixture_Weapon = projectileBase.getShipFixture_Weapon();
        if (shipFixture_Weapon != null && shipFixture_Weapon.get_weapon_GrapplingHook() != null)
        {
            shipFixture_Weapon.get_weapon_GrapplingHook().set_active_Projectile_GrapplingHook(state == Enum_GrapplingHookState.Not_active ? null : this, state);
        }
    }

    /// <summary>
    /// Frees the weapon and the object held, and leaves the rope visuals to fade. On the server the
    /// projectile is then removed from the network.
    /// </summary>
    public void destroyProjectile()
    {
        if (isDestroyed)
            return;

        removeProjectile_from_lists();

        if (NetworkServer.active)
        {
            Rpc_Set_Projectile_Destroyed();
            NetworkServer.Destroy(gameObject);
        }
    }

    [ClientRpc]
    private void Rpc_Set_Projectile_Destroyed()
    {
        if (NetworkServer.active)
            return;

        removeProjectile_from_lists();
    }

    private void removeProjectile_from_lists()
    {
        if (isDestroyed)
            return;
        isDestroyed = true;
        grapplingHookState = Enum_GrapplingHookState.Not_active;

        ProjectileManager.list_active_projectile_GrapplingHook.Remove(this);
        ProjectileManager.dictionary_Projectile_GrapplingHook_netID.Remove(projectileBase.netId_listed);
        if (projectileBase.getShipProjectileManager() != null)
        {
            projectileBase.getShipProjectileManager().remove_Projectile_GrapplingHook(this);
        }

        if (grapplingHookCanAttachToThisGameObject_connected_to != null)
        {
            grapplingHookCanAttachToThisGameObject_connected_to.Remove_Projectile_GrapplingHook_Connected_to_object(this);
        }
        if (connected_to_object_GO != null)
        {
            Destroy(connected_to_object_GO);
        }
        t_rope_attachment_position = null;

        setHookState_on_weapon(Enum_GrapplingHookState.Not_active);

        if (projectile_GrapplingHook_visuals != null)
        {
            projectile_GrapplingHook_visuals.setProjectileDestroyed_finish_rendering_then_destroy();
        }
    }

    private void OnDestroy()
    {
        removeProjectile_from_lists();
    }

    /// <summary>
    /// On clients the owner ship tracks the hook, and the weapon knows it is out, once the weapon
    /// fixture is known.
    /// </summary>
    public void Do_when_weapon_fixture_has_been_set()
    {
        projectileBase.getShipProjectileManager().addProjectile_GrapplingHook(this);
        if (grapplingHookState == Enum_GrapplingHookState.Active_in_motion)
        {
            setHookState_on_weapon(Enum_GrapplingHookState.Active_in_motion);
        }
    }

    public Enum_GrapplingHookState get_GrapplingHookState()
    {
        return grapplingHookState;
    }

    public Enum_GrapplingHook_is_connected_to_type get_GrapplingHook_is_connected_to_type()
    {
        return syncVar_connected_to_object.enum_GrapplingHook_is_connected_to_type;
    }

    /// <summary>
    /// Null for a hook held in world space.
    /// </summary>
    public Rigidbody2D getRigidbody2D_connected_to()
    {
        return rigidbody2D_connected_to;
    }

    public Vector2 getRigidbody2D_connected_to_localPosition()
    {
        return rigidbody2D_connected_to_localPosition;
    }

    /// <summary>
    /// The hook head while it flies, the marker once attached, null once destroyed.
    /// </summary>
    public Transform get_t_rope_attachment_position()
    {
        return t_rope_attachment_position;
    }

    public float get_syncVar_grapplingRope_max_distance()
    {
        return syncVar_grapplingRope_max_distance;
    }

    [Server]
    public void set_syncVar_grapplingRope_max_distance(float grapplingRope_max_distance)
    {
        syncVar_grapplingRope_max_distance = grapplingRope_max_distance;
    }

    public ProjectileBase getProjectileBase()
    {
        return projectileBase;
    }
}
