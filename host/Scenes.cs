// What each scene holds: the managers its code reads, built through SceneLoader when SceneManager loads the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mirror;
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
            typeof(MapManager), typeof(TerrainManager),
        });
        Add(FinalSettings.sceneName_mainMenu, typeof(MainMenu), typeof(MapStorageManager));
        Add(FinalSettings.sceneName_shipBuilder, ShipBuilder);
        Add(FinalSettings.sceneName_mapMakerScene, MapMaker);
        Add(FinalSettings.sceneName_serverList, typeof(ServerListManager));
        Add(FinalSettings.sceneName_multiplayerLobby, typeof(MultiplayerLobbyManager), typeof(MapStorageManager));
        Add(FinalSettings.sceneName_multiplayerInGame, typeof(GameManager), typeof(InGameNetworkSpawnManager), typeof(PoolManager), typeof(CameraManager_InGame));
        Add(FinalSettings.sceneName_testShipScene, typeof(GameManager), typeof(InGameNetworkSpawnManager), typeof(PoolManager), typeof(CameraManager_InGame));
        Add(FinalSettings.sceneName_tutorial, typeof(pelverio.TutorialManager), typeof(GameManager));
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

    /// <summary>The map editor: its managers, the match managers it runs, and in its inventory a spawn point whose prefab
    /// (the map manager's) carries the ids the editor sets on it.</summary>
    static void MapMaker(SceneLoader scene)
    {
        foreach (Type t in new[] { typeof(MapMakerManager), typeof(MapMakerUIManager), typeof(MapStorageManager), typeof(GameManager), typeof(CameraManager_InGame) })
            scene.Add(t.Name, t);
        scene.Wire<MapMakerManager>(editor =>
        {
            MapManager map = UnityEngine.Object.FindObjectOfType<GameManager>(true).prefab_MapManager.GetComponent<MapManager>();
            foreach (var (field, id) in new[] { ("terrain_OuterMapBorder", MapSettings.MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_NORMAL), ("terrain_PortalEnclosure", MapSettings.MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_PORTAL_ENCLOSURE) })
            {
                GameObject border = scene.AddChild(editor, field, typeof(Terrain_OuterMapBorder));
                MapObject(scene, border, MapSettings.MAP_OBJECT_CATEGORY_OUTER_MAP_BORDER, id);
                SetField(editor, field, border.GetComponent<Terrain_OuterMapBorder>());
            }
            MapObject(scene, map.prefab_SpawnPoint, MapSettings.MAP_OBJECT_CATEGORY_SPAWN_POINT, MapSettings.MAP_OBJECT_ID_SPAWN_POINT_NORMAL1);
            MapMakerUIManager ui = UnityEngine.Object.FindObjectOfType<MapMakerUIManager>(true);
            GameObject item = scene.AddChild(Boot.Get<GameObject>(ui, "obj_inventory_subCategory_SpawnPoint").transform, "Inventory_SpawnPoint", typeof(MapMaker_Inventory_Object));
            SetField(item.GetComponent<MapMaker_Inventory_Object>(), "prefab_mapObjectToSpawn", map.prefab_SpawnPoint);
        });
    }

    /// <summary>A map object (placed or a prefab) as the editor sets it up: the ids saved maps name it by, and its editor handle.</summary>
    static void MapObject(SceneLoader scene, GameObject go, ushort category, ushort id)
    {
        scene.Carry(go, typeof(MapObjectData), typeof(MapMaker_WorldMapObject), typeof(SpriteRenderer));
        (go.GetComponent<MapObjectData>().mapObject_category_ID, go.GetComponent<MapObjectData>().mapObject_prefab_ID) = (category, id);
    }

    /// <summary>A scene of one root object per given class, in that order.</summary>
    static void Add(string sceneName, params Type[] managers) => Add(sceneName, scene =>
    {
        foreach (Type t in managers) scene.Add(t.Name, t);
    });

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
        scene.Activate();
    };

    /// <summary>The network room manager prefab: transport, room player, game player and the four scenes.</summary>
    public static GameObject NetworkRoomManagerPrefab()
    {
        GameObject prefab = EngineLoop.CreatePrefab("NetworkRoomManagerExt", typeof(NetworkRoomManagerExt), typeof(Mirror.FizzySteam.FizzySteamworks));
        NetworkRoomManagerExt manager = prefab.GetComponent<NetworkRoomManagerExt>();
        manager.roomPlayerPrefab = EngineLoop.CreatePrefab("NetworkRoomPlayerExt", typeof(NetworkIdentity), typeof(NetworkRoomPlayerExt), typeof(NetworkRoomPlayerExt_Commands)).GetComponent<NetworkRoomPlayerExt>();
        manager.playerPrefab = EngineLoop.CreatePrefab("NetworkInGamePlayer", typeof(NetworkIdentity), typeof(NetworkInGamePlayer), typeof(NetworkInGamePlayer_Commands));
        manager.RoomScene = FinalSettings.sceneName_multiplayerLobby;
        manager.GameplayScene = FinalSettings.sceneName_multiplayerInGame;
        SetField(manager, "scene_TestShipScene", FinalSettings.sceneName_testShipScene);
        SetField(manager, "scene_ShipBuilder", FinalSettings.sceneName_shipBuilder);
        return prefab;
    }

    static object GetField(object target, string field) => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);

    /// <summary>Sets an inspector field the placeholders can't guess.</summary>
    public static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
