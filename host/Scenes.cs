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
        Add(FinalSettings.sceneName_mainMenu, scene =>
        {
            scene.Add<MainMenu>();
            scene.Add<MapStorageManager>();
            // The background options list their art: one blank background and foreground.
            scene.Wire<Options_Video_BackgroundSettings>(options =>
            {
                foreach (string list in new[] { "list_MainBackgrounds_ImagePreview", "list_ForegroundBackgrounds_ImagePreview" })
                    ((List<Sprite>)GetField(options, list)).Add(SceneLoader.BlankSprite());
                foreach (string list in new[] { "list_backgroundPreviewNames", "list_foregroundPreviewNames" })
                    ((List<string>)GetField(options, list)).Add("Blank");
            });
        });
        Add(FinalSettings.sceneName_shipBuilder, ShipBuilder);
        Add(FinalSettings.sceneName_mapMakerScene, typeof(MapMakerManager), typeof(MapMakerUIManager), typeof(MapStorageManager), typeof(GameManager));
        Add(FinalSettings.sceneName_serverList, typeof(ServerListManager));
        Add(FinalSettings.sceneName_multiplayerLobby, typeof(MultiplayerLobbyManager), typeof(MapStorageManager));
        Add(FinalSettings.sceneName_multiplayerInGame, typeof(GameManager));
        Add(FinalSettings.sceneName_testShipScene, typeof(GameManager));
        Add(FinalSettings.sceneName_tutorial, typeof(pelverio.TutorialManager), typeof(GameManager));
    }

    /// <summary>The hangar: the manager with its inventory (a group per inventory type, sixteen block slots) and the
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
            group.list_shipBlockInts = BlockSettingsMainBlocks().Where(b => BlockSettings.getBlockID_inventoryGroupNumber(b) == type)
                .Concat(Enumerable.Repeat(BlockSettings.empty, 16)).Take(16).ToList();
            groups.Add(group);
        }
        SetField(inventory, "list_ShipBuilder_InventoryGroups", groups);
        InventoryBlocksManager blocks = scene.AddChild(inventory, "InventoryBlocks", typeof(InventoryBlocksManager)).GetComponent<InventoryBlocksManager>();
        for (int i = 0; i < 16; i++) scene.AddChild(blocks, "InventoryBlock " + i, typeof(ShipBuilder_InventoryBlock));
        SetField(inventory, "inventoryBlocksManager", blocks);
    }

    /// <summary>The blocks BlockSettings names, main blocks only (a filler block belongs to a bigger block).</summary>
    static IEnumerable<short> BlockSettingsMainBlocks() => typeof(BlockSettings).GetFields(BindingFlags.Public | BindingFlags.Static)
        .Where(f => f.FieldType == typeof(short)).Select(f => (short)f.GetValue(null))
        .Where(b => b > 0 && BlockSettings.getMainBlockInt_from_fillerBlockInt(b) == b).Distinct().OrderBy(b => b);

    /// <summary>A scene of one root object per given class, in that order.</summary>
    static void Add(string sceneName, params Type[] managers) => Add(sceneName, scene =>
    {
        foreach (Type t in managers) scene.Add(t.Name, t);
    });

    static void Add(string sceneName, Action<SceneLoader> build) => SceneManager.SceneBuilders[sceneName] = () =>
    {
        var scene = new SceneLoader();
        build(scene);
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
