/*
 * Runs the map editor scene: it waits until the game and map managers exist, then loads the map
 * named by a static path or starts a new one, and from then on drives selection, dragging,
 * resizing, rotation, flipping, duplication, deletion, saving and a play/stop simulation of the
 * map. Selected objects move as a group by being reparented under one of two pivot transforms: a
 * center pivot for dragging and rotating, and a corner pivot for resizing. The pivot's world
 * transform changes while the objects follow as children. Update runs the resize step, the
 * rotation step and a once-per-frame layer refresh, and LateUpdate then repositions the selection
 * box UI. A half-second real-time loop rebuilds the map requirements object, which placement and
 * duplication also read for the object limit.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Holds the editor's selection and transform-handle state. It registers itself with GameMaster in
/// Awake, and several methods here reach flags such as unsaved changes back through
/// GameMaster.GM.getMapMakerManager().
/// </summary>
public class MapMakerManager : MonoBehaviour
{
    /*
     * This prefab should have a prefab_sceneMapManager component attached.
     * This component is responsible for having "MapManager.cs" loaded in the scene.
     */
    [SerializeField] GameObject prefab_gameManager;

    /*
     * UI Manager for the canvas when in MapMaker
     */
    [SerializeField] MapMakerUIManager mapMakerUIManager;

    /*
     * Controls for MapMaker (Shortcuts etc.)
     */
    [SerializeField] Controls_MapMaker controls_MapMaker;

    /*
     * UI For Escape_Menu.cs
     * Screen pops up when ESCAPE is registered.
     * Options: Resume, "Settings", "Exit Level"
     */
    [SerializeField] EscMenu_UI escMenu_UI;

    /*
     * Follows position on mouse pointer.
     * Additionally, if currently dragging a selected map object,
     * the selected map object will move with this object.
     */
    [SerializeField] Follow_Pointer_Object_MapMaker follow_Pointer_Object_MapMaker;

    /*
     * Selected world map objects
     */
    [SerializeField] List<MapMaker_WorldMapObject> list_selectedWorldMapObjects;
    /// <summary>
    /// Pivot that the selected objects are parented to while dragging and rotating, and about whose
    /// world position flips mirror them. During a drag it is itself parented under the pointer
    /// follower's dragging parent, so moving the pointer carries the whole selection.
    /// </summary>
    [SerializeField] Transform transform_selectedMapObjects_TransformBox_CENTER_InWorld;
    /// <summary>
    /// Pivot for resizing. It is placed on the anchor resize button and rotated to that button's
    /// angle, then its uniform local scale is set each frame while the selected objects and the
    /// center pivot hang beneath it.
    /// </summary>
    [SerializeField] Transform transform_selectedMapObjects_TransformBox_CORNER_InWorld; // Currently the only "world" map maker that can be resized. Could change in the future though.
    /// <summary>
    /// Moved to the computed intersection point on every resize frame where an intersection is
    /// found; nothing else in this class reads it.
    /// </summary>
    [SerializeField] Transform transform_TESTING_POSITION;

    /*
     * Borders that are used for the map background, and constant boundaries of how large the map can be.
     */
    [SerializeField] Terrain_OuterMapBorder terrain_OuterMapBorder;
    /// <summary>
    /// Second border, sized larger than the outer border by
    /// STATIC_portalEnclosure_distance_from_outer_map_border on each axis and shown only while
    /// isPortalEnclosureEnabled is true.
    /// </summary>
    [SerializeField] Terrain_OuterMapBorder terrain_PortalEnclosure;


    MapMaker_WorldMapObject inspected_worldMapObject; // The map object most recently spawner/selected/hovering above.
    [SerializeField] private bool isSelectingMapObjects; // Is selecting one or more map object(s).
    bool isSelectMultipleMapObjects_modifier_pressed; // Holding the modifier to select multiple OR deselect map objects is active.
    [SerializeField] bool isDraggingSelectedMapObjects; // (mouse button down) Moving one or more selected map object(s) with the mouse pointer.
    [SerializeField] bool isResizingSelectedMapObjects; // (mouse button down) Resizing one or more selected map object(s) by the SelectedMapObjects_TransformBox_CORNER_InWorld.
    [SerializeField] bool isRotatingSelectedMapObjects; // (mouse button down) Rotating one or more map object(s) by the SelectedMapObjects_TransformBox_CENTER_InWorld.
    /// <summary>
    /// Rotation drag baseline: the pointer's angle around the box center and the center pivot's z
    /// angle, both recorded when rotation starts. The live pointer angle minus the first gives the
    /// amount turned so far.
    /// </summary>
    float pointerAngle_from_transformBox_center_on_rotation_start;
    float selectedMapObjectsTransformBox_angle_on_rotation_start;
    /// <summary>
    /// Scratch value inside setSelectedMapObjects_TransformBoxCenter_rotation: it first holds the
    /// center pivot rotation, then the UI box rotation.
    /// </summary>
    Quaternion Q_selectedMapObjectsTransformBox_targetRotation;
    float current_pointerAngle_from_transformBox_center;
    /// <summary>
    /// Last size passed to setMapSize; it stays zero until a map is loaded or created.
    /// </summary>
    private Vector2 v2_mapSize;
    /// <summary>
    /// An empty string marks a map that has no name yet, which makes saveMapChanges open the name
    /// window instead of saving.
    /// </summary>
    private string currentSelected_mapName;
    private string currentSelected_mapFolderPath;
    /// <summary>
    /// Read after the scene finished loading by checkIfLoadingSelectedMap_or_creatingNewMap; a null
    /// value or a missing file both lead to a new map.
    /// </summary>
    public static string LOAD_MAP_FROM_FILE_PATH; // Load this map from filepath when scene loads. If not found load new map.
    private List<MapMaker_WorldMapObject> list_ALL_WorldMapObjects;
    /// <summary>
    /// Set by the add and remove methods for list_ALL_WorldMapObjects, and cleared in Update right
    /// after the layer buttons are rebuilt.
    /// </summary>
    private bool has_list_ALL_WorldMapObjects_changed_this_update; // This bool is used to only update "Check_MapObjects_LayerID_And_Create_LayerID_Buttons()" once

    // True when the scene: "mapMakerScene" has finished loading
    private bool isPortalEnclosureEnabled = true; // true = add an additional terrain object around of the entire map. Making it impossible for ships to exit the map.
    /// <summary>
    /// Gates Update. It stays false until the coroutine started in Start finds the game manager and
    /// its map manager.
    /// </summary>
    private bool hasMapMakerSceneFinishedLoading = false;
    /// <summary>
    /// While true, placing new objects is refused, the requirements rebuild is skipped and dynamic
    /// objects are moving; stopMapSimulation clears it and restores the snapshot taken at play.
    /// </summary>
    private bool isPlayingMapSimulation = false;
    /// <summary>
    /// Set by edits such as spawning, dragging, resizing, rotating, deleting and
    /// duplicating-by-drag. It is cleared on a successful save or when a new map is created.
    /// </summary>
    private bool isMapGotUnsavedChanges = false;
    /// <summary>
    /// When true, a successful save in saveMapChanges or saveMapAsNew continues into the escape
    /// menu's disconnect confirmation.
    /// </summary>
    private bool isExitMapMakerScene_after_saving = false;

    /// <summary>
    /// Added to both width and height: a 2000 by 1500 map gets a 2500 by 2000 portal enclosure.
    /// </summary>
    public static float STATIC_portalEnclosure_distance_from_outer_map_border = 500f;

    /// <summary>
    /// Registers with GameMaster, creates both object lists so later add and remove calls have a
    /// list to use, clears screen messages left on screen and refreshes input action maps for the
    /// scene change.
    /// </summary>
    private void Awake()
    {
        GameMaster.GM.setMapMakerManager(this);

        list_selectedWorldMapObjects = new List<MapMaker_WorldMapObject>();
        list_ALL_WorldMapObjects = new List<MapMaker_WorldMapObject>();

        GameMaster.GM.getScreenMessagesUIManager().destroyAllScreenMessages();

        pelverio.Player_Input_Manager.player_Input_Manager.Set_Update_Action_Maps_On_Scene_Change();
    }

    private void Start()
    {
        // Sets the platform display status for the editor, then hands the rest of setup to a
        // coroutine, because the game manager is not assumed to exist yet.
        GameMaster.GM.setSteamDisplay(FinalSettings.steamDiscplayStatus_InMapEditor);

        /*
         * Wait until GameManager is finished loading before continue setup.
         */
        StartCoroutine(coroutine_wait_for_MapManagerScene_to_finish_loading());
    }

    /// <summary>
    /// Polls once per frame until GameMaster has a game manager whose map manager is set, then
    /// finishes setup. Until that happens Update returns early, so no editing logic runs.
    /// </summary>
    IEnumerator coroutine_wait_for_MapManagerScene_to_finish_loading()
    {
        while (GameMaster.GM.getGameManager() == null || GameMaster.GM.getGameManager().mapManager == null)
        {
            yield return null;
        }

        setMapMakerSceneFinishedLoading();
    }

    /// <summary>
    /// Waits half a second of real time, so a zero time scale does not stall it, rebuilds the
    /// requirements object and then starts a new copy of itself. It repeats for as long as this
    /// component keeps running coroutines.
    /// </summary>
    IEnumerator coroutine_create_and_check_mapRequirements_every_x_seconds()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        create_and_check_mapRequirements();
        StartCoroutine(coroutine_create_and_check_mapRequirements_every_x_seconds());
    }

    /// <summary>
    /// Finishes setup in order: set the flag so Update can run, load or create the map, sync the
    /// selection flag with the selection box, refresh the box one frame later, start the
    /// requirements loop, and hide the loading screen.
    /// </summary>
    public void setMapMakerSceneFinishedLoading()
    {
        hasMapMakerSceneFinishedLoading = true;
        checkIfLoadingSelectedMap_or_creatingNewMap();
        checkIfAnyMapObjectsAreSelected();
        StartCoroutine(coroutine_Force_update_SelectedMapObjectsTransformBox_nextFrame());
        StartCoroutine(coroutine_create_and_check_mapRequirements_every_x_seconds());
        GameMaster.GM.getLoadingScreenUI().setShowLoadingScreen(false);
    }

    /// <summary>
    /// Resize drag state. intersectionPosition is the pointer projected onto the anchor-to-button
    /// line, the two scales let an unchanged frame skip resizing, and the perpendicular vector is
    /// fixed when resizing starts.
    /// </summary>
    private Vector2 intersectionPosition;
    private float resizingScale_current;
    private float resizingScale_previousFrame;
    private Vector2 resizingSelectedMapObjects_rotated_vector_90degree_from_cursor;
    /// <summary>
    /// Does nothing until loading has finished. While a resize or rotation drag is active it
    /// updates the pivots from the pointer, then it rebuilds the layer buttons at most once if the
    /// full object list changed.
    /// </summary>
    private void Update()
    {
        if (!GameMaster.GM.getMapMakerManager().getHasMapMakerSceneFinishedLoading()) return;

        updateSelectedMapObjects_resizing();
        updateSelectedMapObject_rotation();
        update_check_if_list_ALL_WorldMapObjects_changed_this_update();
    }
    /*
     * This update method is used to make sure that "Check_MapObjects_LayerID_And_Create_LayerID_Buttons()" only gets called one time per frame.
     * When objects for example are spawned at the scene start into the parent transform, this could otherwise lead to many updates at once.
     */
    private void update_check_if_list_ALL_WorldMapObjects_changed_this_update()
    {
        if (has_list_ALL_WorldMapObjects_changed_this_update)
        {
            getMapMakerUIManager().getMapEditor_Layer_Selection_Manager().Check_MapObjects_LayerID_And_Create_LayerID_Buttons();
            has_list_ALL_WorldMapObjects_changed_this_update = false;
        }
    }
    /*
     * If "LOAD_MAP_FROM_FILE_PATH" has been set with a valid path
     * load this map to the "MapMakerManager"
     * otherwise create a new map.
     * 
     * "LOAD_MAP_FROM_FILE_PATH" is a static value, since the scene: "MapMakerManager" does not load this in it's awake method. Changing the value before loading the scene, possible.
     */
    public void checkIfLoadingSelectedMap_or_creatingNewMap()
    {
        // Stays false on every failure path (null path, missing file, wrong extension or
        // exception), so each of them falls through to the new-map setup below.
        bool isLoadedSelectedMap = false;
        if (LOAD_MAP_FROM_FILE_PATH != null)
		{
            Debug.Log("[MapMakerManager] LOAD_MAP_FROM_FILE_PATH: " + LOAD_MAP_FROM_FILE_PATH);
            if (File.Exists(LOAD_MAP_FROM_FILE_PATH))
            {
                // The custom binder resolves the type names stored in the file to types. The
                // stream is opened before the try, so the finally block can close it whatever
                // happens inside.
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Binder = new MapFileTypesBinder();
                FileStream file = File.Open(LOAD_MAP_FROM_FILE_PATH, FileMode.Open);
                try
                {
                    // Only the v4 extension is read; any other extension logs an error and leads
                    // to a new map.
                    if (Path.GetExtension(LOAD_MAP_FROM_FILE_PATH) == FinalSettings.fileExtension_SavedMap_v4)
                    {
                        Debug.Log("[MapMakerManager] SavedMap_v4 FOUND! path: " + LOAD_MAP_FROM_FILE_PATH);
                        SavedMap_v4 savedMap = (SavedMap_v4)binaryFormatter.Deserialize(file);
                        // Spawning runs before the name is recorded, so a failure while spawning
                        // leaves the name unset and the catch sends setup to a new map.
                        loadSelectedMap_to_MapMaker(savedMap);
                        // A path made of a folder, the name Arena and the v4 extension gives the
                        // map name Arena plus that folder, and saveMapChanges later saves under
                        // that name.
                        setCurrentSelectedMapInfo(Path.GetFileNameWithoutExtension(LOAD_MAP_FROM_FILE_PATH), Path.GetDirectoryName(LOAD_MAP_FROM_FILE_PATH));
                        isLoadedSelectedMap = true;
                    }
                    else
					{
                        /*
                         * Extension error. Possibly wrong file type.
                         */
                        Debug.LogError("[MapMakerManager] load_maps_with_extension_in_path(). Extension name not found.");
                    }
                }
                catch (System.Exception e)
                {
                    // Any failure in deserializing, casting or spawning lands here and is logged,
                    // and the new-map branch below then runs.
                    Debug.Log("[MapMakerManager] Error casting map " + LOAD_MAP_FROM_FILE_PATH + ". Error: " + e);
                    isLoadedSelectedMap = false;
                }
                finally
                {
                    file.Close();
                }
            }
            else
            {
                Debug.LogError("[MapMakerManager] Could not find saved map " + LOAD_MAP_FROM_FILE_PATH);
            }
        }

        if (!isLoadedSelectedMap)
        {
            Debug.Log("[MapMakerManager] CREATING NEW MAP!");
            // A new map gets its size from ClientSettings through the same UI handler used when a
            // size is typed in, and the empty name makes the first save ask for one.
            getMapMakerUIManager().OnEndEdit_MapSize(ClientSettings.MAPMAKER_MAPSIZE_NEW_MAP.ToString());
            setCurrentSelectedMapInfo("", "");
            GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(false);
        }

        // Runs for both loaded and new maps and sets the terrain manager's game mode ID to 1.
        GameMaster.GM.getGameManager().mapManager.getTerrainManager().setGameModeID(1);
    }

    /// <summary>
    /// Spawns every object from the saved data through the map manager, then applies the saved
    /// size. stopMapSimulation reuses it to restore the snapshot taken before play.
    /// </summary>
    public void loadSelectedMap_to_MapMaker(SavedMap_v4 savedMap)
    {
        Debug.Log("[MapMakerManager] loadSelectedMap_to_MapMaker() v4");
        GameMaster.GM.getGameManager().mapManager.create_and_Spawn_GameObjectsFrom_SavedMap_v4(savedMap);
        setMapSize(savedMap.mapSize.x, savedMap.mapSize.y);
    }

    /// <summary>
    /// Derives isSelectingMapObjects from the list size, which also shows or hides the selection
    /// transform box. It is called after the selection is changed.
    /// </summary>
    public void checkIfAnyMapObjectsAreSelected()
    {
        if (list_selectedWorldMapObjects.Count > 0)
        {
            setIsSelectingMapObjects(true);
        }
        else
        {
            setIsSelectingMapObjects(false);
        }
    }
    /*
     * The resizing of all selected map objects is done purely by changing a parent transform (a local scale).
     * Each prefab spawned with "MapMakerManager" used to resize also have to have "MapMaker_WorldMapObject" attached,
     * that have a method for setting the values (min, max, InstantiateScale .. etc)
     */
    public void updateSelectedMapObjects_resizing()
    {
        if (getIsResizingSelectedMapObjects())
        {
            resizingScale_previousFrame = resizingScale_current;

            // Projects the pointer onto the endless line through the anchor and dragged resize
            // buttons, by intersecting that line with a line through the pointer along the
            // perpendicular captured when resizing started.
            if (StaticMethods.LineIntersection_between_two_endless_lines(getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().getV2_worldPosition_anchor_resizeButton(), getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().getV2_worldPosition_dragged_resizeButton(), follow_Pointer_Object_MapMaker.transform.position, new Vector2(follow_Pointer_Object_MapMaker.transform.position.x + resizingSelectedMapObjects_rotated_vector_90degree_from_cursor.x, follow_Pointer_Object_MapMaker.transform.position.y + resizingSelectedMapObjects_rotated_vector_90degree_from_cursor.y), ref intersectionPosition))
            {
                transform_TESTING_POSITION.position = intersectionPosition;
            }
            // The scale is the ratio of anchor-to-intersection over anchor-to-button. With the
            // button 10 units from the anchor and the pointer projecting 15 units out, 10 / 15
            // gives 0.667, and 1 / 0.667 gives 1.5.
            float anchor_dragged_distance = Vector2.Distance(getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().getV2_worldPosition_anchor_resizeButton(), getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().getV2_worldPosition_dragged_resizeButton());
            float anchor_intersection_distance = Vector2.Distance(getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().getV2_worldPosition_anchor_resizeButton(), intersectionPosition);
            float draggedDistance_divided_by_InitiatedDistance = anchor_dragged_distance / anchor_intersection_distance;
            resizingScale_current = 1.0f / draggedDistance_divided_by_InitiatedDistance;

            bool isTransform_SelectionBoxCorner_xAxisPositive_afterRotation;
            // The corner pivot scales both local axes by the same signed value, so a negative
            // scale also negates the intersection's local y. Taken together, the two branches test
            // which side of the anchor the intersection lies on in the pivot's unscaled frame.
            // Crossing to the other side gives a negative scale, which mirrors the selection.
            Vector2 transform_SelectionBoxCorner_positionInLocalSpace_afterScaledIntersection = transform_selectedMapObjects_TransformBox_CORNER_InWorld.InverseTransformPoint(intersectionPosition);
            if (transform_SelectionBoxCorner_positionInLocalSpace_afterScaledIntersection.y < 0.0f) // corner is at +90 degree rotation
            {
                if (transform_selectedMapObjects_TransformBox_CORNER_InWorld.localScale.x > 0.0f)
                {
                    isTransform_SelectionBoxCorner_xAxisPositive_afterRotation = true;
                }
                else
                {
                    isTransform_SelectionBoxCorner_xAxisPositive_afterRotation = false;
                }
            }
            else // corner is at -90 degree rotation
            {
                if (transform_selectedMapObjects_TransformBox_CORNER_InWorld.localScale.x < 0.0f)
                {
                    isTransform_SelectionBoxCorner_xAxisPositive_afterRotation = true;
                }
                else
                {
                    isTransform_SelectionBoxCorner_xAxisPositive_afterRotation = false;
                }
            }
            // Skips the resize and its UI refresh when the pointer's projection left the scale
            // unchanged.
            if (resizingScale_current != resizingScale_previousFrame) // only resize if changes
            {
                if (isTransform_SelectionBoxCorner_xAxisPositive_afterRotation)
                {
                    tryToResizeSelectedMapObjects(resizingScale_current);
                }
                else
                {
                    tryToResizeSelectedMapObjects(resizingScale_current * -1);
                }
            }
        }
    }
    /*
     * See if the selected map objects can be resized.
     * Applies downscale / upscale by adjusting the BoundingBox size. (if not selected multiple; change based on the individual selected map objects min / max scale)
     * set transform axis positive or negative.
     * 
     * =======
     * If all those scale checks are true, set scale.
     * =======
     */
    public void tryToResizeSelectedMapObjects(float scale)
    {
        // Applies the scale first and measures afterwards, because the limits are checked against
        // each object's resulting world (lossy) scale. If any object leaves its range, the
        // previous value is restored, and since the scale is uniform this restores both axes.
        Vector2 v2_original_scale = transform_selectedMapObjects_TransformBox_CORNER_InWorld.localScale;
        setSelectedMapObjects_TransformBox_CORNER_InWorld_scale(scale);
        if (isAllSelectedMapObjectsWithinScaleRange() == false)
        {
            setSelectedMapObjects_TransformBox_CORNER_InWorld_scale(v2_original_scale.x);
        }
    }

    /// <summary>
    /// Any object that cannot be scaled blocks resizing for the whole selection; an empty selection
    /// returns true.
    /// </summary>
    public bool isCanAllSelectedMapObjectsBeScaled()
    {
        for (int i = 0; i < list_selectedWorldMapObjects.Count; i++)
        {
            if (list_selectedWorldMapObjects[i].getCanBeScaled() == false)
            {
                Debug.Log("ERROR isCanAllSelectedMapObjectsBeScaled() - one or more selected map objects cant be scaled!");
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Compares the absolute world x scale with each object's min and max, so mirrored objects are
    /// judged by magnitude. With min 0.5 and max 3, a lossy x of -2 passes and 3.5 fails; an empty
    /// selection returns true.
    /// </summary>
    public bool isAllSelectedMapObjectsWithinScaleRange()
    {
        for (int i = 0; i < list_selectedWorldMapObjects.Count; i++)
        {
            if (Mathf.Abs(list_selectedWorldMapObjects[i].transform.lossyScale.x) < list_selectedWorldMapObjects[i].getMinScale() || Mathf.Abs(list_selectedWorldMapObjects[i].transform.lossyScale.x) > list_selectedWorldMapObjects[i].getMaxScale())
            {
                Debug.Log("ERROR isAllSelectedMapObjectsWithinScaleRange() - scale: " + list_selectedWorldMapObjects[i].transform.lossyScale.x + ", minScale: " + list_selectedWorldMapObjects[i].getMinScale() + ", maxScale: " + list_selectedWorldMapObjects[i].getMaxScale());
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The UI transform box's z angle when rotation began. It is added to the center pivot angle so
    /// the box keeps its starting offset while both turn.
    /// </summary>
    float angle_transformBox_angle_at_rotation_start;
    /*
     * While rotating selected map objects, adjust SelectedMapObjectsTransformBox (the parent transform of the corners and buttons)
     * to match the rotation by pointer angle relative to center box.
     * 
     * We then also constantly reposition the corners of the selected map objects individually
     * because in world space, the corners rotation may differ based on the shape of the map object.
     * (Ex. consider you rotate a wall)
     */
    public void updateSelectedMapObject_rotation()
    {
        if (getIsRotatingSelectedMapObjects())
        {
            current_pointerAngle_from_transformBox_center = getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().getPointerAngle_from_TransformBoxCenter();
            // The pivot's new angle is its start angle plus how far the pointer has turned around
            // the box center. With the pointer at 30 degrees on start and 75 now, and the pivot
            // reset to 0, the pivot is set to 45 degrees.
            setSelectedMapObjects_TransformBoxCenter_rotation(selectedMapObjectsTransformBox_angle_on_rotation_start + current_pointerAngle_from_transformBox_center - pointerAngle_from_transformBox_center_on_rotation_start, true);

            // Each object's own selection box is refreshed, since its orientation can differ from
            // the pivot's.
            for (int i = 0; i < list_selectedWorldMapObjects.Count; i++)
            {
                list_selectedWorldMapObjects[i].update_selectedBox_UI_rotation();
            }
        }
    }
    /*
     * Snap position to last transform of selectedMapObjects_TransformBox_CENTER_InWorld in Update method. This should be in LateUpdate, since child transformation is called after the parentTransform have finished.
     */
    private void LateUpdate()
    {
        // Runs after Update has moved the pivots, so the selection box UI uses this frame's
        // positions.
        if (getIsSelectingMapObjects())
        {
            getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().updatePosition();
        }
    }

    /*
     * Used to spawn a new map object.
     * A new map object is only spawned when no map simulation is playing and the limit of placed map objects is not reached.
     */
    public void createMapGameObjectAtPointerLocation(GameObject prefab_to_spawn, bool isSelectGameObjectOnSpawn)
    {
        // Shows a message and returns without spawning while a simulation plays.
        if (GameMaster.GM.getMapMakerManager().getIsPlayingMapSimulation())
        {
            GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.MapEditor_MapSimulation_in_progress_unable_to_do_action, null);
            return;
        }

        // Rebuilds the requirements object first so the count is current. With the limit at N and
        // N objects already placed, N + 1 > N blocks the spawn.
        create_and_check_mapRequirements();
        if (map_v4_MapRequirementsObject.numberOfMapObjectsPlaced + 1 > ClientSettings.MAPMAKER_MAX_NUMBER_OF_PLACED_MAP_OBJECTS_ALLOWED)
        {
            GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.MapEditor_UnableToPlaceMapObject_LimitReached, null);
            return;
        }

        Debug.Log("[MapMakerManager] spawnMapGameObjectAtPointerLocation");
        // Clears the previous selection so that only the new object ends up selected and dragged.
        deSelectAllMapObjects();

        GameObject instantiated_GameObject = Instantiate(prefab_to_spawn, follow_Pointer_Object_MapMaker.transform.position, new Quaternion());
        MapMaker_WorldMapObject worldMapObject = instantiated_GameObject.transform.GetComponent<MapMaker_WorldMapObject>();
        // A scale on instantiate of 0 keeps the prefab's own scale; any other value is applied to
        // both axes.
        if (worldMapObject.getScale_on_instantiate() != 0)
        {
            worldMapObject.setScale(new Vector2(worldMapObject.getScale_on_instantiate(), worldMapObject.getScale_on_instantiate()));
        }
        // The object is selected before the drag starts, because the drag flag disables the
        // colliders only of objects already in the selection list.
        setSelectMapObject(worldMapObject);
        setIsDraggingSelectedMapObjects(true);
        GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
    }

    /// <summary>
    /// Clears each object's selected flag before emptying the list, since the loop reads the list.
    /// It then ends any drag and hides the selection box.
    /// </summary>
    public void deSelectAllMapObjects()
    {
        for (int i = 0; i < list_selectedWorldMapObjects.Count; i++)
        {
            list_selectedWorldMapObjects[i].setIsSelected(false);
        }
        remove_ALL_MapMaker_WorldMapObject_from_list();

        setIsDraggingSelectedMapObjects(false);
        checkIfAnyMapObjectsAreSelected();
    }

    /// <summary>
    /// Ignores null, and ignores objects already selected either by their own flag or by list
    /// membership, so repeated clicks never add duplicates. The selection box UI is created before
    /// the object is flagged and listed.
    /// </summary>
    public void setSelectMapObject(MapMaker_WorldMapObject worldMapObject)
    {
        if (worldMapObject != null)
        {
            if (worldMapObject.getIsSelected() == false 
                && list_selectedWorldMapObjects.Contains(worldMapObject) == false)
            {
                getMapMakerUIManager().instantiate_prefab_mapObject_selectedBox(worldMapObject);
                worldMapObject.setIsSelected(true);
                addMapMaker_WorldMapObject_to_list(worldMapObject);
                checkIfAnyMapObjectsAreSelected();
            }
        }
    }

    /// <summary>
    /// Objects not in the list are ignored, so a second call for the same object has no effect.
    /// </summary>
    public void setDeselectMapObject(MapMaker_WorldMapObject worldMapObject)
    {
        if (list_selectedWorldMapObjects.Contains(worldMapObject))
        {
            worldMapObject.setIsSelected(false);
            removeMapMaker_WorldMapObject_from_list(worldMapObject);

            checkIfAnyMapObjectsAreSelected();
        }
    }

    public MapMakerUIManager getMapMakerUIManager()
    {
        return mapMakerUIManager;
    }

    /*
     * Sets all colliders on the prefab with
     * "MapMaker_WorldMapObject" and "MapMaker_CollidersToDisableWhenDragging" attached
     * to follow what value "isDisableCollision" is set to.
     */
    public void set_Disable_Collision_Of_Selected_MapObjects(bool isDisableCollision)
    {
        // Objects without the colliders component, or whose list is null, are skipped. Each listed
        // collider is set to the opposite of the flag.
        if (list_selectedWorldMapObjects.Count > 0)
        {
            for (int i = 0; i < list_selectedWorldMapObjects.Count; i++)
            {
                if (list_selectedWorldMapObjects[i].transform.GetComponent<MapMaker_CollidersToDisableWhenDragging>() != null)
                {
                    MapMaker_CollidersToDisableWhenDragging collidersToDisableWhenDragging = list_selectedWorldMapObjects[i].transform.GetComponent<MapMaker_CollidersToDisableWhenDragging>();
                    if (collidersToDisableWhenDragging.getList_Colliders_to_disable() != null)
                    {
                        Debug.Log("set_Disable_Collision_Of_Selected_MapObjects: " + isDisableCollision.ToString() + ", index: " + i + ", collider count: " + collidersToDisableWhenDragging.getList_Colliders_to_disable().Count);
                        for (int c = 0; c < collidersToDisableWhenDragging.getList_Colliders_to_disable().Count; c++)
                        {
                            collidersToDisableWhenDragging.getList_Colliders_to_disable()[c].enabled = !isDisableCollision;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The trash bin button is enabled only while dragging. Starting a drag marks unsaved changes
    /// and parents the center pivot under the pointer follower's dragging parent, and ending a drag
    /// unparents it. The colliders of the currently selected objects follow the flag last.
    /// </summary>
    public void setIsDraggingSelectedMapObjects(bool isDraggingSelectedMapObjects)
    {
        this.isDraggingSelectedMapObjects = isDraggingSelectedMapObjects;
        GameMaster.GM.getMapMakerManager().getMapMakerUIManager().getUI_Button_ChangeColorOnPointerEnter_trashBin().setDisableButton(!isDraggingSelectedMapObjects);

        if (this.isDraggingSelectedMapObjects)
        {
            GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
            transform_selectedMapObjects_TransformBox_CENTER_InWorld.parent = follow_Pointer_Object_MapMaker.getTransform_Dragging_MapObjects_Parent();
        }
        else if (this.isDraggingSelectedMapObjects == false)
        {
            transform_selectedMapObjects_TransformBox_CENTER_InWorld.parent = null;
        }

        set_Disable_Collision_Of_Selected_MapObjects(isDraggingSelectedMapObjects);
    }

    public void releaseAllChildren_from_FollowPointerObject()
    {
        // Counts down because unparenting a child removes it from the parent's child list and
        // shifts the later indices; counting up would skip children.
        for (int i = follow_Pointer_Object_MapMaker.getTransform_Dragging_MapObjects_Parent().childCount - 1; i >= 0; i--)
        {
            Transform trans = follow_Pointer_Object_MapMaker.getTransform_Dragging_MapObjects_Parent().GetChild(i);
            trans.parent = null;
        }
    }

    public void destroyAllSelectedMapObjects()
    {
        Debug.Log("[MapMakerManager] destroyAllSelectedMapObjects()");

        // Walks backwards because setDeselectMapObject removes the entry at i. Each object is
        // unparented before Destroy, which Unity defers to the end of the frame, so it leaves the
        // pivot hierarchy at once.
        for (int i = list_selectedWorldMapObjects.Count - 1; i >= 0; i--)
        {
            Transform trans = list_selectedWorldMapObjects[i].transform;
            setDeselectMapObject(trans.GetComponent<MapMaker_WorldMapObject>());
            trans.parent = null;
            Destroy(trans.gameObject);
        }
        // Resets dragging and hides the selection box now that the list is empty.
        deSelectAllMapObjects();

        GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
    }

    public void force_update_SelectedMapObjectsTransformBox_nextFrame()
    {
        StartCoroutine(coroutine_Force_update_SelectedMapObjectsTransformBox_nextFrame());
    }
    /// <summary>
    /// Waits one frame, then pushes the current selection list to the transform box.
    /// </summary>
    IEnumerator coroutine_Force_update_SelectedMapObjectsTransformBox_nextFrame()
    {
        yield return null;
        getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().updateSelectedWorldMapObjects(list_selectedWorldMapObjects);
    }

    /*
    * Add a single map object to the list which contain all of the selected map objects.
    * Adding or removing from this list early on will provide Start() for most prefabs.
    */
    public void addMapMaker_WorldMapObject_to_list(MapMaker_WorldMapObject mapObject)
    {
        // Every add or remove pushes the whole list to the transform box and mirrors the change in
        // the selected-objects list UI. These methods leave the object's selected flag alone; the
        // callers set it.
        list_selectedWorldMapObjects.Add(mapObject);

        getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().updateSelectedWorldMapObjects(list_selectedWorldMapObjects);
        getMapMakerUIManager().getMapMakerUI_SelectedMapObjectsList().addSelectedMapObject_to_list(mapObject);
    }

    /*
     * Remove single map object from the list which contain all of the selected map objects.
     * Adding or removing from this list early on will provide Start() for most prefabs.
     */
    public void removeMapMaker_WorldMapObject_from_list(MapMaker_WorldMapObject mapObject)
    {
        // Removing an entry that is not in the list changes nothing in it, but the UI is still
        // told to remove it.
        list_selectedWorldMapObjects.Remove(mapObject);

        getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().updateSelectedWorldMapObjects(list_selectedWorldMapObjects);
        getMapMakerUIManager().getMapMakerUI_SelectedMapObjectsList().removeSelectedMapObject_from_list(mapObject);
    }

    /*
     * Clear the entire list (all entries). Used when calling to de(select) all of the map objects.
     */
    public void remove_ALL_MapMaker_WorldMapObject_from_list()
    {
        list_selectedWorldMapObjects.Clear();

        getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().updateSelectedWorldMapObjects(list_selectedWorldMapObjects);
        getMapMakerUIManager().getMapMakerUI_SelectedMapObjectsList().remove_ALL_selectedMapObject_from_list();
    }

    public bool getIsDraggingSelectedMapObjects()
    {
        return isDraggingSelectedMapObjects;
    }

    public bool getIsSelectingMapObjects()
    {
        return isSelectingMapObjects;
    }
    /*
     * Enables necessary GameObjects when selecting map objects, and disables when not.
     */
    public void setIsSelectingMapObjects(bool isSelectingMapObjects)
    {
        // The selection box GameObject is set active together with this flag, and LateUpdate only
        // repositions it while the flag is true.
        this.isSelectingMapObjects = isSelectingMapObjects;
        getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().gameObject.SetActive(isSelectingMapObjects);
    }

    public Follow_Pointer_Object_MapMaker getFollow_Pointer_Object_MapMaker()
    {
        return follow_Pointer_Object_MapMaker;
    }

    /*
     * Click somewhere overlapping the world in MapEditor.
     * The expected button input is Left Mouse Button (LMB).
     */
    public void OnClick_WorldArea()
    {
        // Without the modifier the selection is cleared first, so clicking empty space deselects
        // everything and clicking an object selects only that object. The target is always the
        // last entry in the hovered list.
        if (getIsSelectMultipleMapObjects_modifier_pressed() == false)
        {
            deSelectAllMapObjects();
        }
        if (follow_Pointer_Object_MapMaker.getList_hoveredMapOjects().Count > 0)
        {
            // With the modifier held, the click toggles that object: an unselected one is added, a
            // selected one is removed, and the rest stay selected.
            if (getIsSelectMultipleMapObjects_modifier_pressed())
            {
                if (follow_Pointer_Object_MapMaker.getList_hoveredMapOjects()[follow_Pointer_Object_MapMaker.getList_hoveredMapOjects().Count - 1].getIsSelected() == false)
                {
                    setSelectMapObject(follow_Pointer_Object_MapMaker.getList_hoveredMapOjects()[follow_Pointer_Object_MapMaker.getList_hoveredMapOjects().Count - 1]);
                }
                else
                {
                    setDeselectMapObject(follow_Pointer_Object_MapMaker.getList_hoveredMapOjects()[follow_Pointer_Object_MapMaker.getList_hoveredMapOjects().Count - 1]); // ALLOW TO DESELECT A SINGLE MAP OBJECT BY HOLDING THE "Select Multiple Map Objects"-button.
                }
            }
            else
            {
                setSelectMapObject(follow_Pointer_Object_MapMaker.getList_hoveredMapOjects()[follow_Pointer_Object_MapMaker.getList_hoveredMapOjects().Count - 1]);
            }
        }
    }

    public void setIsSelectMultipleMapObjects_modifier_pressed(bool isSelectMultipleMapObjects_modifier_pressed)
    {
        this.isSelectMultipleMapObjects_modifier_pressed = isSelectMultipleMapObjects_modifier_pressed;
    }

    public bool getIsSelectMultipleMapObjects_modifier_pressed()
    {
        return isSelectMultipleMapObjects_modifier_pressed;
    }

    public Controls_MapMaker getControls_MapMaker()
    {
        return controls_MapMaker;
    }

    /// <summary>
    /// Refreshes each object's selection box and then the group box; every corner pivot scale
    /// change calls it.
    /// </summary>
    public void update_all_selectedBox_UI_sizes()
    {
        for (int i = 0; i < list_selectedWorldMapObjects.Count; i++)
        {
            list_selectedWorldMapObjects[i].update_selectedBox_UI_size();
        }
        getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().updateSize();
    }

    /// <summary>
    /// Reparents each selected object to the center pivot, or detaches it to the root. Assigning
    /// Transform.parent keeps world position, rotation and scale, which lets the rotate and resize
    /// setups re-pivot the selection without moving anything.
    /// </summary>
    public void set_SelectedMapObjects_TransformBox_CENTER_InWorld_as_parent_for_selected_map_objects(bool isSetAsParent)
    {
        if (isSetAsParent)
        {
            for (int i = 0; i < list_selectedWorldMapObjects.Count; i++)
            {
                if (GetComponent<RectTransform>() != null)
                {
                    list_selectedWorldMapObjects[i].transform.GetComponent<RectTransform>().SetParent(transform_selectedMapObjects_TransformBox_CENTER_InWorld);
                }
                else
                {
                    list_selectedWorldMapObjects[i].transform.parent = transform_selectedMapObjects_TransformBox_CENTER_InWorld;
                }
            }
        }
        else if (isSetAsParent == false)
        {
            for (int i = 0; i < list_selectedWorldMapObjects.Count; i++)
            {
                if (GetComponent<RectTransform>() != null)
                {
                    list_selectedWorldMapObjects[i].transform.GetComponent<RectTransform>().SetParent(null);
                }
                else
                {
                    list_selectedWorldMapObjects[i].transform.parent = null;
                }
            }
        }
    }

    /// <summary>
    /// Same as the center variant, but for the corner pivot used while resizing.
    /// </summary>
    public void set_SelectedMapObjects_TransformBox_CORNER_InWorld_as_parent_for_selected_map_objects(bool isSetAsParent)
    {
        if (isSetAsParent)
        {
            for (int i = 0; i < list_selectedWorldMapObjects.Count; i++)
            {
                if (GetComponent<RectTransform>() != null)
                {
                    list_selectedWorldMapObjects[i].transform.GetComponent<RectTransform>().SetParent(transform_selectedMapObjects_TransformBox_CORNER_InWorld);
                }
                else
                {
                    list_selectedWorldMapObjects[i].transform.parent = transform_selectedMapObjects_TransformBox_CORNER_InWorld;
                }
            }
        }
        else if (isSetAsParent == false)
        {
            for (int i = 0; i < list_selectedWorldMapObjects.Count; i++)
            {
                if (GetComponent<RectTransform>() != null)
                {
                    list_selectedWorldMapObjects[i].transform.GetComponent<RectTransform>().SetParent(null);
                }
                else
                {
                    list_selectedWorldMapObjects[i].transform.parent = null;
                }
            }
        }
    }

    public void setSelectedMapObjects_TransformBox_CENTER_InWorld_position(Vector2 position)
	{
        transform_selectedMapObjects_TransformBox_CENTER_InWorld.position = position;
	}

    public void setSelectedMapObjects_TransformBox_CORNER_InWorld_position(Vector2 position)
    {
        transform_selectedMapObjects_TransformBox_CORNER_InWorld.position = position;
    }

    public void setSelectedMapObjects_TransformBox_CORNER_InWorld_rotation(float angle)
    {
        // Rotation is set about the z axis only, like every pivot rotation in this class.
        transform_selectedMapObjects_TransformBox_CORNER_InWorld.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    public void setSelectedMapObjects_TransformBox_CENTER_InWorld_scale(float scale)
    {
        // Uniform x and y, with z kept at 1.
        transform_selectedMapObjects_TransformBox_CENTER_InWorld.localScale = new Vector3(scale, scale, 1.0f);
    }

    public void setSelectedMapObjects_TransformBox_CORNER_InWorld_scale(float scale)
    {
        // Uniform x and y with z at 1; a negative value mirrors the selection. Every call
        // refreshes all selection box sizes.
        transform_selectedMapObjects_TransformBox_CORNER_InWorld.localScale = new Vector3(scale, scale, 1.0f);
        update_all_selectedBox_UI_sizes();
    }

    /*
     * Used to start the resizing-process of all selected map objects.
     * The resizing is performed using a scaling parent transform made explicitly for this bounding box.
     * Each of the map objects children transforms are set to follow this parent transform.
     */
    public void setIsResizingSelectedMapObjects(bool isResizingSelectedMapObjects)
    {
        // Starting requires every selected object to be scalable; otherwise the call runs the stop
        // branch even when true was passed.
        if (isResizingSelectedMapObjects && isCanAllSelectedMapObjectsBeScaled())
        {
            this.isResizingSelectedMapObjects = true;
            GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);

            // Order matters: detach the objects so resetting the corner pivot does not move them,
            // reset its scale to 1, move and rotate it onto the anchor button, then reattach the
            // objects and the center pivot so they scale around the anchor.
            set_SelectedMapObjects_TransformBox_CORNER_InWorld_as_parent_for_selected_map_objects(false);
            setSelectedMapObjects_TransformBox_CORNER_InWorld_scale(1.0f);
            setSelectedMapObjects_TransformBox_CORNER_InWorld_position(getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().getV2_worldPosition_anchor_resizeButton());
            setSelectedMapObjects_TransformBox_CORNER_InWorld_rotation(getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().getAngle_worldPosition_anchor_resizeButton());
            set_SelectedMapObjects_TransformBox_CORNER_InWorld_as_parent_for_selected_map_objects(true);
            transform_selectedMapObjects_TransformBox_CENTER_InWorld.parent = transform_selectedMapObjects_TransformBox_CORNER_InWorld;

            // Direction from the anchor to the dragged button, turned 90 degrees and fixed for
            // this drag; the per-frame update builds the pointer line along it.
            resizingSelectedMapObjects_rotated_vector_90degree_from_cursor = StaticMethods.rotateVector(new Vector2(getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().getV2_worldPosition_dragged_resizeButton().x - getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().getV2_worldPosition_anchor_resizeButton().x, getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().getV2_worldPosition_dragged_resizeButton().y - getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().getV2_worldPosition_anchor_resizeButton().y), 90.0f);
        }
        else
        {
            this.isResizingSelectedMapObjects = false;

            // Stopping frees the center pivot from the corner pivot and the objects from the
            // corner pivot. The center pivot is then moved to the world point under the selection
            // box, converted from screen space by the game camera, and the objects are put back
            // under it.
            transform_selectedMapObjects_TransformBox_CENTER_InWorld.parent = null;
            set_SelectedMapObjects_TransformBox_CORNER_InWorld_as_parent_for_selected_map_objects(false);
            setSelectedMapObjects_TransformBox_CENTER_InWorld_position(CameraManager_InGame.cameraManager_InGame.getCamera().ScreenToWorldPoint(getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().transform.position));
            set_SelectedMapObjects_TransformBox_CENTER_InWorld_as_parent_for_selected_map_objects(true);
        }
    }

    public bool getIsResizingSelectedMapObjects()
    {
        return isResizingSelectedMapObjects;
    }

    /*
     * Used to start the rotation-process of all selected map objects.
     * The rotation is performed using a rotation parent transform made explicitly for rotating the bounding box.
     */
    public void setIsRotatingSelectedMapObjects(bool isRotatingSelectedMapObjects)
    {
        // Only the start of a rotation is handled here; stopping just clears the flag and leaves
        // the pivots where the drag left them.
        this.isRotatingSelectedMapObjects = isRotatingSelectedMapObjects;

        if (isRotatingSelectedMapObjects)
        {
            GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
            // Start sequence: record the UI box angle, detach the objects, zero the center pivot
            // (the UI box keeps its angle, since 0 plus the recorded angle is unchanged),
            // reattach, then record the pointer angle and the pivot's now-zero angle as the
            // baseline.
            angle_transformBox_angle_at_rotation_start = getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().transform.eulerAngles.z;
            set_SelectedMapObjects_TransformBox_CENTER_InWorld_as_parent_for_selected_map_objects(false);
            setSelectedMapObjects_TransformBoxCenter_rotation(0f, false);
            set_SelectedMapObjects_TransformBox_CENTER_InWorld_as_parent_for_selected_map_objects(true);
            pointerAngle_from_transformBox_center_on_rotation_start = getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().getPointerAngle_from_TransformBoxCenter();
            selectedMapObjectsTransformBox_angle_on_rotation_start = transform_selectedMapObjects_TransformBox_CENTER_InWorld.eulerAngles.z;
        }
    }

    public void setSelectedMapObjects_TransformBoxCenter_rotation(float angle, bool isSetRotation_to_TransformBox)
    {
        // Sets the center pivot to the absolute angle and the UI box to that angle plus the angle
        // recorded when rotation began, so both move by the same amount.
        Q_selectedMapObjectsTransformBox_targetRotation = Quaternion.AngleAxis(angle, Vector3.forward);
        transform_selectedMapObjects_TransformBox_CENTER_InWorld.rotation = Q_selectedMapObjectsTransformBox_targetRotation;

        Q_selectedMapObjectsTransformBox_targetRotation = Quaternion.AngleAxis(angle + angle_transformBox_angle_at_rotation_start, Vector3.forward);
        getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().transform.rotation = Q_selectedMapObjectsTransformBox_targetRotation;
    }

    public bool getIsRotatingSelectedMapObjects()
    {
        return isRotatingSelectedMapObjects;
    }

    public Transform getTransform_selectedMapObjects_TransformBox_CenterInWorld()
    {
        return transform_selectedMapObjects_TransformBox_CENTER_InWorld;
    }

    public void setMapSize(float width, float height)
    {
        // Activates and sizes the outer border, then the enclosure padded by the static distance.
        // It stores the size, passes it to the terrain manager and shows only the width in the UI.
        terrain_OuterMapBorder.gameObject.SetActive(true);
        terrain_OuterMapBorder.setSize(width, height);
        if (isPortalEnclosureEnabled)
        {
            terrain_PortalEnclosure.gameObject.SetActive(true);
            terrain_PortalEnclosure.setSize(width + STATIC_portalEnclosure_distance_from_outer_map_border, height + STATIC_portalEnclosure_distance_from_outer_map_border);
        }

        v2_mapSize = new Vector2(width, height);
        GameMaster.GM.getGameManager().mapManager.getTerrainManager().setMapSize(v2_mapSize); // this should be the same method call on the MapEditorManager.
        getMapMakerUIManager().setMapSizeText(width.ToString());
    }

    public Vector2 getMapSize()
    {
        return v2_mapSize;
    }

    public void Rotate_AllSelectedMapObjects(float degrees, bool isRotateLinearVelocity)
    {
        // Adds the degrees to both the center pivot and the UI box; objects turn with the pivot
        // only while they are parented to it. Objects that can carry a linear velocity get that
        // velocity rotated by the same degrees, so their motion keeps its direction relative to
        // them.
        transform_selectedMapObjects_TransformBox_CENTER_InWorld.rotation = Quaternion.AngleAxis(transform_selectedMapObjects_TransformBox_CENTER_InWorld.eulerAngles.z + degrees, Vector3.forward);
        getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().transform.rotation = Quaternion.AngleAxis(getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().transform.eulerAngles.z + degrees, Vector3.forward);
        for (int i = 0; i < list_selectedWorldMapObjects.Count; i++)
        {
            if (list_selectedWorldMapObjects[i].getCanSetLinearVelocity()) // If prefab has the ability to get / set a velocity, rotate the velocity too:
            {
                Vector2 linearVelocity = StaticMethods.rotateVector(list_selectedWorldMapObjects[i].getCurrentLinearVelocity(), degrees);
                list_selectedWorldMapObjects[i].setLinearVelocity(linearVelocity);
            }
            list_selectedWorldMapObjects[i].update_selectedBox_UI_rotation();
        }
    }

    public void FlipHorizontally_AllSelectedMapObjects()
    {
        for (int i = 0; i < list_selectedWorldMapObjects.Count; i++)
        {
            // Mirrors each x about the center pivot as newX = 2 * centerX - x, so a center of 10
            // and an x of 14 give 6. The object then flips its own orientation and refreshes its
            // selection box.
            list_selectedWorldMapObjects[i].setPosition(new Vector2(
                transform_selectedMapObjects_TransformBox_CENTER_InWorld.position.x - (list_selectedWorldMapObjects[i].transform.position.x - transform_selectedMapObjects_TransformBox_CENTER_InWorld.position.x),
                list_selectedWorldMapObjects[i].transform.position.y));
            list_selectedWorldMapObjects[i].flipHorizontally();
            list_selectedWorldMapObjects[i].update_selectedBox_UI_rotation();
        }
    }

    public void FlipVertically_AllSelectedMapObjects()
    {
        for (int i = 0; i < list_selectedWorldMapObjects.Count; i++)
        {
            // Same mirroring on y: a center of 10 and a y of 4 give 16.
            list_selectedWorldMapObjects[i].setPosition(new Vector2(
                list_selectedWorldMapObjects[i].transform.position.x,
                transform_selectedMapObjects_TransformBox_CENTER_InWorld.position.y - (list_selectedWorldMapObjects[i].transform.position.y - transform_selectedMapObjects_TransformBox_CENTER_InWorld.position.y)));
            list_selectedWorldMapObjects[i].flipVertically();
            list_selectedWorldMapObjects[i].update_selectedBox_UI_rotation();
        }
    }

    /*
     * Save the map, and overwrite the existing saved map file.
         * if map name is empty, bring up UI screen for entering map name.
     */
    public void saveMapChanges()
    {
        string mapName = getCurrentSelected_mapName();
        // An empty name means the map has no name yet, so the name window opens instead of saving.
        if (mapName == "")
        {
            getMapMakerUIManager().setOpen_EnterMapName_window(true);
        }
        else
        {
            // On failure only an error is logged; unsaved changes stay flagged and a pending exit
            // does not happen.
            if (GameMaster.GM.GetMapStorageManager().save_map_as_SavedMap_v4_from_MapMaker(mapName, null, false, true))
            {
                Debug.Log("[MapMakerManager] saveMapChanges() MAP SAVED! " + mapName);
                GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.MapEditor_SavedMapChanges, mapName);
                setIsMapGotUnsavedChanges(false);

                if (isExitMapMakerScene_after_saving)
                {
                    escMenu_UI.OnClick_Disconnect_ConfirmationWindow_Confirm();
                }
            }
            else
            {
                Debug.LogError("[MapMakerManager] saveMapChanges() map save FAILED! " + mapName);
            }
        }
    }
    /*
     * Save the map as a new (not overwriting an existing map).
     * If map name already exist, dont save but bring up a UI popup asking to either overwrite or rename the existing file.
     */
    public void saveMapAsNew(string mapName, string mapDescription, bool isOverwrite)
    {
        // Does nothing at all when the configured save version is not V4.
        if (MapSettings.SAVE_MAPS_AS_MAP_VERSION_NUMBER == MapSettings.MAP_V4)
        {
            if (GameMaster.GM.GetMapStorageManager().save_map_as_SavedMap_v4_from_MapMaker(mapName, mapDescription, true, isOverwrite))
            {
                Debug.Log("[MapMakerManager] saveMapAsNew() MAP SAVED! " + mapName);
                GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.MapEditor_SavedMapAsNew, mapName);
                setIsMapGotUnsavedChanges(false);

                if (isExitMapMakerScene_after_saving)
                {
                    escMenu_UI.OnClick_Disconnect_ConfirmationWindow_Confirm();
                }
            }
            else
            {
                Debug.Log("[MapMakerManager] saveMapAsNew() map name is not available: give option to overwrite, or add \"(1)\" after map name: " + mapName);
                // A false result is treated as the name being taken, and the window offering
                // overwrite or rename opens with that name and the v4 extension.
                getMapMakerUIManager().setOpen_EnterMapName_MapNameAlreadyExist_window(true, mapName, FinalSettings.fileExtension_SavedMap_v4);
            }
        }
    }

    public string getCurrentSelected_mapName()
    {
        return currentSelected_mapName;
    }

    public string getCurrentSelected_mapFolderPath()
    {
        return currentSelected_mapFolderPath;
    }

    /// <summary>
    /// Called with the file name and folder after a load, and with two empty strings for a new map.
    /// </summary>
    public void setCurrentSelectedMapInfo(string mapName, string folderPath)
    {
        Debug.Log("[MapMakerManager] setCurrentSelectedMapInfo() - mapName: " + mapName);
        currentSelected_mapName = mapName;
        currentSelected_mapFolderPath = folderPath;
        getMapMakerUIManager().setSelectedMapNameText(mapName);
    }

    public EscMenu_UI getEscMenuUI()
    {
        return escMenu_UI;
    }

    public bool getHasMapMakerSceneFinishedLoading()
    {
        return hasMapMakerSceneFinishedLoading;
    }
	/*
	 * The mapRequirementsObject
     * This is an object that keep track on how close the player is to be able to save/upload a map.
     * This includes how many wolds are placed on the map, such as how manyTerrains with the requirements, spawn barriers, terrain barriers etc.
     * When all requirements are met, we can update the ui to show that this map is eligible for uploading to the steam workshop using the uploaderTool. (and not just be saved locally)
	 */
    Map_v4_MapRequirementsObject map_v4_MapRequirementsObject;
	/// <summary>
	/// Builds a fresh requirements object from the map manager and hands it to the UI. While a
	/// simulation plays it keeps the last object built, so the counts stay those of the map before
	/// play.
	/// </summary>
	public void create_and_check_mapRequirements()
	{
        if (getIsPlayingMapSimulation())
            return;

        map_v4_MapRequirementsObject = new Map_v4_MapRequirementsObject(GameMaster.GM.getGameManager().mapManager);
        getMapMakerUIManager().setMapRequirementsObject(map_v4_MapRequirementsObject);
	}
    public Map_v4_MapRequirementsObject getMap_v4_MapRequirementsObject()
    {
        return map_v4_MapRequirementsObject;
    }


    /// <summary>
    /// Snapshot taken when play starts; stopMapSimulation rebuilds the map from it.
    /// </summary>
    SavedMap_v4 temporary_SavedMap_v4_before_playing_map_simulation;
    public void playMapSimulation()
    {
        Debug.Log("[MapMakerManager] playMapSimulation()");
        isPlayingMapSimulation = true;
        getMapMakerUIManager().obj_button_playMapSimulation.SetActive(false);
        getMapMakerUIManager().obj_button_stopMapSimulation.SetActive(true);
        GameMaster.GM.getMapMakerManager().deSelectAllMapObjects();
        // The snapshot is taken after deselecting and before any dynamic object starts moving, so
        // stopping restores the starting positions. The map size field stays locked while playing.
        temporary_SavedMap_v4_before_playing_map_simulation = MapSaver_Map_v4.create_SavedMap_from_objects_in_MapManager(GameMaster.GM.getGameManager().mapManager, "temporary_saved_map_before_playing_map_simulation", null);
        getMapMakerUIManager().inputField_mapSize.interactable = false;

        // Start moving DynamicTerrainObjects or other 
        for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_dynamicTerrainObjects().Count; i++)
		{
            // Each dynamic terrain object, and below each powerup spawn area, gets its body values
            // first and is then told the simulation has started.
            GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_dynamicTerrainObjects()[i].setBodyValues();
            GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_dynamicTerrainObjects()[i].transform.GetComponent<MapMaker_WorldMapObject>().startingMapSimulation();
        }

        // Start moving PowerupSpawnAreas or other
        for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_powerupSpawnArea().Count; i++)
        {
            GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_powerupSpawnArea()[i].setBodyValues();
            GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_powerupSpawnArea()[i].transform.GetComponent<MapMaker_WorldMapObject>().startingMapSimulation();
        }

        GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.MapEditor_PlayingMapSimulation, null);

        getMapMakerUIManager().getMapEditor_Layer_Selection_Manager().Check_MapObjects_LayerID_And_Create_LayerID_Buttons();
    }
    public void stopMapSimulation()
    {
        Debug.Log("[MapMakerManager] stopMapSimulation()");
        isPlayingMapSimulation = false;
        getMapMakerUIManager().obj_button_playMapSimulation.SetActive(true);
        getMapMakerUIManager().obj_button_stopMapSimulation.SetActive(false);

        // Destroys every map object the terrain manager lists, then respawns the snapshot and
        // reapplies its size. Destroy is deferred to the end of the frame, so the old and new
        // objects coexist until then.
        destroyAllMapObjects();

        loadSelectedMap_to_MapMaker(temporary_SavedMap_v4_before_playing_map_simulation);

        getMapMakerUIManager().inputField_mapSize.interactable = true;

        GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.MapEditor_StoppingMapSimulation, null);

        getMapMakerUIManager().getMapEditor_Layer_Selection_Manager().Check_MapObjects_LayerID_And_Create_LayerID_Buttons();
    }
    public void destroyAllMapObjects()
	{
        // Destroys the ship start area if one exists, then every object in each terrain manager
        // list; the lists themselves are not cleared here.
        if (GameMaster.GM.getGameManager().mapManager.getTerrainManager().getCreateShipAreaStartPosition() != null)
        {
            Destroy(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getCreateShipAreaStartPosition().gameObject);
        }

        for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_outerMapBorders().Count; i++)
		{
            Destroy(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_outerMapBorders()[i].gameObject);
        }

        for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_mapBorders().Count; i++)
        {
            Destroy(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_mapBorders()[i].gameObject);
        }

        for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_outsideMapBoundsAreas().Count; i++)
        {
            Destroy(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_outsideMapBoundsAreas()[i].gameObject);
        }

        for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_SpawnAreas().Count; i++)
        {
            Destroy(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_SpawnAreas()[i].gameObject);
        }
        for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_ShipSpawnPoints().Count; i++)
        {
            Destroy(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_ShipSpawnPoints()[i].gameObject);
        }
        for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_TeamShields().Count; i++)
        {
            Destroy(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_TeamShields()[i].gameObject);
        }
        for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_TerrainRedirector().Count; i++)
        {
            Destroy(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_TerrainRedirector()[i].gameObject);
        }

        for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_dynamicTerrainObjects().Count; i++)
        {
            Destroy(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_dynamicTerrainObjects()[i].gameObject);
        }

        for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_powerupSpawnArea().Count; i++)
        {
            Destroy(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_powerupSpawnArea()[i].gameObject);
        }
    }

    /*
     * Duplicate one or more map objects using special methods for duplicating map objects so nothing is altered about the copy that shouldnt be altered (foreach individual prefab).
     */
    public void duplicateAllSelectedMapObjects_v4()
    {
        Debug.Log("[MapMakerManager] duplicateAllSelectedMapObjects()");
        create_and_check_mapRequirements();
        // Checked against the current count plus the whole selection. With the limit at N, N - 2
        // placed and 3 selected, N + 1 > N blocks the duplicate.
        if (map_v4_MapRequirementsObject.numberOfMapObjectsPlaced + list_selectedWorldMapObjects.Count > ClientSettings.MAPMAKER_MAX_NUMBER_OF_PLACED_MAP_OBJECTS_ALLOWED)
        {
            GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.MapEditor_UnableToDupliateMapObjects_LimitReached, null);
            return;
        }

        // Duplicates are offset by 16 world units on both x and y.
        float moveDuplicateDistance = 1.0f * 16;

        List<MapMaker_WorldMapObject> list_duplicated_worldMapObjects = new List<MapMaker_WorldMapObject>();
        // Duplicate ALL selected map objects
        for (int i = 0; i < list_selectedWorldMapObjects.Count; i++)
        {
            GameObject duplicated_mapObject = null;

            Transform original_transfrom_parent = list_selectedWorldMapObjects[i].transform.parent;
            // The object is detached for a moment so its transform's local values equal its world
            // values while its data is read; the parent is restored after the copy is spawned.
            list_selectedWorldMapObjects[i].transform.parent = null;

            MapData_v4 originalObject_mapData_v4 = list_selectedWorldMapObjects[i].GetComponent<MapObjectData>().getMapData_v4();

            // Each category builds its own MapData from the shared data plus its specific
            // component, then spawns the copy through the map manager's v4 creation method for
            // that category.
            if (originalObject_mapData_v4.mapObject_prefab_category_ID == MapSettings.MAP_OBJECT_CATEGORY_OUTSIDE_MAP_BOUNDS_AREA)
            {
                OutsideMapBoundsArea outsideMapBoundsArea = list_selectedWorldMapObjects[i].GetComponent<OutsideMapBoundsArea>();
                MapData_v4_OutsideMapBoundsArea mapData_v4_outsideMapBoundsArea = MapDataSaver_v4_OutsideMapBoundsArea.create_MapData_v4_OutsideMapBoundsArea_from_OutsideMapBoundsArea(originalObject_mapData_v4, outsideMapBoundsArea);
                duplicated_mapObject = GameMaster.GM.getMapManager().getMapManager_SavedMap_v4().create_OutsideMapBoundsAreas_from_MapData_v4_OutsideMapBoundsArea(mapData_v4_outsideMapBoundsArea);
            }
            else if (originalObject_mapData_v4.mapObject_prefab_category_ID == MapSettings.MAP_OBJECT_CATEGORY_SPAWN_AREA)
            {
                SpawnArea spawnArea = list_selectedWorldMapObjects[i].GetComponent<SpawnArea>();
                MapData_v4_SpawnArea mapData_v4_SpawnArea = MapDataSaver_v4_SpawnArea.create_MapData_v4_SpawnArea_from_SpawnArea(originalObject_mapData_v4, spawnArea);
                duplicated_mapObject = GameMaster.GM.getMapManager().getMapManager_SavedMap_v4().create_SpawnAreas_from_MapData_v4_SpawnArea(mapData_v4_SpawnArea);
            }
            else if (originalObject_mapData_v4.mapObject_prefab_category_ID == MapSettings.MAP_OBJECT_CATEGORY_SPAWN_POINT)
            {
                ShipSpawnPoint spawnArea = list_selectedWorldMapObjects[i].GetComponent<ShipSpawnPoint>();
                MapData_v4_ShipSpawnPoint mapData_v4_SpawnArea = MapDataSaver_v4_ShipSpawnPoint.create_MapData_v4_ShipSpawnPoint_from_ShipSpawnPoint(originalObject_mapData_v4, spawnArea);
                duplicated_mapObject = GameMaster.GM.getMapManager().getMapManager_SavedMap_v4().create_ShipSpawnPoints_from_MapData_v4_ShipSpawnPoint(mapData_v4_SpawnArea);
            }
            else if (originalObject_mapData_v4.mapObject_prefab_category_ID == MapSettings.MAP_OBJECT_CATEGORY_TEAM_SHIELD)
            {
                Terrain_TeamShield spawnArea = list_selectedWorldMapObjects[i].GetComponent<Terrain_TeamShield>();
                MapData_v4_TeamShield mapData_v4_SpawnArea = MapDataSaver_v4_TeamShield.create_MapData_v4_TeamShield_from_Terrain_TeamShield(originalObject_mapData_v4, spawnArea);
                duplicated_mapObject = GameMaster.GM.getMapManager().getMapManager_SavedMap_v4().create_TeamShield_from_MapData_v4_TeamShield(mapData_v4_SpawnArea);
            }
            else if (originalObject_mapData_v4.mapObject_prefab_category_ID == MapSettings.MAP_OBJECT_CATEGORY_TERRAIN_REDIRECTOR)
            {
                TerrainRedirector terrainRedirector = list_selectedWorldMapObjects[i].GetComponent<TerrainRedirector>();
                MapData_v4_TerrainRedirector mapData_v4_SpawnArea = MapDataSaver_v4_TerrainRedirector.create_MapData_v4_TerrainRedirector_from_TerrainRedirector(originalObject_mapData_v4, terrainRedirector);
                duplicated_mapObject = GameMaster.GM.getMapManager().getMapManager_SavedMap_v4().create_TerrainRedirectors_from_MapData_v4_TerrainRedirector(mapData_v4_SpawnArea);
            }
            else if (originalObject_mapData_v4.mapObject_prefab_category_ID == MapSettings.MAP_OBJECT_CATEGORY_DYNAMIC_TERRAIN_OBJECT)
            {
                DynamicTerrainObject dynamicTerrainObject = list_selectedWorldMapObjects[i].GetComponent<DynamicTerrainObject>();
                MapData_v4_DynamicTerrainObject mapData_v4_SpawnArea = MapDataSaver_v4_DynamicTerrainObject.create_MapData_v4_DynamicTerrainObject_from_DynamicTerrainObject(originalObject_mapData_v4, dynamicTerrainObject);
                duplicated_mapObject = GameMaster.GM.getMapManager().getMapManager_SavedMap_v4().create_DynamicTerrainObjects_from_MapData_v4_DynamicTerrainObject(mapData_v4_SpawnArea);
            }
            else if (originalObject_mapData_v4.mapObject_prefab_category_ID == MapSettings.MAP_OBJECT_CATEGORY_POWERUP_SPAWN_AREA)
            {
                ItemPickupCaptureArea itemPickupCaptureArea = list_selectedWorldMapObjects[i].GetComponent<ItemPickupCaptureArea>();
                MapData_v4_PowerupSpawnArea mapData_v4_SpawnArea = MapDataSaver_v4_PowerupSpawnArea.create_MapData_v4_PowerupSpawnArea_from_ItemPickupCaptureArea(originalObject_mapData_v4, itemPickupCaptureArea);
                duplicated_mapObject = GameMaster.GM.getMapManager().getMapManager_SavedMap_v4().create_PowerupSpawnAreas_from_MapData_v4_PowerupSpawnArea(mapData_v4_SpawnArea);
            }

            // Puts the original back under the pivot it had before copying.
            list_selectedWorldMapObjects[i].transform.parent = original_transfrom_parent;
            MapMaker_WorldMapObject worldMapObject = duplicated_mapObject.GetComponent<MapMaker_WorldMapObject>();
            list_duplicated_worldMapObjects.Add(worldMapObject);
        }

        // Originals are deselected only after every copy exists; then each copy is selected and
        // moved, so an original at (100, 40) gives a copy at (116, 56).
        deSelectAllMapObjects();

        // select all duplicated map objects:
        for (int i = 0; i < list_duplicated_worldMapObjects.Count; i++)
        {
            setSelectMapObject(list_duplicated_worldMapObjects[i]);
            list_duplicated_worldMapObjects[i].setPosition(new Vector2(list_duplicated_worldMapObjects[i].transform.position.x + moveDuplicateDistance, list_duplicated_worldMapObjects[i].transform.position.y + moveDuplicateDistance));
        }
    }

    public bool getIsPlayingMapSimulation()
    {
        return isPlayingMapSimulation;
    }
    public void setIsMapGotUnsavedChanges(bool hasMapGotUnsavedChanges)
    {
        isMapGotUnsavedChanges = hasMapGotUnsavedChanges;
    }

    public bool getIsMapGotUnsavedChanges()
    {
        return isMapGotUnsavedChanges;
    }

    public void setIsExitMapMakerScene_after_saving(bool isExitMapMakerScene_after_saving)
    {
        this.isExitMapMakerScene_after_saving = isExitMapMakerScene_after_saving;
    }

    public bool getIsExitMapMakerScene_after_saving()
    {
        return isExitMapMakerScene_after_saving;
    }

    public void setTerrain_OuterMapBorder(Terrain_OuterMapBorder terrain_OuterMapBorder)
    {
        // Replaces the border that setMapSize activates and sizes.
        this.terrain_OuterMapBorder = terrain_OuterMapBorder;
    }

    public void setTerrain_PortalEnclosure(Terrain_OuterMapBorder terrain_PortalEnclosure)
    {
        this.terrain_PortalEnclosure = terrain_PortalEnclosure;
    }

    public void add_MapMaker_WorldMapObject_to_list_ALL_WorldMapObjects(MapMaker_WorldMapObject mapMaker_WorldMapObject)
	{
        // Marks the list as changed so that Update rebuilds the layer buttons once this frame.
        list_ALL_WorldMapObjects.Add(mapMaker_WorldMapObject);
        has_list_ALL_WorldMapObjects_changed_this_update = true;
    }

    public void remove_MapMaker_WorldMapObject_from_list_ALL_WorldMapObjects(MapMaker_WorldMapObject mapMaker_WorldMapObject)
    {
        list_ALL_WorldMapObjects.Remove(mapMaker_WorldMapObject);
        has_list_ALL_WorldMapObjects_changed_this_update = true;
    }

    public List<MapMaker_WorldMapObject> get_list_ALL_WorldMapObjects()
    {
        // Returns the live list, so changes made by callers affect this manager's list.
        return list_ALL_WorldMapObjects;
    }
}
