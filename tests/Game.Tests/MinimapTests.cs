using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The minimap of a loaded map: in a hosted match on a map with a spawn area, a team shield, an
/// outside-bounds area, the outer border (300 by 200) and an asteroid besides the two ship spawn
/// points, the minimap has one marker per object, placed where the map puts the object and sized
/// from the map's data, faded to the terrain alpha of the options. Leaving the match takes the
/// terrain objects' markers off the minimap, the capture point's too.
/// </summary>
public class MinimapTests : InMatch
{
    static List<Vector2_Serializable> BorderPoints(float width, float height) => new[] { (-1f, 0.5f), (-1f, -1f), (1f, -1f), (1f, 1f), (-1f, 1f), (-1f, 0.5f) }
        .Select(corner => new Vector2_Serializable(corner.Item1 * width / 2, corner.Item2 * height / 2)).ToList();

    [Fact]
    public void LoadedMap_HasAMinimapMarkerPerMapObject_PlacedAndSizedFromTheMapData()
    {
        SaveShipAndMap(more: new MapData_v4[]
        {
            new MapData_v4_SpawnArea(MapObject(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_AREA, MapSettings.MAP_OBJECT_ID_SPAWN_AREA_TYPE_RJB_5_SPAWN_POINTS, 10),
                new Vector2_Serializable(-120f, 40f), 0f, FinalSettings.team1Number, 1, 0, 0, 0f),
            new MapData_v4_TeamShield(MapObject(MapSettings.MAP_OBJECT_CATEGORY_TEAM_SHIELD, (ushort)MapSettings.MAP_OBJECT_ID_TEAM_SHIELD_LINE1, 11),
                new Vector2_Serializable(80f, 0f), 0f, new Vector2_Serializable(1f, 1f), 10f, 1f, FinalSettings.team2Number, 0f, new Vector2_Serializable(0f, 0f), 0, 0, 0, 0f),
            new MapData_v4_OutsideMapBoundsArea(MapObject(MapSettings.MAP_OBJECT_CATEGORY_OUTSIDE_MAP_BOUNDS_AREA, MapSettings.MAP_OBJECT_ID_OUTSIDE_MAP_BOUNDS_AREA_RECTANGLE1, 12),
                new Vector2_Serializable(0f, 90f), 0f, 0f, new Vector2_Serializable(0f, 0f), 0, 0, 0, 0, 0f, new Vector2_Serializable(1f, 2f), new Vector2_Serializable(30f, 10f)),
            new MapData_v4_OuterMapBorder(MapObject(MapSettings.MAP_OBJECT_CATEGORY_OUTER_MAP_BORDER, MapSettings.MAP_OBJECT_ID_OUTER_MAP_BORDER_TYPE_NORMAL, 13),
                new Vector2_Serializable(0f, 0f), 0f, 5f, new Vector2_Serializable(0f, 0f), BorderPoints(300f, 200f)),
        });
        GameManager game = HostMatch(withBot: false);
        EngineLoop.RunFrames(5);

        MinimapManager minimap = game.inGameUIManager.getMinimapManager();
        Assert.True(minimap.getIsMinimapActive());
        Minimap_TerrainManager terrain = minimap.getMinimap_TerrainManager();
        float scale = minimap.get_minimap_objects_position_multiplier();
        Vector2 Placed(Vector2 world) => (world - minimap.get_minimap_objects_position_offset()) * scale;
        List<T> Markers<T>(string list) => Boot.Get<List<T>>(terrain, list);
        RectTransform Image(Component marker) => (RectTransform)marker.GetComponentInChildren<UnityEngine.UI.Image>().transform;
        void AssertPlaced(Vector2 world, Component marker)
        {
            Assert.Equal(Placed(world).x, marker.transform.localPosition.x, 3);
            Assert.Equal(Placed(world).y, marker.transform.localPosition.y, 3);
        }

        Minimap_UI_Spawn_Area_Object spawnArea = Assert.Single(Markers<Minimap_UI_Spawn_Area_Object>("list_Minimap_UI_Spawn_Area_Object"));
        AssertPlaced(new Vector2(-120f, 40f), spawnArea);
        // The map's team shield and the spawn area's own shield.
        List<Minimap_UI_Team_Shield_Object> shields = Markers<Minimap_UI_Team_Shield_Object>("list_Minimap_UI_Terrain_TeamShield_Object");
        Assert.Equal(2, shields.Count);
        Minimap_UI_Team_Shield_Object teamShield = shields.Single(marker => marker.getSpawnAreaShield().getTeamNumber() == FinalSettings.team2Number);
        AssertPlaced(new Vector2(80f, 0f), teamShield);
        Assert.Equal(new Vector2(10f, 1f), Image(teamShield).sizeDelta);
        List<Minimap_UI_Ship_Spawn_Point_Object> spawnPoints = Markers<Minimap_UI_Ship_Spawn_Point_Object>("list_Minimap_UI_Minimap_UI_Ship_Spawn_Point_Object");
        // The map's two and the five the spawn area makes in its sockets.
        Assert.Equal(7, spawnPoints.Count);
        AssertPlaced(new Vector2(100f, 0f), spawnPoints.MaxBy(marker => marker.transform.localPosition.x));
        Minimap_UI_Outside_Map_Bounds_Area_Object outside = Assert.Single(Markers<Minimap_UI_Outside_Map_Bounds_Area_Object>("list_Minimap_UI_Outside_Map_Bounds_Area_Object"));
        AssertPlaced(new Vector2(0f, 90f), outside);
        Assert.Equal(new Vector2(30f, 10f) * outside.Get_SizeMultiplier(), Image(outside).sizeDelta);
        Assert.Equal(new Vector2(1f, 2f) * outside.Get_SizeMultiplier(), Image(outside).anchoredPosition);
        Minimap_UI_Outer_Map_Border_Object border = Assert.Single(Markers<Minimap_UI_Outer_Map_Border_Object>("list_Minimap_UI_Terrain_Outer_Map_Border_Object"));
        AssertPlaced(Vector2.zero, border);
        Assert.Equal(300f * scale, Image(border).sizeDelta.x, 3);
        Assert.Equal(200f * scale, Image(border).sizeDelta.y, 3);
        // The map's asteroid; the capture point on its own has no terrain marker.
        Minimap_UI_DynamicTerrain_Object asteroid = Assert.Single(Markers<Minimap_UI_DynamicTerrain_Object>("list_Minimap_UI_DynamicTerrain_Object"));
        AssertPlaced(new Vector2(0f, -80f), asteroid);
        Assert.All(new Component[] { spawnArea, teamShield, outside, border, asteroid }, marker => Assert.Equal(Options_Video_Map_and_minimap.STATIC_MINIMAP_TERRAIN_ALPHA / 100f, marker.GetComponentInChildren<UnityEngine.UI.Image>().color.a, 3));
    }

    [Fact]
    public void DisconnectingFromTheMatch_TakesTheTerrainMarkersOffTheMinimap_TheCapturePointsToo()
    {
        SaveShipAndMap();
        GameManager game = HostMatch(withBot: false);
        EngineLoop.RunFrames(5);
        Minimap_TerrainManager terrain = game.inGameUIManager.getMinimapManager().getMinimap_TerrainManager();
        // The asteroid has its terrain marker; the capture point on its own has only its point's marker.
        Assert.Single(Boot.Get<List<DynamicTerrainObject>>(terrain, "list_DynamicTerrainObject"));
        Assert.Single(Boot.Get<List<CaptureThePoint_Point>>(terrain, "list_CaptureThePoint_Points"));

        // The player selects a ship; Escape closes the ship selector, then opens the escape menu.
        game.inGameUIManager.getShipSelector().OnClick_SelectNewShipToSpawnWith(null);
        EngineLoop.RunFrames(5);
        Boot.Action(pelverio.Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_EscapeButton").Trigger(true);
        Boot.Action(pelverio.Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_EscapeButton").Trigger(true);
        EscMenu_UI escMenu = game.inGameUIManager.getEscMenu_UI();
        Assert.True(escMenu.getIsEscMenu_open());
        escMenu.OnClick_Disconnect();
        escMenu.OnClick_Disconnect_ConfirmationWindow_Confirm();
        EngineLoop.RunFrames(3);

        Assert.Equal(FinalSettings.sceneName_mainMenu, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Empty(Boot.Get<List<DynamicTerrainObject>>(terrain, "list_DynamicTerrainObject"));
        Assert.Empty(Boot.Get<List<CaptureThePoint_Point>>(terrain, "list_CaptureThePoint_Points"));
        Assert.Empty(Boot.Get<List<Minimap_UI_CaptureThePoint_Point_Object>>(terrain, "list_Minimap_UI_CaptureThePoint_Point_Object"));
    }
}
