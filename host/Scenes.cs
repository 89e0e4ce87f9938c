// What each scene holds: the managers its code reads, built through SceneLoader when SceneManager loads the scene.
using System;
using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>The scene builders, registered in SceneManager.SceneBuilders by Boot.Start.</summary>
public static class Scenes
{
    public static void Register()
    {
        Add(FinalSettings.sceneName_mainMenu, typeof(MainMenu), typeof(MapStorageManager));
        Add(FinalSettings.sceneName_shipBuilder, typeof(ShipBuilderManager), typeof(ShipStorageManager));
        Add(FinalSettings.sceneName_mapMakerScene, typeof(MapMakerManager), typeof(MapMakerUIManager), typeof(MapStorageManager), typeof(GameManager));
        Add(FinalSettings.sceneName_serverList, typeof(ServerListManager));
        Add(FinalSettings.sceneName_multiplayerLobby, typeof(MultiplayerLobbyManager), typeof(MapStorageManager));
        Add(FinalSettings.sceneName_multiplayerInGame, typeof(GameManager));
        Add(FinalSettings.sceneName_testShipScene, typeof(GameManager));
        Add(FinalSettings.sceneName_tutorial, typeof(pelverio.TutorialManager), typeof(GameManager));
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

    /// <summary>Sets an inspector field the placeholders can't guess.</summary>
    public static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
}
