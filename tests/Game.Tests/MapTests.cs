using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Issue 8's map job: a map made in the map maker is saved as a .map4 file and loads back into the
/// map maker with the same objects; the map sent to a lobby client as a packet is stored under
/// ./Maps/Downloads, with a number added since a map of that name is there already.
/// </summary>
public class MapTests : IDisposable
{
    private readonly string previousDirectory = Directory.GetCurrentDirectory();
    private readonly string workDirectory = Directory.CreateTempSubdirectory("maps-").FullName;

    public MapTests()
    {
        Directory.SetCurrentDirectory(workDirectory);
    }

    public void Dispose()
    {
        Boot.Stop();
        MapMakerManager.LOAD_MAP_FROM_FILE_PATH = null;
        StaticServerSettings.setStaticServerSettings_To_DefaultSettings_ALL_SETTINGS();
        Directory.SetCurrentDirectory(previousDirectory);
        Directory.Delete(workDirectory, true);
    }

    /// <summary>An outer border prefab (normal or portal enclosure) as the map's loader instantiates it.</summary>
    private static GameObject BorderPrefab(ushort prefabID, params Type[] components)
    {
        GameObject prefab = SceneLoader.Prefab("Terrain_OuterMapBorder_" + prefabID, components.Concat(new[] { typeof(EdgeCollider2D), typeof(Terrain_OuterMapBorder), typeof(MapObjectData) }).ToArray());
        prefab.GetComponent<MapObjectData>().mapObject_category_ID = MapSettings.MAP_OBJECT_CATEGORY_OUTER_MAP_BORDER;
        prefab.GetComponent<MapObjectData>().mapObject_prefab_ID = prefabID;
        return prefab;
    }

    /// <summary>
    /// The map maker scene: its manager holds the map's outer border and portal enclosure, and the
    /// game manager makes the map manager whose loader creates map objects from saved map data.
    /// </summary>
    private static void BuildMapMakerScene()
    {
        var scene = new SceneLoader();
        scene.Add<MapMakerManager>();
        scene.Add<MapMakerUIManager>();
        scene.Add<MapStorageManager>();
        scene.Add<GameManager>();
        scene.Wire<MapMakerManager>(mapMaker =>
        {
            foreach (var (field, prefabID) in new[] { ("terrain_OuterMapBorder", MapSettings.MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_NORMAL), ("terrain_PortalEnclosure", MapSettings.MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_PORTAL_ENCLOSURE) })
            {
                MapObjectData data = HostedLobby.GetField<Terrain_OuterMapBorder>(mapMaker, field).gameObject.AddComponent<MapObjectData>();
                data.mapObject_category_ID = MapSettings.MAP_OBJECT_CATEGORY_OUTER_MAP_BORDER;
                data.mapObject_prefab_ID = prefabID;
            }
        });
        scene.Wire<GameManager>(gameManager =>
        {
            GameObject mapManagerPrefab = SceneLoader.Prefab("MapManager", typeof(MapManager), typeof(MapManager_SavedMap_v4));
            MapManager mapManager = mapManagerPrefab.GetComponent<MapManager>();
            HostedLobby.SetField(mapManagerPrefab.GetComponent<MapManager_SavedMap_v4>(), "mapManager", mapManager);
            HostedLobby.SetField(mapManager, "mapManager_SavedMap_v4", mapManagerPrefab.GetComponent<MapManager_SavedMap_v4>());
            mapManager.prefab_Terrain_OuterMapBorder = BorderPrefab(MapSettings.MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_NORMAL);
            mapManager.prefab_Terrain_PortalEnclosure = BorderPrefab(MapSettings.MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_PORTAL_ENCLOSURE, typeof(Terrain_PortalEnclosure));
            gameManager.prefab_MapManager = mapManagerPrefab;
        });
        scene.Activate();
    }

    private static SavedMap_v4 ReadMapFile(string path)
    {
        using (FileStream file = File.OpenRead(path))
        {
            return (SavedMap_v4)new BinaryFormatter().Deserialize(file);
        }
    }

    [Fact]
    public void MapMakerMapSavedAndLoadedBack_ReceivedMapStoredInDownloadsWithNumber()
    {
        Boot.StartAndRun();
        SceneManager.SceneBuilders[FinalSettings.sceneName_mapMakerScene] = BuildMapMakerScene;
        Boot.Find<MapStorageManager>().OnClick_CreateNewMap(null);
        EngineLoop.RunFrames(3);
        Vector2[] borderPoints = HostedLobby.GetField<Terrain_OuterMapBorder>(GameMaster.GM.getMapMakerManager(), "terrain_OuterMapBorder").GetComponent<EdgeCollider2D>().points;

        Assert.True(Boot.Find<MapStorageManager>().save_map_as_SavedMap_v4_from_MapMaker("Arena", "Two teams", true, false));
        string savedPath = Path.GetFullPath("Maps/Custom maps/Arena.map4");
        SavedMap_v4 saved = ReadMapFile(savedPath);
        Assert.Equal(("Arena", "Two teams"), (saved.mapName, saved.mapDescription));
        Assert.Equal(2, saved.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_OUTER_MAP_BORDER).Count);

        // "Edit map" on the saved map: the map maker loads it from the file.
        MapMakerManager.LOAD_MAP_FROM_FILE_PATH = savedPath;
        SceneManager.LoadScene(FinalSettings.sceneName_mapMakerScene);
        EngineLoop.RunFrames(3);
        Terrain_OuterMapBorder loadedBorder = HostedLobby.GetField<Terrain_OuterMapBorder>(GameMaster.GM.getMapMakerManager(), "terrain_OuterMapBorder");
        Assert.Equal(borderPoints, loadedBorder.GetComponent<EdgeCollider2D>().points);
        Assert.Equal(MapSettings.MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_NORMAL, loadedBorder.GetComponent<MapObjectData>().mapObject_prefab_ID);
        MapMakerManager.LOAD_MAP_FROM_FILE_PATH = null;

        // In the lobby a map named "Arena" was downloaded before; the host selects the saved map
        // and the client's map request answers with its packet.
        File.Copy(savedPath, "Maps/Downloads/Arena.map4");
        HostedLobby.Start();
        GameMaster.GM.GetMapStorageManager().setSelectedMap(saved, savedPath);
        NetworkRoomPlayerExt_Commands hostCommands = GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().getLocalNetworkRoomPlayerExt().getNetworkRoomPlayerExt_Commands();
        hostCommands.Cmd_request_SavedMap_from_server();
        GameMaster.GM.getMultiplayerLobbyManager().OnClick_SaveMap(null);

        SavedMap_v4 downloaded = ReadMapFile("Maps/Downloads/Arena(1).map4");
        Assert.Equal(saved.mapID, downloaded.mapID);
        Assert.Equal(2, downloaded.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_OUTER_MAP_BORDER).Count);
    }
}
