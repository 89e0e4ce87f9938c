/*
 * Models one block of a networked ship grid, holding its health, damage state, special role
 * (engine, thruster, weapon or shield generator), colliders and sprite. On the server, trigger and
 * collision callbacks turn contacts into a negative health change through
 * deal_damage_to_ship_fixture_negative_number. For bot ships that method forwards the change to
 * the drone's shared health. Otherwise it applies team rules, records who caused a lethal hit, and
 * calls setHealthRelative, which either runs destroyFixture or steps the damaged state and sprite
 * and flags the ship to send an update. Clients receive the state through
 * setHealth_DamagedState_from_server. Setup expects the object to be enabled and its fields set
 * before Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set runs.
 */
using UnityEngine;
using Mirror;
using ALINE;
using pelverio;

public class ShipFixture : MonoBehaviour
{
    public ShipBody shipBody;
    /// <summary>
    /// Integer division by 10 turns this value into the key for the per-type health and collision
    /// multipliers in BlockSettings (for example 37 gives 3). The full value goes to the sprite
    /// resolver.
    /// </summary>
    public short blockInt;
    /// <summary>
    /// Kept in step with the ship's byte2DArray_ShipFixtures_Health_DamagedStatus cell at this
    /// block's grid position, stored there as a byte.
    /// </summary>
    public ENUM_ShipFixture_DamagedState damagedState = ENUM_ShipFixture_DamagedState.No_Damage;

    /// <summary>
    /// Denominator of the health percentage that setHealthRelative compares against the
    /// damaged-sprite thresholds.
    /// </summary>
    public float maxHealth;
    /// <summary>
    /// Changed by setHealthRelative. Reaching zero or below destroys the fixture.
    /// </summary>
    public float health;
    /// <summary>
    /// Impact force that deals damage equal to the block type's full max health. It is computed in
    /// Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set, so collisions before that call divide
    /// by an unset value.
    /// </summary>
    private float collissionForceToDealMaxHP;
    /// <summary>
    /// Guards destroyFixture against running twice and is cleared again at setup.
    /// </summary>
    public bool isDestroyed = false;

    /// <summary>
    /// Row index of this block in the ship and body 2D arrays. The column index is
    /// positionInShipArrayX.
    /// </summary>
    public short positionInShipArrayY;
    public short positionInShipArrayX;

    [Header("Block breaking effect")]
    [SerializeField] private ShipBlockBreakingEffect shipBlockBreakingEffect = null;

    /// <summary>
    /// Optional. When null, both sprite-mask methods return immediately.
    /// </summary>
    [SerializeField] private SpriteMask spriteMask = null;

    [Header("Special block scripts")]
    [SerializeField]
    private bool isEngine;
    [SerializeField]
    private bool isThruster;
    [SerializeField]
    private bool isWeapon;
    [SerializeField]
    private bool isShieldGenerator;

    [SerializeField]
    public ShipFixture_Engine shipFixture_Engine;
    [SerializeField]
    public ShipFixture_Thruster shipFixture_Thruster;
    [SerializeField]
    public ShipFixture_Weapon shipFixture_Weapon;
    [SerializeField]
    public ShipFixture_ShieldGenerator shipFixture_ShieldGenerator;

    [Header("Connection directions")]
    public bool isConnectedRight;
    public bool isConnectedLeft;
    public bool isConnectedUp;
    public bool isConnectedDown;
    public bool isConnectedUpLeft;
    public bool isConnectedUpRight;
    public bool isConnectedRightUp;
    public bool isConnectedRightDown;
    public bool isConnectedDownRight;
    public bool isConnectedDownLeft;
    public bool isConnectedLeftDown;
    public bool isConnectedLeftUp;

    [Header("Colliders")]
    [SerializeField] private BoxCollider2D boxCollider2D_1 = null;
    [SerializeField] private BoxCollider2D boxCollider2D_2 = null;
    [SerializeField] private PolygonCollider2D polygonCollider2D = null;

    /// <summary>
    /// Added in Awake. It is used to remove attached grappling hooks on destruction and is told
    /// about a new parent body on the server.
    /// </summary>
    private GrapplingHookCanAttachToThisGameObject grapplingHookCanAttachToThisGameObject;

    [Header("BOT ship stuff")]
    private bool is_BOT_extra_fixture;

    private SpriteRenderer cachedSpriteRenderer;
    [SerializeField] private ShipFixture_TestSpawningVisual shipFixture_TestSpawningVisual = null;


    /// <summary>
    /// Scratch value reused by every collision branch. It holds only the damage of the contact
    /// currently being handled.
    /// </summary>
    private float damageFromCollision;


    #region Awake & Set Up Functions
    private void Awake()
    {
        // The component is added at runtime, not expected on the prefab, and Awake runs once per
        // object, so each fixture gets one.
        grapplingHookCanAttachToThisGameObject = gameObject.AddComponent<GrapplingHookCanAttachToThisGameObject>();
        cachedSpriteRenderer = GetComponent<SpriteRenderer>();
    }
    private void OnEnable()
    {
        // Runs every time the object is enabled, so a reused object does not keep the bot extra
        // flag from its previous use.
        Set_is_BOT_extra_fixture(false);
    }

    /// <summary>
    /// A shield generator is not ready until its shield object has been given a parent transform.
    /// Every other block type is ready at once.
    /// </summary>
    public bool get_is_ShipFixture_GameObject_ready_to_be_activated()
    {
        if (isShieldGenerator)
        {
            if (shipFixture_ShieldGenerator.shieldGeneratorShield.transform.parent == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Detaches the block from its ship body and disables all three colliders before turning the
    /// object off. All three collider references must be assigned.
    /// </summary>
    public void deactivate_GameObject()
    {
        transform.parent = null;
        boxCollider2D_1.enabled = false;
        boxCollider2D_2.enabled = false;
        polygonCollider2D.enabled = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Only shield generators react to received server settings. Other block types do nothing here.
    /// </summary>
    public void Set_Up_After_Receiving_ServerSettings()
    {
        if (get_isShieldGenerator())
        {
            shipFixture_ShieldGenerator.Set_Up_After_Receiving_ServerSettings();
        }
    }

    /// <summary>
    /// Expects shipBody, blockInt, damagedState and the grid position to be set already. The sprite
    /// lookup needs shipBody.ship, and the role-specific setup at the end runs after the shared
    /// state is ready. At most one role script, or the breaking effect for plain blocks, is set up.
    /// </summary>
    public void Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set()
    {
        isDestroyed = false;

        // Example: collisionForceToDestroyBlock 100, HP multiplier 2 and resistance multiplier 1.5
        // give 300. An impact of 300 then removes the block type's full max health.
        collissionForceToDealMaxHP =
            GameSettingsManager.getCurrentGameSettings().settings_Ship.collisionForceToDestroyBlock *
            BlockSettings.getShipBlockHPMultiplier(blockInt / 10) *
            BlockSettings.getBlockCollisionResistanceMultiplier(blockInt / 10);

        // Re-applies the sprite for the current damagedState, which may already be damaged when
        // the fixture is being re-created.
        setSprite(damagedState);
        setSpriteToSpriteMask();

        // Call this last
        if (get_isEngine())
            shipFixture_Engine.Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set();
        else if (get_isThruster())
            shipFixture_Thruster.Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set();
        else if (get_isWeapon())
            shipFixture_Weapon.Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set();
        else if (get_isShieldGenerator())
            shipFixture_ShieldGenerator.Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set();
        else if (shipBlockBreakingEffect != null)
            shipBlockBreakingEffect.Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set();

        //*** TEST Visual effect ***
        shipFixture_TestSpawningVisual.activate_and_play_effect();
    }


    /// <summary>
    /// Updates both the logical owner and the transform parent. On the server the grappling hook
    /// component is also told about the new body, so hooks follow the correct body.
    /// </summary>
    public void setNewParentShipBody(ShipBody newShipBody)
    {
        shipBody = newShipBody;
        transform.SetParent(newShipBody.transform);

        if (NetworkServer.active)
        {
            grapplingHookCanAttachToThisGameObject.SetNewParentShipBody_SERVER_ONLY(newShipBody);
        }
    }
    #endregion

    #region Destroy, Get Functions

    /// <summary>
    /// Tears down the fixture by role: it notifies the role script, removes the fixture from the
    /// ship-level manager and body lists, clears the grid cells for grid fixtures, and finally
    /// deactivates the object. An engine loss also cascades to the bot extra fixtures and can
    /// destroy the whole ship.
    /// </summary>
    public void destroyFixture(bool isPlayParticleEffect_and_createExplosions, bool is_BOT_extra_fixture)
    {
        // The early return makes repeated calls harmless, for example when an engine cascade
        // reaches a fixture that is already destroyed.
        if (isDestroyed)
            return;
        isDestroyed = true;

        if (isEngine)
        {
            // For drone bots, the drone gets its pre-destroy hook before any engine teardown
            // happens.
            if (shipBody.ship.player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
            {
                if (shipBody.ship.player.Get_BOT_Entity_Type() == ENUM_BOT_ENTITY_TYPE.BOT_ENTITY_DRONE)
                {
                    shipBody.ship.Get_Bot_Entity_Drone().Do_before_destroying_bot_ship_body();
                }
            }

            // Bot extra fixtures are destroyed with is_BOT_extra_fixture true, so they skip the
            // grid-array removal at the end, since they have no grid cell.
            for (int i = 0; i < shipBody.ship.Get_list_BOT_extra_shipFixtures().Count; i++)
            {
                shipBody.ship.Get_list_BOT_extra_shipFixtures()[i].destroyFixture(isPlayParticleEffect_and_createExplosions, true);
            }

            shipFixture_Engine.fixtureDestroyed(isPlayParticleEffect_and_createExplosions);

            // With this setting on, losing the engine destroys every body of the ship, not only
            // this block.
            if (GameSettingsManager.getCurrentGameSettings().settings_Ship.IS_DESTROY_ALL_SHIP_PARTS_WHEN_ENGINE_IS_DESTROYED)
            {
                shipBody.ship.destroy_Ship_and_AllBelongingShipBodies();
            }

            // Engine references on the ship and body are cleared after the engine script and
            // optional ship destruction have run, because those steps may still read them.
            shipBody.ship.engineFixture = null;
            shipBody.engineFixture = null;
            // Only the server clears the player's active ship.
            if (NetworkServer.active)
            {
                shipBody.ship.player.setActiveShip(null);
            }
        }
        else if (isThruster)
        {
            shipFixture_Thruster.fixtureDestroyed(isPlayParticleEffect_and_createExplosions);

            // Removes the thruster from the ship-level manager and the body list, so neither keeps
            // a reference to a destroyed block.
            shipBody.ship.ship_Thruster_Manager.remove_ShipFixture_Weapon_from_list(shipFixture_Thruster);
            shipBody.list_thrusterFixtures_on_this_ShipBody.Remove(this);
        }
        else if (isWeapon)
        {
            shipFixture_Weapon.fixtureDestroyed(isPlayParticleEffect_and_createExplosions);

            shipBody.ship.weaponManager.remove_ShipFixture_Weapon_from_list(shipFixture_Weapon);
            shipBody.list_weaponFixtures_on_this_ShipBody.Remove(this);
        }
        else if (isShieldGenerator)
        {
            shipFixture_ShieldGenerator.fixtureDestroyed(isPlayParticleEffect_and_createExplosions);

            shipBody.ship.shieldGeneratorManager.remove_ShipFixture_ShieldGenerator_from_list(shipFixture_ShieldGenerator);
            shipBody.list_shieldGeneratorFixtures_on_this_ShipBody.Remove(this);
        }
        else
        {
            // Plain blocks play the breaking particle effect only when the client setting allows
            // it, the caller asked for effects, and an effect is assigned.
            shipBody.list_normal_shipFixtures_on_this_ShipBody.Remove(this);

            if (ClientSettings.IS_CREATE_SHIPFIXTURE_PARTICLESYSTEM)
            {
                if (isPlayParticleEffect_and_createExplosions && shipBlockBreakingEffect != null)
                {
                    shipBlockBreakingEffect.playParticleEffect(transform.position, transform.rotation);
                }
            }
        }

        // Every fixture type leaves the all-fixtures list, whichever role branch ran above.
        shipBody.list_ALL_shipFixtures_on_this_ShipBody.Remove(this);

        grapplingHookCanAttachToThisGameObject.Destroy_all_attached_grappling_hook_objects();

        // Grid fixtures clear their cell in the body array, the ship's current block array and the
        // ship's fixture array, all at the same row and column.
        if (!is_BOT_extra_fixture)
        {
            StaticMethods.removeBlockFromShipInt2DArray(shipBody.shipBodyInt2DArray, positionInShipArrayY, positionInShipArrayX);
            StaticMethods.removeBlockFromShipInt2DArray(shipBody.ship.shipBlockInt2DArray_current, positionInShipArrayY, positionInShipArrayX);
            shipBody.ship.shipFixtures2DArray[(int)positionInShipArrayY, (int)positionInShipArrayX] = null;
        }

        // The body flag is raised before deactivation, while shipBody is still referenced. The
        // field is not cleared by deactivate_GameObject.
        shipBody.setIsFixtureDestroyedThisFixedUpdate(true);
        // Deactivation comes last because it detaches the transform and disables the colliders
        // that the steps above may still rely on.
        deactivate_GameObject();
    }
    public bool get_isEngine()
    {
        return isEngine;
    }
    public bool get_isThruster()
    {
        return isThruster;
    }
    public bool get_isWeapon()
    {
        return isWeapon;
    }

    public bool get_isShieldGenerator()
    {
        return isShieldGenerator;
    }

    #endregion

    #region OnCollider Functions
    /// <summary>
    /// Server part: an engine entering a capture point or item pickup area registers with it, and
    /// with a race track collider when the ship's player is local. Any fixture hit by a charged
    /// laser beam of a damageable team takes beam damage. Local part: the local player's engine
    /// tells an item pickup area it is inside.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (NetworkServer.active)
        {
            if (isEngine)
            {
                if (collision.gameObject.CompareTag(StaticVariables.tag_CaptureThePoint_Point))
                {
                    collision.gameObject.GetComponentInParent<CaptureThePoint_Point>().addShipFixture_Engine_to_list(shipFixture_Engine);
                }
                else if (collision.gameObject.CompareTag(StaticVariables.tag_ItemPickupCaptureAreaTrigger))
                {
                    collision.gameObject.GetComponentInParent<ItemPickupCaptureArea>().addShipFixture_Engine_to_list(shipFixture_Engine);
                }
                else if (collision.gameObject.CompareTag(StaticVariables.tag_RaceTrackCollider) && shipBody.ship.player.isPlayerLocal())
                {
                    collision.gameObject.GetComponentInParent<RaceTrackCollider>().setCollisionWithShipEngine(this);
                }
            }

            if (collision.gameObject.CompareTag(StaticVariables.tag_Projectile_ChargedLaserBeam))
            {
                Projectile_ChargedLaserBeam projectile_ChargedLaserBeam = collision.gameObject.GetComponent<Projectile_ChargedLaserBeam>();

                if (StaticMethods.Is_damage_target(projectile_ChargedLaserBeam.getProjectileBase().syncVar_teamNumber,
                    shipBody.ship.shipTeamNumber))
                {
                    ulong ownerPlayerID = projectile_ChargedLaserBeam.getProjectileBase().ownerPlayerID;

                    if (shipBody.ship.player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
                    {
                        // A beam hitting a bot ship counts once per body per update, even if it
                        // overlaps several fixtures, because the bot's health is shared across the
                        // drone. Example: beam damage 50 with multiplier 0.5 passes −25.
                        if (!shipBody.Get_list_charged_laser_beam_projectiles_that_hit_shipBody_this_update_BOT_ONLY().Contains(projectile_ChargedLaserBeam))
                        {
                            shipBody.Add_charged_laser_beam_projectiles_that_hit_shipBody_this_update_BOT_ONLY(projectile_ChargedLaserBeam);
                            float damage = GameSettingsManager.getCurrentGameSettings().weapon_ChargedLaserBeam.projectile_beam_damage.value;
                            damage *= GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_entity_drone_damage_multiplier_charged_laser_beam;
                            deal_damage_to_ship_fixture_negative_number(-damage, ownerPlayerID);
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                        // For players there is no per-body check, so every fixture the beam enters
                        // takes the full beam damage.
                        float damage = GameSettingsManager.getCurrentGameSettings().weapon_ChargedLaserBeam.projectile_beam_damage.value;
                        deal_damage_to_ship_fixture_negative_number(-damage, ownerPlayerID);
                    }
                }
            }
            else if (collision.gameObject.CompareTag(StaticVariables.tag_BlackHole_PullCollider))
            {
                BlackHole blackHole = collision.transform.parent.GetComponent<BlackHole>();
            }
        }

        // Local only

        if (isEngine)
        {
            // Runs on every peer, not only the server, so the local client can track its own
            // presence in the pickup area.
            if (collision.gameObject.CompareTag(StaticVariables.tag_ItemPickupCaptureAreaTrigger))
            {
                if (shipBody.ship.player.isPlayerLocal())
                {
                    collision.gameObject.GetComponentInParent<ItemPickupCaptureArea>().setIsLocalShipFixture_Engine_inside_capture_area_localOnly(true);
                }
            }
        }
    }


    /// <summary>
    /// Mirrors the enter handler, except that race track colliders have no exit handling.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Skips exits raised while the scene is unloading, so calls into capture areas are not
        // made as the scene is torn down.
        if (!gameObject.scene.isLoaded)
            return;

        if (NetworkServer.active)
        {
            if (isEngine)
            {
                if (collision.gameObject.CompareTag(StaticVariables.tag_CaptureThePoint_Point))
                {
                    collision.gameObject.GetComponentInParent<CaptureThePoint_Point>().removeShipFixture_Engine_from_list(shipFixture_Engine);
                }
                else if (collision.gameObject.CompareTag(StaticVariables.tag_ItemPickupCaptureAreaTrigger))
                {
                    collision.gameObject.GetComponentInParent<ItemPickupCaptureArea>().removeShipFixture_Engine_from_list(shipFixture_Engine);
                }
            }
        }

        // Local only

        if (isEngine)
        {
            // Clears the local inside-area flag set by the enter handler.
            if (collision.gameObject.CompareTag(StaticVariables.tag_ItemPickupCaptureAreaTrigger))
            {
                if (shipBody.ship.player.isPlayerLocal())
                {
                    collision.gameObject.GetComponentInParent<ItemPickupCaptureArea>().setIsLocalShipFixture_Engine_inside_capture_area_localOnly(false);
                }
            }
        }
    }

    /// <summary>
    /// Black hole damage is applied on every physics step the fixture stays in the damage collider.
    /// The damage constant is already negative.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (NetworkServer.active)
        {
            if (collision.gameObject.CompareTag(StaticVariables.tag_BlackHole_DamageCollider))
            {
                // Ships created in the previous FixedUpdate, or bodies touching their own spawn
                // point, are spared, so a fresh spawn inside a black hole is not hit immediately.
                if (!shipBody.ship.wasShipCreatedPreviousFixedUpdate &&
                    !shipBody.get_is_shipBody_touching_own_shipSpawnPoint())
                {
                    BlackHole blackHole = collision.transform.parent.GetComponent<BlackHole>();
                    ulong blackHoleOwnerPlayerID = blackHole.getOwnerPlayerID();
                    deal_damage_to_ship_fixture_negative_number(BlackHole.STATIC_BlackHole_Damage_negative_number, blackHoleOwnerPlayerID);
                }
            }
        }
    }


    // Collission
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // All collision damage is decided on the server only.
        if (!NetworkServer.active)
            return;

        // In the ship test scene, any collision by the local player's ship while the race timer
        // runs marks the run as not flawless, whatever it hit.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
        {
            if (GameMaster.GM.getGameManager().getRaceTrackManager() != null &&
                GameMaster.GM.getGameManager().getRaceTrackManager().getIsTimerActive() &&
                shipBody.ship.player.isPlayerLocal())
            {
                GameMaster.GM.getGameManager().getRaceTrackManager().setIsRunFlawless(false);
            }
        }

        // Ship-to-ship contacts are damaging only when enabled, and they credit the other ship's
        // player as the attacker.
        if (collision.gameObject.CompareTag(StaticVariables.tag_ShipBody))
        {
            float impactForce = collision.GetImpactForce();

            // The impact must exceed the minimum force scaled by the block's resistance
            // multiplier. Example: minimum 20 and multiplier 1.5 mean only forces above 30 deal
            // damage.
            if (GameSettingsManager.getCurrentGameSettings().settings_Ship.is_enable_Ship_Ship_collision_damage &&
                impactForce > GameSettingsManager.getCurrentGameSettings().settings_Ship.minimumCollisionForceToDamageShipFixture *
                BlockSettings.getBlockCollisionResistanceMultiplier(blockInt / 10))
            {
                // Damage scales linearly with force. Example: max health 100, impact 150 and
                // collissionForceToDealMaxHP 300 give 50.
                damageFromCollision = BlockSettings.getBlockMaxHealth(blockInt / 10) * (impactForce / collissionForceToDealMaxHP);


                // Bot ships ignore collisions with other bot ships entirely, returning before any
                // damage is dealt. Collisions with players are scaled by the bot ship multiplier.
                if (shipBody.ship.player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
                {
                    // Bot ship does not take damage from other bot ship collision

                    ShipBody otherShipBody = collision.gameObject.GetComponent<ShipBody>();
                    if (otherShipBody != null &&
                        otherShipBody.ship != null &&
                        otherShipBody.ship.player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
                    {
                        return;
                    }


                    damageFromCollision *= GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_entity_drone_collision_damage_multiplier_ship;
                }

                // The damage is negated because the damage method expects a negative health
                // change.
                deal_damage_to_ship_fixture_negative_number(-damageFromCollision, collision.gameObject.GetComponent<ShipBody>().ship.player.getSyncVar_playerID());
            }
        }
        else if (collision.collider.gameObject.CompareTag(StaticVariables.tag_SpawnPoint))
        {
            // Spawn point contacts use the same threshold and formula as the branches below. The
            // defined environment ID passes the team check unconditionally.
            float impactForce = collision.GetImpactForce();

            if (impactForce >
                GameSettingsManager.getCurrentGameSettings().settings_Ship.minimumCollisionForceToDamageShipFixture *
                BlockSettings.getBlockCollisionResistanceMultiplier(blockInt / 10))
            {
                damageFromCollision = BlockSettings.getBlockMaxHealth(blockInt / 10) * (impactForce / collissionForceToDealMaxHP);

                if (shipBody.ship.player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
                {
                    damageFromCollision *= GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_entity_drone_collision_damage_multiplier_terrain;
                }


                deal_damage_to_ship_fixture_negative_number(-damageFromCollision, (ulong)Enum_Player_IDs.ENVIROMENT_SEMI_STATIC);
            }
        }
        else if (collision.collider.gameObject.CompareTag(StaticVariables.tag_SpawnAreaShield))
        {
            // Spawn area shield contacts differ from spawn points only in the environment ID
            // credited.
            float impactForce = collision.GetImpactForce();

            if (impactForce >
                GameSettingsManager.getCurrentGameSettings().settings_Ship.minimumCollisionForceToDamageShipFixture *
                BlockSettings.getBlockCollisionResistanceMultiplier(blockInt / 10))
            {
                damageFromCollision = BlockSettings.getBlockMaxHealth(blockInt / 10) * (impactForce / collissionForceToDealMaxHP);

                if (shipBody.ship.player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
                {
                    damageFromCollision *= GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_entity_drone_collision_damage_multiplier_terrain;
                }


                deal_damage_to_ship_fixture_negative_number(-damageFromCollision, (ulong)Enum_Player_IDs.ENVIROMENT_SEMI_STATIC__DAMAGE);
            }
        }
        else if (collision.collider.gameObject.CompareTag(StaticVariables.tag_DynamicTerrain))
        {
            //to find out why ship destroyed
            if (GameMaster.isDevTesting && DevTestingManager.IS_DEBUG_BREAK_WHEN_SHIP_COLLIDES_WITH_TERRAIN)
            {
                // Pauses the editor on terrain contact when dev testing and this debug switch are
                // both on.
                Debug.Break();
            }

            float impactForce = collision.GetImpactForce();

            if (impactForce >
                GameSettingsManager.getCurrentGameSettings().settings_Ship.minimumCollisionForceToDamageShipFixture *
                BlockSettings.getBlockCollisionResistanceMultiplier(blockInt / 10))
            {
                damageFromCollision = BlockSettings.getBlockMaxHealth(blockInt / 10) * (impactForce / collissionForceToDealMaxHP);

                if (shipBody.ship.player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
                {
                    damageFromCollision *= GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_entity_drone_collision_damage_multiplier_terrain;

                    // A bot hitting dynamic terrain at or above the threshold force takes damage
                    // equal to the drone's entire current health.
                    if (impactForce >= GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_destroy_when_terrain_collision_force_exceeds_treshold)
                    {
                        damageFromCollision = shipBody.ship.Get_Bot_Entity_Drone().Get_Bot_Entity_Drone_Health_Manager().Get_current_health();
                    }
                }

                deal_damage_to_ship_fixture_negative_number(-damageFromCollision, (ulong)Enum_Player_IDs.ENVIROMENT_STATIC);
            }
        }
        else if (collision.collider.gameObject.CompareTag(StaticVariables.tag_StaticTerrain))
        {
            // Static terrain uses the standard formula, with the terrain multiplier for bots.
            float impactForce = collision.GetImpactForce();

            if (impactForce >
                GameSettingsManager.getCurrentGameSettings().settings_Ship.minimumCollisionForceToDamageShipFixture *
                BlockSettings.getBlockCollisionResistanceMultiplier(blockInt / 10))
            {
                damageFromCollision = BlockSettings.getBlockMaxHealth(blockInt / 10) * (impactForce / collissionForceToDealMaxHP);

                if (shipBody.ship.player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
                {
                    damageFromCollision *= GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_entity_drone_collision_damage_multiplier_terrain;
                }

                deal_damage_to_ship_fixture_negative_number(-damageFromCollision, (ulong)Enum_Player_IDs.ENVIROMENT_STATIC);
            }
        }
        else if (collision.collider.gameObject.CompareTag(StaticVariables.tag_SpawnArea))
        {
            // Spawn area contacts are credited to the static environment ID, like terrain.
            float impactForce = collision.GetImpactForce();

            if (impactForce >
                GameSettingsManager.getCurrentGameSettings().settings_Ship.minimumCollisionForceToDamageShipFixture *
                BlockSettings.getBlockCollisionResistanceMultiplier(blockInt / 10))
            {
                damageFromCollision = BlockSettings.getBlockMaxHealth(blockInt / 10) * (impactForce / collissionForceToDealMaxHP);

                if (shipBody.ship.player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
                {
                    damageFromCollision *= GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_entity_drone_collision_damage_multiplier_terrain;
                }

                deal_damage_to_ship_fixture_negative_number(-damageFromCollision, (ulong)Enum_Player_IDs.ENVIROMENT_STATIC);
            }
        }
        else if (collision.collider.gameObject.CompareTag(StaticVariables.tag_Terrain_OuterMapBorder))
        {
            // The outer map border destroys the whole body regardless of impact force. The
            // isDestroyed check avoids a second destruction when several fixtures touch the
            // border.
            if (shipBody != null && !shipBody.isDestroyed)
            {
                Debug.Log("DESTROY SHIP BODY!");
                shipBody.destroyShipBody(shipBody.ship.isPlayFixtureDestroyedParticleEffectsAndExplosions());
            }
        }
    }


    private void OnCollisionExit2D(Collision2D collisionInfo)
    {

    }

    #endregion

    #region Health Funtions
    /// <summary>
    /// changeInHealth is expected to be negative. Bot ships route it to the drone's shared health
    /// manager and leave this fixture's health untouched. For other ships the team rule decides
    /// whether it applies, and a lethal hit first records who caused it on the ship.
    /// </summary>
    public void deal_damage_to_ship_fixture_negative_number(float changeInHealth, ulong takingDamageFromPlayerID)
    {
        if (shipBody.ship.player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
        {
            shipBody.ship.Get_Bot_Entity_Drone().Get_Bot_Entity_Drone_Health_Manager().Deal_Damage_to_Bot(changeInHealth, takingDamageFromPlayerID);
        }
        else if (static_getIsTakeDamage_from_player(shipBody.ship.shipTeamNumber, takingDamageFromPlayerID))
        {
            // The lethal check is made before the change is applied, so attribution is stored
            // before setHealthRelative can destroy the fixture.
            if (health + changeInHealth <= 0)
            {
                shipBody.ship.playerID_of_PlayerOrEnviroment_that_last_destroyed_a_ShipFixture_on_Main_ShipBody = takingDamageFromPlayerID;

                if (isEngine)
                {
                    shipBody.ship.playerID_of_PlayerOrEnviroment_that_destroyed_EngineFixture_on_Main_ShipBody = takingDamageFromPlayerID;
                }


                // Environment IDs are defined members of Enum_Player_IDs and skip the player
                // lookup, since they belong to no team.
                if (System.Enum.IsDefined(typeof(Enum_Player_IDs), takingDamageFromPlayerID))
                {
                }
                else
                {
                    // Linear search over the players list. The break below stops at the first
                    // player with a matching ID.
                    for (int i = 0; i < GameMaster.GM.getGameManager().playerManager.getList_Players().Count; i++)
                    {
                        if (GameMaster.GM.getGameManager().playerManager.getList_Players()[i].getSyncVar_playerID() == takingDamageFromPlayerID)
                        {
                            // A hit from an enemy team records the attacker for this update.
                            // Thruster losses are recorded separately, but only on the main body.
                            if (GameMaster.GM.getGameManager().playerManager.getList_Players()[i].getTeamNumber() != shipBody.ship.player.getTeamNumber())
                            {
                                shipBody.ship.playerID_of_last_enemy_player_that_destroyed_a_ShipFixture_on_Main_ShipBody_this_update = takingDamageFromPlayerID;

                                if (isThruster)
                                {
                                    if (shipBody.isMainShipBody)
                                    {
                                        shipBody.ship.playerID_of_last_enemy_player_that_destroyed_a_ThrusterFixture_on_Main_ShipBody_this_update = takingDamageFromPlayerID;
                                    }
                                }
                            }
                            else
                            {
                                // Self-inflicted losses record nothing further. A teammate
                                // destroying the engine triggers the killed-by-a-teammate
                                // achievement check for the victim.
                                if (takingDamageFromPlayerID == shipBody.ship.player.getSyncVar_playerID())
                                {
                                    // Player was killed by self, dont do anything
                                }
                                else
                                {
                                    // Player was killed by teammate, give achievement

                                    if (isEngine)
                                    {
                                        GameMaster.GM.getSteamManager().getAchievementManager().getAchievementChecker().
                                            CheckAchievement_GET_KILLED_BY_A_TEAMMATE(shipBody.ship.player.getSyncVar_playerID());
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
            }

            // Applied even when the player lookup found nobody, since the team rule already
            // allowed the damage.
            setHealthRelative(changeInHealth);
        }
    }

    /// <summary>
    /// Client-side counterpart of the state changes in setHealthRelative. It writes the ship array
    /// and sprite only when the state actually changes, and it does not raise the packet flag.
    /// </summary>
    public void setHealth_DamagedState_from_server(byte new_damagedState)
    {
        if ((byte)damagedState != new_damagedState)
        {
            damagedState = (ENUM_ShipFixture_DamagedState)new_damagedState;
            shipBody.ship.byte2DArray_ShipFixtures_Health_DamagedStatus[(int)positionInShipArrayY, (int)positionInShipArrayX] = (byte)damagedState;
            setSprite(damagedState);
        }
    }

    /// <summary>
    /// Checks the most severe threshold first, so the lowest matching band wins. Example: maxHealth
    /// 200 and health 50 give 25%, which is Heavily_Damaged if the damaged3 threshold is 30. Each
    /// new state sets the sprite, raises the ship's packet flag and writes the ship array. No
    /// branch sets No_Damage, so health rising above every threshold keeps the last state.
    /// </summary>
    public void setHealthRelative(float changeInHealth)
    {
        health += changeInHealth;

        if (health <= 0)
        {
            destroyFixture(shipBody.ship.isPlayFixtureDestroyedParticleEffectsAndExplosions(), false);
        }
        else if (((health / maxHealth) * 100f) < GameSettingsManager.getCurrentGameSettings().settings_Ship.shipFixture_sprite_damaged3_threshold)
        {
            if (damagedState != ENUM_ShipFixture_DamagedState.Heavily_Damaged)
            {
                damagedState = ENUM_ShipFixture_DamagedState.Heavily_Damaged;
                setSprite(damagedState);
                shipBody.ship.setHas_any_shipBlocks_changed_damaged_status_since_last_packet_sent(true);
                shipBody.ship.byte2DArray_ShipFixtures_Health_DamagedStatus[(int)positionInShipArrayY, (int)positionInShipArrayX] = (byte)damagedState;
            }
        }
        else if (((health / maxHealth) * 100f) < GameSettingsManager.getCurrentGameSettings().settings_Ship.shipFixture_sprite_damaged2_threshold)
        {
            if (damagedState != ENUM_ShipFixture_DamagedState.Medium_Damaged)
            {
                damagedState = ENUM_ShipFixture_DamagedState.Medium_Damaged;
                setSprite(damagedState);
                shipBody.ship.setHas_any_shipBlocks_changed_damaged_status_since_last_packet_sent(true);
                shipBody.ship.byte2DArray_ShipFixtures_Health_DamagedStatus[(int)positionInShipArrayY, (int)positionInShipArrayX] = (byte)damagedState;
            }
        }
        else if (((health / maxHealth) * 100f) < GameSettingsManager.getCurrentGameSettings().settings_Ship.shipFixture_sprite_damaged1_threshold)
        {
            if (damagedState != ENUM_ShipFixture_DamagedState.Lightly_Damaged)
            {
                damagedState = ENUM_ShipFixture_DamagedState.Lightly_Damaged;
                setSprite(damagedState);
                shipBody.ship.setHas_any_shipBlocks_changed_damaged_status_since_last_packet_sent(true);
                shipBody.ship.byte2DArray_ShipFixtures_Health_DamagedStatus[(int)positionInShipArrayY, (int)positionInShipArrayX] = (byte)damagedState;
            }
        }
    }

    /// <summary>
    /// Byte form of the state, matching what is stored in the ship's damaged-status array.
    /// </summary>
    public byte getBlockDamagedState()
    {
        return (byte)damagedState;
    }

    /// <summary>
    /// Asks the ship's texture resolver for the sprite of this block type, damage state and grid
    /// cell, using the ship's variant seed, and applies its sprite and flips. When there is no ship
    /// or the resolver is not built, the sprite is cleared instead. The mask is refreshed only
    /// after a successful lookup.
    /// </summary>
    public void setSprite(ENUM_ShipFixture_DamagedState shipFixture_DamagedState)
    {
        // The renderer is fetched lazily, because this can run before Awake has cached it. Without
        // a renderer there is nothing to draw.
        if (cachedSpriteRenderer == null)
        {
            cachedSpriteRenderer = GetComponent<SpriteRenderer>();
            if (cachedSpriteRenderer == null)
            {
                return;
            }
        }

        if (shipBody == null ||
            shipBody.ship == null)
        {
            cachedSpriteRenderer.sprite = null;
            cachedSpriteRenderer.flipX = false;
            cachedSpriteRenderer.flipY = false;
            return;
        }

        // The same seed, block and cell give the same selection, so sprite choices depend only on
        // these inputs.
        int variantSeed = shipBody.ship.GetShipVariantSeed();

        pelverio.SpacecraftTextureResolver resolver = GameMaster.GM.Get_SpacecraftTexture_Manager().Get_SpacecraftTextureResolver();

        if (resolver == null || !resolver.GetIsBuilt())
        {
            cachedSpriteRenderer.sprite = null;
            cachedSpriteRenderer.flipX = false;
            cachedSpriteRenderer.flipY = false;
            return;
        }

        // Passed to the resolver as false here.
        bool hasFrontSideWeapon = false;

        pelverio.STRUCT_SpacecraftSpriteSelection selection = resolver.GetSpriteSelectionForShipCell(
            blockInt,
            shipFixture_DamagedState,
            variantSeed,
            positionInShipArrayX,
            positionInShipArrayY,
            hasFrontSideWeapon);

        cachedSpriteRenderer.sprite = selection.Sprite;
        cachedSpriteRenderer.flipX = selection.FlipX;
        cachedSpriteRenderer.flipY = selection.FlipY;

        this.setSpriteToSpriteMask();
    }


    /// <summary>
    /// Defined environment IDs always deal damage, and so does any player when friendly fire is on.
    /// Otherwise only a known player on the same team is refused. Unknown IDs deal damage. Example:
    /// with friendly fire off, a teammate's ID returns false and an enemy's returns true.
    /// </summary>
    public static bool static_getIsTakeDamage_from_player(short shipTeamNumber, ulong takingDamageFromPlayerID)
    {
        if (System.Enum.IsDefined(typeof(Enum_Player_IDs), takingDamageFromPlayerID))
        {
            return true;
        }
        else
        {
            if (GameSettingsManager.getCurrentGameSettings().isFriendlyFireEnabled)
            {
                return true;
            }
            else
            {
                if (GameMaster.GM.getGameManager().playerManager.dictionary_PlayerID_Player.
                    TryGetValue(takingDamageFromPlayerID, out Player takingDamageFromPlayer))
                {
                    if (shipTeamNumber == takingDamageFromPlayer.getTeamNumber())
                    {
                        return false;
                    }
                }
            }
        }



        return true;
    }

    #endregion

    #region SpriteMask

    /// <summary>
    /// Copies the renderer's sprite to the mask.
    /// </summary>
    private void setSpriteToSpriteMask()
    {
        if (spriteMask == null) return; // FEATURE FLAG

        if (cachedSpriteRenderer == null)
        {
            cachedSpriteRenderer = GetComponent<SpriteRenderer>();
            if (cachedSpriteRenderer == null) return;
        }

        spriteMask.sprite = cachedSpriteRenderer.sprite;

        // When the mask has its own transform, flips are mirrored through its local scale, for
        // example flipX gives scale (−1, 1, 1). When it shares the block's transform, the scale is
        // left alone, because changing it would flip the whole block.
        if (spriteMask.transform != transform)
        {
            float scaleX = cachedSpriteRenderer.flipX ? -1f : 1f;
            float scaleY = cachedSpriteRenderer.flipY ? -1f : 1f;
            spriteMask.transform.localScale = new Vector3(scaleX, scaleY, 1f);
        }
    }

    /// <summary>
    /// Example: a sortingOrder of 10 gives front 10 and back 9, so within its layer range the mask
    /// affects only renderers at sorting order 10.
    /// </summary>
    public void setSpriteMaskSortingOrder(int sortingOrder)
    {
        if (spriteMask == null) return; // FEATURE FLAG
        spriteMask.frontSortingOrder = sortingOrder;
        spriteMask.backSortingOrder = sortingOrder - 1;
    }

    #endregion

    #region Get Functions

    public BoxCollider2D getBoxCollider2D_1()
    {
        return boxCollider2D_1;
    }
    public BoxCollider2D getBoxCollider2D_2()
    {
        return boxCollider2D_2;
    }
    public PolygonCollider2D getPolygonCollider2D()
    {
        return polygonCollider2D;
    }

    /// <summary>
    /// Also reset to false by OnEnable, so it must be set after the object is enabled.
    /// </summary>
    public void Set_is_BOT_extra_fixture(bool is_BOT_extra_fixture)
    {
        this.is_BOT_extra_fixture = is_BOT_extra_fixture;
    }
    public bool Get_is_BOT_extra_fixture()
    {
        return is_BOT_extra_fixture;
    }

    #endregion

}
