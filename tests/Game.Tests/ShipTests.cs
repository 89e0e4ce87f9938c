using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Mirror;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 7's jobs on a host: a ship built from a saved block array, a weapon firing, damage that
/// destroys a fixture (the destroyed-fixture packet, and a body that breaks in two), and the
/// self-destruct. Each test builds the match objects the in-game scene would hold, with blank
/// placeholders for the art prefabs.
/// </summary>
public class ShipTests
{
    const ulong PlayerID = 76561190000000001;
    const ulong ShipID = 7001;

    /// <summary>
    /// A 24x24 ship: a reactor (2x2) with a small thruster under each of its lower cells, a
    /// top-mounted weapon slot (2x2) above it, and a line of squares to the right that ends in a
    /// second square group, joined only through [10,14].
    /// </summary>
    static short[,] SavedShipBlocks()
    {
        short[,] blocks = new short[24, 24];
        place2x2(blocks, 10, 10, BlockSettings.bigEngine_topLeft_main);
        place2x2(blocks, 8, 10, BlockSettings.weaponSlot_topMounted_topLeft_main);
        blocks[12, 10] = (short)(BlockSettings.smallThruster * 10);
        blocks[12, 11] = (short)(BlockSettings.smallThruster * 10);
        for (int x = 12; x <= 16; x++)
        {
            blocks[10, x] = (short)(BlockSettings.regular_square * 10);
        }
        blocks[11, 16] = (short)(BlockSettings.regular_square * 10);
        return blocks;
    }

    static void place2x2(short[,] blocks, int y, int x, short mainBlockID)
    {
        blocks[y, x] = (short)(mainBlockID * 10);
        blocks[y, x + 1] = (short)((mainBlockID + 1) * 10);
        blocks[y + 1, x] = (short)((mainBlockID + 2) * 10);
        blocks[y + 1, x + 1] = (short)((mainBlockID + 3) * 10);
    }

    [Fact]
    public void ShipFromSavedBlockArray_HasOneFixturePerBuiltCell()
    {
        using (ShipMatch match = new ShipMatch())
        {
            Ship ship = match.SpawnShip(SavedShipBlocks());

            Assert.True(ship.getHasShipBeenCreatedAndIsReadyToPlay_Locally());
            Assert.Single(ship.getList_ShipBodies());
            ShipBody shipBody = ship.getList_ShipBodies()[0];
            Assert.Same(shipBody, ship.mainShipBody);
            Assert.Equal(10, shipBody.list_ALL_shipFixtures_on_this_ShipBody.Count);
            Assert.True(ship.shipFixtures2DArray[10, 10].get_isEngine());
            Assert.Same(ship.engineFixture, ship.shipFixtures2DArray[10, 10].shipFixture_Engine);
            Assert.True(ship.shipFixtures2DArray[12, 10].get_isThruster());
            Assert.True(ship.shipFixtures2DArray[12, 11].get_isThruster());
            Assert.True(ship.shipFixtures2DArray[8, 10].get_isWeapon());
            Assert.Null(ship.shipFixtures2DArray[10, 11]);
            Assert.Equal(2, shipBody.list_thrusterFixtures_on_this_ShipBody.Count);
            Assert.Single(ship.weaponManager.getList_ShipFixture_Weapons());
        }
    }

    [Fact]
    public void WeaponFixtureFires_CreatesItsProjectileWithOwnerTeamAndIndex_AndUsesOneRound()
    {
        using (ShipMatch match = new ShipMatch())
        {
            Ship ship = match.SpawnShip(SavedShipBlocks());
            match.PutInPlay(ship);
            ShipFixture_Weapon weaponFixture = ship.shipFixtures2DArray[8, 10].shipFixture_Weapon;

            // The server equips the burst laser in weapon slot 0, as Cmd_ChangeWeaponsOnActiveShip does.
            ship.getShip_Systems_Networked().setWeaponFixtureWeaponID(0, FinalSettings.weapon_LaserGun_itemID);
            for (int frame = 0; frame < 600 && !(weaponFixture.get_Selected_Weapon_ID() == FinalSettings.weapon_LaserGun_itemID && weaponFixture.getIsCanFire()); frame++)
            {
                EngineLoop.RunFrames(1);
            }
            Assert.True(weaponFixture.getIsCanFire());
            byte ammoBeforeFiring = weaponFixture.ammoInMagazine;

            weaponFixture.fireWeapon();
            EngineLoop.RunFrames(1);

            Projectile_LaserGun projectile = Assert.Single(ProjectileManager.list_active_projectile_burstLaser);
            Assert.Same(projectile, ProjectileManager.dictionary_Projectile_LaserGun_netID[projectile.getProjectileBase().netId]);
            Assert.Equal(ship.netId, projectile.getProjectileBase().syncVar_ownerShip_netID);
            Assert.Equal((short)ship.shipTeamNumber, projectile.getProjectileBase().syncVar_teamNumber);
            Assert.Equal(0, projectile.getProjectileBase().syncVar_weaponFixtureIndex);
            Assert.Equal(PlayerID, projectile.getProjectileBase().ownerPlayerID);
            Assert.Same(weaponFixture, projectile.getProjectileBase().getShipFixture_Weapon());
            Assert.Equal(ammoBeforeFiring - 1, weaponFixture.ammoInMagazine);
            Assert.Equal(weaponFixture.ammoInMagazine, projectile.getProjectileBase().syncVar_weaponFixture_ammoInMagazineAfterFiring);
        }
    }

    [Fact]
    public void DamagePastHealth_DestroysTheFixture_PacketCarriesThatCell_AndTheBodySplits()
    {
        using (ShipMatch match = new ShipMatch())
        {
            Ship ship = match.SpawnShip(SavedShipBlocks());
            Ship secondShip = match.SpawnShip(SavedShipBlocks());
            ShipFixture joiningSquare = ship.shipFixtures2DArray[10, 14];

            joiningSquare.deal_damage_to_ship_fixture_negative_number(-(joiningSquare.health + 1), (ulong)Enum_Player_IDs.Terrain);

            Assert.True(joiningSquare.isDestroyed);
            Bool_2DArray_Section_Packet_With_ShipNetID packet = ship.updateBool2DArray_destroyedShipFixtures_andGetPacket();
            Assert.Equal(ship.netId, packet.shipNetID);
            Assert.Equal((10, 10, 14, 14), (packet.indexStartY, packet.indexEndY, packet.indexStartX, packet.indexEndX));
            Assert.Equal(1, packet.numberOfBlocks);

            secondShip.destroyShipFixtures_from_Bool2DArray_Section(Bool_Byte_Converter.ConvertByteArray_to_BoolArray(packet.byteArray_containing_boolArray, packet.numberOfBlocks),
                packet.indexStartY, packet.indexEndY, packet.indexStartX, packet.indexEndX);
            Assert.Null(secondShip.shipFixtures2DArray[10, 14]);
            Assert.Equal(9, secondShip.shipFixtures2DArray.Cast<ShipFixture>().Count(shipFixture => shipFixture != null));

            EngineLoop.RunFrames(1);

            foreach (Ship splitShip in new[] { ship, secondShip })
            {
                Assert.Equal(2, splitShip.getList_ShipBodies().Count);
                ShipBody brokenOffBody = splitShip.getList_ShipBodies().Single(shipBody => shipBody != splitShip.mainShipBody);
                Assert.Equal(new[] { splitShip.shipFixtures2DArray[10, 15], splitShip.shipFixtures2DArray[10, 16], splitShip.shipFixtures2DArray[11, 16] },
                    brokenOffBody.list_ALL_shipFixtures_on_this_ShipBody);
                Assert.Same(brokenOffBody, splitShip.shipFixtures2DArray[11, 16].shipBody);
                Assert.Equal(6, splitShip.mainShipBody.list_ALL_shipFixtures_on_this_ShipBody.Count);
            }
        }
    }

    [Fact]
    public void SelfDestruct_SetsItsSyncVar_AndAfterTheCountdown_DestroysTheShipAndItsBodies()
    {
        using (ShipMatch match = new ShipMatch())
        {
            Ship ship = match.SpawnShip(SavedShipBlocks());
            match.PutInPlay(ship);
            ship.shipFixtures2DArray[10, 14].deal_damage_to_ship_fixture_negative_number(-10000f, (ulong)Enum_Player_IDs.Terrain);
            EngineLoop.RunFrames(1);
            ShipBody[] shipBodies = ship.getList_ShipBodies().ToArray();
            Assert.Equal(2, shipBodies.Length);

            ship.getShip_SelfDestruct().setActivateSelfDestructSequence();

            Assert.True(ship.syncVar_hasActivatedSelfDestructSequence);
            Assert.False(ship.mainShipBody.isDestroyed);
            float countdown = GameSettingsManager.getCurrentGameSettings().settings_Ship.ship_self_destruct_sequence_time.value;
            EngineLoop.RunFrames((int)(countdown / EngineLoop.FrameDuration) + 10);

            Assert.False(ship.syncVar_hasActivatedSelfDestructSequence);
            Assert.All(shipBodies, shipBody => Assert.True(shipBody.isDestroyed));
            Assert.True(ship.getIsShipSetToDestroyAllBelongingShipBodies());
            Assert.Null(match.player.getActiveShip());

            EngineLoop.RunFrames((int)(11f / EngineLoop.FrameDuration));
            Assert.True(ship == null);
            Assert.Empty(match.gameManager.shipAndSpawnManager.getDictionary_Ships_netID());
            Assert.Null(match.gameManager.shipAndSpawnManager.getList_Ships_canBeNull()[0]);
        }
    }

    /// <summary>
    /// What the in-game scene holds for a ship on a host: the GameMaster with the weapon library,
    /// the game manager with its ship and player managers and ship storages, the fixture pools,
    /// one player on team 1 and the ship prefab. Art prefabs are blank objects with the scripts
    /// and children the code reads.
    /// </summary>
    sealed class ShipMatch : IDisposable
    {
        readonly string previousDirectory = Directory.GetCurrentDirectory();
        readonly string testDirectory = Path.Combine(Path.GetTempPath(), "ShipTests_" + Guid.NewGuid().ToString("N"));
        public GameManager gameManager;
        public Player player;
        public GameObject prefab_Projectile_LaserGun;

        public ShipMatch()
        {
            Directory.CreateDirectory(testDirectory);
            Directory.SetCurrentDirectory(testDirectory);
            GameSettingsManager.setCurrentGameSettings_to_DefaultSettings();

            GameObject gameMasterObject = new GameObject("GameMaster");
            gameMasterObject.SetActive(false);
            GameMaster.GM = gameMasterObject.AddComponent<GameMaster>();
            GameMaster.GM.spriteAtlas_shipFixtures = new UnityEngine.U2D.SpriteAtlas();
            AudioManager audioManager = new GameObject("AudioManager").AddComponent<AudioManager>();
            Set(audioManager, "list_ShipFixturesExplosions", new System.Collections.Generic.List<AudioClip> { null });
            Set(GameMaster.GM, "audioManager", audioManager);
            Set(GameMaster.GM, "spacecraftTexture_Manager", Inactive<pelverio.SpacecraftTexture_Manager>("SpacecraftTexture_Manager"));
            Set(GameMaster.GM, "so_WeaponLibrary", WeaponLibrary());

            NetworkMaster networkMaster = Inactive<NetworkMaster>("NetworkMaster");
            Set(networkMaster, "networkRpcCaller_inGame", networkMaster.gameObject.AddComponent<NetworkRpcCaller>());
            GameMaster.GM.setNetworkMaster(networkMaster);

            NetworkManager networkManager = new GameObject("NetworkManager").AddComponent<NetworkManager>();
            networkManager.autoCreatePlayer = false;
            networkManager.StartHost();

            pelverio.Static_Bot_Settings.Create_ShipStorage_Multiplayer();
            gameManager = Inactive<GameManager>("GameManager");
            GameMaster.GM.setGameManager(gameManager);
            gameManager.multiplayer_shipStorageManager = new ShipStorageManager_Multiplayer();
            gameManager.list_availableWeaponsOnServer_baseWeapons = new System.Collections.Generic.List<short>();
            for (int i = 0; i < 16; i++) gameManager.list_availableWeaponsOnServer_baseWeapons.Add(1);
            gameManager.playerManager = new GameObject("PlayerManager").AddComponent<PlayerManager>();
            Set(gameManager, "local_NetworkPlayer", Inactive<NetworkInGamePlayer>("LocalNetworkInGamePlayer"));
            new ProjectileManager(gameManager);

            MapManager mapManager = Inactive<MapManager>("MapManager");
            TerrainManager terrainManager = mapManager.gameObject.AddComponent<TerrainManager>();
            Set(mapManager, "terrainManager", terrainManager);
            terrainManager.setCreateShipAreaStartPosition(Inactive<CreateShipAreaStartPosition>("CreateShipAreaStartPosition"));
            gameManager.mapManager = mapManager;

            GameObject shipAndSpawnManagerObject = new GameObject("ShipAndSpawnManager");
            gameManager.shipAndSpawnManager = shipAndSpawnManagerObject.AddComponent<ShipAndSpawnManager>();
            gameManager.shipAndSpawnManager.prefab_ShipSpawnPointManager = EngineLoop.CreatePrefab("ShipSpawnPointManager", typeof(ShipSpawnPointManager));
            gameManager.shipAndSpawnManager.init(gameManager);
            gameManager.shipAndSpawnManager.prefab_Ship = ShipPrefab();

            PoolManager poolManager = new GameObject("PoolManager").AddComponent<PoolManager>();
            Set(poolManager, "pooledObject_ShipFixture", Pool(FixturePrefab("ShipFixture", "")));
            Set(poolManager, "pooledObject_ShipFixture_Engine", Pool(EnginePrefab()));
            Set(poolManager, "pooledObject_ShipFixture_Thruster", Pool(ThrusterPrefab()));
            Set(poolManager, "pooledObject_ShipFixture_Weapon", Pool(WeaponPrefab()));
            Set(poolManager, "pooledObject_ShipFixture_ShieldGenerator", Pool(FixturePrefab("ShipFixture_ShieldGenerator", "isShieldGenerator")));

            GameObject playerObject = new GameObject("Player", typeof(NetworkIdentity));
            player = playerObject.AddComponent<Player>();
            Set(player, "syncVar_playerID", PlayerID);
            Set(player, "syncVar_teamNumber", FinalSettings.team1Number);
            player.hasSetUp_NetID_reference_networkInGamePlayer = true;
            NetworkServer.Spawn(playerObject);
            EngineLoop.RunFrames(1);
        }

        /// <summary>
        /// The player's saved ship goes into the ship storages, and ShipAndSpawnManager makes and
        /// spawns it as a match does; the ship builds itself on the server.
        /// </summary>
        public Ship SpawnShip(short[,] savedShipBlocks)
        {
            ShipStorage_Multiplayer shipStorage = new ShipStorage_Multiplayer(PlayerID);
            shipStorage.addShipToList(new ShipStorageSavedShip_Multiplayer(ShipID, savedShipBlocks, "Test ship", "", 0, 0f, true));
            gameManager.multiplayer_shipStorageManager.addMultiplayerShipStorageToList(shipStorage);
            Set(player, "syncVar_selectedShipStruct", new SelectedShipStruct(PlayerID, ShipID));

            gameManager.shipAndSpawnManager.startCreatingAndSpawningShip(player);
            EngineLoop.RunFrames(2);
            return gameManager.shipAndSpawnManager.getList_Ships_canBeNull()[gameManager.shipAndSpawnManager.getList_Ships_canBeNull().Count - 1];
        }

        /// <summary>
        /// What ShipAndSpawnManager and the player's spawn point do once the ship is built and
        /// nothing blocks the spawn point: the ship leaves the creation list, moves there, is in
        /// play and becomes the player's active ship. The spawn point stands far from the ship, so
        /// its black hole shelter does not apply.
        /// </summary>
        public void PutInPlay(Ship ship)
        {
            gameManager.shipAndSpawnManager.list_shipsInCreationSpawnObjects.RemoveAll(shipInCreation => shipInCreation.ship == ship);
            ShipSpawnPoint shipSpawnPoint = Inactive<ShipSpawnPoint>("ShipSpawnPoint");
            shipSpawnPoint.transform.position = new Vector3(500f, 500f, 0f);
            Set(shipSpawnPoint, "collider_shipSpawnPoint", shipSpawnPoint.gameObject.AddComponent<CircleCollider2D>());
            player.shipSpawnPoint = shipSpawnPoint;

            ship.moveShipToFinalSpawnPosition(Vector2.zero, 0f);
            player.setActiveShip(ship);
            EngineLoop.RunFrames(1);
        }

        SO_WeaponLibrary WeaponLibrary()
        {
            SO_WeaponLibrary library = ScriptableObject.CreateInstance<SO_WeaponLibrary>();
            SO_Weapon_NoWeapon noWeapon = ScriptableObject.CreateInstance<SO_Weapon_NoWeapon>();
            Set(noWeapon, "pf_WeaponVisuals", WeaponVisualsPrefab());
            SO_Weapon_BurstLaser burstLaser = ScriptableObject.CreateInstance<SO_Weapon_BurstLaser>();
            Set(burstLaser, "pf_WeaponVisuals", WeaponVisualsPrefab());
            prefab_Projectile_LaserGun = EngineLoop.CreatePrefab("Projectile_LaserGun", typeof(NetworkIdentity), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(ProjectileBase), typeof(Projectile_LaserGun));
            Set(prefab_Projectile_LaserGun.GetComponent<Projectile_LaserGun>(), "projectileBase", prefab_Projectile_LaserGun.GetComponent<ProjectileBase>());
            Set(burstLaser, "pf_WeaponProjectile", prefab_Projectile_LaserGun);
            Set(library, "so_Weapon_NoWeapon", noWeapon);
            Set(library, "so_Weapon_BurstLaser", burstLaser);
            return library;
        }

        static GameObject WeaponVisualsPrefab()
        {
            GameObject visuals = EngineLoop.CreatePrefab("WeaponVisual", typeof(WeaponDissolveInOutEffect), typeof(WeaponVisual_NoWeapon_EmptyWeaponSlot));
            Set(visuals.GetComponent<WeaponDissolveInOutEffect>(), "material_DissolveShader_original", BlankMaterial());
            Set(visuals.GetComponent<WeaponVisual_NoWeapon_EmptyWeaponSlot>(), "sprite_weaponBase", Child<SpriteRenderer>(visuals, "Base"));
            Set(visuals.GetComponent<WeaponVisual_NoWeapon_EmptyWeaponSlot>(), "sprite_weaponBarrel", Child<SpriteRenderer>(visuals, "Barrel"));
            return visuals;
        }

        GameObject ShipPrefab()
        {
            GameObject ship = EngineLoop.CreatePrefab("Ship", typeof(NetworkIdentity), typeof(Ship), typeof(ShipMovement), typeof(Ship_SelfDestruct), typeof(Ship_Systems_Networked));
            Set(ship.GetComponent<ShipMovement>(), "ship", ship.GetComponent<Ship>());
            Set(ship.GetComponent<Ship_SelfDestruct>(), "ship", ship.GetComponent<Ship>());
            Set(ship.GetComponent<Ship_SelfDestruct>(), "prefab_RaycastExplosion", RaycastExplosionPrefab().GetComponent<RaycastExplosion>());

            GameObject shipBody = EngineLoop.CreatePrefab("ShipBody", typeof(NetworkIdentity), typeof(Rigidbody2D), typeof(ShipBody), typeof(ShipBody_Networked), typeof(BlackHole_Pull_RigidBody));
            shipBody.GetComponent<ShipBody>().shipBody_Networked = shipBody.GetComponent<ShipBody_Networked>();
            shipBody.GetComponent<ShipBody_Networked>().shipBody = shipBody.GetComponent<ShipBody>();
            Set(shipBody.GetComponent<ShipBody>(), "blackHole_Pull_RigidBody", shipBody.GetComponent<BlackHole_Pull_RigidBody>());
            Set(shipBody.GetComponent<BlackHole_Pull_RigidBody>(), "rigidBody", shipBody.GetComponent<Rigidbody2D>());
            ship.GetComponent<Ship>().prefab_ShipBody = shipBody;
            return ship;
        }

        static GameObject RaycastExplosionPrefab()
        {
            GameObject explosion = EngineLoop.CreatePrefab("RaycastExplosion", typeof(RaycastExplosion));
            GameObject explosionVisual = EngineLoop.CreatePrefab("RaycastExplosionVisual");
            AudioSourceScript(explosionVisual);
            RaycastExplosionVisual raycastExplosionVisual = explosionVisual.AddComponent<RaycastExplosionVisual>();
            GameObject explosionEffect = EngineLoop.CreatePrefab("ExplosionEffect");
            Child<ParticleSystem>(explosionEffect, "Particles");
            raycastExplosionVisual.prefab_ExplosionEffect1 = explosionEffect;
            raycastExplosionVisual.prefab_ExplosionEffect_Thruster_Explode = explosionEffect;
            raycastExplosionVisual.prefab_ExplosionEffect_Engine_Explode = explosionEffect;
            raycastExplosionVisual.prefab_ExplosionEffect_ShieldGenerator_Explode = explosionEffect;
            raycastExplosionVisual.prefab_ExplosionEffect_WeaponBlock_Explode = explosionEffect;
            explosion.GetComponent<RaycastExplosion>().prefab_RaycastExplosionVisual = explosionVisual;
            return explosion;
        }

        /// <summary>
        /// A fixture with its three colliders, its breaking effect and its spawning visual; flag
        /// names the kind (isEngine, isThruster, ...), empty for plain blocks.
        /// </summary>
        static GameObject FixturePrefab(string name, string flag)
        {
            GameObject fixture = EngineLoop.CreatePrefab(name, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(PolygonCollider2D), typeof(ShipFixture));
            ShipFixture shipFixture = fixture.GetComponent<ShipFixture>();
            fixture.AddComponent<BoxCollider2D>();
            Set(shipFixture, "boxCollider2D_1", fixture.GetComponents<BoxCollider2D>()[0]);
            Set(shipFixture, "boxCollider2D_2", fixture.GetComponents<BoxCollider2D>()[1]);
            Set(shipFixture, "polygonCollider2D", fixture.GetComponent<PolygonCollider2D>());
            if (flag != "") Set(shipFixture, flag, true);

            ShipBlockBreakingEffect breakingEffect = Child<ShipBlockBreakingEffect>(fixture, "BlockBreakingEffect");
            Set(breakingEffect, "shipFixture", shipFixture);
            Set(breakingEffect, "particleSystem_shipBlockBreaking", breakingEffect.gameObject.AddComponent<ParticleSystem>());
            Set(breakingEffect, "particleSystemRenderer", breakingEffect.gameObject.AddComponent<ParticleSystemRenderer>());
            Set(shipFixture, "shipBlockBreakingEffect", breakingEffect);

            ShipFixture_TestSpawningVisual spawningVisual = Child<ShipFixture_TestSpawningVisual>(fixture, "TestSpawningVisual");
            Set(spawningVisual, "dissolveEffectController", spawningVisual.gameObject.AddComponent<DissolveEffectController>());
            Set(spawningVisual, "sr_fixture", spawningVisual.gameObject.AddComponent<SpriteRenderer>());
            Set(spawningVisual, "sr_fixture_parent", fixture.GetComponent<SpriteRenderer>());
            Set(spawningVisual, "material_DissolveShader_readOnly", BlankMaterial());
            Set(shipFixture, "shipFixture_TestSpawningVisual", spawningVisual);
            return fixture;
        }

        static GameObject EnginePrefab()
        {
            GameObject fixture = FixturePrefab("ShipFixture_Engine", "isEngine");
            ShipFixture_Engine engine = fixture.AddComponent<ShipFixture_Engine>();
            engine.shipFixture = fixture.GetComponent<ShipFixture>();
            fixture.GetComponent<ShipFixture>().shipFixture_Engine = engine;
            engine.prefab_RaycastExplosion = RaycastExplosionPrefab();
            engine.ps_selfDestructSequenceActivated_main = Child<ParticleSystem>(fixture, "SelfDestructSequenceActivated");
            ShipFixture_Engine_Visual engineVisual = Child<ShipFixture_Engine_Visual>(fixture, "EngineVisual");
            Set(engineVisual, "shipFixture_Engine", engine);
            foreach (string particleSystem in new[] { "particleSystem_energy", "particleSystem_glow", "particleSystem_darkness", "particleSystem_trails" })
                Set(engineVisual, particleSystem, Child<ParticleSystem>(engineVisual.gameObject, particleSystem));
            Set(engine, "engineVisuals", engineVisual);
            Set(engine, "audioSourceScript_thrusters", AudioSourceScript(Child<Transform>(fixture, "ThrusterSound").gameObject));
            Set(engine, "obj_BUT_STUFF", new GameObject("BotStuff"));
            Get<GameObject>(engine, "obj_BUT_STUFF").transform.SetParent(fixture.transform);
            return fixture;
        }

        static GameObject ThrusterPrefab()
        {
            GameObject fixture = FixturePrefab("ShipFixture_Thruster", "isThruster");
            ShipFixture_Thruster thruster = fixture.AddComponent<ShipFixture_Thruster>();
            thruster.shipFixture = fixture.GetComponent<ShipFixture>();
            thruster.prefab_RaycastExplosion = RaycastExplosionPrefab();
            fixture.GetComponent<ShipFixture>().shipFixture_Thruster = thruster;
            GameObject flame = Child<Transform>(fixture, "ThrusterFlame").gameObject;
            Set(thruster, "shipThrusterFlame", flame);
            Set(thruster, "ps_thrusterFlame", Child<ParticleSystem>(flame, "Flame"));
            Set(thruster, "ps_thrusterTrail", Child<ParticleSystem>(flame, "Trail"));
            return fixture;
        }

        static GameObject WeaponPrefab()
        {
            GameObject fixture = FixturePrefab("ShipFixture_Weapon", "isWeapon");
            AudioSourceScript(fixture);
            ShipFixture_Weapon weapon = fixture.AddComponent<ShipFixture_Weapon>();
            weapon.shipFixture = fixture.GetComponent<ShipFixture>();
            weapon.prefab_RaycastExplosion = RaycastExplosionPrefab();
            fixture.GetComponent<ShipFixture>().shipFixture_Weapon = weapon;
            Set(weapon, "gameObject_to_put_weaponScripts_on", Child<Transform>(fixture, "WeaponScripts").gameObject);
            ShipFixture_WeaponBarrel barrel = Child<ShipFixture_WeaponBarrel>(fixture, "WeaponBarrel");
            barrel.shipFixtureWeapon = weapon;
            barrel.weaponBarrelExitPosition = Child<ShipFixture_WeaponBarrel_ExitPosition>(barrel.gameObject, "ExitPosition");
            weapon.weaponBarrel = barrel;
            Set(weapon, "weaponBase", Child<ShipFixture_WeaponBase>(fixture, "WeaponBase"));
            WeaponVisuals weaponVisuals = Child<WeaponVisuals>(fixture, "WeaponVisuals");
            Set(weaponVisuals, "shipFixture_Weapon", weapon);
            Set(weapon, "weaponVisuals", weaponVisuals);
            return fixture;
        }

        static AudioSourceScript AudioSourceScript(GameObject gameObject)
        {
            AudioSourceScript audioSourceScript = gameObject.AddComponent<AudioSourceScript>();
            Set(audioSourceScript, "_audioSource", gameObject.AddComponent<AudioSource>());
            return audioSourceScript;
        }

        /// <summary>
        /// A material with no shader properties, for the dissolve effects' inspector slots. The
        /// rendering stand-in only copies materials, so the first one is made from an empty shell.
        /// </summary>
        static Material BlankMaterial()
        {
            Material shell = (Material)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(Material));
            Set(shell, "m_Properties", new System.Collections.Generic.Dictionary<string, object>());
            return new Material(shell);
        }

        static PooledObject_ShipFixture Pool(GameObject fixturePrefab)
        {
            PooledObject_ShipFixture pool = new GameObject("Pool " + fixturePrefab.name).AddComponent<PooledObject_ShipFixture>();
            Set(pool, "objectPrefab", fixturePrefab);
            Set(pool, "_isAllowInstantiateMoreObjects", true);
            return pool;
        }

        static T Child<T>(GameObject parent, string name) where T : Component
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return typeof(T) == typeof(Transform) ? (T)(Component)child.transform : child.AddComponent<T>();
        }

        static T Inactive<T>(string name) where T : Component
        {
            GameObject gameObject = new GameObject(name);
            gameObject.SetActive(false);
            return gameObject.AddComponent<T>();
        }

        public static void Set(object target, string fieldName, object value)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    field.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, fieldName);
        }

        public static T Get<T>(object target, string fieldName)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null) return (T)field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, fieldName);
        }

        public void Dispose()
        {
            NetworkManager.ResetStatics();
            EngineLoop.Reset();
            GameMaster.GM = null;
            PoolManager.instance = null;
            GameSettingsManager.currentGameSettings = default;
            GameSettingsManager.defaultGameSettings = null;
            foreach (FieldInfo list in typeof(ProjectileManager).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (list.FieldType.Name.StartsWith("List")) list.SetValue(null, null);
            }
            pelverio.Static_Bot_Settings.shipStorage_Multiplayer = null;
            Ship.static_TotalNumberOfShips = 0;
            Directory.SetCurrentDirectory(previousDirectory);
            Directory.Delete(testDirectory, true);
        }
    }
}
