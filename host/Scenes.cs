// What each scene holds: the managers its code reads, built through SceneLoader when SceneManager loads the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using HeathenEngineering.SteamworksIntegration;
using Mirror;
using pelverio;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>The scene builders, registered in SceneManager.SceneBuilders by Boot.Start.</summary>
public static class Scenes
{
    public static void Register()
    {
        SceneLoader.Managers.UnionWith(new[]
        {
            typeof(MainMenu), typeof(MapStorageManager), typeof(ShipBuilderManager), typeof(ShipStorageManager), typeof(MapMakerManager),
            typeof(MapMakerUIManager), typeof(ServerListManager), typeof(MultiplayerLobbyManager), typeof(GameManager),
            typeof(pelverio.TutorialManager), typeof(InGameNetworkSpawnManager), typeof(PoolManager), typeof(CameraManager_InGame),
            typeof(CreateShipAreaStartPosition), typeof(ItemPickupCaptureArea), typeof(TerrainRedirector), typeof(Terrain_TeamShield), typeof(ShipSpawnPoint),
            typeof(Terrain_OuterMapBorder), typeof(SpawnArea), typeof(DynamicTerrainObject), typeof(OutsideMapBoundsArea), typeof(Terrain_StaticMapBorder),
            typeof(MapManager), typeof(TerrainManager), typeof(CaptureThePointManager),
        });
        Add(FinalSettings.sceneName_mainMenu, Menu);
        Add(FinalSettings.sceneName_shipBuilder, ShipBuilder);
        Add(FinalSettings.sceneName_mapMakerScene, MapMaker);
        Add(FinalSettings.sceneName_serverList, ServerList);
        Add(FinalSettings.sceneName_multiplayerLobby, scene =>
        {
            scene.Add<MultiplayerLobbyManager>();
            scene.Add<MapStorageManager>();
            scene.Add<TextChatManager>();
            // The chat box's event trigger tells the chat when the pointer enters and leaves it.
            scene.Wire<TextChatManager>(chat =>
            {
                var chatBox = Boot.Get<CanvasGroup>(chat, "canvasGroup_chatBox").gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
                chatBox.triggers.Add(new UnityEngine.EventSystems.EventTrigger.Entry { eventID = UnityEngine.EventSystems.EventTriggerType.PointerEnter });
                chatBox.triggers.Add(new UnityEngine.EventSystems.EventTrigger.Entry { eventID = UnityEngine.EventSystems.EventTriggerType.PointerExit });
                chatBox.triggers[0].callback.AddListener(chat.OnPointerEnter_ChatBox);
                chatBox.triggers[1].callback.AddListener(chat.OnPointerExit_ChatBox);
            });
            // The server settings object carries the weapons' settings too.
            scene.Wire<MultiplayerLobbyManager>(lobby => ((GameObject)GetField(lobby, "prefab_ServerSettings_Networked")).AddComponent<ServerSettings_Networked_Weapons>());
            // The start button's label reads "start" or "cancel".
            scene.Wire<MultiplayerLobbyUI_Ready_and_Start>(buttons => scene.AddChild(buttons.getUI_Button_ChangeColorOnPointerEnter_StartGameButton(), "Text", typeof(TMPro.TextMeshProUGUI)));
            LobbyMenus(scene);
        });
        Add(FinalSettings.sceneName_multiplayerInGame, Match);
        // The test flight is a match scene of its own, with its placed objects: the start of the area where ships are built, the
        // player's spawn point (team 1) and, for the enemy ships option, team 2's spawn points for a bot and for a dummy.
        Add(FinalSettings.sceneName_testShipScene, scene =>
        {
            Match(scene);
            scene.Add<CreateShipAreaStartPosition>().transform.position = new Vector3(0f, -1000f, 0f);
            foreach (var (team, flag, position) in new[] { (FinalSettings.team1Number, null, new Vector3(-100f, 0f, 0f)),
                (FinalSettings.team2Number, "isBOTShipSpawnPoint", new Vector3(100f, -50f, 0f)), (FinalSettings.team2Number, "isDummyShipSpawnPoint", new Vector3(100f, 50f, 0f)) })
            {
                ShipSpawnPoint point = scene.Add<ShipSpawnPoint>();
                point.transform.position = position;
                SetField(point, "spawnPoint_TeamNumber", (short)team);
                if (flag != null) SetField(point, flag, true);
            }
        });
        Add(FinalSettings.sceneName_tutorial, Tutorial);
    }

    /// <summary>The main menu: the menu with its map selecter, the Discord pop-up and the countdown to the next scheduled match;
    /// the patch notes, the language picker and the credits each open their own panel.</summary>
    static void Menu(SceneLoader scene)
    {
        foreach (Type t in new[] { typeof(MainMenu), typeof(MapStorageManager), typeof(DiscordPopup), typeof(Countdown_to_next_scheduled_match) })
            scene.Add(t.Name, t);
        scene.Wire<MainMenu>(menu =>
        {
            foreach (var (owner, panel) in new (Component, string)[] { (menu, "patchNotes_OpenClose_TransformAndFadeUI"),
                (menu.getCreditsUI(), "credits_OpenClose_TransformAndFadeUI"), (menu.getLanguageSelection(), "languageSelection_OpenClose_TransformAndFadeUI") })
                SetField(owner, panel, scene.AddChild(owner, panel, typeof(OpenClose_TransformAndFadeUI)).GetComponent<OpenClose_TransformAndFadeUI>());
        });
    }

    /// <summary>The server list: the privacy choices (public, friends only, private) and the server name field sending its edits;
    /// the Steam lobby manager with its events (kept into the lobby and the match; the main menu destroys it).</summary>
    static void ServerList(SceneLoader scene)
    {
        scene.Add<ServerListManager>();
        GameObject lobby = scene.Add("SteamLobbyManager_Heathen", typeof(SteamLobbyManager_Heathen), typeof(LobbyManager), typeof(SteamEventCalls_Lobby));
        LobbyManager lobbyManager = lobby.GetComponent<LobbyManager>();
        SteamEventCalls_Lobby lobbyEvents = lobby.GetComponent<SteamEventCalls_Lobby>();
        lobbyManager.evtCreated.AddListener(lobbyEvents.OnLobbyCreated);
        lobbyManager.evtEnterSuccess.AddListener(lobbyEvents.OnLobbyEnterSuccess);
        lobbyManager.evtEnterFailed.AddListener(lobbyEvents.OnLobbyEnterFailed);
        lobbyManager.evtFound.AddListener(lobbyEvents.OnLobbyDataListEvent);
        scene.Wire<ServerListManager>(list =>
        {
            Boot.Get<TMPro.TMP_Dropdown>(list, "TMP_Dropdown_isServerPublic_Private_FriendsOnly").AddOptions(new List<string> { "Public", "Friends only", "Private" });
            TMPro.TMP_InputField serverName = Boot.Get<TMPro.TMP_InputField>(list, "tmp_InputField_serverName");
            serverName.onValueChanged.AddListener(_ => list.inputField_serverName_OnValueChanged());
            serverName.onEndEdit.AddListener(_ => list.inputField_serverName_OnEndEdit());
        });
    }

    /// <summary>The lobby's player menu (mute, kick, ban) and idle prompt; each settings row marks its own control (an input field
    /// or toggle under it, side arrows on it).</summary>
    static void LobbyMenus(SceneLoader scene)
    {
        scene.Add<ClickPlayerActions>();
        scene.Add<AreYouStillHerePopup>();
        scene.Wire<Component>(row =>
        {
            if (!(row is MultiplayerLobby_Setting_InputField || row is MultiplayerLobby_Setting_Toggle || row is MultiplayerLobby_Setting_SideArrowSelection)) return;
            if (row is MultiplayerLobby_Setting_SideArrowSelection)
            {
                scene.Carry(row.gameObject, typeof(MultiplayerLobby_UI_SideArrows));
                SetField(row, "sideArrows", row.GetComponent<MultiplayerLobby_UI_SideArrows>());
            }
            scene.Carry(row.gameObject, typeof(Lobby_Setting_Modified_Methods));
            SetField(row, "lobby_Setting_Modified_Methods", row.GetComponent<Lobby_Setting_Modified_Methods>());
        });
    }

    /// <summary>The tutorial: its subjects (game data) are one per subject the game names, each of two steps, with placeholder text terms.</summary>
    static void Tutorial(SceneLoader scene)
    {
        scene.Add<TutorialManager>();
        scene.Add<GameManager>();
        scene.Wire<TutorialManager>(tutorial => tutorial.Get_SO_Tutorial_SubjectContainer().Get_list_SO_Tutorial_Subject().AddRange(
            Enum.GetValues(typeof(Enum_Tutorial_Subject)).Cast<Enum_Tutorial_Subject>().Select(name =>
            {
                var subject = ScriptableObject.CreateInstance<SO_Tutorial_Subject>();
                SetField(subject, "tutorial_Subject", name);
                SetField(subject, "text_localization_key", "TUTORIAL_" + name.ToString().ToUpperInvariant());
                SetField(subject, "list_SO_Tutorial_Step", Enumerable.Range(1, 2).Select(step =>
                {
                    var tutorialStep = ScriptableObject.CreateInstance<SO_Tutorial_Step>();
                    SetField(tutorialStep, "text_localization_key", "TUTORIAL_" + name.ToString().ToUpperInvariant() + "_STEP_" + step);
                    return tutorialStep;
                }).ToList());
                return subject;
            })));
    }

    /// <summary>The hangar: the manager with its inventory (a group per inventory type holding the block ids of that type,
    /// sixteen block slots) and the
    /// building grid with its two mirroring tools two levels under it, as their code finds them.</summary>
    static void ShipBuilder(SceneLoader scene)
    {
        ShipBuilderManager manager = scene.Add<ShipBuilderManager>();
        scene.Add<ShipStorageManager>();
        ShipBuilder_BuildingGridManager grid = scene.AddChild(manager, "BuildingGrid", typeof(RectTransform), typeof(Canvas), typeof(ShipBuilder_BuildingGridManager)).GetComponent<ShipBuilder_BuildingGridManager>();
        Component tools = scene.AddChild(grid, "MirroringTools", typeof(RectTransform)).transform;
        foreach (string axis in new[] { "vertical", "horizontal" })
            SetField(grid, "gridMirroringTool_" + axis, scene.AddChild(tools, "GridMirroringTool_" + axis, typeof(GridMirroringTool)).GetComponent<GridMirroringTool>());
        ShipBuilderInventory inventory = scene.AddChild(manager, "Canvas_Inventory", typeof(RectTransform), typeof(Canvas), typeof(ShipBuilderInventory)).GetComponent<ShipBuilderInventory>();
        var groups = new List<ShipBuilder_InventoryGroup>();
        foreach (InventoryGroupType type in Enum.GetValues(typeof(InventoryGroupType)))
        {
            ShipBuilder_InventoryGroup group = scene.AddChild(inventory, "InventoryGroup_" + type, typeof(ShipBuilder_InventoryGroup)).GetComponent<ShipBuilder_InventoryGroup>();
            group.inventoryGroupNumber = type;
            group.list_shipBlockInts = Enum.GetValues(typeof(pelverio.ENUM_ShipBlockID)).Cast<pelverio.ENUM_ShipBlockID>()
                .Where(id => id != pelverio.ENUM_ShipBlockID.Empty && !id.ToString().Contains("Filler") && BlockSettings.getBlockID_inventoryGroupNumber((short)id) == type)
                .Select(id => BlockSettings.Compose(id, 0)).Concat(Enumerable.Repeat(BlockSettings.empty, 16)).Take(16).ToList();
            groups.Add(group);
        }
        SetField(inventory, "list_ShipBuilder_InventoryGroups", groups);
        InventoryBlocksManager blocks = scene.AddChild(inventory, "InventoryBlocks", typeof(InventoryBlocksManager)).GetComponent<InventoryBlocksManager>();
        for (int i = 0; i < 16; i++) scene.AddChild(blocks, "InventoryBlock " + i, typeof(ShipBuilder_InventoryBlock));
        SetField(inventory, "inventoryBlocksManager", blocks);
    }

    /// <summary>The match: its managers, the pools of UI pieces and ship fixtures, the weapons' visuals and projectiles, the
    /// capture point's circle, and for the bots their pathfinding graph with its node tags, their team sets and their drone.</summary>
    static void Match(SceneLoader scene)
    {
        foreach (Type t in new[] { typeof(GameManager), typeof(InGameNetworkSpawnManager), typeof(PoolManager), typeof(CameraManager_InGame), typeof(AstarPath), typeof(ObjectPooler) })
            scene.Add(t.Name, t);
        // The pooled UI pieces the ship selector (its buttons take clicks) and the fixtures' frames take, found by their tag.
        scene.Wire<ObjectPooler>(pooler => pooler.itemsToPool = new[] { ("Button_ShipInShipList", typeof(ShipInShipListButtonData), typeof(UnityEngine.UI.Button)),
            ("Button_ShipPreviewWeaponSlot", typeof(ShipPreviewWeaponSlotData), typeof(UnityEngine.UI.Button)), ("RectangleSprite", typeof(RectangleSprite), typeof(SpriteRenderer)) }.Select(pooled =>
        {
            GameObject prefab = SceneLoader.Prefab(pooled.Item1, typeof(RectTransform), pooled.Item2, pooled.Item3, typeof(UnityEngine.EventSystems.EventTrigger));
            prefab.tag = pooled.Item1;
            return new ObjectPoolItem { objectToPool = prefab, shouldExpand = true };
        }).ToList());
        // The bots: each team's set of drones, shared by the team's bot manager and the drone a bot's ship spawns.
        scene.Wire<GameManager>(game =>
        {
            Bot_Manager bots = Boot.Get<Bot_Manager>(game, "bot_Manager");
            GameObject drone = SceneLoader.Prefab("Bot_Entity_Drone", DroneParts);
            foreach (byte team in new[] { FinalSettings.team1Number, FinalSettings.team2Number })
            {
                IBotEntity_RuntimeSet_SO teamSet = ScriptableObject.CreateInstance<IBotEntity_RuntimeSet_SO>();
                teamSet.Team_Number = team;
                SetField(bots.Get_Bot_Team_Manager(team), "iBotEntity_Team_RuntimeSet_SO", teamSet);
                SetField(drone.GetComponent<Bot_Entity_Drone>(), "iBotEntity_Team_" + team + "_RuntimeSet_SO", teamSet);
            }
            game.prefab_SpawnManager.GetComponent<ShipAndSpawnManager>().prefab_Ship.GetComponent<Ship>().prefab_Bot_Entity_Drone = drone;
            // The game-started event (the scene's asset the sync vars raise) has a listener whose response lets the lobby's bots join.
            GameEventListener_Syderex started = scene.AddChild(game, "GameEventListener_GameStarted", typeof(GameEventListener_Syderex)).GetComponent<GameEventListener_Syderex>();
            started.response = new UnityEngine.Events.UnityEvent();
            started.response.AddListener(bots.Get_Bot_Spawn_Manager().Do_When_Game_Starts);
            // Ships are built at the map's creation area; its capture point is a terrain object carrying the point, whose circle
            // an engine enters to capture it.
            MapManager map = game.prefab_MapManager.GetComponent<MapManager>();
            scene.Carry(map.prefab_CreateShipAreaStartPosition, typeof(CreateShipAreaStartPosition));
            // The objects a map made in the map editor holds are the prefabs the editor places.
            foreach (var (_, prefab, category, id) in MapEditorInventory) MapObjectPrefab(scene, map, prefab, category, id);
            GameObject point = map.prefab_Terrain_CAPTURETHEPOINT_POINT_ONLY;
            scene.Carry(point, typeof(CaptureThePoint_Point));
            CircleCollider2D circle = point.GetComponent<CaptureThePoint_Point>().get_CaptureThePoint_Point_CircleCollider();
            (circle.radius, circle.gameObject.tag, circle.isTrigger) = (20f, StaticVariables.tag_CaptureThePoint_Point, true);
        });
        // The minimap's map objects: the outer border carries its map ids (the minimap draws the normal border only), and a
        // spawn area's art is a sprite under its visuals, which its minimap marker copies.
        scene.Wire<GameManager>(game =>
        {
            MapManager map = game.prefab_MapManager.GetComponent<MapManager>();
            MapObjectIds(scene, map.prefab_Terrain_OuterMapBorder, MapSettings.MAP_OBJECT_CATEGORY_OUTER_MAP_BORDER, MapSettings.MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_NORMAL);
            MapObjectIds(scene, map.prefab_Terrain_PortalEnclosure, MapSettings.MAP_OBJECT_CATEGORY_OUTER_MAP_BORDER, MapSettings.MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_PORTAL_ENCLOSURE);
            scene.Carry(map.prefab_Terrain_PortalEnclosure, typeof(Terrain_PortalEnclosure));
            new GameObject("Sprite", typeof(SpriteRenderer)).transform.SetParent(map.prefab_SPAWN_AREA_TYPE_RJB_5_SPAWN_POINTS.GetComponent<SpawnArea>().GetVisuals_SpritePosition(), false);
            // A power-up area is a map object with a capture circle (10 units at scale 1) that an engine enters.
            CircleCollider2D captureCircle = Boot.Get<CircleCollider2D>(map.prefab_ItemPickupCaptureArea.GetComponent<ItemPickupCaptureArea>(), "circleCollider_capture_area_trigger");
            (captureCircle.radius, captureCircle.gameObject.tag, captureCircle.isTrigger) = (10f, StaticVariables.tag_ItemPickupCaptureAreaTrigger, true);
            // A map object the compass points at holds the circle that tells whether it is on screen.
            foreach (GameObject pointedAt in new[] { map.prefab_ItemPickupCaptureArea, map.prefab_Terrain_CAPTURETHEPOINT_POINT_ONLY, map.prefab_SPAWN_AREA_TYPE_RJB_5_SPAWN_POINTS })
                if (pointedAt.GetComponentInChildren<CompassObject_InsideCameraBoundsChecker>(true) == null)
                    scene.AddChild(pointedAt.transform, "InsideCameraBoundsChecker", typeof(CircleCollider2D), typeof(CompassObject_InsideCameraBoundsChecker));
        });
        // Each minimap marker, of the map's objects and of the ships, draws one image, which it sizes and fades.
        void MinimapMarkers(Component markers)
        {
            foreach (FieldInfo field in markers.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.Name.StartsWith("pf_Minimap_UI_")))
            {
                Component marker = ((GameObject)field.GetValue(markers)).GetComponents<MonoBehaviour>().Single(c => c.GetType().Name.StartsWith("Minimap_UI_"));
                ((List<UnityEngine.UI.Image>)GetField(marker, "list_minimap_images")).Add(scene.AddChild(marker, "Image", typeof(RectTransform), typeof(UnityEngine.UI.Image)).GetComponent<UnityEngine.UI.Image>());
            }
        }
        scene.Wire<Minimap_TerrainManager>(MinimapMarkers);
        scene.Wire<Minimap_SpacecraftManager>(MinimapMarkers);
        // The video options' map and minimap panel, whose settings (percent sliders) the minimap reads.
        scene.Wire<Options_Video>(video =>
        {
            Component panel = scene.AddChild(video, "MapAndMinimap", typeof(Options_Video_Map_and_minimap)).GetComponent<Options_Video_Map_and_minimap>();
            foreach (string name in new[] { "slider_minimapSize", "slider_minimap_background_alpha", "slider_minimap_terrain_alpha", "slider_minimap_spacecraft_radar_range_alpha" })
            {
                var slider = scene.AddChild(panel, name, typeof(UnityEngine.UI.Slider)).GetComponent<UnityEngine.UI.Slider>();
                (slider.minValue, slider.maxValue) = (0, 100);
                SetField(panel, name, slider);
            }
        });
        // A player carries the ship action recorder (a developer's tool that records and replays a ship's inputs).
        scene.Wire<NetworkSpawner_Players>(spawner =>
        {
            Player player = spawner.prefab_Player.GetComponent<Player>();
            SetField(scene.AddChild(player, "PlayerShipActionRecorder", typeof(PlayerShipActionRecorder)).GetComponent<PlayerShipActionRecorder>(), "player", player);
        });
        // A ship body's networked half is on its own object.
        scene.Wire<ShipBody>(body =>
        {
            if (body.shipBody_Networked != null && body.shipBody_Networked.gameObject != body.gameObject) UnityEngine.Object.DestroyImmediate(body.shipBody_Networked.gameObject);
            body.shipBody_Networked = body.GetComponent<ShipBody_Networked>();
            // Its mass comes from its blocks' colliders, whose densities the ship creator sets per block.
            if (body.GetComponent<Rigidbody2D>() is Rigidbody2D rigidBody) rigidBody.useAutoMass = true;
        });
        // The in-game UI makes its ship selector from its prefab when it is set up; it holds none before.
        scene.Wire<InGameUIManager>(ui => UnityEngine.Object.DestroyImmediate(ui.getShipSelector().gameObject));
        // A scoreboard card is a UI piece the scoreboard lines up by its width.
        scene.Wire<Scoreboard>(board => board.prefab_Scoreboard_PlayerCard = SceneLoader.Prefab("prefab_Scoreboard_PlayerCard", typeof(RectTransform), typeof(Scoreboard_PlayerCard)));
        // A group of the active weapons bar is a UI piece the bar lines up in its background.
        scene.Wire<ActiveWeaponsBar>(bar => bar.prefab_WeaponSelectionGroup = SceneLoader.Prefab("prefab_WeaponSelectionGroup", typeof(RectTransform), typeof(ActiveWeaponIDGroup)));
        // The ship selector draws the previewed ship on the preview image, where the weapon slot buttons go, holds the choice of
        // what to do when respawning; a button of its weapon inventory holds the weapon's data and takes clicks.
        scene.Wire<ShipSelector>(selector =>
        {
            SetField(selector, "shipPreviewTextureTransform", Boot.Get<UnityEngine.UI.RawImage>(selector, "image_shipPreview").transform);
            scene.AddChild(selector, "SelectWhatToDoWhenRespawning", typeof(pelverio.ShipSelecter_Select_What_To_Do_When_Respawning));
            selector.prefab_button_ShipSelector_AvailableWeapon = SceneLoader.Prefab("button_ShipSelector_AvailableWeapon", typeof(RectTransform), typeof(WeaponInInventoryData), typeof(UnityEngine.EventSystems.EventTrigger));
        });
        // Each pool of ship fixtures makes its kind: a fixture flagged as that kind, with the kind's part beside it, tagged with its kind
        // and carrying its own colliders (what a trigger it meets is told of, and whose object's scripts hear of the trigger).
        scene.Wire<PoolManager>(pools =>
        {
            foreach (var (kind, part) in new[] { ("", null), ("Engine", typeof(ShipFixture_Engine)), ("Thruster", typeof(ShipFixture_Thruster)),
                ("Weapon", typeof(ShipFixture_Weapon)), ("ShieldGenerator", typeof(ShipFixture_ShieldGenerator)) })
            {
                GameObject fixture = SceneLoader.Prefab("ShipFixture" + kind, new[] { typeof(ShipFixture), part }.Where(t => t != null).ToArray());
                fixture.tag = "ShipFixture" + (kind == "" ? "" : "_" + kind);
                foreach (string colliderField in new[] { "boxCollider2D_1", "boxCollider2D_2", "polygonCollider2D" })
                {
                    var placeholder = (Component)GetField(fixture.GetComponent<ShipFixture>(), colliderField);
                    SetField(fixture.GetComponent<ShipFixture>(), colliderField, fixture.AddComponent(placeholder.GetType()));
                    UnityEngine.Object.DestroyImmediate(placeholder.gameObject);
                }
                if (part != null)
                {
                    SetField(fixture.GetComponent<ShipFixture>(), "is" + kind, true);
                    SetField(fixture.GetComponent<ShipFixture>(), "shipFixture_" + kind, fixture.GetComponent(part));
                    SetField(fixture.GetComponent(part), "shipFixture", fixture.GetComponent<ShipFixture>());
                }
                PooledObject_ShipFixture pool = (PooledObject_ShipFixture)GetField(pools, "pooledObject_ShipFixture" + (kind == "" ? "" : "_" + kind));
                SetField(pool, "objectPrefab", fixture);
                SetField(pool, "_isAllowInstantiateMoreObjects", true);
            }
        });
        // Each weapon of the library shows its visual on a weapon slot and fires its projectile.
        scene.Wire<GameManager>(game =>
        {
            SO_WeaponLibrary library = GameMaster.GM.Get_SO_WeaponLibrary();
            foreach (var (weapon, visual, projectile) in Weapons)
            {
                SO_WeaponBase weaponBase = (SO_WeaponBase)GetField(library, "so_Weapon_" + weapon);
                SetField(weaponBase, "pf_WeaponVisuals", SceneLoader.Prefab("WeaponVisual_" + weapon, visual));
                if (projectile == null) continue;
                // The fired copy's first child carries its collider on the team's layer.
                GameObject fired = SceneLoader.Prefab("Projectile_" + weapon, typeof(Rigidbody2D), typeof(ProjectileBase), projectile);
                new GameObject("Collider", typeof(BoxCollider2D)).transform.SetParent(fired.transform, false);
                SetField(weaponBase, "pf_WeaponProjectile", fired);
            }
        });
        scene.Wire<AstarPath>(astar =>
        {
            astar.data.graphs = new[] { new Pathfinding.NavGraph { name = FinalSettings.GRID_GRAPH_NAME_BOT_ENTITIES_MEDIUM_SIZE } };
            string[] tags = { "Basic Ground", Bot_Pathfinder_Manager.NODE_TAG_INFO_SPAWN_POINT_TEAM_1.name, Bot_Pathfinder_Manager.NODE_TAG_INFO_SPAWN_POINT_TEAM_2.name,
                Bot_Pathfinder_Manager.NODE_TAG_INFO_TEAM_SHIELD_TEAM_1.name, Bot_Pathfinder_Manager.NODE_TAG_INFO_TEAM_SHIELD_TEAM_2.name, Bot_Pathfinder_Manager.NODE_TAG_INFO_OUTSIDE_MAP_BOUNDS.name };
            tags.CopyTo(astar.tagNames, 0);
        });
    }

    /// <summary>The weapons of the library (its so_Weapon_ fields), each with its visual and its projectile.</summary>
    static readonly (string, Type, Type)[] Weapons =
    {
        ("NoWeapon", typeof(WeaponVisual_NoWeapon_EmptyWeaponSlot), null), ("BurstLaser", typeof(WeaponVisual_LaserGun), typeof(Projectile_LaserGun)),
        ("MissileLauncher", typeof(WeaponVisual_MissileLauncher), typeof(Projectile_Missile)), ("IONCannon", typeof(WeaponVisual_IONCannon), typeof(Projectile_IONCannon)),
        ("ChargedLaserBeam", typeof(WeaponVisual_Super_Charged_Laser_Beam), typeof(Projectile_ChargedLaserBeam)),
        ("BlackHoleBomb", typeof(WeaponVisual_BlackHoleBomb), typeof(Projectile_BlackHoleBomb)), ("GrapplingHook", typeof(WeaponVisual_GrapplingHook), typeof(Projectile_GrapplingHook)),
        ("MineDeployer_HE", typeof(WeaponVisual_MineDeployer_HE), typeof(Projectile_MineDeployer)), ("MineDeployer_ION", typeof(WeaponVisual_MineDeployer_ION), typeof(Projectile_MineDeployer)),
        ("FlakCannon", typeof(WeaponVisual_FlakCannon), typeof(Projectile_FlakCannon)), ("Shockwave_Blaster", typeof(WeaponVisual_Shockwave_Blaster), typeof(Projectile_Shockwave_Blaster)),
    };

    /// <summary>The parts of a bot's drone, on one object as their inspector references have them.</summary>
    static readonly Type[] DroneParts = { typeof(NetworkIdentity), typeof(Bot_Entity_Drone), typeof(Bot_Entity_Drone_Networked), typeof(Bot_Entity_Drone_MovementManager),
        typeof(Bot_Entity_Drone_Thruster), typeof(Pathfinding.Seeker), typeof(Bot_Entity_Drone_WeaponManager), typeof(Bot_Entity_Drone_Weapon_Targeting), typeof(Bot_Entity_Drone_Weapon_Aiming),
        typeof(Bot_Entity_Drone_Weapon_Firing), typeof(Bot_Entity_Drone_Health_Manager), typeof(Bot_Entity_Drone_Health_Visuals), typeof(Bot_Entity_Drone_Behaviour_State_Manager),
        typeof(Bot_Entity_Drone_Behaviour_State_Changer), typeof(Bot_Entity_Drone_Behaviour_State_Idle), typeof(Bot_Entity_Drone_Behaviour_State_Patrol_whole_map_randomly),
        typeof(Bot_Entity_Drone_Behaviour_State_Capture_Capture_Point), typeof(Bot_Entity_Drone_Behaviour_State_Defend_Capture_Point), typeof(Bot_Entity_Drone_Behaviour_State_Hunt_and_Attack_Player) };

    /// <summary>The map editor: its managers, the match managers it runs, the map's outer border and portal enclosure, and in its
    /// inventory, under each sub-category, the map manager's prefabs of the objects placed from there.</summary>
    static void MapMaker(SceneLoader scene)
    {
        foreach (Type t in new[] { typeof(MapMakerManager), typeof(MapMakerUIManager), typeof(MapStorageManager), typeof(GameManager), typeof(CameraManager_InGame) })
            scene.Add(t.Name, t);
        // The pointer's body hears what its selection box (a trigger) touches.
        scene.Wire<Follow_Pointer_Object_MapMaker>(pointer =>
        {
            pointer.gameObject.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            Boot.Get<Transform>(pointer, "transform_selectionBoxCollider").gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        });
        scene.Wire<MapMakerManager>(editor =>
        {
            MapManager map = UnityEngine.Object.FindObjectOfType<GameManager>(true).prefab_MapManager.GetComponent<MapManager>();
            foreach (var (field, id, enclosure) in new[] { ("terrain_OuterMapBorder", MapSettings.MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_NORMAL, null),
                ("terrain_PortalEnclosure", MapSettings.MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_PORTAL_ENCLOSURE, typeof(Terrain_PortalEnclosure)) })
            {
                GameObject border = scene.AddChild(editor, field, new[] { typeof(Terrain_OuterMapBorder), enclosure }.Where(t => t != null).ToArray());
                MapObject(scene, border, MapSettings.MAP_OBJECT_CATEGORY_OUTER_MAP_BORDER, id);
                SetField(editor, field, border.GetComponent<Terrain_OuterMapBorder>());
            }
            MapMakerUIManager ui = UnityEngine.Object.FindObjectOfType<MapMakerUIManager>(true);
            foreach (var (subCategory, prefab, category, id) in MapEditorInventory)
            {
                GameObject mapObject = MapObjectPrefab(scene, map, prefab, category, id);
                var (script, settings) = MapObjectKinds[category];
                MapObject(scene, mapObject, category, (ushort)id, settings.Append("canBeSelected").ToArray());
                if (script == typeof(DynamicTerrainObject))
                {
                    // Its map editor colliders stand for the object itself.
                    Component colliders = (Component)GetField(mapObject.GetComponent<DynamicTerrainObject>(), "mapMaker_Colliders");
                    UnityEngine.Object.DestroyImmediate(((Component)GetField(colliders, "main_WorldMapObject")).gameObject);
                    SetField(colliders, "main_WorldMapObject", mapObject.GetComponent<MapMaker_WorldMapObject>());
                }
                GameObject item = scene.AddChild(Boot.Get<GameObject>(ui, "obj_inventory_subCategory_" + subCategory).transform, "Inventory_" + prefab, typeof(MapMaker_Inventory_Object));
                SetField(item.GetComponent<MapMaker_Inventory_Object>(), "prefab_mapObjectToSpawn", mapObject);
            }
        });
    }

    static readonly ushort Terrain = MapSettings.MAP_OBJECT_CATEGORY_DYNAMIC_TERRAIN_OBJECT;

    /// <summary>The map editor's inventory: each sub-category the editor's UI names, the map manager's prefab of each object it offers
    /// and that object's category and id; the outer border is sized, not placed.</summary>
    static readonly (string subCategory, string prefab, ushort category, int id)[] MapEditorInventory =
    {
        ("SpawnAreaWithSpawnPoints", "SPAWN_AREA_TYPE_RJB_5_SPAWN_POINTS", MapSettings.MAP_OBJECT_CATEGORY_SPAWN_AREA, MapSettings.MAP_OBJECT_ID_SPAWN_AREA_TYPE_RJB_5_SPAWN_POINTS),
        ("SpawnPoint", "SpawnPoint", MapSettings.MAP_OBJECT_CATEGORY_SPAWN_POINT, MapSettings.MAP_OBJECT_ID_SPAWN_POINT_NORMAL1),
        ("TorAsteroids", "Terrain_Asteroid_Small1", Terrain, MapSettings.MAP_OBJECT_ID_ASTEROID_SMALL_1),
        ("TorAsteroids", "Terrain_Asteroid_MediumHollow1", Terrain, MapSettings.MAP_OBJECT_ID_ASTEROID_MEDIUM_HOLLOW_1),
        ("TorAsteroids", "Terrain_Asteroid_Medium2", Terrain, MapSettings.MAP_OBJECT_ID_ASTEROID_MEDIUM_2),
        ("TorAsteroids", "Terrain_Asteroid_Big1", Terrain, MapSettings.MAP_OBJECT_ID_ASTEROID_BIG_1),
        ("TorAsteroids", "Terrain_Asteroid_Big_Hollow1", Terrain, MapSettings.MAP_OBJECT_ID_ASTEROID_BIG_HOLLOW_1),
        ("LizAsteroids", "Terrain_LIZ_ASTEROID_BIG_HOLLOW_1", Terrain, MapSettings.MAP_OBJECT_ID_LIZ_ASTEROID_BIG_HOLLOW_1),
        ("WenAsteroids", "Terrain_WEN_ASTEROID_SMALL_1", Terrain, MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_SMALL_1),
        ("WenAsteroids", "Terrain_WEN_ASTEROID_SMALL_2", Terrain, MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_SMALL_2),
        ("WenAsteroids", "Terrain_WEN_ASTEROID_SMALL_3", Terrain, MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_SMALL_3),
        ("WenAsteroids", "Terrain_WEN_ASTEROID_MEDIUM_2", Terrain, MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_MEDIUM_2),
        ("WenAsteroids", "Terrain_WEN_ASTEROID_MEDIUM_3", Terrain, MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_MEDIUM_3),
        ("WenAsteroids", "Terrain_WEN_ASTEROID_BIG_1", Terrain, MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_BIG_1),
        ("WenAsteroids", "Terrain_WEN_ASTEROID_BIG_2", Terrain, MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_BIG_2),
        ("WenAsteroids", "Terrain_WEN_ASTEROID_BIG_HOLLOW_1", Terrain, MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_1),
        ("WenAsteroids", "Terrain_WEN_ASTEROID_BIG_HOLLOW_1_LEFT", Terrain, MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_1_LEFT),
        ("WenAsteroids", "Terrain_WEN_ASTEROID_BIG_HOLLOW_1_TOP", Terrain, MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_1_TOP),
        ("WenAsteroids", "Terrain_WEN_ASTEROID_BIG_HOLLOW_1_RIGHT", Terrain, MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_1_RIGHT),
        ("WenAsteroids", "Terrain_WEN_ASTEROID_BIG_HOLLOW_2", Terrain, MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_2),
        ("WenAsteroids", "Terrain_WEN_ASTEROID_BIG_HOLLOW_2_LEFT", Terrain, MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_2_LEFT),
        ("WenAsteroids", "Terrain_WEN_ASTEROID_BIG_HOLLOW_2_RIGHT", Terrain, MapSettings.MAP_OBJECT_ID_WEN_ASTEROID_BIG_HOLLOW_2_RIGHT),
        ("CaptureThePoint", "Terrain_CAPTURETHEPOINT_POINT_ONLY", Terrain, MapSettings.MAP_OBJECT_ID_CAPTURETHEPOINT_POINT_POINT_ONLY),
        ("CaptureThePoint", "Terrain_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1", Terrain, MapSettings.MAP_OBJECT_ID_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1),
        ("CaptureThePoint", "Terrain_LIZ_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1", Terrain, MapSettings.MAP_OBJECT_ID_LIZ_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1),
        ("CaptureThePoint", "Terrain_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1", Terrain, MapSettings.MAP_OBJECT_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_1),
        ("CaptureThePoint", "Terrain_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_2", Terrain, MapSettings.MAP_OBJECT_ID_WEN_CAPTURETHEPOINT_ASTEROID_BIG_HOLLOW_2),
        ("PowerupSpawnPoint", "ItemPickupCaptureArea", MapSettings.MAP_OBJECT_CATEGORY_POWERUP_SPAWN_AREA, MapSettings.MAP_OBJECT_ID_POWERUP_SPAWN_AREA_TYPE_CIRCLE_1),
        ("OutOfMapBoundsArea", "OutsideMapBoundsArea", MapSettings.MAP_OBJECT_CATEGORY_OUTSIDE_MAP_BOUNDS_AREA, MapSettings.MAP_OBJECT_ID_OUTSIDE_MAP_BOUNDS_AREA_RECTANGLE1),
        ("Redirectors", "Redirector_Reverse_DynamicTerrain", MapSettings.MAP_OBJECT_CATEGORY_TERRAIN_REDIRECTOR, MapSettings.MAP_OBJECT_ID_REDIRECTOR_REVERSE_DYNAMIC_TERRAIN),
        ("Redirectors", "Redirector_Directional_DynamicTerrain", MapSettings.MAP_OBJECT_CATEGORY_TERRAIN_REDIRECTOR, MapSettings.MAP_OBJECT_ID_REDIRECTOR_DIRECTIONAL_DYNAMIC_TERRAIN),
        ("Shields", "TeamShield_Line1", MapSettings.MAP_OBJECT_CATEGORY_TEAM_SHIELD, MapSettings.MAP_OBJECT_ID_TEAM_SHIELD_LINE1),
    };

    /// <summary>Per category, the script the map code reads from a placed copy and the settings the editor offers for it (each
    /// only where the handle's code reads that value: teams, spawn priority, power-up group, size, scale, velocities, redirector layer).</summary>
    static readonly Dictionary<ushort, (Type script, string[] settings)> MapObjectKinds = new Dictionary<ushort, (Type, string[])>
    {
        { MapSettings.MAP_OBJECT_CATEGORY_SPAWN_AREA, (typeof(SpawnArea), new[] { "mustSetTeamNumber" }) },
        { MapSettings.MAP_OBJECT_CATEGORY_SPAWN_POINT, (typeof(ShipSpawnPoint), new[] { "mustSetTeamNumber", "isSpawnPoint" }) },
        { Terrain, (typeof(DynamicTerrainObject), new[] { "canBeScaled", "canSetAngularVelocity", "canSetLinearVelocity", "canBeAffectedByRedirector" }) },
        { MapSettings.MAP_OBJECT_CATEGORY_POWERUP_SPAWN_AREA, (typeof(ItemPickupCaptureArea), new[] { "isPowerupSpawnPoint", "canBeScaled", "canSetAngularVelocity", "canSetLinearVelocity", "canBeAffectedByRedirector" }) },
        { MapSettings.MAP_OBJECT_CATEGORY_OUTSIDE_MAP_BOUNDS_AREA, (typeof(OutsideMapBoundsArea), new[] { "isCanSetSize_width", "isCanSetSize_height" }) },
        { MapSettings.MAP_OBJECT_CATEGORY_TERRAIN_REDIRECTOR, (typeof(TerrainRedirector), new[] { "canBeScaled" }) },
        { MapSettings.MAP_OBJECT_CATEGORY_TEAM_SHIELD, (typeof(Terrain_TeamShield), new[] { "mustSetTeamNumber", "isCanSetSize_width" }) },
    };

    /// <summary>The map manager's prefab of an object the map editor offers, as the map editor and the match both hold it: its script,
    /// the ids saved maps name it by, a terrain object's type and id, and a spawn area's type.</summary>
    static GameObject MapObjectPrefab(SceneLoader scene, MapManager map, string prefab, ushort category, int id)
    {
        GameObject mapObject = (GameObject)GetField(map, "prefab_" + prefab);
        scene.Carry(mapObject, MapObjectKinds[category].script);
        MapObjectIds(scene, mapObject, category, (ushort)id);
        if (category == Terrain)
        {
            // A terrain object carries its terrain type (asteroid, or the point on its own) and its id, as saved maps have them.
            SetField(mapObject.GetComponent<DynamicTerrainObject>(), "TERRAIN_TYPE", id == TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_CAPTURETHEPOINT_POINT_ONLY
                ? TerrainObjectType.ENUM_TYPE_CAPTURE_THE_POINT__POINT : TerrainObjectType.ENUM_TYPE_ASTEROID);
            SetField(mapObject.GetComponent<DynamicTerrainObject>(), "TERRAIN_OBJECT_ID", (short)id);
            // An asteroid's minimap marker copies its own sprite; the capture point on its own has only its point's marker.
            if (id != TerrainObjectType.ENUM_TERRAIN_OBJECT_TYPE_CAPTURETHEPOINT_POINT_ONLY)
            {
                scene.Carry(mapObject, typeof(SpriteRenderer), typeof(DynamicTerrain_MinimapData));
                SetField(mapObject.GetComponent<DynamicTerrain_MinimapData>(), "list_sprites_to_display_in_minimap", new List<SpriteRenderer> { mapObject.GetComponent<SpriteRenderer>() });
            }
        }
        // The spawn area of five spawn points is spawn-area type 1, which the map requirements count as five spawn points; it makes
        // a spawn point (the map's spawn point) in each of its five sockets, on the half circle of its 200-wide art.
        if (id == MapSettings.MAP_OBJECT_ID_SPAWN_AREA_TYPE_RJB_5_SPAWN_POINTS && category == MapSettings.MAP_OBJECT_CATEGORY_SPAWN_AREA)
        {
            SpawnArea area = mapObject.GetComponent<SpawnArea>();
            (area.spawnAreaTypeID, area.prefab_ShipSpawnPoint) = (1, map.prefab_SpawnPoint);
            for (int k = 1; k <= 5; k++)
            {
                Transform socket = new GameObject("Socket " + k).transform;
                socket.SetParent(area.getTransform_spawnPointPositions_parent(), false);
                socket.localPosition = new Vector3(-100f * Mathf.Cos(k * 30f * Mathf.Deg2Rad), -100f * Mathf.Sin(k * 30f * Mathf.Deg2Rad), 0f);
            }
        }
        return mapObject;
    }

    /// <summary>A map object's data, with the ids saved maps name it by.</summary>
    static void MapObjectIds(SceneLoader scene, GameObject go, ushort category, ushort id)
    {
        scene.Carry(go, typeof(MapObjectData));
        (go.GetComponent<MapObjectData>().mapObject_category_ID, go.GetComponent<MapObjectData>().mapObject_prefab_ID) = (category, id);
    }

    /// <summary>A map object (placed or a prefab) as the editor sets it up: the ids saved maps name it by, and its editor handle with
    /// the settings it offers.</summary>
    static void MapObject(SceneLoader scene, GameObject go, ushort category, ushort id, params string[] settings)
    {
        MapObjectIds(scene, go, category, id);
        scene.Carry(go, typeof(MapMaker_WorldMapObject), typeof(SpriteRenderer));
        MapMaker_WorldMapObject handle = go.GetComponent<MapMaker_WorldMapObject>();
        foreach (string setting in settings) SetField(handle, setting, true);
        // The handle's collider is what the pointer's selection box touches; a spawn point's is its own circle.
        scene.Carry(go, typeof(CircleCollider2D));
        if (go.GetComponent<ShipSpawnPoint>() is ShipSpawnPoint point)
        {
            UnityEngine.Object.DestroyImmediate(point.get_collider_shipSpawnPoint().gameObject);
            SetField(point, "collider_shipSpawnPoint", go.GetComponent<CircleCollider2D>());
        }
        // Only an object that moves shows its velocities.
        if (!settings.Contains("canSetLinearVelocity")) UnityEngine.Object.DestroyImmediate(go.GetComponent<MapMaker_WorldMapObject_Velocity_Indicator>());
    }

    static void Add(string sceneName, Action<SceneLoader> build) => SceneManager.SceneBuilders[sceneName] = () =>
    {
        var scene = new SceneLoader();
        build(scene);
        // The background options (in every scene's options) list their art: one blank background and foreground.
        scene.Wire<Options_Video_BackgroundSettings>(options =>
        {
            foreach (string list in new[] { "list_MainBackgrounds_ImagePreview", "list_ForegroundBackgrounds_ImagePreview" })
                ((List<Sprite>)GetField(options, list)).Add(SceneLoader.BlankSprite());
            foreach (string list in new[] { "list_backgroundPreviewNames", "list_foregroundPreviewNames" })
                ((List<string>)GetField(options, list)).Add("Blank");
        });
        Options(scene);
        // The brain is on the camera it drives, and the virtual camera follows the camera target.
        scene.Wire<CameraManager_InGame>(cameras =>
        {
            UnityEngine.Object.DestroyImmediate(Boot.Get<Component>(cameras, "cinemachineBrain").gameObject);
            SetField(cameras, "cinemachineBrain", cameras.getCamera().gameObject.AddComponent<Cinemachine.CinemachineBrain>());
            CameraController controller = cameras.getCameraController_InGame();
            Boot.Get<Cinemachine.CinemachineVirtualCamera>(controller, "cinemachineVirtualCamera").m_Follow = Boot.Get<Component>(controller, "cameraTargetPosition").transform;
        });
        scene.Activate();
    };

    /// <summary>The key fields the key-change manager names: the action each rebinds and the group its duplicates are checked in.</summary>
    static readonly (string field, string map, string action, Enum_InputAction_Check_For_Duplicate_Category group)[] KeyFields =
    {
        ("krf_ShowScoreboard", Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_ShowScoreboard", Enum_InputAction_Check_For_Duplicate_Category.In_Game),
        ("krf_OpenShipSelecter", Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_ToggleSelectShipMenu", Enum_InputAction_Check_For_Duplicate_Category.In_Game),
        ("krf_ActivateSelfDestruct", Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_ActivateSelfDestruct", Enum_InputAction_Check_For_Duplicate_Category.In_Game),
        ("krf_ShipBuilder_RotateSelectedBlockLeft", Player_Input_Manager.STATIC_Action_Map_name_Hangar, "Hangar_Inventory_rotateLeft", Enum_InputAction_Check_For_Duplicate_Category.Hangar),
        ("krf_ShipBuilder_RotateSelectedBlockRight", Player_Input_Manager.STATIC_Action_Map_name_Hangar, "Hangar_Inventory_rotateRight", Enum_InputAction_Check_For_Duplicate_Category.Hangar),
        ("krf_ShipBuilder_FlipSelectedBlockVertically", Player_Input_Manager.STATIC_Action_Map_name_Hangar, "Hangar_Inventory_flipVertically", Enum_InputAction_Check_For_Duplicate_Category.Hangar),
        ("krf_ShipBuilder_FlipSelectedBlockHorizontally", Player_Input_Manager.STATIC_Action_Map_name_Hangar, "Hangar_Inventory_flipHorizontally", Enum_InputAction_Check_For_Duplicate_Category.Hangar),
    };

    /// <summary>Every scene's options: Sound holds the master volume, Gameplay counts the muted and banned players and holds the chat's "mute all players" and the
    /// camera settings (edge-pan speed 1 to 50), Controls holds the key-change manager and the key fields it names.</summary>
    static void Options(SceneLoader scene)
    {
        // Sound holds the master volume, whose slider calls its handler.
        scene.Wire<Options_Sound>(sound =>
        {
            var volume = scene.AddChild(sound, "MasterVolume", typeof(Options_Audio_VolumeControl)).GetComponent<Options_Audio_VolumeControl>();
            var slider = scene.AddChild(volume, "slider_masterVolume", typeof(UnityEngine.UI.Slider)).GetComponent<UnityEngine.UI.Slider>();
            SetField(volume, "slider_masterVolume", slider);
            slider.onValueChanged.AddListener(volume.OnValueChanged_MasterVolume);
        });
        scene.Wire<Options_Gameplay>(gameplay =>
        {
            foreach (Type part in new[] { typeof(Options_Gameplay_PlayerFilter), typeof(Options_Gameplay_TextChat) })
                scene.AddChild(gameplay, part.Name, part);
            Component camera = scene.AddChild(gameplay, "CameraSettings", typeof(Options_Gameplay_CameraSettings)).GetComponent<Options_Gameplay_CameraSettings>();
            var speed = scene.AddChild(camera, "slider_edgePanCameraSpeed", typeof(UnityEngine.UI.Slider)).GetComponent<UnityEngine.UI.Slider>();
            (speed.minValue, speed.maxValue) = (1, 50);
            SetField(camera, "slider_edgePanCameraSpeed", speed);
        });
        scene.Wire<Options_Controls>(controls =>
        {
            var keys = scene.AddChild(controls, "KeyBindsChangedManager", typeof(Options_Controls_KeyBindsChangedManager)).GetComponent<Options_Controls_KeyBindsChangedManager>();
            foreach (var (field, map, action, group) in KeyFields)
            {
                KeyRebindingField key = scene.AddChild(controls, field, typeof(KeyRebindingField)).GetComponent<KeyRebindingField>();
                SetField(key, "action", UnityEngine.InputSystem.InputActionReference.Create(Boot.Action(map, action)));
                SetField(key, "enum_InputAction_Check_For_Duplicate_Category", group);
                // Its options are those it stands in, wherever they are (in a match, the escape menu's).
                SetField(key, "options_Controls", controls);
                SetField(key, "options_Main", controls.GetComponentInParent<Options_Main>(true));
                SetField(keys, field, key);
            }
        });
    }

    /// <summary>The network room manager prefab: transport, room player, game player and the four scenes.</summary>
    public static GameObject NetworkRoomManagerPrefab()
    {
        GameObject prefab = EngineLoop.CreatePrefab("NetworkRoomManagerExt", typeof(NetworkRoomManagerExt), typeof(Mirror.FizzySteam.FizzySteamworks));
        NetworkRoomManagerExt manager = prefab.GetComponent<NetworkRoomManagerExt>();
        manager.roomPlayerPrefab = EngineLoop.CreatePrefab("NetworkRoomPlayerExt", typeof(NetworkIdentity), typeof(NetworkRoomPlayerExt), typeof(NetworkRoomPlayerExt_Commands)).GetComponent<NetworkRoomPlayerExt>();
        manager.playerPrefab = EngineLoop.CreatePrefab("NetworkInGamePlayer", typeof(NetworkIdentity), typeof(NetworkInGamePlayer), typeof(NetworkInGamePlayer_Commands));
        manager.RoomScene = FinalSettings.sceneName_multiplayerLobby;
        // Hosting opens the lobby: the room scene is the online scene, as a room manager has it.
        manager.onlineScene = FinalSettings.sceneName_multiplayerLobby;
        manager.GameplayScene = FinalSettings.sceneName_multiplayerInGame;
        SetField(manager, "scene_TestShipScene", FinalSettings.sceneName_testShipScene);
        SetField(manager, "scene_ShipBuilder", FinalSettings.sceneName_shipBuilder);
        return prefab;
    }

    /// <summary>Reads an inspector field.</summary>
    public static object GetField(object target, string field) => Field(target, field).GetValue(target);

    /// <summary>Sets an inspector field the placeholders can't guess.</summary>
    public static void SetField(object target, string field, object value) => Field(target, field).SetValue(target, value);

    /// <summary>The field of that name on the object's class or the class it derives from.</summary>
    static FieldInfo Field(object target, string field)
    {
        for (Type t = target.GetType(); ; t = t.BaseType)
            if (t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is FieldInfo f) return f;
    }
}
