/*
 * Drives the map editor end to end through its UI handlers, not through input events, with frames
 * advanced by EngineLoop between steps. PlaceFromInventory imitates a drag from the inventory into
 * the world area, and SpawnPoints reads back what the terrain manager holds. The main test places,
 * selects, moves, rotates, duplicates and deletes spawn points, completes the requirements, saves,
 * reboots to edit and then delete the file. The other tests check that switching inventory items
 * keeps a single cursor preview, and that editing a corrupt map, or one naming a foreign type,
 * opens a new map instead.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The maps job: from the main menu a new map opens the map editor, where spawn points are placed from the inventory,
/// selected again by a click, moved, rotated, duplicated and deleted, the map size is set, the requirements name what is missing, the map is saved
/// to ./Maps/Custom maps, editing it loads the same objects back, and deleting it removes the file.
/// </summary>
public class MapMakerTests : InOwnDirectory
{
    /// <summary>
    /// The tests set the shared pointer position, so it is put back to zero first; otherwise the
    /// next test would start with the last pointer.
    /// </summary>
    public override void Dispose()
    {
        Input.mousePosition = Vector3.zero;
        base.Dispose();
    }

    /// <summary>Drags a spawn point (or the first object of another sub-category) from the editor's inventory into the world at the pointer and lets go.</summary>
    private static void PlaceFromInventory(MapMakerUIManager editorUI, Vector3 pointer, Action<BaseEventData> category = null, Action<BaseEventData> subCategory = null)
    {
        // The pointer is set and a frame is run before the drag, so the editor has the world point
        // where the object will land.
        Input.mousePosition = pointer;
        EngineLoop.RunFrames(1);
        (category ?? editorUI.OnClick_objectCategory_PlayerSpawning)(null);
        (subCategory ?? editorUI.OnClick_subCategory_PlayerSpawning_SpawnPoint)(null);
        // The drag starts from the inventory object that the category and sub-category clicks have
        // just shown.
        UnityEngine.Object.FindObjectOfType<MapMaker_Inventory_Object>().OnBeginDrag();
        editorUI.OnPointerEnter_WorldArea(null);
        EngineLoop.RunFrames(1);
        // The dragging flag is cleared before the release, so no drag of selected objects is
        // running when the pointer goes up.
        GameMaster.GM.getMapMakerManager().setIsDraggingSelectedMapObjects(false);
        editorUI.OnPointerUp_WorldArea(null);
        // Two frames let the placement finish before callers count spawn points.
        EngineLoop.RunFrames(2);
    }

    /// <summary>
    /// A plain null comparison uses Unity's overloaded equality, so entries whose objects were
    /// destroyed, such as a deleted spawn point, are dropped from the count.
    /// </summary>
    private static ShipSpawnPoint[] SpawnPoints() =>
        GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_ShipSpawnPoints().Where(p => p != null).ToArray();

    [Fact]
    public void MapObjectsArePlacedEditedSavedLoadedAgainAndTheMapDeleted()
    {
        Boot.StartAndRun();
        GameMaster.GM.getMainMenuManager().OnClick_Maps();
        GameMaster.GM.GetMapStorageManager().OnClick_CreateNewMap(null);
        // Five frames give the map maker scene time to load before its name is checked.
        EngineLoop.RunFrames(5);
        Assert.Equal(FinalSettings.sceneName_mapMakerScene, SceneManager.GetActiveScene().name);
        MapMakerManager editor = GameMaster.GM.getMapMakerManager();
        MapMakerUIManager editorUI = editor.getMapMakerUIManager();

        PlaceFromInventory(editorUI, new Vector3(860, 500, 0));
        PlaceFromInventory(editorUI, new Vector3(1000, 540, 0));
        Assert.Equal(2, SpawnPoints().Length);
        // The second spawn point was placed at (1000, 540), which is still the pointer position,
        // so the pointer-up below lands on it.
        ShipSpawnPoint moved = SpawnPoints()[1];
        Vector3 placedAt = moved.transform.position;

        // A click on the placed spawn point (still under the pointer) selects it again.
        Assert.False(moved.GetComponent<MapMaker_WorldMapObject>().getIsSelected());
        editorUI.OnPointerUp_WorldArea(null);
        Assert.True(moved.GetComponent<MapMaker_WorldMapObject>().getIsSelected());
        // A move is imitated by raising the dragging flag and shifting the pointer to (1060, 580)
        // for two frames.
        editor.setIsDraggingSelectedMapObjects(true);
        Input.mousePosition = new Vector3(1060, 580, 0);
        EngineLoop.RunFrames(2);
        editor.setIsDraggingSelectedMapObjects(false);
        Assert.NotEqual(placedAt, moved.transform.position);
        editor.Rotate_AllSelectedMapObjects(90f, false);
        // The angle is compared to three decimal places, because the Euler angle read back is a
        // float.
        Assert.Equal(90f, moved.transform.eulerAngles.z, 3);
        editor.duplicateAllSelectedMapObjects_v4();
        EngineLoop.RunFrames(2);
        Assert.Equal(3, SpawnPoints().Length);
        // The count falls from 3 to 2, so the destroy removes a single selected object.
        editor.destroyAllSelectedMapObjects();
        EngineLoop.RunFrames(2);
        Assert.Equal(2, SpawnPoints().Length);

        // One size string sets both sides, so "300" gives a 300 by 300 map.
        editorUI.OnEndEdit_MapSize("300");
        Assert.Equal(new Vector2(300, 300), editor.getMapSize());
        editor.create_and_check_mapRequirements();
        Map_v4_MapRequirementsObject requirements = editor.getMap_v4_MapRequirementsObject();
        Assert.False(requirements.getIsAllMapRequirementsMet());
        Assert.True(requirements.isAtLeastOneSpawnPointPlaced);
        // At this point two spawn points exist but no game-objective object has been placed, so
        // the requirements are not yet met.
        Assert.False(requirements.has_required_GameMode_gameObjectiveObjects_been_placed);
        // A team for each spawn point and a capture point from the game objectives make the map playable.
        SpawnPoints()[0].GetComponent<MapMaker_WorldMapObject>().setSelectedTeamNumber(FinalSettings.team1Number);
        SpawnPoints()[1].GetComponent<MapMaker_WorldMapObject>().setSelectedTeamNumber(FinalSettings.team2Number);
        PlaceFromInventory(editorUI, new Vector3(960, 520, 0), editorUI.OnClick_objectCategory_GameObjectives, editorUI.OnClick_subCategory_GameObjectives_CaptureThePoint);
        editor.create_and_check_mapRequirements();
        Assert.True(editor.getMap_v4_MapRequirementsObject().getIsAllMapRequirementsMet());

        editorUI.OnClick_SaveMapAsNew(null);
        // The name field is private to the UI manager, so Boot.Get reads it by its field name.
        Boot.Get<TMPro.TMP_InputField>(editorUI, "tmp_inputField_EnterMapNameWindow").text = "Arena";
        editorUI.OnClick_EnterMapName_Save(null);
        string file = Path.GetFullPath("Maps/Custom maps/Arena.map4");
        Assert.True(File.Exists(file));
        // Each point is recorded as its 2D position and z angle, sorted by x, so the comparison
        // after loading does not depend on list order.
        var saved = SpawnPoints().Select(p => (position: (Vector2)p.transform.position, angle: p.transform.eulerAngles.z)).OrderBy(p => p.position.x).ToArray();

        // The game is booted again with another seed, so the map has to be loaded back from the
        // file itself.
        Boot.StartAndRun(seed: 1);
        MapStorageManager maps = GameMaster.GM.GetMapStorageManager();
        GameMaster.GM.getMainMenuManager().OnClick_Maps();
        maps.OnClick_FolderObject(Path.GetDirectoryName(file));
        // Clicking the single listed map selects it, and the edit and delete handlers act on that
        // selection.
        Boot.Find<MapSelecter_MapObject>().OnPointerClick(null);
        maps.OnClick_EditMap(null);
        EngineLoop.RunFrames(5);
        Assert.Equal(saved, SpawnPoints().Select(p => (position: (Vector2)p.transform.position, angle: p.transform.eulerAngles.z)).OrderBy(p => p.position.x).ToArray());
        Assert.Equal(new Vector2(300, 300), GameMaster.GM.getMapMakerManager().getMapSize());

        Boot.StartAndRun(seed: 2);
        maps = GameMaster.GM.GetMapStorageManager();
        GameMaster.GM.getMainMenuManager().OnClick_Maps();
        maps.OnClick_FolderObject(Path.GetDirectoryName(file));
        Boot.Find<MapSelecter_MapObject>().OnPointerClick(null);
        maps.OnClick_DeleteMap(null);
        // The delete only happens after the confirmation handler runs.
        maps.OnClick_ConfirmDeleteMap(null);
        Assert.False(File.Exists(file));
    }

    [Fact]
    public void SelectingAnotherInventoryItemOutsideTheWorldArea_LeavesOnePreviewAtTheCursor()
    {
        Boot.StartAndRun();
        GameMaster.GM.getMainMenuManager().OnClick_Maps();
        GameMaster.GM.GetMapStorageManager().OnClick_CreateNewMap(null);
        EngineLoop.RunFrames(5);
        MapMakerUIManager editorUI = GameMaster.GM.getMapMakerManager().getMapMakerUIManager();
        Transform cursorPreview = Boot.Get<GameObject>(editorUI, "obj_selected_inventory_item_sprite_followCursorPosition").transform;

        editorUI.OnClick_objectCategory_PlayerSpawning(null);
        editorUI.OnClick_subCategory_PlayerSpawning_SpawnPoint(null);
        UnityEngine.Object.FindObjectOfType<MapMaker_Inventory_Object>().OnBeginDrag();
        EngineLoop.RunFrames(1);
        editorUI.OnClick_objectCategory_GameObjectives(null);
        editorUI.OnClick_subCategory_GameObjectives_CaptureThePoint(null);
        MapMaker_Inventory_Object capturePoint = UnityEngine.Object.FindObjectOfType<MapMaker_Inventory_Object>();
        capturePoint.OnBeginDrag();
        EngineLoop.RunFrames(2);
        // After a second item is picked outside the world area, the cursor preview holds one
        // child, not one per item.
        Assert.Equal(1, cursorPreview.childCount);
        capturePoint.OnEndDrag();
        EngineLoop.RunFrames(2);
        Assert.Equal(0, cursorPreview.childCount);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void EditingAMapFileThatCannotBeReadAnyMore_OrNamesATypeOutsideTheMapTypes_OpensANewMapInTheEditor(bool namingAForeignType)
    {
        // This runs before SaveShipAndMap because it moves that helper's Duel.map4 to
        // Foreign.map4, and the next call writes a fresh Duel.map4.
        if (namingAForeignType) MapTests.SaveMapNamingAForeignType("Foreign.map4");
        InMatch.SaveShipAndMap();
        Boot.StartAndRun();
        MapStorageManager maps = GameMaster.GM.GetMapStorageManager();
        GameMaster.GM.getMainMenuManager().OnClick_Maps();
        maps.OnClick_FolderObject(Path.GetFullPath("Maps/Custom maps"));
        // Duel.map4 is selected while still valid; the file is only replaced afterwards, so the
        // edit reads a file that changed after it was listed.
        Boot.Find<MapSelecter_MapObject>().OnPointerClick(null);
        if (namingAForeignType) File.Copy("Foreign.map4", "Maps/Custom maps/Duel.map4", true);
        else File.WriteAllText("Maps/Custom maps/Duel.map4", "not a map");
        // The flag is static, so it is cleared just before the edit; a true value afterwards would
        // mean reading the file built the foreign object.
        ForeignMapData.Built = false;
        maps.OnClick_EditMap(null);
        EngineLoop.RunFrames(5);

        Assert.False(ForeignMapData.Built);
        Assert.Equal(FinalSettings.sceneName_mapMakerScene, SceneManager.GetActiveScene().name);
        Assert.False(GameMaster.GM.getLoadingScreenUI().getIsShowing());
        // The editor falls back to a new map, so its size equals the new-map setting on both
        // sides.
        Assert.Equal(new Vector2(ClientSettings.MAPMAKER_MAPSIZE_NEW_MAP, ClientSettings.MAPMAKER_MAPSIZE_NEW_MAP), GameMaster.GM.getMapMakerManager().getMapSize());
    }
}
