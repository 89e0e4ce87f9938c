using System.Linq;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

/// <summary>
/// The map job: a map made in the map maker is saved as a .map4 file; in the lobby the
/// selected map goes to the client as a packet and the client's save stores it under ./Maps/Downloads,
/// with a number added since a map of that name is there already. (Editing a saved map back into
/// the map maker is MapMakerTests' job.)
/// </summary>
public class MapTests : InOwnDirectory
{
    public override void Dispose()
    {
        HostedLobby.Stop();
        base.Dispose();
        StaticServerSettings.setStaticServerSettings_To_DefaultSettings_ALL_SETTINGS();
    }

    private static SavedMap_v4 ReadMapFile(string path)
    {
        using (FileStream file = File.OpenRead(path))
        {
            return (SavedMap_v4)new BinaryFormatter().Deserialize(file);
        }
    }

    [Fact]
    public void MapMakerMapSavedAsMap4_MapReceivedInLobbyStoredInDownloadsWithNumber()
    {
        Boot.StartAndRun();
        Boot.Find<MapStorageManager>().OnClick_CreateNewMap(null);
        EngineLoop.RunFrames(3);

        Assert.True(Boot.Find<MapStorageManager>().save_map_as_SavedMap_v4_from_MapMaker("Arena", "Two teams", true, false));
        string savedPath = Path.GetFullPath("Maps/Custom maps/Arena.map4");
        SavedMap_v4 saved = ReadMapFile(savedPath);
        Assert.Equal(("Arena", "Two teams"), (saved.mapName, saved.mapDescription));
        Assert.Equal(2, saved.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_OUTER_MAP_BORDER).Count);

        // The host selects the saved map, and the client's map request is answered with its packet,
        // which the client's save stores: under its own name first, with a number once that is taken.
        HostedLobby.Start();
        GameMaster.GM.GetMapStorageManager().setSelectedMap(saved, savedPath);
        NetworkRoomPlayerExt_Commands hostCommands = GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().getLocalNetworkRoomPlayerExt().getNetworkRoomPlayerExt_Commands();
        hostCommands.Cmd_request_SavedMap_from_server();
        GameMaster.GM.getMultiplayerLobbyManager().OnClick_SaveMap(null);
        GameMaster.GM.getMultiplayerLobbyManager().OnClick_SaveMap(null);

        Assert.Equal(new[] { "Arena(1).map4", "Arena.map4" }, Directory.GetFiles("Maps/Downloads").Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
        SavedMap_v4 downloaded = ReadMapFile("Maps/Downloads/Arena(1).map4");
        Assert.Equal(saved.mapID, downloaded.mapID);
        Assert.Equal(2, downloaded.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_OUTER_MAP_BORDER).Count);
    }

    /// <summary>The maps listed in the map selecter's open folder, by file name.</summary>
    private static string[] ListedMaps() =>
        UnityEngine.Object.FindObjectsOfType<MapSelecter_MapObject>().Select(m => Path.GetFileName(m.getMapPath())).ToArray();

    [Fact]
    public void OpeningAFolderWithAnUnreadableMap_ListsTheOtherMapsAndNoBlankOne()
    {
        InMatch.SaveShipAndMap();
        File.WriteAllText("Maps/Custom maps/Broken.map4", "not a map");
        Boot.StartAndRun(5);
        GameMaster.GM.getMainMenuManager().OnClick_Maps();
        GameMaster.GM.GetMapStorageManager().OnClick_FolderObject(Path.GetFullPath("Maps/Custom maps"));
        EngineLoop.RunFrames(1);

        Assert.Equal(new[] { "Duel.map4" }, ListedMaps());
    }

    [Fact]
    public void AnUnreadableMapAtStart_TheOtherMapsAreStillFoundAndCanBeHosted()
    {
        InMatch.SaveShipAndMap();
        Directory.CreateDirectory("Maps/Downloads");
        File.WriteAllText("Maps/Downloads/Broken.map4", "not a map");
        MapStorageManager.STATIC_TOTAL_NUMBER_OF_MAPS = 0; // as a new process starts
        Boot.StartAndRun();

        Assert.Equal(new ulong[] { 4242 }, GameMaster.GM.GetMapStorageManager().getList_mapIDs_UInt_in_all_Map_folders());
        Assert.True(MapStorageManager.STATIC_DOES_MAP_FOLDERS_CONTAIN_ANY_MAPS());
    }

    /// <summary>Saves InMatch's map holding a ForeignMapData object to the given path.</summary>
    public static void SaveMapNamingAForeignType(string path)
    {
        InMatch.SaveShipAndMap(more: new ForeignMapData());
        File.Move("Maps/Custom maps/Duel.map4", path);
    }

    [Fact]
    public void AMapFileNamingATypeOutsideTheMapTypes_IsNotReadAtStartNorListed_TheMapBesideItIs()
    {
        SaveMapNamingAForeignType("Maps/Custom maps/Foreign.map4");
        InMatch.SaveShipAndMap();
        ForeignMapData.Built = false;
        Boot.StartAndRun(5);
        Assert.False(ForeignMapData.Built);
        GameMaster.GM.getMainMenuManager().OnClick_Maps();
        GameMaster.GM.GetMapStorageManager().OnClick_FolderObject(Path.GetFullPath("Maps/Custom maps"));
        EngineLoop.RunFrames(1);

        Assert.False(ForeignMapData.Built);
        Assert.Equal(new[] { "Duel.map4" }, ListedMaps());
    }
}

/// <summary>A map object of a type outside the game's map types, as a map file from elsewhere may name; it marks when reading a file builds it.</summary>
[Serializable]
public class ForeignMapData : MapData_v4
{
    public static bool Built;

    [OnDeserialized]
    private void OnBuilt(StreamingContext context) => Built = true;
}
