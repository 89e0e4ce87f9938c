/*
 * Models one separately simulated piece of a block-built ship. A grid of block codes marks which
 * cells of the owning ship's fixture grid belong to this piece. checkShipBodyIntArray rescans that
 * grid to rebuild the per-kind fixture lists, the engine link, drag and mass settings, achievement
 * checks and, on the server, the outermost fixtures; if no non-filler cell remains, it destroys
 * the body. setThrustersPowerDirection gives each thruster its movement and rotation roles from
 * the last digit of its block code and its offset from the center of mass, driven by two need
 * flags. On the server, FixedUpdate runs the black-hole pull check unless the body is touching its
 * owner's spawn point.
 */
using System.Collections.Generic;
using Mirror;
using pelverio;
using Pathfinding;
using UnityEngine;

/// <summary>
/// Unity component attached next to a Rigidbody2D; it stays in the owning ship's list of bodies
/// until destroyShipBody removes it.
/// </summary>
public class ShipBody : MonoBehaviour
{
    [Header("OTHER")]
    [SerializeField]
    public ShipBody_Networked shipBody_Networked;

    /// <summary>
    /// Owner whose shipFixtures2DArray is indexed with the same [row, column] as
    /// shipBodyInt2DArray, so a non-empty cell here names the fixture at the same cell there.
    /// </summary>
    public Ship ship;

    public Rigidbody2D rigidBody;

    /// <summary>
    /// Set by a scan that finds the main engine block; it selects main-body drag, achievement
    /// checks and the mine-deployer limit.
    /// </summary>
    public bool isMainShipBody;
    public bool isCanMove;
    public bool isDestroyed;

    public bool isContainingWeapon;
    public bool isContainingThruster;
    public bool isContainingShieldGenerator;

    /// <summary>
    /// Cells equal to BlockSettings.empty are not part of this body. Any other cell holds a block
    /// code, and integer division by 10 gives the block id that the scan compares against
    /// BlockSettings.
    /// </summary>
    public short[,] shipBodyInt2DArray;

    /// <summary>
    /// Fixture at the cell holding the main engine block, or null when this body has none; with
    /// null, the spawn-point touch test reports not touching.
    /// </summary>
    public ShipFixture engineFixture;
    // https://en.wikipedia.org/wiki/Free_body_diagram

    public List<ShipFixture> list_ALL_shipFixtures_on_this_ShipBody;
    public List<ShipFixture> list_normal_shipFixtures_on_this_ShipBody; // ships fixtures that arn't engines, thrusters, or hardpoints

    /// <summary>
    /// Cleared and refilled on every scan with both big and small thrusters; the power-off and
    /// direction methods iterate it.
    /// </summary>
    public List<ShipFixture> list_thrusterFixtures_on_this_ShipBody;
    public List<ShipFixture> list_weaponFixtures_on_this_ShipBody;
    /// <summary>
    /// For bot drones this also holds the ship's extra shield-generator fixtures that are neither
    /// null nor destroyed, even though they are not in the grid.
    /// </summary>
    public List<ShipFixture> list_shieldGeneratorFixtures_on_this_ShipBody;

    /// <summary>
    /// Stays -1 until a scan with isSetShipBodyNumber runs; it is then taken from the first
    /// non-empty cell in row-major order.
    /// </summary>
    private int shipBodyNumber = -1;

    public bool isFixtureDestroyedThisFixedUpdate = false;

    /// <summary>
    /// Two flags form a request that can last for two passes; setThrustersPowerDirection clears the
    /// after-fixed-update flag first and only clears the main flag on the next pass.
    /// </summary>
    public bool isNeedUpdateThrusterPowerDirections = true;
    public bool isNeedUpdateThrusterPowerDirectionsAfterFixedUpdate = true;

    public bool isShipBodyPoweredByEngine = false;
    public bool isShipBodyPoweredByOther = false;

    public float shipBodyThrusterPowerMultiplier = 1.0f;

    [SerializeField]
    public short numberOfShipFixturesInShipBody = 0;
    [SerializeField]
    public bool hasSetShipBody_Networked = false;

    [SerializeField]
    private BlackHole_Pull_RigidBody blackHole_Pull_RigidBody;

    [SerializeField]
    private ShipBody_MaskedSpritesManager shipBody_MaskedSpritesManager;

    /// <summary>
    /// Created lazily, and only when a bot drone's scan finds the main engine; for any other body
    /// it stays null, so the Add and Get accessors must be used only for bot drone main bodies.
    /// </summary>
    private List<Projectile_ChargedLaserBeam> list_charged_laser_beam_projectiles_that_hit_shipBody_this_update_BOT_ONLY;

    /// <summary>
    /// Ensures that list is created once, so later rescans keep any projectiles already recorded.
    /// </summary>
    private bool has_created_bot_stuff = false;

    /// <summary>
    /// The initial true is what the getter reports before the first touch test runs; every test
    /// first resets it to false.
    /// </summary>
    private bool is_shipBody_touching_own_shipSpawnPoint = true;

    public void setIsFixtureDestroyedThisFixedUpdate(bool isFixtureDestroyedThisFixedUpdate)
    {
        this.isFixtureDestroyedThisFixedUpdate = isFixtureDestroyedThisFixedUpdate;
    }

    /// <summary>
    /// Lists are created here so that scans, Clear calls and getters never meet null lists. The
    /// rigidbody is cached from this same GameObject.
    /// </summary>
    private void Awake()
    {
        this.list_ALL_shipFixtures_on_this_ShipBody = new List<ShipFixture>();
        this.list_normal_shipFixtures_on_this_ShipBody = new List<ShipFixture>();
        this.list_thrusterFixtures_on_this_ShipBody = new List<ShipFixture>();
        this.list_weaponFixtures_on_this_ShipBody = new List<ShipFixture>();
        this.list_shieldGeneratorFixtures_on_this_ShipBody = new List<ShipFixture>();

        this.rigidBody = transform.GetComponent<Rigidbody2D>();

        this.list_outermost_shipFixtures = new List<ShipFixture>();
    }

    private void FixedUpdate()
    {
        // SET SHIPBODY TO CENTER OF PARENT
        if (hasSetShipBody_Networked)
        {
            // Resetting local position and copying the parent rotation on every physics step keeps
            // this child transform at its parent's origin and facing.
            transform.localPosition = new Vector2(0.0f, 0.0f);

            transform.rotation = transform.parent.rotation;
        }

        // Black-hole pulling and the bot projectile list are handled only by the server.
        if (NetworkServer.active)
        {
            if (shouldBlackHolesAffectShipBody())
            {
                blackHole_Pull_RigidBody.update_check_if_being_pulled_by_BlackHoles();

                // The bot hit list is emptied here only on steps where the black-hole check ran.
                if (has_created_bot_stuff)
                {
                    if (list_charged_laser_beam_projectiles_that_hit_shipBody_this_update_BOT_ONLY.Count > 0)
                    {
                        list_charged_laser_beam_projectiles_that_hit_shipBody_this_update_BOT_ONLY.Clear();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns false when the ship is gone, the ship is not yet in play, or the body touches its
    /// own spawn point. The touch flag is refreshed as a side effect, so
    /// get_is_shipBody_touching_own_shipSpawnPoint stays current for callers.
    /// </summary>
    private bool shouldBlackHolesAffectShipBody()
    {
        // Need this if statement. Ship changes to NULL when player is destroyed.
        if (ship == null || !ship.getSyncVar_hasShipBeenCreatedAndIsInPlay_OnServer())
        {
            return false;
        }

        update_check_if_touching_own_shipSpawnPoint();
        if (is_shipBody_touching_own_shipSpawnPoint)
        {
            return false;
        }

        return true;
    }

    private Vector2 closestPoint_to_own_shipSpawnPoint;

    /// <summary>
    /// Uses a two-stage test. A cheap distance from engine to spawn center beyond three radii exits
    /// early; otherwise Rigidbody2D.ClosestPoint finds the body's nearest collider point, which
    /// counts as touching when it lies inside one radius. Example with radius 2: an engine 7 away
    /// exits at the first test; an engine 5 away whose closest point is 1.5 from the center sets
    /// touching. A disabled spawn collider means not touching.
    /// </summary>
    public void update_check_if_touching_own_shipSpawnPoint()
    {
        is_shipBody_touching_own_shipSpawnPoint = false;

        if (engineFixture == null)
            return;

        if (!ship.player.shipSpawnPoint.get_collider_shipSpawnPoint().enabled)
            return;

        if (Vector2.Distance(engineFixture.transform.position, ship.player.shipSpawnPoint.transform.position) > ship.player.shipSpawnPoint.get_collider_shipSpawnPoint().radius * 3)
            return;

        // Cached as a field rather than a local; only the distance check below reads it.
        closestPoint_to_own_shipSpawnPoint = rigidBody.ClosestPoint(ship.player.shipSpawnPoint.transform.position);

        if (Vector2.Distance(closestPoint_to_own_shipSpawnPoint, ship.player.shipSpawnPoint.transform.position) < ship.player.shipSpawnPoint.get_collider_shipSpawnPoint().radius)
        {
            is_shipBody_touching_own_shipSpawnPoint = true;
        }
    }

    /// <summary>
    /// Rebuilds all derived state of this body from shipBodyInt2DArray in one row-major pass,
    /// classifying each cell by its block id. It then applies bot extras, power, weapon visuals and
    /// physics settings, or destroys the body when no counted fixture remains. isSetShipBodyNumber
    /// controls whether the first non-empty cell renumbers the body.
    /// </summary>
    public void checkShipBodyIntArray(bool isSetShipBodyNumber)
    {
        // Flags, counters and lists are reset before the rescan so fixtures that left the grid do
        // not linger from the previous scan.
        this.isMainShipBody = false;

        this.engineFixture = null;
        this.isContainingThruster = false;
        this.isContainingWeapon = false;

        isShipBodyPoweredByEngine = false;

        int shipBodyNumberToSet = -1;

        this.numberOfShipFixturesInShipBody = 0;

        this.list_ALL_shipFixtures_on_this_ShipBody.Clear();

        this.list_thrusterFixtures_on_this_ShipBody.Clear();
        this.list_weaponFixtures_on_this_ShipBody.Clear();
        this.list_shieldGeneratorFixtures_on_this_ShipBody.Clear();

        // Each outermost search latches on its first hit, so its found flag must be cleared before
        // the loop or it would keep the previous scan's fixture.
        reset_found_outermost_ship_fixture_bools();

        // i walks rows (dimension 0) and j walks columns (dimension 1).
        for (int i = 0; i < this.shipBodyInt2DArray.GetLength(0); i++)
        {
            for (int j = 0; j < this.shipBodyInt2DArray.GetLength(1); j++)
            {
                if (NetworkServer.active)
                {
                    // The eight outermost searches advance together, one step per cell visited,
                    // each reading the grid from its own corner and order.
                    Check_for_and_set_outermost_ship_fixtures_SERVER_ONLY(i, j, this.shipBodyInt2DArray.GetLength(0), this.shipBodyInt2DArray.GetLength(1));
                }

                if (this.shipBodyInt2DArray[i, j] != BlockSettings.empty)
                // only if shipFixture AT i,j isnt null !!!IMPORTANT!!! don't want engine fixtures if they are null. otherwise they would appear to be on the shipbody
                {
                    // Filler ids are left out of the count and the ALL list, but a filler cell
                    // still takes part in the body-number check below.
                    if (!BlockSettings.isBlockIDFillerBlock(this.shipBodyInt2DArray[i, j] / 10))
                    {
                        this.numberOfShipFixturesInShipBody++;
                        this.list_ALL_shipFixtures_on_this_ShipBody.Add(this.ship.shipFixtures2DArray[i, j]);
                    }

                    // SHIP BODY NUMBER
                    if (isSetShipBodyNumber)
                    {
                        // Only the first non-empty cell of this scan, filler or not, sets the
                        // number; later cells see shipBodyNumberToSet already set.
                        if (shipBodyNumberToSet == -1)
                        {
                            shipBodyNumberToSet = StaticMethods.getShipBodyNumber(i, j);
                            this.setShipBodyNumber(shipBodyNumberToSet);
                        }
                    }

                    // SHIP FIXTURES //

                    // ENGINE //
                    if (this.shipBodyInt2DArray[i, j] / 10 == BlockSettings.bigEngine_topLeft_main)
                    {
                        // Finding the main engine marks this as the main body, registers it with
                        // the ship and counts it as powered. A bot drone also gets its hit list
                        // the first time.
                        this.isMainShipBody = true;
                        this.ship.Set_Main_ShipBody(this);
                        this.engineFixture = this.ship.shipFixtures2DArray[i, j];
                        isShipBodyPoweredByEngine = true;

                        if (ship.player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
                        {
                            if (ship.player.Get_BOT_Entity_Type() == ENUM_BOT_ENTITY_TYPE.BOT_ENTITY_DRONE)
                            {
                                if (!has_created_bot_stuff)
                                {
                                    list_charged_laser_beam_projectiles_that_hit_shipBody_this_update_BOT_ONLY = new List<Projectile_ChargedLaserBeam>();

                                    has_created_bot_stuff = true;
                                }
                            }
                        }
                    }
                    // THRUSTER //
                    else if (this.shipBodyInt2DArray[i, j] / 10 == BlockSettings.bigThruster_baseLeft_main
                        || this.shipBodyInt2DArray[i, j] / 10 == BlockSettings.smallThruster)
                    {
                        // The else-if chain gives each cell at most one kind, with the engine
                        // tested first. A thruster also requests a direction recompute so new
                        // thrusters get their roles.
                        this.isContainingThruster = true;
                        this.list_thrusterFixtures_on_this_ShipBody.Add(this.ship.shipFixtures2DArray[i, j]);
                        setNeedSetThrusterPowerDirection(true);
                    }
                    // WEAPON //
                    else if (this.shipBodyInt2DArray[i, j] / 10 == BlockSettings.weaponSlot_sideMounted_left_topLeft_main
                        || this.shipBodyInt2DArray[i, j] / 10 == BlockSettings.weaponSlot_sideMounted_right_topLeft_main
                        || this.shipBodyInt2DArray[i, j] / 10 == BlockSettings.weaponSlot_topMounted_topLeft_main)
                    {
                        this.isContainingWeapon = true;
                        this.list_weaponFixtures_on_this_ShipBody.Add(this.ship.shipFixtures2DArray[i, j]);
                    }
                    // SHIELD GENERATOR //
                    else if (this.shipBodyInt2DArray[i, j] / 10 == BlockSettings.shieldGenerator_topLeft_main)
                    {
                        this.isContainingShieldGenerator = true;
                        this.list_shieldGeneratorFixtures_on_this_ShipBody.Add(this.ship.shipFixtures2DArray[i, j]);
                    }
                }
            }
        }

        // Bot drones add shield generators kept outside the grid, skipping null and destroyed
        // entries.
        if (ship.player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
        {
            if (ship.player.Get_BOT_Entity_Type() == ENUM_BOT_ENTITY_TYPE.BOT_ENTITY_DRONE)
            {
                for (int i = 0; i < ship.Get_list_BOT_extra_shipFixtures().Count; i++)
                {
                    if (ship.Get_list_BOT_extra_shipFixtures()[i] == null)
                        continue;

                    if (ship.Get_list_BOT_extra_shipFixtures()[i].isDestroyed)
                        continue;

                    if (ship.Get_list_BOT_extra_shipFixtures()[i].get_isShieldGenerator())
                    {
                        this.isContainingShieldGenerator = true;
                        this.list_shieldGeneratorFixtures_on_this_ShipBody.Add(ship.Get_list_BOT_extra_shipFixtures()[i]);
                    }
                }


                if (NetworkServer.active)
                {
                    // The server applies drone drag here; if this is the main body, the block
                    // further down assigns drag again.
                    rigidBody.drag = GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_entity_drone_rigidBody2d_drag;
                }
            }
        }

        // SHIP BODY IS POWERED BY ENGINE ?
        if (!this.isShipBodyPoweredByEngine)
        {   // TURN THRUSTERS OFF IF NOT POWEREDBYENGINE
            // Thrusters marked as powered by an external source keep their current state.
            noEnginePower_turnAllThrustersPowerOff();
        }

        // Runs on every scan so weapon visuals match the weapons now on this body.
        for (int i = 0; i < this.list_weaponFixtures_on_this_ShipBody.Count; i++)
        {
            this.list_weaponFixtures_on_this_ShipBody[i].shipFixture_Weapon.setDoesHaveWeaponBlockVisuals();
        }

        // need this count check. if i destroy 5 ship fixtures at same time, i get an error up to 4 times. 
        if (this.numberOfShipFixturesInShipBody == 0)
        {
            Debug.Log("DESTROY SHIP BODY!");
            // Zero means every remaining cell is empty or filler; the ship decides whether
            // destruction shows particles and explosions.
            this.destroyShipBody(ship.isPlayFixtureDestroyedParticleEffectsAndExplosions());
        }
        else
        {
            // The main body uses main-body drag settings. A bot main body then overrides them with
            // the bot drag, angular drag and mass settings, and clears its physics material.
            if (this.isMainShipBody)
            {
                rigidBody.drag = GameSettingsManager.getCurrentGameSettings().settings_Ship.ship_linearDrag_MainShipBody;
                rigidBody.angularDrag = GameSettingsManager.getCurrentGameSettings().settings_Ship.ship_angularDrag_MainShipBody;

                if (ship.player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
                {
                    rigidBody.drag = GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_entity_drone_rigidBody2d_drag;
                    rigidBody.angularDrag = GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_entity_drone_rigidBody2d_angularDrag;
                    rigidBody.useAutoMass = GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_entity_drone_rigidBody2d_useAutoMass;
                    rigidBody.mass = GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_entity_drone_rigidBody2d_mass;

                    // With no Rigidbody2D shared material, Unity falls back to each collider's own
                    // material or the global default.
                    rigidBody.sharedMaterial = null;
                }
            }
            else
            {
                rigidBody.drag = GameSettingsManager.getCurrentGameSettings().settings_Ship.ship_linearDrag;
                rigidBody.angularDrag = GameSettingsManager.getCurrentGameSettings().settings_Ship.ship_angularDrag;
            }

            // Runs after drag is set and before the mine-deployer check; it returns at once except
            // on the server for the main body.
            checkForAchievements_after_checkShipBodyIntArray();

            if (isMainShipBody)
            {
                if (NetworkServer.active)
                {
                    // The server enforces the mine-deployer cap. The count text below is updated
                    // on server and clients alike.
                    ship.weaponManager.getShipProjectileManager().Check_max_number_of_projectiles_deployed_and_destroy_oldest_SERVER_ONLY(FinalSettings.weapon_MineDeployer_HE_itemID);
                }

                // For just update text visual, clients AND server
                ship.weaponManager.getShipProjectileManager().Update_max_number_of_projectiles_deployed_and_update_text(FinalSettings.weapon_MineDeployer_HE_itemID, false);
            }

            if (NetworkServer.active)
            {
                // Filled only on the server, from the fixtures latched during this scan.
                add_all_outermost_shipFixtures_to_list();
            }
        }
    }



    /// <summary>
    /// Clears all eight latch flags, four corner and four side, before a new scan.
    /// </summary>
    private void reset_found_outermost_ship_fixture_bools()
    {
        foundTopLeft = false;
        foundTopRight = false;
        foundBottomLeft = false;
        foundBottomRight = false;

        foundLeftMostTop = false;
        foundLeftMostBottom = false;
        foundRightMostTop = false;
        foundRightMostBottom = false;
    }

    /// <summary>
    /// Called once for each (i, j) of the row-major scan. The corner searches mirror the indices:
    /// top-left reads [i, j], top-right mirrors the column, bottom-left mirrors the row and
    /// bottom-right mirrors both. The side searches swap the indices to [j, i] so that i walks
    /// columns. Each latches on its first non-empty, non-filler cell. Example on a 3x3 grid with
    /// only cell (1,2) filled: top-left hits at i=1, j=2; top-right reads [1, 2-j] and hits at i=1,
    /// j=0, and both latch the same fixture.
    /// </summary>
    private void Check_for_and_set_outermost_ship_fixtures_SERVER_ONLY(int i, int j, int rows, int cols)
    {
        if (!foundTopLeft)
        {
            if (this.shipBodyInt2DArray[i, j] != BlockSettings.empty)
            {
                if (!BlockSettings.isBlockIDFillerBlock(this.shipBodyInt2DArray[i, j] / 10))
                {
                    shipFixture_top_left_most_postition = ship.shipFixtures2DArray[i, j];
                    foundTopLeft = true;
                }
            }
        }

        if (!foundTopRight)
        {
            if (this.shipBodyInt2DArray[i, cols - 1 - j] != BlockSettings.empty)
            {
                if (!BlockSettings.isBlockIDFillerBlock(this.shipBodyInt2DArray[i, (cols - 1) - j] / 10))
                {
                    shipFixture_top_right_most_postition = ship.shipFixtures2DArray[i, (cols - 1) - j];
                    foundTopRight = true;
                }
            }
        }

        if (!foundBottomLeft)
        {
            if (this.shipBodyInt2DArray[rows - 1 - i, j] != BlockSettings.empty)
            {
                if (!BlockSettings.isBlockIDFillerBlock(this.shipBodyInt2DArray[(rows - 1) - i, j] / 10))
                {
                    shipFixture_lower_left_most_postition = ship.shipFixtures2DArray[(rows - 1) - i, j];
                    foundBottomLeft = true;
                }
            }
        }

        if (!foundBottomRight)
        {
            if (this.shipBodyInt2DArray[rows - 1 - i, cols - 1 - j] != BlockSettings.empty)
            {
                if (!BlockSettings.isBlockIDFillerBlock(this.shipBodyInt2DArray[(rows - 1) - i, (cols - 1) - j] / 10))
                {
                    shipFixture_lower_right_most_postition = ship.shipFixtures2DArray[(rows - 1) - i, (cols - 1) - j];
                    foundBottomRight = true;
                }
            }
        }

        if (!foundLeftMostTop)
        {
            if (this.shipBodyInt2DArray[j, i] != BlockSettings.empty)
            {
                if (!BlockSettings.isBlockIDFillerBlock(this.shipBodyInt2DArray[j, i] / 10))
                {
                    shipFixture_left_top_most_position = ship.shipFixtures2DArray[j, i];
                    foundLeftMostTop = true;
                }
            }
        }

        if (!foundLeftMostBottom)
        {
            if (this.shipBodyInt2DArray[rows - 1 - j, i] != BlockSettings.empty)
            {
                if (!BlockSettings.isBlockIDFillerBlock(this.shipBodyInt2DArray[(rows - 1) - j, i] / 10))
                {
                    shipFixture_left_lower_most_position = ship.shipFixtures2DArray[(rows - 1) - j, i];
                    foundLeftMostBottom = true;
                }
            }
        }

        if (!foundRightMostTop)
        {
            if (this.shipBodyInt2DArray[j, rows - 1 - i] != BlockSettings.empty)
            {
                if (!BlockSettings.isBlockIDFillerBlock(this.shipBodyInt2DArray[j, (cols - 1) - i] / 10))
                {
                    shipFixture_right_top_most_position = ship.shipFixtures2DArray[j, (cols - 1) - i];
                    foundRightMostTop = true;
                }
            }
        }

        if (!foundRightMostBottom)
        {
            if (this.shipBodyInt2DArray[rows - 1 - j, cols - 1 - i] != BlockSettings.empty)
            {
                if (!BlockSettings.isBlockIDFillerBlock(this.shipBodyInt2DArray[(rows - 1) - j, (cols - 1) - i] / 10))
                {
                    shipFixture_right_lower_most_position = ship.shipFixtures2DArray[(rows - 1) - j, (cols - 1) - i];
                    foundRightMostBottom = true;
                }
            }
        }
    }

    /// <summary>
    /// Fixtures latched by the outermost searches; they are read only when the list is built and by
    /// the debug print.
    /// </summary>
    private ShipFixture shipFixture_top_left_most_postition;
    private ShipFixture shipFixture_top_right_most_postition;
    private ShipFixture shipFixture_lower_left_most_postition;
    private ShipFixture shipFixture_lower_right_most_postition;

    private ShipFixture shipFixture_left_top_most_position;
    private ShipFixture shipFixture_left_lower_most_position;

    private ShipFixture shipFixture_right_top_most_position;
    private ShipFixture shipFixture_right_lower_most_position;

    private bool foundTopLeft = false;
    private bool foundTopRight = false;
    private bool foundBottomLeft = false;
    private bool foundBottomRight = false;

    /// <summary>
    /// The order is fixed as four corners, then left top and bottom, then right top and bottom. One
    /// fixture can fill several slots when a single cell is extreme in several directions.
    /// </summary>
    private void add_all_outermost_shipFixtures_to_list()
    {
        list_outermost_shipFixtures.Clear();

        list_outermost_shipFixtures.Add(shipFixture_top_left_most_postition);
        list_outermost_shipFixtures.Add(shipFixture_top_right_most_postition);
        list_outermost_shipFixtures.Add(shipFixture_lower_left_most_postition);
        list_outermost_shipFixtures.Add(shipFixture_lower_right_most_postition);
        list_outermost_shipFixtures.Add(shipFixture_left_top_most_position);
        list_outermost_shipFixtures.Add(shipFixture_left_lower_most_position);
        list_outermost_shipFixtures.Add(shipFixture_right_top_most_position);
        list_outermost_shipFixtures.Add(shipFixture_right_lower_most_position);
    }

    private List<ShipFixture> list_outermost_shipFixtures;
    /// <summary>
    /// Returns the live list, which is cleared and refilled by each server scan; on clients it
    /// stays empty because it is only filled on the server.
    /// </summary>
    public List<ShipFixture> Get_List_Outermost_ShipFixtures()
    {
        return list_outermost_shipFixtures;
    }

    private bool foundLeftMostTop = false;
    private bool foundLeftMostBottom = false;
    private bool foundRightMostTop = false;
    private bool foundRightMostBottom = false;

    /// <summary>
    /// Passes each fixture's GameObject as the log context so the Unity editor can highlight it
    /// from the console entry.
    /// </summary>
    private void print_outermost_ship_fixtures()
    {
        Debug.Log("[ShipBody] Outermost ship fixtures top left: " + foundTopLeft, shipFixture_top_left_most_postition.gameObject);
        Debug.Log("[ShipBody] Outermost ship fixtures top right: " + foundTopRight, shipFixture_top_right_most_postition.gameObject);
        Debug.Log("[ShipBody] Outermost ship fixtures lower left: " + foundBottomLeft, shipFixture_lower_left_most_postition.gameObject);
        Debug.Log("[ShipBody] Outermost ship fixtures lower right: " + foundBottomRight, shipFixture_lower_right_most_postition.gameObject);

        Debug.Log("[ShipBody] Outermost ship fixtures left top: " + foundLeftMostTop, shipFixture_left_top_most_position.gameObject);
        Debug.Log("[ShipBody] Outermost ship fixtures left bottom: " + foundLeftMostBottom, shipFixture_left_lower_most_position.gameObject);

        Debug.Log("[ShipBody] Outermost ship fixtures right top: " + foundRightMostTop, shipFixture_right_top_most_position.gameObject);
        Debug.Log("[ShipBody] Outermost ship fixtures right bottom: " + foundRightMostBottom, shipFixture_right_lower_most_position.gameObject);
    }

    /// <summary>
    /// Runs only on the server, in a loaded scene other than the test-ship scene, and for the main
    /// body. When no thrusters remain, the last recorded enemy (nonzero id) is credited for
    /// immobilizing the ship, and the owner is checked for losing all thrusters.
    /// </summary>
    private void checkForAchievements_after_checkShipBodyIntArray()
    {
        if (!NetworkServer.active)
            return;

        if (!this.gameObject.scene.isLoaded)
            return;

        if (!this.isMainShipBody)
            return;

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
            return;

        if (this.list_thrusterFixtures_on_this_ShipBody.Count == 0)
        {
            if (this.ship.playerID_of_last_enemy_player_that_destroyed_a_ThrusterFixture_on_Main_ShipBody_this_update != 0)
            {
                GameMaster.GM.getSteamManager().getAchievementManager().getAchievementChecker().CheckAchievement_IMMOBILIZE_ENEMY_SPACECRAFT(this.ship.player.getSyncVar_playerID(), this.ship.playerID_of_last_enemy_player_that_destroyed_a_ThrusterFixture_on_Main_ShipBody_this_update);
            }

            GameMaster.GM.getSteamManager().getAchievementManager().getAchievementChecker().CheckAchievement_LOSE_ALL_THRUSTERS(this.ship.player.getSyncVar_playerID());
        }

        // Cleared on every qualifying scan, even when thrusters remain, so only thruster losses
        // recorded since the previous scan can earn credit.
        this.ship.playerID_of_last_enemy_player_that_destroyed_a_ThrusterFixture_on_Main_ShipBody_this_update = 0;
    }

    /// <summary>
    /// Marks the body destroyed, removes it from the ship's list, destroys the fixture at each
    /// non-empty cell, then has the server destroy the networked counterpart. isDestroyed is set
    /// before the fixture loop, so any call that reaches this method again during that loop returns
    /// at the guard.
    /// </summary>
    public void destroyShipBody(bool isPlayShipFixtureParticleEffects_and_explosions)
    {
        // Destroy all ship fixtures
        // remove shipbody from list in ship class

        Debug.Log("[ShipBody] destroyShipBody shipBodyNumber: " + getShipBodyNumber());
        Debug.Log("[ShipBody] destroyShipBody networked: " + shipBody_Networked);

        // Unity's overloaded equality makes this true for an already destroyed component, even
        // though the reference is not null.
        if (this == null)
            return;

        if (this.gameObject == null)
            return;

        if (this.isDestroyed)
            return;

        this.isDestroyed = true;

        if (this.ship != null)
        {
            this.ship.removeShipBody_from_list_ShipBodies(this);
        }

        // this will cause an error if this.shipBodyInt2DArray gets destroyed. happens with PO_ship
        if (this.shipBodyInt2DArray != null)
        {
            for (int i = 0; i < this.shipBodyInt2DArray.GetLength(0); i++)
            {
                for (int j = 0; j < this.shipBodyInt2DArray.GetLength(1); j++)
                {
                    if (this.shipBodyInt2DArray[i, j] != BlockSettings.empty && this.ship.shipFixtures2DArray[i, j] != null)
                    {
                        this.ship.shipFixtures2DArray[i, j].destroyFixture(isPlayShipFixtureParticleEffects_and_explosions, false);
                    }
                }
            }
        }


        if (NetworkServer.active)
        {
            // Only the server tears down the networked object; clients only destroy their local
            // fixtures.
            shipBody_Networked.destroyShipBody_Networked();
        }
    }

    /// <summary>
    /// Turns off every thruster on this body except those flagged as powered by an external source.
    /// </summary>
    public void noEnginePower_turnAllThrustersPowerOff()
    {
        for (int i = 0; i < this.list_thrusterFixtures_on_this_ShipBody.Count; i++)
        {
            if (!this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.isPoweredOnByExternalPowerSource)
            {
                this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.setPoweredOn(false);
            }
        }
    }

    /// <summary>
    /// True when either the engine flag set by the scan or the other-power flag is set.
    /// </summary>
    public bool isShipBodyPowered()
    {
        if (isShipBodyPoweredByEngine || isShipBodyPoweredByOther)
            return true;

        return false;
    }

    public void setNeedSetThrusterPowerDirection(bool isNeedSetThrusterPowerDirection)
    {
        this.isNeedUpdateThrusterPowerDirections = isNeedSetThrusterPowerDirection;
    }

    /// <summary>
    /// Passing true raises both flags; passing false clears only the after-fixed-update flag and
    /// leaves the main request untouched.
    /// </summary>
    public void setNeedSetThrusterPowerDirectionAfterFixedUpdate(bool isNeedSetThrusterPowerDirection)
    {
        if (isNeedSetThrusterPowerDirection)
        {
            this.isNeedUpdateThrusterPowerDirections = isNeedSetThrusterPowerDirection;

            this.isNeedUpdateThrusterPowerDirectionsAfterFixedUpdate = isNeedSetThrusterPowerDirection;
        }

        if (!isNeedSetThrusterPowerDirection)
        {
            this.isNeedUpdateThrusterPowerDirectionsAfterFixedUpdate = isNeedSetThrusterPowerDirection;
        }
    }

    /// <summary>
    /// Worked trace: with both flags true, the first call clears only the after-fixed-update flag,
    /// so the main flag still asks for a recompute; the second call clears the main flag. Either
    /// way the roles are recomputed on every call. The six role flags are cleared first, so each
    /// thruster ends with at most one movement role and one rotation role.
    /// </summary>
    public void setThrustersPowerDirection()
    {
        if (this.isNeedUpdateThrusterPowerDirectionsAfterFixedUpdate)
        {
            this.setNeedSetThrusterPowerDirectionAfterFixedUpdate(false);
        }
        else
        {
            this.setNeedSetThrusterPowerDirection(false);
        }

        for (int i = 0; i < this.list_thrusterFixtures_on_this_ShipBody.Count; i++)
        {
            this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.isCanPowerForward = false;
            this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.isCanPowerReverse = false;
            this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.isCanPowerStrafeRight = false;
            this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.isCanPowerStrafeLeft = false;
            this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.isCanPowerRotateRight = false;
            this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.isCanPowerRotateLeft = false;

            // The last digit of blockInt picks the movement: 0 forward, 1 strafe right, 2 reverse,
            // 3 strafe left. Any other digit gives no movement role.
            if (this.list_thrusterFixtures_on_this_ShipBody[i].blockInt % 10 == 0)
            {
                this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.isCanPowerForward = true;
            }
            else if (this.list_thrusterFixtures_on_this_ShipBody[i].blockInt % 10 == 1)
            {
                this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.isCanPowerStrafeRight = true;
            }
            else if (this.list_thrusterFixtures_on_this_ShipBody[i].blockInt % 10 == 2)
            {
                this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.isCanPowerReverse = true;
            }
            else if (this.list_thrusterFixtures_on_this_ShipBody[i].blockInt % 10 == 3)
            {
                this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.isCanPowerStrafeLeft = true;
            }

            // Rigidbody2D.centerOfMass is reported in the body's local space, and the difference
            // from the thruster's local position is the lever arm used in the torque tests.
            this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.thrusterPositionFromCenterOfMass.x =
                this.list_thrusterFixtures_on_this_ShipBody[i].transform.localPosition.x - this.GetComponent<Rigidbody2D>().centerOfMass.x;

            this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.thrusterPositionFromCenterOfMass.y =
                this.list_thrusterFixtures_on_this_ShipBody[i].transform.localPosition.y - this.GetComponent<Rigidbody2D>().centerOfMass.y;

            // && binds tighter than ||, so each digit is paired with its own axis test. Offsets
            // within 0.1 of the center of mass give no rotation role. Example: a forward thruster
            // at local x -0.5 with center of mass x 0 has offset -0.5, which is below -0.1, so it
            // can rotate right.
            if (this.list_thrusterFixtures_on_this_ShipBody[i].blockInt % 10 == 0
            && this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.thrusterPositionFromCenterOfMass.x < -0.1f
            || this.list_thrusterFixtures_on_this_ShipBody[i].blockInt % 10 == 1
            && this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.thrusterPositionFromCenterOfMass.y > 0.1f
            || this.list_thrusterFixtures_on_this_ShipBody[i].blockInt % 10 == 2
            && this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.thrusterPositionFromCenterOfMass.x > 0.1f
            || this.list_thrusterFixtures_on_this_ShipBody[i].blockInt % 10 == 3
            && this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.thrusterPositionFromCenterOfMass.y < -0.1f)
            {
                this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.isCanPowerRotateRight = true;
            }
            else if (this.list_thrusterFixtures_on_this_ShipBody[i].blockInt % 10 == 0
            && this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.thrusterPositionFromCenterOfMass.x > 0.1f
            || this.list_thrusterFixtures_on_this_ShipBody[i].blockInt % 10 == 1
            && this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.thrusterPositionFromCenterOfMass.y < -0.1f
            || this.list_thrusterFixtures_on_this_ShipBody[i].blockInt % 10 == 2
            && this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.thrusterPositionFromCenterOfMass.x < -0.1f
            || this.list_thrusterFixtures_on_this_ShipBody[i].blockInt % 10 == 3
            && this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.thrusterPositionFromCenterOfMass.y > 0.1f)
            {
                this.list_thrusterFixtures_on_this_ShipBody[i].shipFixture_Thruster.isCanPowerRotateLeft = true;
            }
        }
    }

    /// <summary>
    /// When the number is unchanged it only logs and returns, with no network call; otherwise the
    /// server forwards the new number.
    /// </summary>
    public void setShipBodyNumber(int newShipBodyNumber)
    {
        Debug.Log("[ShipBody] " + "setShipBodyNumber(). old ship body number: " + getShipBodyNumber() + ", new ship body number: " + newShipBodyNumber);

        if (getShipBodyNumber() == newShipBodyNumber)
        {
            Debug.Log("[ShipBody] " + "Not setting new ship body number: getShipBodyNumber() == newShipBodyNumber");
            return;
        }

        Debug.Log("[ShipBody] " + "setShipBodyNumber = " + newShipBodyNumber);

        this.shipBodyNumber = newShipBodyNumber;

        if (NetworkServer.active)
        {
            shipBody_Networked.setNewShipBodyNumber(newShipBodyNumber);
        }
    }

    /// <summary>
    /// Returns true at the first shield generator that is not null, not destroyed and has health
    /// above zero; an empty list gives false.
    /// </summary>
    public bool Get_is_any_shield_generator_shields_active_on_this_ship_body()
    {
        for (int i = 0; i < list_shieldGeneratorFixtures_on_this_ShipBody.Count; i++)
        {
            if (list_shieldGeneratorFixtures_on_this_ShipBody[i] == null)
                continue;

            if (list_shieldGeneratorFixtures_on_this_ShipBody[i].isDestroyed)
                continue;

            if (list_shieldGeneratorFixtures_on_this_ShipBody[i].shipFixture_ShieldGenerator.shieldGeneratorShield.shield_current_health <= 0)
                continue;

            return true;
        }

        return false;
    }

    public int getShipBodyNumber()
    {
        return this.shipBodyNumber;
    }

    public bool get_is_shipBody_touching_own_shipSpawnPoint()
    {
        return is_shipBody_touching_own_shipSpawnPoint;
    }

    public void transferShipFixturesToAnotherShipBody(ShipBody shipBody)
    {

    }

    public ShipBody_MaskedSpritesManager getShipBody_MaskedSpritesManager()
    {
        return shipBody_MaskedSpritesManager;
    }

    /// <summary>
    /// Skips null entries and weapons that have no grappling hook.
    /// </summary>
    public void Release_All_GrapplingHooks()
    {
        for (int i = 0; i < this.list_weaponFixtures_on_this_ShipBody.Count; i++)
        {
            if (list_weaponFixtures_on_this_ShipBody[i] == null)
                continue;

            if (list_weaponFixtures_on_this_ShipBody[i].shipFixture_Weapon.get_weapon_GrapplingHook() == null)
                continue;

            this.list_weaponFixtures_on_this_ShipBody[i].shipFixture_Weapon.get_weapon_GrapplingHook().ReleaseGrapplingHook();
        }
    }

    /// <summary>
    /// Requires the bot hit list, which only a bot drone main body creates during a scan.
    /// </summary>
    public void Add_charged_laser_beam_projectiles_that_hit_shipBody_this_update_BOT_ONLY(Projectile_ChargedLaserBeam charged_laser_beam)
    {
        list_charged_laser_beam_projectiles_that_hit_shipBody_this_update_BOT_ONLY.Add(charged_laser_beam);
    }
    public List<Projectile_ChargedLaserBeam> Get_list_charged_laser_beam_projectiles_that_hit_shipBody_this_update_BOT_ONLY()
    {
        return list_charged_laser_beam_projectiles_that_hit_shipBody_this_update_BOT_ONLY;
    }

    public void setBodyInMotion()
    {
        Debug.Log("setBodyInMotion()");

        // Rigidbody2D angular velocity is in degrees per second, so this sets a random spin
        // between -2 and 2.
        this.transform.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-2f, 2f);
    }
}
