/*
 * Drives the map editor's UI: the inventory category and sub-category tabs, carrying an inventory
 * item to the world area, pointer handling for clicking, box-dragging and camera panning, the
 * trash bin, the save and name-collision dialogs, the map-size field and the map-requirement
 * warnings. Nearly every action is handed to the map maker manager reached through GameMaster.GM.
 * Pointer state moves in a fixed order: OnPointerDown records the press, Update turns it into a
 * drag once the cursor has moved far enough, and OnPointerUp either ends that drag or treats the
 * press as a click. The static last-selected indices outlive this component, so a new instance's
 * Start reopens the tab and sub-tab that were open before.
 */
using AeLa.EasyFeedback;
using AeLa.EasyFeedback.APIs;
using AeLa.EasyFeedback.Components;
using Mirror;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static UnityEngine.UI.GridLayoutGroup;

public class MapMakerUIManager : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup canvasGroup;

    /// <summary>
    /// Static, so the value lives for the whole run of the application rather than one component;
    /// Start reads it to decide which category handler to call, and each category handler
    /// overwrites it with its own index.
    /// </summary>
    private static int lastSelected_category = 0;
    /// <summary>
    /// Like the other four sub-category indices below, this is written by the matching sub-category
    /// click handler and read by the category handler, so switching back to a category reopens the
    /// sub-tab last used in it.
    /// </summary>
    private static int lastSelected_subCategory_PlayerSpawning = 0;
    private static int lastSelected_subCategory_Terrain = 0;
    private static int lastSelected_subCategory_GameObjectives = 0;
    private static int lastSelected_subCategory_Powerups = 0;
    private static int lastSelected_subCategory_Misc = 0;
    // 0 = PlayerSpawning, 1 = Terrain, 2 = GameObjectives, 3 = Powerups, 4 = Misc

    [SerializeField]
    private GameObject prefab_mapObject_selectedBox;
    [SerializeField]
    private Transform selectionBoxParent;
    [SerializeField]
    private MapMakerUI_SelectedMapObjectsList mapMakerUI_SelectedMapObjectsList;
    [SerializeField]
    private MapEditor_Layer_Selection_Manager mapEditor_Layer_Selection_Manager;

    [SerializeField]
    private TMPro.TMP_Text tmp_mapName;

    [SerializeField]
    public TMPro.TMP_InputField inputField_mapSize;

    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter uiButton_category_PlayerSpawning;
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter uiButton_category_Terrain;
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter uiButton_category_GameObjectives;
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter uiButton_category_Powerups;
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter uiButton_category_Misc;

    [SerializeField]
    private GameObject obj_subCategory_PlayerSpawning;
    [SerializeField]
    private GameObject obj_subCategory_Terrain;
    [SerializeField]
    private GameObject obj_subCategory_GameObjectives;
    [SerializeField]
    private GameObject obj_subCategory_Powerups;
    [SerializeField]
    private GameObject obj_subCategory_Misc;

    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter uiButton_subCategory_SpawnAreaWithSpawnPoints;
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter uiButton_subCategory_SpawnPoint;
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter uiButton_subCategory_WenAsteroids;
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter uiButton_subCategory_TorAsteroids;
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter uiButton_subCategory_LizAsteroids;
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter uiButton_subCategory_CaptureThePoint;
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter uiButton_subCategory_PowerupSpawnPoint;
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter uiButton_subCategory_OutOfMapBoundsArea;
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter uiButton_subCategory_OuterMapBorder;
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter uiButton_subCategory_Redirectors;
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter uiButton_subCategory_Shields;

    [SerializeField]
    private GameObject obj_inventory_subCategory_SpawnAreaWithSpawnPoints;
    [SerializeField]
    private GameObject obj_inventory_subCategory_SpawnPoint;
    [SerializeField]
    private GameObject obj_inventory_subCategory_WenAsteroids;
    [SerializeField]
    private GameObject obj_inventory_subCategory_TorAsteroids;
    [SerializeField]
    private GameObject obj_inventory_subCategory_LizAsteroids;
    [SerializeField]
    private GameObject obj_inventory_subCategory_CaptureThePoint;
    [SerializeField]
    private GameObject obj_inventory_subCategory_PowerupSpawnPoint;
    [SerializeField]
    private GameObject obj_inventory_subCategory_OutOfMapBoundsArea;
    [SerializeField]
    private GameObject obj_inventory_subCategory_OuterMapBorder;
    [SerializeField]
    private GameObject obj_inventory_subCategory_Redirectors;
    [SerializeField]
    private GameObject obj_inventory_subCategory_Shields;

    [SerializeField]
    private GameObject obj_selected_inventory_item_sprite_followCursorPosition;
    [SerializeField]
    private GameObject obj_selected_inventory_item_sprite; // To change size of selected inventory item.

    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter UI_Button_ChangeColorOnPointerEnter_trashBin;
    [SerializeField]
    private Image img_trashBinIcon;
    [SerializeField]
    private Sprite sprite_trashBinClosed;
    [SerializeField]
    private Sprite sprite_trashBinOpen;

    [SerializeField]
    private GameObject obj_EnterMapNameWindow;
    [SerializeField]
    private TMPro.TMP_InputField tmp_inputField_EnterMapNameWindow;

    [SerializeField]
    private GameObject obj_EnterMapNameWindow_MapAlreadyExist;
    [SerializeField]
    private TMPro.TMP_Text tmp_MapAlreadyExist_mapName;
    [SerializeField]
    private TMPro.TMP_Text tmp_MapAlreadyExist_renamedMapWithNumbersBehind;

    [SerializeField]
    Transform mapReq_place_at_least_one_spawn_point;
    [SerializeField]
    Transform mapReq_set_team_number_to_all_spawn_points;
    [SerializeField]
    Transform mapReq_place_game_objectives;
    [SerializeField]
    Transform mapReq_too_many_game_objectives_placed;
    [SerializeField]
    Transform mapReq_position_all_spawn_points_inside_map;
    [SerializeField]
    Transform mapReq_position_all_gameObjectives_inside_map;
    [SerializeField]
    Transform mapReq_too_many_map_objects_placed;
    [SerializeField]
    Transform mapReq_spawnPoint_is_colliding_with_something;
    [SerializeField]
    Transform mapReq_mapObject_placed_too_far_away_from_map_area;
    [SerializeField]
    TMPro.TMP_Text tmp_number_of_map_objects_placed;

    [SerializeField]
    public GameObject obj_button_playMapSimulation;
    [SerializeField]
    public GameObject obj_button_stopMapSimulation;

    /// <summary>
    /// The inventory entry the user has picked up but not yet placed; while it is non-null, Update
    /// moves the cursor-following sprite every frame and entering the world area spawns the object.
    /// </summary>
    private MapMaker_Inventory_Object selected_MapMaker_Inventory_Object;


    /// <summary>
    /// Set on a left press inside the world area (outside the transform buttons) and cleared on
    /// left release; Update only tests the drag threshold while this is true.
    /// </summary>
    private bool isPointerDown_leftMouse_WorldArea = false;
    /// <summary>
    /// Despite its name, this is set and cleared by the middle button, together with camera
    /// dragging.
    /// </summary>
    private bool isPointerDown_rightMouse_WorldArea = false;
    /// <summary>
    /// Written through setIsPointerInsideWorldArea by the world-area enter and exit handlers;
    /// set_selected_MapMaker_Inventory_Object reads it to choose between spawning at once and
    /// attaching the item to the cursor.
    /// </summary>
    private bool isPointerInsideWorldArea = false;
    private float cursor_screen_distance_moved_before_dragging = 3f; // If user drags the pointer 3 screen pixel distance, then it will be considered that the user is dragging the pointer.
    /// <summary>
    /// True from the frame the press has moved past the threshold until the left button is
    /// released; while true, releasing the button ends the drag instead of counting as a click.
    /// </summary>
    private bool isDraggingWorldArea = false;

    /// <summary>
    /// Read when a world-area drag ends, so that releasing over the bin deletes the selected map
    /// objects.
    /// </summary>
    private bool isPointerInsideTrashBin = false;

    [SerializeField]
    private MapMaker_SelectedMapObjects_transformBox mapMaker_SelectedMapObjects_transformBox;

    [SerializeField]
    private UnityEngine.UI.ScrollRect scrollRect_MapObject_Inventory;


    /// <summary>
    /// Screen position at the left press; the drag threshold is measured from here, not from the
    /// previous frame's position.
    /// </summary>
    private Vector2 pointer_SCREEN_Position_OnPointerDown_LeftMouse_WorldArea;


    // Dragging camera position.
    private Vector2 pointer_WORLD_Position_OnPointerDown_RightMouse_WorldArea;
    private Vector2 camera_WORLD_Position_OnPointerDown_RightMouse_WorldArea;
    private Vector2 v2_difference_between_pointer_and_camera_WORLD_position_when_starting_drag;
    private bool isDraggingCameraPosition = false;


    private bool _isPointerInsideInventoryArea = false;
    private bool _isPointerInsideSelectedMapObjectsList = false;

    /// <summary>
    /// Shared by the enter-name window and the name-already-exists window, so closing either one
    /// sets it to false.
    /// </summary>
    private bool is_enter_map_name_window_open = false;


    /// <summary>
    /// Kept between opening the collision window and a button press there, so Overwrite and Rename
    /// can still use the name after the window has been shown.
    /// </summary>
    private string mapName_entered_that_already_exist;
    private string mapName_entered_that_already_exist_renamed_with_number_at_end;
    /// <summary>
    /// Stored when the collision window opens and passed back on close; on close the value is
    /// ignored because only the open path reads it.
    /// </summary>
    private string mapFileExtension;

    /* ----------------------------------------------------- */

    // Start is called before the first frame update
    void Start()
    {
        // Replays the click handler for the remembered category with null event data; the handler
        // in turn restores the remembered sub-category, so both tab levels come back. Values
        // outside 0 to 4 leave every tab in its scene state.
        if (lastSelected_category == 0)
            OnClick_objectCategory_PlayerSpawning(null);
        else if (lastSelected_category == 1)
            OnClick_objectCategory_Terrain(null);
        else if (lastSelected_category == 2)
            OnClick_objectCategory_GameObjectives(null);
        else if (lastSelected_category == 3)
            OnClick_objectCategory_Powerups(null);
        else if (lastSelected_category == 4)
            OnClick_objectCategory_Misc(null);
 
    }

    // Update is called once per frame
    void Update()
    {
        // Everything below depends on the map maker scene being ready, so the whole frame's work
        // is skipped until then.
        if (!GameMaster.GM.getMapMakerManager().getHasMapMakerSceneFinishedLoading())
            return;

        // Runs before the sprite is moved so a drag that begins this frame is marked before any
        // other handler reads getIsDraggingWorldArea.
        update_check_if_cursor_dragging_world_area();

        if (selected_MapMaker_Inventory_Object != null)
        {
            // Moves the carried item's sprite to the cursor; it is a child of this follow object,
            // so only the parent needs moving.
            obj_selected_inventory_item_sprite_followCursorPosition.transform.position = GameMaster.GM.cursorScreenPosition;
        }
    }



    /// <summary>
    /// Turns a held left press into a drag once the cursor has moved at least
    /// cursor_screen_distance_moved_before_dragging pixels from the press point. With the 3-pixel
    /// threshold, a press at (100,100) and a cursor at (102,102) is about 2.83 pixels away and
    /// still counts as a click, while (103,100) is exactly 3 and starts the drag. The inner check
    /// calls setIsDraggingWorldArea(true) only once per press, so its side effects on the map maker
    /// manager are not repeated every frame.
    /// </summary>
    public void update_check_if_cursor_dragging_world_area()
    {
        if (isPointerDown_leftMouse_WorldArea)
        {
            if (Vector2.Distance(pointer_SCREEN_Position_OnPointerDown_LeftMouse_WorldArea, GameMaster.GM.cursorScreenPosition) >= cursor_screen_distance_moved_before_dragging)
            {
                if (!getIsDraggingWorldArea())
                {
                    // Started dragging world area, select all inventory objects that are inside the drag-selection-box.
                    setIsDraggingWorldArea(true);
                }
            }
        }
    }



    /// <summary>
    /// Creates one selection-box instance under selectionBoxParent for the given world object and
    /// gives that object the instance's MapObject_selectedBox component, so each world object gets
    /// its own box.
    /// </summary>
    public void instantiate_prefab_mapObject_selectedBox(MapMaker_WorldMapObject mapMaker_WorldMapObject)
    {
        GameObject new_prefab_mapObject_selectedBox = Instantiate(prefab_mapObject_selectedBox, selectionBoxParent);

        mapMaker_WorldMapObject.setMapObject_selectedBox(new_prefab_mapObject_selectedBox.GetComponent<MapObject_selectedBox>());
    }

    /// <summary>
    /// Replaces the carried inventory item, or drops it when passed null. The previous item is
    /// unmarked and its cursor sprite destroyed first, so at most one sprite is ever carried. If
    /// the pointer is already over the world area, a new item is placed at once by
    /// spawnInventoryObject_in_world, which calls back here with null and leaves nothing carried.
    /// Otherwise the item is marked selected and a copy of its inventory sprites is made under the
    /// cursor-following object.
    /// </summary>
    public void set_selected_MapMaker_Inventory_Object(MapMaker_Inventory_Object selected_MapMaker_Inventory_Object)
    {
        if (this.selected_MapMaker_Inventory_Object != null)
        {
            this.selected_MapMaker_Inventory_Object.setSelected(false);

            Destroy(obj_selected_inventory_item_sprite);
        }

        // Assigned before the branches below because spawnInventoryObject_in_world reads this
        // field to find the prefab to create.
        this.selected_MapMaker_Inventory_Object = selected_MapMaker_Inventory_Object;

        if (this.selected_MapMaker_Inventory_Object != null)
        {
            if (getIsPointerInsideWorldArea())
            {
                if (selected_MapMaker_Inventory_Object != null)
                {
                    spawnInventoryObject_in_world();
                }
            }
            else
            {
                // Only the not-yet-in-world path marks the entry as selected; the immediate-spawn
                // path never shows it selected.
                this.selected_MapMaker_Inventory_Object.setSelected(true);

                // The new instance replaces the reference in obj_selected_inventory_item_sprite,
                // which is what the pointer enter and exit handlers hide and show and what the
                // next call destroys.
                obj_selected_inventory_item_sprite = Instantiate(selected_MapMaker_Inventory_Object.getObj_inventory_sprites(), obj_selected_inventory_item_sprite_followCursorPosition.transform);
            }
        }
        else
        {
            // Passing null always removes the carried sprite, whether or not an item was carried
            // before.
            Destroy(obj_selected_inventory_item_sprite);
        }

    }


    public MapMaker_Inventory_Object get_selected_mapMaker_Inventory_Object()
    {
        return selected_MapMaker_Inventory_Object;
    }



    public bool Get_is_enter_map_name_window_open()
    {
        return is_enter_map_name_window_open;
    }

    /// <summary>
    /// Shows or hides the plain enter-name window and updates the shared open flag. On both open
    /// and close the input is reset to the currently selected map name, so the window always opens
    /// prefilled with it.
    /// </summary>
    public void setOpen_EnterMapName_window(bool isOpen)
    {
        obj_EnterMapNameWindow.SetActive(isOpen);

        is_enter_map_name_window_open = isOpen;

        tmp_inputField_EnterMapNameWindow.text = GameMaster.GM.getMapMakerManager().getCurrentSelected_mapName();
    }

    /// <summary>
    /// Shows or hides the name-collision window. Only when opening does it store the clashing name
    /// and extension, work out a free numbered alternative, and write both names into the window's
    /// texts; closing ignores the name and extension arguments.
    /// </summary>
    public void setOpen_EnterMapName_MapNameAlreadyExist_window(bool isOpen, string mapName_entered_that_already_exist, string mapFileExtension)
    {
        obj_EnterMapNameWindow_MapAlreadyExist.SetActive(isOpen);

        is_enter_map_name_window_open = isOpen;



        if (isOpen)
        {
            this.mapName_entered_that_already_exist = mapName_entered_that_already_exist;

            this.mapFileExtension = mapFileExtension;

            // Must run after both fields above are set, because the search reads
            // mapName_entered_that_already_exist and builds paths with the extension passed in.
            set_mapName_entered_that_already_exist_renamed_with_number_at_end_SavedMap(mapFileExtension);
            

            tmp_MapAlreadyExist_mapName.text = mapName_entered_that_already_exist;
            tmp_MapAlreadyExist_renamedMapWithNumbersBehind.text = mapName_entered_that_already_exist_renamed_with_number_at_end;
        }

    }



    /// <summary>
    /// Finds the first free name of the form name(n) in the saved-maps folder by raising n until no
    /// file with that name and extension exists. Before each new attempt, one trailing "(d)",
    /// "(dd)" or "(ddd)" group is stripped, so an entered "Arena(3)" is tried as "Arena(1)",
    /// "Arena(2)" and so on rather than "Arena(3)(1)". Example with "Arena": if Arena and Arena(1)
    /// exist but Arena(2) does not, the loop runs twice and the result is "Arena(2)". If the first
    /// path does not exist, the loop never runs and the result ends in "(0)".
    /// </summary>
    public void set_mapName_entered_that_already_exist_renamed_with_number_at_end_SavedMap(string mapFileExtension)
    {
        string filePath_mapFolder_savedMapMakerMaps_folder = MapStorageManager.filePath_mapFolder_savedMapMakerMaps_folder;


        // The first test is the entered name without any number, so at least one pass is needed
        // before a numbered name is produced.
        string filePath = filePath_mapFolder_savedMapMakerMaps_folder + Path.DirectorySeparatorChar + mapName_entered_that_already_exist + mapFileExtension;


        // Counts the passes, and each pass's count becomes the number tried next, so numbering
        // starts at 1.
        int loopCount = 0;

        // The working name is only ever shortened by the stripping below and never gets the number
        // added, so each pass tries base(n) with a new n on the same base.
        string mapName = mapName_entered_that_already_exist;

        while (File.Exists(filePath))
        {
            Debug.Log("[set_mapName_entered_that_already_exist_renamed_with_number_at_end] Map name already exist at this location. " + filePath + ". Trying again with new file name.");

            loopCount += 1;

            Debug.Log("mapName: " + mapName);

            // If map name ends with (x), remove it.
            // Then re-check that filepath.
            if (mapName.Length >= 3)
            {
                // Trailing patterns are matched from the end: ')' then one to three digits then
                // '('. "Map(7)" strips 3 characters, "Map(12)" strips 4, "Map(123)" strips 5, and
                // a group of four or more digits is left alone.
                if(mapName[mapName.Length-1] == ')')
                {
                    if (char.IsDigit(mapName[mapName.Length - 2]))
                    {
                        if (char.IsDigit(mapName[mapName.Length - 3]))
                        {
                            if (mapName.Length >= 4)
                            {
                                if (char.IsDigit(mapName[mapName.Length - 4]))
                                {
                                    if (mapName.Length >= 5)
                                    {
                                        if (mapName[mapName.Length - 5] == '(')
                                        {
                                            // The three-digit case: ')', three digits and '(' make
                                            // 5 characters removed.
                                            mapName = mapName.Remove(mapName.Length - 5, 5);

                                            Debug.Log("map name already has \"(x)\" at the end of name, remove it: " + mapName);
                                        }
                                    }
                                }
                                else if (mapName[mapName.Length - 4] == '(')
                                {
                                    // The two-digit case: the character before the two digits is
                                    // '(', so 4 characters are removed.
                                    mapName = mapName.Remove(mapName.Length - 4, 4);

                                    Debug.Log("map name already has \"(x)\" at the end of name, remove it: " + mapName);
                                }
                            }
                        }
                        else if (mapName[mapName.Length - 3] == '(')
                        {
                            // The one-digit case: the character before the single digit is '(', so
                            // 3 characters are removed.
                            mapName = mapName.Remove(mapName.Length - 3, 3);

                            Debug.Log("map name already has \"(x)\" at the end of name, remove it: " + mapName);
                        }
                    }

                }
            }

            // The next candidate puts the pass count in brackets directly after the name with no
            // space; a nested name such as "A(1)(2)" loses one group per pass, so it becomes
            // "A(1)(1)" first and "A(2)" on the next pass.
            filePath = filePath_mapFolder_savedMapMakerMaps_folder + Path.DirectorySeparatorChar + mapName + "(" + loopCount + ")" + mapFileExtension;


        }

        // Built from the same name and count as the last path tested, so the result matches the
        // file name that was found free.
        mapName_entered_that_already_exist_renamed_with_number_at_end = mapName + "(" + loopCount + ")";

        Debug.Log("[set_mapName_entered_that_already_exist_renamed_with_number_at_end] mapName_entered_that_already_exist_renamed_with_number_at_end = " + mapName_entered_that_already_exist_renamed_with_number_at_end);

    }




    /// <summary>
    /// Saves under the typed name only if StaticMethods accepts it; a rejected name returns early
    /// and leaves the window open so the user can edit it.
    /// </summary>
    public void OnClick_EnterMapName_Save(BaseEventData data)
    {
        // Make sure the map name the player typed is allowed.
        if (!StaticMethods.IS_STRING_ALLOWED_FOR_MAP_NAME(tmp_inputField_EnterMapNameWindow.text))
        {
            // This map name is not allowed.
            return;
        }

        // Map name is accepted.
        GameMaster.GM.getMapMakerManager().saveMapAsNew(tmp_inputField_EnterMapNameWindow.text, null, false);

        // Closing also resets the input to the current map name, so this runs after the save call
        // has already read the typed text.
        setOpen_EnterMapName_window(false);
    }

    public void OnClick_EnterMapName_Cancel(BaseEventData data)
    {
        setOpen_EnterMapName_window(false);
    }

    /// <summary>
    /// Cleans the text as the user types: file-name-unsafe characters are handled first, then
    /// whitespace is removed and the result is cut to the map name length limit, and the cleaned
    /// text is written back into the field.
    /// </summary>
    public void OnValueChanged_EnterMapName(string inputString)
    {
        inputString = StaticMethods.string_GetSafeFilename(inputString);
        inputString = StaticMethods.formatString_removeWhiteSpaces_and_shorten(inputString, ClientSettings.STRING_MAP_NAME_MAX_LENGTH);
        tmp_inputField_EnterMapNameWindow.text = inputString;
    }

    /// <summary>
    /// Applies the same two cleaning steps as typing and also marks the map as having unsaved
    /// changes; the flag is set even when the name did not change.
    /// </summary>
    public void OnEndEdit_EnterMapName(string inputString)
    {
        inputString = StaticMethods.string_GetSafeFilename(inputString);
        inputString = StaticMethods.formatString_removeWhiteSpaces_and_shorten(inputString, ClientSettings.STRING_MAP_NAME_MAX_LENGTH);
        tmp_inputField_EnterMapNameWindow.text = inputString;


        GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
    }


    public void OnClick_EnterMapName_MapNameAlreadyExist_Cancel(BaseEventData data)
    {
        Debug.Log("[MapMakerUIManager] OnClick_EnterMapName_MapNameAlreadyExist_Cancel");

        // Passes null for the name; with isOpen false the name and extension are not read, only
        // the window and the shared open flag change.
        setOpen_EnterMapName_MapNameAlreadyExist_window(false, null, mapFileExtension);
    }

    public void OnClick_EnterMapName_MapNameAlreadyExist_Overwrite(BaseEventData data)
    {
        Debug.Log("[MapMakerUIManager] OnClick_EnterMapName_MapNameAlreadyExist_Overwrite");

        // Saves with the clashing name and true as the final argument, where the other save calls
        // in this class pass false.
        GameMaster.GM.getMapMakerManager().saveMapAsNew(mapName_entered_that_already_exist, null, true);

        setOpen_EnterMapName_MapNameAlreadyExist_window(false, null, mapFileExtension);
    }

    public void OnClick_EnterMapName_MapNameAlreadyExist_RenameWithNumberAtTheEnd(BaseEventData data)
    {
        Debug.Log("[MapMakerUIManager] OnClick_EnterMapName_MapNameAlreadyExist_RenameWithNumberAtTheEnd");

        // Saves under the numbered name worked out when the collision window opened, so it is not
        // searched again at click time.
        GameMaster.GM.getMapMakerManager().saveMapAsNew(mapName_entered_that_already_exist_renamed_with_number_at_end, null, false);

        setOpen_EnterMapName_MapNameAlreadyExist_window(false, null, mapFileExtension);
    }

    public void OnClick_EnterMapName_MapNameAlreadyExist_EnterNewMapName(BaseEventData data)
    {
        Debug.Log("[MapMakerUIManager] OnClick_EnterMapName_MapNameAlreadyExist_EnterNewMapName");

        // The order matters: closing the collision window clears the shared open flag, and opening
        // the name window afterwards sets it back to true.
        setOpen_EnterMapName_MapNameAlreadyExist_window(false, null, mapFileExtension);
        setOpen_EnterMapName_window(true);
    }





    /// <summary>
    /// A running simulation is stopped before saving, so the save always happens with the
    /// simulation off.
    /// </summary>
    public void OnClick_SaveMap(BaseEventData data)
    {
        if (GameMaster.GM.getMapMakerManager().getIsPlayingMapSimulation())
        {
            GameMaster.GM.getMapMakerManager().stopMapSimulation();
        }

        GameMaster.GM.getMapMakerManager().saveMapChanges();
    }

    /// <summary>
    /// Stops any running simulation before opening the name window, same as a plain save; the
    /// actual save happens later from the window's Save button.
    /// </summary>
    public void OnClick_SaveMapAsNew(BaseEventData data)
    {
        if (GameMaster.GM.getMapMakerManager().getIsPlayingMapSimulation())
        {
            GameMaster.GM.getMapMakerManager().stopMapSimulation();
        }

        setOpen_EnterMapName_window(true);
    }


    public void OnClick_EditMapName(BaseEventData data)
    {

    }


    /// <summary>
    /// The single entered value is passed as both dimensions, so the map is always square.
    /// </summary>
    public void setMapSize(int mapSize)
    {
        GameMaster.GM.getMapMakerManager().setMapSize(mapSize, mapSize);
    }


    public void OnValueChanged_MapSize(string inputString)
    {
        // Keeps only digits and cuts them to as many characters as the maximum size has digits; if
        // the maximum were 500, at most three digits would be kept.
        inputField_mapSize.text = StaticMethods.formatString_removeCharactersThatArentNumbers_and_shorten(inputString, ClientSettings.MAPMAKER_MAPSIZE_MAX.ToString().Length);
    }

    /// <summary>
    /// Turns the finished input into a size within the allowed range, writes the clamped value back
    /// into the field, applies it to the map and marks the map as changed.
    /// </summary>
    public void OnEndEdit_MapSize(string inputString)
    {
        int newMapSize = 0;

        // An empty field becomes 0 here and is then raised to the minimum by the clamp below.
        if (inputString == "")
            newMapSize = 0;
        else
            newMapSize = int.Parse(StaticMethods.formatString_removeCharactersThatArentNumbers_and_shorten(inputString, ClientSettings.MAPMAKER_MAPSIZE_MAX.ToString().Length));

        // Ajust number if to big or to small.
        if (newMapSize < ClientSettings.MAPMAKER_MAPSIZE_MIN)
            newMapSize = ClientSettings.MAPMAKER_MAPSIZE_MIN;
        else if (newMapSize > ClientSettings.MAPMAKER_MAPSIZE_MAX)
            newMapSize = ClientSettings.MAPMAKER_MAPSIZE_MAX;

        // Writing back the clamped number lets the field show the size actually used, for example
        // the maximum when a larger number was typed.
        inputField_mapSize.text = newMapSize.ToString();

        setMapSize(newMapSize);


        GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
    }


    public void OnSelect_MapSize(string inputString)
    {

    }




    /// <summary>
    /// Sets the field text directly without the digit filter or clamp, so callers pass an already
    /// valid size.
    /// </summary>
    public void setMapSizeText(string mapSize)
    {
        inputField_mapSize.text = mapSize;
    }




    public void OnClick_GameMode_arrowLeft(BaseEventData data)
    {

    }

    public void OnClick_GameMode_arrowLRight(BaseEventData data)
    {

    }









    /// <summary>
    /// Each category handler follows the same steps: record its index in the static field, clear
    /// every category button and hide every sub-category panel, select its own button and panel,
    /// then replay the remembered sub-category click. Clearing everything first keeps exactly one
    /// category selected and one panel visible.
    /// </summary>
    public void OnClick_objectCategory_PlayerSpawning(BaseEventData data)
    {
        lastSelected_category = 0;

        deselect_all_Categories();
        deactivate_all_subCategory_objects();

        uiButton_category_PlayerSpawning.setIsSelected(true);

        obj_subCategory_PlayerSpawning.SetActive(true);

        // Indices 0 and 1 map to the two sub-tabs; any other value leaves no inventory panel of
        // this category shown.
        if (lastSelected_subCategory_PlayerSpawning == 0)
            OnClick_subCategory_PlayerSpawning_SpawnAreaWithSpawnPoints(null);
        else if (lastSelected_subCategory_PlayerSpawning == 1)
            OnClick_subCategory_PlayerSpawning_SpawnPoint(null);
    }

    /// <summary>
    /// Remembered sub-tabs 0, 1 and 2 reopen Wen, Tor and Liz asteroids.
    /// </summary>
    public void OnClick_objectCategory_Terrain(BaseEventData data)
    {
        lastSelected_category = 1;

        deselect_all_Categories();
        deactivate_all_subCategory_objects();

        uiButton_category_Terrain.setIsSelected(true);

        obj_subCategory_Terrain.SetActive(true);

        if (lastSelected_subCategory_Terrain == 0)
            OnClick_subCategory_Terrain_WenAsteroids(null);
        else if (lastSelected_subCategory_Terrain == 1)
            OnClick_subCategory_Terrain_TorAsteroids(null);
        else if (lastSelected_subCategory_Terrain == 2)
            OnClick_subCategory_Terrain_LizAsteroids(null);
    }

    /// <summary>
    /// This category has a single sub-tab, so only index 0 is replayed.
    /// </summary>
    public void OnClick_objectCategory_GameObjectives(BaseEventData data)
    {
        lastSelected_category = 2;

        deselect_all_Categories();
        deactivate_all_subCategory_objects();

        uiButton_category_GameObjectives.setIsSelected(true);

        obj_subCategory_GameObjectives.SetActive(true);

        if (lastSelected_subCategory_GameObjectives == 0)
            OnClick_subCategory_GameObjectives_CaptureThePoint(null);
    }

    /// <summary>
    /// This category has a single sub-tab, so only index 0 is replayed.
    /// </summary>
    public void OnClick_objectCategory_Powerups(BaseEventData data)
    {
        lastSelected_category = 3;

        deselect_all_Categories();
        deactivate_all_subCategory_objects();

        uiButton_category_Powerups.setIsSelected(true);

        obj_subCategory_Powerups.SetActive(true);

        if (lastSelected_subCategory_Powerups == 0)
            OnClick_subCategory_Powerups_PowerupSpawnPoint(null);
    }

    /// <summary>
    /// Misc clears its sub-tabs with deselect_all_subCategories_in_MapBorders, and indices 0 to 3
    /// reopen out-of-bounds area, outer border, redirectors and shields.
    /// </summary>
    public void OnClick_objectCategory_Misc(BaseEventData data)
    {
        lastSelected_category = 4;

        deselect_all_Categories();
        deactivate_all_subCategory_objects();

        uiButton_category_Misc.setIsSelected(true);

        obj_subCategory_Misc.SetActive(true);

        if (lastSelected_subCategory_Misc == 0)
            OnClick_subCategory_Misc_OutOfMapBoundsArea(null);
        else if (lastSelected_subCategory_Misc == 1)
            OnClick_subCategory_Misc_OuterMapBorder(null);
        else if (lastSelected_subCategory_Misc == 2)
            OnClick_subCategory_Misc_Redirectors(null);
        else if (lastSelected_subCategory_Misc == 3)
            OnClick_subCategory_Misc_Shields(null);
    }





    /// <summary>
    /// Each sub-category handler unselects only the buttons of its own category but hides every
    /// inventory panel across all categories, then shows its own panel and records its index for
    /// the category handler to replay later.
    /// </summary>
    public void OnClick_subCategory_PlayerSpawning_SpawnAreaWithSpawnPoints(BaseEventData data)
    {
        deselect_all_subCategories_in_PlayerSpawning();
        deactivate_all_subCategory_inventory_objects();
        
        uiButton_subCategory_SpawnAreaWithSpawnPoints.setIsSelected(true);

        obj_inventory_subCategory_SpawnAreaWithSpawnPoints.SetActive(true);

        // Recorded last, after the panel has been shown, so the static index always matches the
        // visible panel once the handler returns.
        lastSelected_subCategory_PlayerSpawning = 0;
    }

    public void OnClick_subCategory_PlayerSpawning_SpawnPoint(BaseEventData data)
    {
        deselect_all_subCategories_in_PlayerSpawning();
        deactivate_all_subCategory_inventory_objects();

        uiButton_subCategory_SpawnPoint.setIsSelected(true);

        obj_inventory_subCategory_SpawnPoint.SetActive(true);

        lastSelected_subCategory_PlayerSpawning = 1;
    }





    public void OnClick_subCategory_Terrain_WenAsteroids(BaseEventData data)
    {
        deselect_all_subCategories_in_Terrain();
        deactivate_all_subCategory_inventory_objects();
        
        uiButton_subCategory_WenAsteroids.setIsSelected(true);

        obj_inventory_subCategory_WenAsteroids.SetActive(true);

        lastSelected_subCategory_Terrain = 0;
    }

    public void OnClick_subCategory_Terrain_TorAsteroids(BaseEventData data)
    {
        deselect_all_subCategories_in_Terrain();
        deactivate_all_subCategory_inventory_objects();

        uiButton_subCategory_TorAsteroids.setIsSelected(true);

        obj_inventory_subCategory_TorAsteroids.SetActive(true);

        lastSelected_subCategory_Terrain = 1;
    }

    public void OnClick_subCategory_Terrain_LizAsteroids(BaseEventData data)
    {
        deselect_all_subCategories_in_Terrain();
        deactivate_all_subCategory_inventory_objects();

        uiButton_subCategory_LizAsteroids.setIsSelected(true);

        obj_inventory_subCategory_LizAsteroids.SetActive(true);

        lastSelected_subCategory_Terrain = 2;
    }






    public void OnClick_subCategory_GameObjectives_CaptureThePoint(BaseEventData data)
    {
        deselect_all_subCategories_in_GameObjectives();
        deactivate_all_subCategory_inventory_objects();

        uiButton_subCategory_CaptureThePoint.setIsSelected(true);

        obj_inventory_subCategory_CaptureThePoint.SetActive(true);

        lastSelected_subCategory_GameObjectives = 0;
    }




    public void OnClick_subCategory_Powerups_PowerupSpawnPoint(BaseEventData data)
    {
        deselect_all_subCategories_in_Powerups();
        deactivate_all_subCategory_inventory_objects();

        uiButton_subCategory_PowerupSpawnPoint.setIsSelected(true);

        obj_inventory_subCategory_PowerupSpawnPoint.SetActive(true);

        lastSelected_subCategory_Powerups = 0;
    }





    public void OnClick_subCategory_Misc_OutOfMapBoundsArea(BaseEventData data)
    {
        deselect_all_subCategories_in_MapBorders();
        deactivate_all_subCategory_inventory_objects();

        uiButton_subCategory_OutOfMapBoundsArea.setIsSelected(true);

        obj_inventory_subCategory_OutOfMapBoundsArea.SetActive(true);

        lastSelected_subCategory_Misc = 0;
    }

    public void OnClick_subCategory_Misc_OuterMapBorder(BaseEventData data)
    {
        deselect_all_subCategories_in_MapBorders();
        deactivate_all_subCategory_inventory_objects();

        uiButton_subCategory_OuterMapBorder.setIsSelected(true);

        obj_inventory_subCategory_OuterMapBorder.SetActive(true);

        lastSelected_subCategory_Misc = 1;
    }

    public void OnClick_subCategory_Misc_Redirectors(BaseEventData data)
    {
        deselect_all_subCategories_in_MapBorders();
        deactivate_all_subCategory_inventory_objects();

        uiButton_subCategory_Redirectors.setIsSelected(true);

        obj_inventory_subCategory_Redirectors.SetActive(true);

        lastSelected_subCategory_Misc = 2;
    }



    public void OnClick_subCategory_Misc_Shields(BaseEventData data)
    {
        deselect_all_subCategories_in_MapBorders();
        deactivate_all_subCategory_inventory_objects();

        uiButton_subCategory_Shields.setIsSelected(true);

        obj_inventory_subCategory_Shields.SetActive(true);

        lastSelected_subCategory_Misc = 3;
    }








    /// <summary>
    /// Entering the world area hides the carried sprite and, if an inventory item is being carried,
    /// places it at the pointer right away, which also drops the carried item.
    /// </summary>
    public void OnPointerEnter_WorldArea(BaseEventData data)
    {
        // Before the scene has loaded, even the inside-world flag is left unchanged.
        if (!GameMaster.GM.getMapMakerManager().getHasMapMakerSceneFinishedLoading())
            return;

        setIsPointerInsideWorldArea(true);


        // The sprite is hidden rather than destroyed so that leaving the world area can show it
        // again.
        if (obj_selected_inventory_item_sprite != null)
        {
            obj_selected_inventory_item_sprite.SetActive(false);
        }



        if (selected_MapMaker_Inventory_Object != null)
        {
            spawnInventoryObject_in_world();
        }
        
    }

    /// <summary>
    /// Asks the map maker manager to create the carried item's prefab at the pointer position, then
    /// clears the carried item. The order matters because clearing first would make the prefab
    /// lookup read null.
    /// </summary>
    public void spawnInventoryObject_in_world()
    {
        GameMaster.GM.getMapMakerManager().createMapGameObjectAtPointerLocation(selected_MapMaker_Inventory_Object.getPrefab_mapObjectToSpawn(), true);

        set_selected_MapMaker_Inventory_Object(null);
    }

    /// <summary>
    /// Leaving the world area shows the carried sprite again, which pairs with the hide on entry.
    /// </summary>
    public void OnPointerExit_WorldArea(BaseEventData data)
    {
        if (!GameMaster.GM.getMapMakerManager().getHasMapMakerSceneFinishedLoading())
            return;

        setIsPointerInsideWorldArea(false);


        if (obj_selected_inventory_item_sprite != null)
        {
            obj_selected_inventory_item_sprite.SetActive(true);
        }
    }

    /// <summary>
    /// Forwards a world-area click to the map maker manager, except before the scene has loaded or
    /// while a simulation is playing.
    /// </summary>
    public void OnPointerLeftClick_WorldArea()
    {
        if (!GameMaster.GM.getMapMakerManager().getHasMapMakerSceneFinishedLoading())
            return;

        if (GameMaster.GM.getMapMakerManager().getIsPlayingMapSimulation())
            return;

        Debug.Log("OnPointerClick_WorldArea");

        

        GameMaster.GM.getMapMakerManager().OnClick_WorldArea();

    }

    /// <summary>
    /// Left presses start the click-or-drag tracking, except during a simulation or when the
    /// pointer is on a transform button of the active transform box. Middle presses start camera
    /// panning. Other buttons are ignored.
    /// </summary>
    public void OnPointerDown_WorldArea(BaseEventData data)
    {
        if (!GameMaster.GM.getMapMakerManager().getHasMapMakerSceneFinishedLoading())
            return;

        // The cast assumes the event data is pointer event data, which is what pointer-down events
        // deliver.
        PointerEventData pointerEventData = (PointerEventData)data;

        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            if (GameMaster.GM.getMapMakerManager().getIsPlayingMapSimulation())
                return;


            // Left mouse key pressed.

            // Make sure that the user have not clicked on the "Transform" buttons.
            if (!getMapMaker_SelectedMapObjects_transformBox().isActiveAndEnabled || !getMapMaker_SelectedMapObjects_transformBox().getIsPointerInsideAnyTransformButtons())
            {
                // Stored together with the press position; Update compares the cursor with this
                // position to decide when the press becomes a drag.
                isPointerDown_leftMouse_WorldArea = true;

                pointer_SCREEN_Position_OnPointerDown_LeftMouse_WorldArea = GameMaster.GM.cursorScreenPosition;
            }
            else
            {

            }
        }
        else if (pointerEventData.button == PointerEventData.InputButton.Middle)
        {
            // Middle mouse key pressed.
            // Drag camera position.

            isPointerDown_rightMouse_WorldArea = true;

            // Camera panning starts on the middle press and is not blocked while a simulation is
            // playing, unlike left presses.
            setIsDraggingCameraPosition(true);
        }
        
    }


    /// <summary>
    /// Null event data is handled like a left release, so callers can end a left press without a
    /// pointer event.
    /// </summary>
    public void OnPointerUp_WorldArea(BaseEventData data)
    {
        if (!GameMaster.GM.getMapMakerManager().getHasMapMakerSceneFinishedLoading())
            return;

        PointerEventData pointerEventData = null;
        if (data != null)
            pointerEventData = (PointerEventData)data;


        // Ends either a drag or a click. The pressed flag is cleared in both cases so Update stops
        // testing the threshold. A release that was never dragged counts as a click unless it
        // lands on a transform button.
        if (pointerEventData == null || pointerEventData.button == PointerEventData.InputButton.Left)
        {
            // Left mouse key has been released.

            isPointerDown_leftMouse_WorldArea = false;

            // Ending a drag goes through setIsDraggingWorldArea(false), which is where dropping
            // onto the trash bin is handled.
            if (getIsDraggingWorldArea())
            {
                setIsDraggingWorldArea(false);
            }
            else
            {
                // Make sure that the user have not clicked on the "Transform" buttons.
                if (!getMapMaker_SelectedMapObjects_transformBox().isActiveAndEnabled || !getMapMaker_SelectedMapObjects_transformBox().getIsPointerInsideAnyTransformButtons())
                {
                    // A click is handled on release rather than on press, so that a press that
                    // turns into a drag never also counts as a click.
                    OnPointerLeftClick_WorldArea();
                }
            }
        }
        else if (pointerEventData == null || pointerEventData.button == PointerEventData.InputButton.Middle)
        {
            // Middle mouse key has been released.

            isPointerDown_rightMouse_WorldArea = false;

            // Releasing the middle button stops camera panning.
            setIsDraggingCameraPosition(false);
        }
    }



    /// <summary>
    /// The bin icon opens while the pointer is over it, and the flag here is what lets a drag that
    /// ends over the bin delete the selection.
    /// </summary>
    public void OnPointerEnter_TrashBin(BaseEventData data)
    {
        isPointerInsideTrashBin = true;

        img_trashBinIcon.sprite = sprite_trashBinOpen;
    }

    public void OnPointerExit_TrashBin(BaseEventData data)
    {
        isPointerInsideTrashBin = false;

        img_trashBinIcon.sprite = sprite_trashBinClosed;
    }

    /// <summary>
    /// Deletion goes through the map maker manager, which acts on all currently selected map
    /// objects.
    /// </summary>
    public void OnDrop_TrashBin()
    {
        GameMaster.GM.getMapMakerManager().destroyAllSelectedMapObjects();
    }


    /// <summary>
    /// One button toggles the simulation, choosing start or stop from the manager's current state.
    /// </summary>
    public void OnClick_PlayMapSimulation(BaseEventData data)
    {
        if (!GameMaster.GM.getMapMakerManager().getIsPlayingMapSimulation())
        {
            GameMaster.GM.getMapMakerManager().playMapSimulation();
        }
        else
        {
            GameMaster.GM.getMapMakerManager().stopMapSimulation();
        }
    }



    /// <summary>
    /// Each warning-click handler follows the same steps: ignore the click during a simulation,
    /// clear the current selection, then select every object in the matching list from the
    /// requirements object, so the user sees exactly the offending objects. An empty list just
    /// leaves nothing selected.
    /// </summary>
    public void OnClick_MapRequirementWarning_SetTeamNumberToAllSpawnPoints(BaseEventData data)
    {
        if (GameMaster.GM.getMapMakerManager().getIsPlayingMapSimulation())
            return;

        // Clearing first keeps earlier selections from mixing with the objects this warning is
        // about.
        GameMaster.GM.getMapMakerManager().deSelectAllMapObjects();

        List<MapMaker_WorldMapObject> temp_list_mapObjects_that_has_not_set_team_number = GameMaster.GM.getMapMakerManager().getMap_v4_MapRequirementsObject().getList_mapObjects_that_has_not_set_team_number();

        for(int i = 0; i < temp_list_mapObjects_that_has_not_set_team_number.Count; i++)
        {
            GameMaster.GM.getMapMakerManager().setSelectMapObject(temp_list_mapObjects_that_has_not_set_team_number[i]);
        }
    }

    /// <summary>
    /// Selects only the game objective objects listed as over the limit.
    /// </summary>
    public void OnClick_MapRequirementWarning_TooManyGameObjectivesPlaced(BaseEventData data)
    {
        if (GameMaster.GM.getMapMakerManager().getIsPlayingMapSimulation())
            return;

        GameMaster.GM.getMapMakerManager().deSelectAllMapObjects();

        List<MapMaker_WorldMapObject> temp_list_mapObjects_too_many_gameMode_objects = GameMaster.GM.getMapMakerManager().getMap_v4_MapRequirementsObject().getList_mapObjects_too_many_gameMode_objects();

        for (int i = 0; i < temp_list_mapObjects_too_many_gameMode_objects.Count; i++)
        {
            GameMaster.GM.getMapMakerManager().setSelectMapObject(temp_list_mapObjects_too_many_gameMode_objects[i]);
        }
    }

    /// <summary>
    /// Selects the spawn points listed as outside the map bounds.
    /// </summary>
    public void OnClick_MapRequirementWarning_PositionAllSpawnPointsInsideMap(BaseEventData data)
    {
        if (GameMaster.GM.getMapMakerManager().getIsPlayingMapSimulation())
            return;

        GameMaster.GM.getMapMakerManager().deSelectAllMapObjects();

        List<MapMaker_WorldMapObject> temp_list_SpawnPoints_illegally_placed_outside_map_bounds = GameMaster.GM.getMapMakerManager().getMap_v4_MapRequirementsObject().getList_SpawnPoints_illegally_placed_outside_map_bounds();

        for (int i = 0; i < temp_list_SpawnPoints_illegally_placed_outside_map_bounds.Count; i++)
        {
            GameMaster.GM.getMapMakerManager().setSelectMapObject(temp_list_SpawnPoints_illegally_placed_outside_map_bounds[i]);
        }
    }

    /// <summary>
    /// Selects the game objectives listed as outside the map bounds.
    /// </summary>
    public void OnClick_MapRequirementWarning_PositionAllGameObjectivesInsideMap(BaseEventData data)
    {
        if (GameMaster.GM.getMapMakerManager().getIsPlayingMapSimulation())
            return;

        GameMaster.GM.getMapMakerManager().deSelectAllMapObjects();

        List<MapMaker_WorldMapObject> temp_list_gameObjectives_illegally_placed_outside_map_bounds = GameMaster.GM.getMapMakerManager().getMap_v4_MapRequirementsObject().getList_gameObjectives_illegally_placed_outside_map_bounds();

        for (int i = 0; i < temp_list_gameObjectives_illegally_placed_outside_map_bounds.Count; i++)
        {
            GameMaster.GM.getMapMakerManager().setSelectMapObject(temp_list_gameObjectives_illegally_placed_outside_map_bounds[i]);
        }
    }

    /// <summary>
    /// Selects the map objects listed as too far from the map area.
    /// </summary>
    public void OnClick_MapRequirementWarning_MapObjectsTooFarAwayFromMapArea(BaseEventData data)
    {
        if (GameMaster.GM.getMapMakerManager().getIsPlayingMapSimulation())
            return;

        GameMaster.GM.getMapMakerManager().deSelectAllMapObjects();

        List<MapMaker_WorldMapObject> temp_list_mapObjects_placed_too_far_away_from_map_area = GameMaster.GM.getMapMakerManager().getMap_v4_MapRequirementsObject().getList_mapObjects_placed_too_far_away_from_map_area();

        for (int i = 0; i < temp_list_mapObjects_placed_too_far_away_from_map_area.Count; i++)
        {
            GameMaster.GM.getMapMakerManager().setSelectMapObject(temp_list_mapObjects_placed_too_far_away_from_map_area[i]);
        }
    }

    /// <summary>
    /// Selects the spawn points listed as blocked by other objects.
    /// </summary>
    public void OnClick_MapRequirementWarning_SpawnPointIsCollidingWithSomething(BaseEventData data)
    {
        if (GameMaster.GM.getMapMakerManager().getIsPlayingMapSimulation())
            return;

        GameMaster.GM.getMapMakerManager().deSelectAllMapObjects();

        List<MapMaker_WorldMapObject> temp_list_mapObjects_blocked_SpawnPoints = GameMaster.GM.getMapMakerManager().getMap_v4_MapRequirementsObject().getList_mapObjects_blocked_SpawnPoints();

        for (int i = 0; i < temp_list_mapObjects_blocked_SpawnPoints.Count; i++)
        {
            GameMaster.GM.getMapMakerManager().setSelectMapObject(temp_list_mapObjects_blocked_SpawnPoints[i]);
        }
    }




    /// <summary>
    /// Unselects all five category buttons; the category handlers call this before selecting one,
    /// so only one stays highlighted.
    /// </summary>
    public void deselect_all_Categories()
    {
        uiButton_category_PlayerSpawning.setIsSelected(false);

        uiButton_category_Terrain.setIsSelected(false);

        uiButton_category_GameObjectives.setIsSelected(false);

        uiButton_category_Powerups.setIsSelected(false);

        uiButton_category_Misc.setIsSelected(false);
    }

    /// <summary>
    /// Hides all five sub-category panels before the caller shows one.
    /// </summary>
    public void deactivate_all_subCategory_objects()
    {
        obj_subCategory_PlayerSpawning.SetActive(false);

        obj_subCategory_Terrain.SetActive(false);

        obj_subCategory_GameObjectives.SetActive(false);

        obj_subCategory_Powerups.SetActive(false);

        obj_subCategory_Misc.SetActive(false);
    }



    /// <summary>
    /// Hides every inventory panel of every category, so switching sub-tabs in one category also
    /// hides panels left visible by another.
    /// </summary>
    public void deactivate_all_subCategory_inventory_objects()
    {
        obj_inventory_subCategory_SpawnAreaWithSpawnPoints.SetActive(false);
        obj_inventory_subCategory_SpawnPoint.SetActive(false);

        obj_inventory_subCategory_WenAsteroids.SetActive(false);
        obj_inventory_subCategory_TorAsteroids.SetActive(false);
        obj_inventory_subCategory_LizAsteroids.SetActive(false);

        obj_inventory_subCategory_CaptureThePoint.SetActive(false);

        obj_inventory_subCategory_PowerupSpawnPoint.SetActive(false);

        obj_inventory_subCategory_OutOfMapBoundsArea.SetActive(false);
        obj_inventory_subCategory_OuterMapBorder.SetActive(false);
        obj_inventory_subCategory_Redirectors.SetActive(false);
        obj_inventory_subCategory_Shields.SetActive(false);
    }




    /// <summary>
    /// Like the other per-category helpers below, this only clears its own category's sub-tab
    /// buttons; other categories' buttons keep their state.
    /// </summary>
    public void deselect_all_subCategories_in_PlayerSpawning()
    {
        uiButton_subCategory_SpawnAreaWithSpawnPoints.setIsSelected(false);
        uiButton_subCategory_SpawnPoint.setIsSelected(false);
    }

    public void deselect_all_subCategories_in_Terrain()
    {
        uiButton_subCategory_WenAsteroids.setIsSelected(false);
        uiButton_subCategory_TorAsteroids.setIsSelected(false);
        uiButton_subCategory_LizAsteroids.setIsSelected(false);
    }

    public void deselect_all_subCategories_in_GameObjectives()
    {
        uiButton_subCategory_CaptureThePoint.setIsSelected(false);
    }

    public void deselect_all_subCategories_in_Powerups()
    {
        uiButton_subCategory_PowerupSpawnPoint.setIsSelected(false);
    }

    /// <summary>
    /// Used by the Misc sub-tabs and covers all four of them.
    /// </summary>
    public void deselect_all_subCategories_in_MapBorders()
    {
        uiButton_subCategory_OutOfMapBoundsArea.setIsSelected(false);
        uiButton_subCategory_OuterMapBorder.setIsSelected(false);

        uiButton_subCategory_Redirectors.setIsSelected(false);

        uiButton_subCategory_Shields.setIsSelected(false);
    }

    /// <summary>
    /// Set only by the world-area enter and exit handlers, and those skip it until the scene has
    /// loaded.
    /// </summary>
    public void setIsPointerInsideWorldArea(bool isPointerInsideWorldArea)
    {
        this.isPointerInsideWorldArea = isPointerInsideWorldArea;
    }

    public bool getIsPointerInsideWorldArea()
    {
        return isPointerInsideWorldArea;
    }

    public UI_Button_ChangeColorOnPointerEnter getUI_Button_ChangeColorOnPointerEnter_trashBin()
    {
        return UI_Button_ChangeColorOnPointerEnter_trashBin;
    }

    /// <summary>
    /// Starts or ends a world-area drag and decides what the drag does. Starting while the
    /// follow-pointer helper reports hovering an already selected object drags the selected
    /// objects. Starting anywhere else anchors a selection box. Ending stops dragging objects and,
    /// if the pointer is over the trash bin, first deletes the selection.
    /// </summary>
    public void setIsDraggingWorldArea(bool isDraggingWorldArea)
    {
        this.isDraggingWorldArea = isDraggingWorldArea;

        // This branch can only be taken when starting a drag, so every drag end goes to the else
        // branch.
        if (GameMaster.GM.getMapMakerManager().getFollow_Pointer_Object_MapMaker().isHoveringMapObject_that_is_selected() && isDraggingWorldArea)
        {
            // Dragging selected objects.

            GameMaster.GM.getMapMakerManager().setIsDraggingSelectedMapObjects(true);
            // Object dragging and box selection are exclusive, so the selection-box anchor is
            // cleared when objects are being moved.
            GameMaster.GM.getMapMakerManager().getFollow_Pointer_Object_MapMaker().setAnchorDraggingSelectionBox(false);
        }
        else
        {

            // Deletion runs before object dragging is switched off below, so the selection is
            // still whole when the manager removes it.
            if (!isDraggingWorldArea && isPointerInsideTrashBin)
            {
                // Delete all selected objects by dropping them inside trashbin.
                OnDrop_TrashBin();
            }

            // Also reached when a drag starts away from a selected object, in which case it only
            // makes sure objects are not being moved.
            GameMaster.GM.getMapMakerManager().setIsDraggingSelectedMapObjects(false);
            // Passing the drag flag through anchors the selection box when a drag starts and
            // releases it when the drag ends.
            GameMaster.GM.getMapMakerManager().getFollow_Pointer_Object_MapMaker().setAnchorDraggingSelectionBox(isDraggingWorldArea);
        }

    }

    public bool getIsDraggingWorldArea()
    {
        return isDraggingWorldArea;
    }

    public MapMaker_SelectedMapObjects_transformBox getMapMaker_SelectedMapObjects_transformBox()
    {
        return mapMaker_SelectedMapObjects_transformBox;
    }

    /// <summary>
    /// Keeps the local flag and the in-game camera controller's drag mode in step; both are changed
    /// on every call.
    /// </summary>
    public void setIsDraggingCameraPosition(bool isDraggingCameraPosition)
    {
        Debug.Log("[MapMakerUIManager] setIsDraggingCameraPosition() " + isDraggingCameraPosition);
        this.isDraggingCameraPosition = isDraggingCameraPosition;

        CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().setDragCameraPosition(isDraggingCameraPosition);
    }

    public bool getIsDraggingCameraPosition()
    {
        return isDraggingCameraPosition;
    }

    public MapMakerUI_SelectedMapObjectsList getMapMakerUI_SelectedMapObjectsList()
    {
        return mapMakerUI_SelectedMapObjectsList;
    }





    public void setSelectedMapNameText(string mapName)
    {
        tmp_mapName.text = mapName;
    }

    public CanvasGroup getCanvasGroup()
    {
        return canvasGroup;
    }


    /// <summary>
    /// Shows each warning row according to one field of the requirements object. Rows backed by
    /// satisfied-style fields (at least one spawn point, team numbers set, required objectives
    /// placed) are shown when the field is false; the others are shown when it is true. The
    /// placed-object count is then written as count/limit.
    /// </summary>
    public void setMapRequirementsObject(Map_v4_MapRequirementsObject map_v4_MapRequirementsObject)
    {
        mapReq_place_at_least_one_spawn_point.gameObject.SetActive(!map_v4_MapRequirementsObject.isAtLeastOneSpawnPointPlaced);

        mapReq_set_team_number_to_all_spawn_points.gameObject.SetActive(!map_v4_MapRequirementsObject.haveAllMapObjectsSetTeamNumber);

        mapReq_place_game_objectives.gameObject.SetActive(!map_v4_MapRequirementsObject.has_required_GameMode_gameObjectiveObjects_been_placed);
        mapReq_too_many_game_objectives_placed.gameObject.SetActive(map_v4_MapRequirementsObject.has_too_many_GameMode_gameObjectiveObjects_been_placed);

        mapReq_position_all_spawn_points_inside_map.gameObject.SetActive(map_v4_MapRequirementsObject.is_any_SpawnPoints_position_illegally_placed_outside_mapBounds);
        mapReq_position_all_gameObjectives_inside_map.gameObject.SetActive(map_v4_MapRequirementsObject.is_any_GameObjectives_position_illegally_placed_outside_mapBounds);

        mapReq_mapObject_placed_too_far_away_from_map_area.gameObject.SetActive(map_v4_MapRequirementsObject.is_any_mapObjects_placed_too_far_away_from_map_area);

        mapReq_too_many_map_objects_placed.gameObject.SetActive(map_v4_MapRequirementsObject.is_number_of_map_objects_limit_reached);

        mapReq_spawnPoint_is_colliding_with_something.gameObject.SetActive(map_v4_MapRequirementsObject.is_any_ShipSpawnPoints_blocked_by_other_objects);

        // Both branches write the same count/limit text and differ only in colour: red once the
        // limit flag is set, white otherwise.
        if (map_v4_MapRequirementsObject.is_number_of_map_objects_limit_reached)
        {
            tmp_number_of_map_objects_placed.color = Color.red;

            tmp_number_of_map_objects_placed.text = map_v4_MapRequirementsObject.numberOfMapObjectsPlaced.ToString() + "/" + ClientSettings.MAPMAKER_MAX_NUMBER_OF_PLACED_MAP_OBJECTS_ALLOWED.ToString();
        }
        else
        {
            tmp_number_of_map_objects_placed.color = Color.white;

            tmp_number_of_map_objects_placed.text = map_v4_MapRequirementsObject.numberOfMapObjectsPlaced.ToString() + "/" + ClientSettings.MAPMAKER_MAX_NUMBER_OF_PLACED_MAP_OBJECTS_ALLOWED.ToString();
        }
    }

    /// <summary>
    /// Scrolls the inventory list while the pointer is over one of its items by converting a pixel
    /// amount into the ScrollRect's 0-to-1 vertical position. The pixel amount is the ScrollRect's
    /// own sensitivity times the scroll direction, divided by the content height. For example, a
    /// sensitivity of 20, a direction of 1 and content 1000 pixels tall add 0.02.
    /// </summary>
    public void OnScroll_when_pointer_is_over_mapObject_in_inventory(float scrollDirection)
    {
        float scrollSensitivity = scrollRect_MapObject_Inventory.scrollSensitivity;

        // The content's height from its sizeDelta is used as the whole scrollable distance when
        // turning pixels into a normalized fraction.
        float distance_px_scrollContent = scrollRect_MapObject_Inventory.content.sizeDelta.y;

        float scrollAmount = scrollSensitivity * scrollDirection;


        // Added to the current position rather than replacing it, so repeated scroll events build
        // up.
        scrollRect_MapObject_Inventory.verticalNormalizedPosition += (scrollAmount / distance_px_scrollContent);
    }

    /// <summary>
    /// Tracks whether the pointer is over the inventory panel; the getter below lets other
    /// components check it.
    /// </summary>
    public void OnPointerEnter_InventoryArea(BaseEventData data)
    {
        _isPointerInsideInventoryArea = true;
    }

    public void OnPointerExit_InventoryArea(BaseEventData data)
    {
        _isPointerInsideInventoryArea = false;
    }

    public bool getIsPointerInsideInventoryArea()
    {
        return _isPointerInsideInventoryArea;
    }



    /// <summary>
    /// Tracks whether the pointer is over the selected-map-objects list; the getter below lets
    /// other components check it.
    /// </summary>
    public void OnPointerEnter_SelectedMapObjectsList(BaseEventData data)
    {
        _isPointerInsideSelectedMapObjectsList = true;
    }

    public void OnPointerExit_SelectedMapObjectsList(BaseEventData data)
    {
        _isPointerInsideSelectedMapObjectsList = false;
    }

    public bool getIsPointerInsideSelectedMapObjectsList()
    {
        return _isPointerInsideSelectedMapObjectsList;
    }



    public MapEditor_Layer_Selection_Manager getMapEditor_Layer_Selection_Manager()
    {
        return mapEditor_Layer_Selection_Manager;
    }
}
