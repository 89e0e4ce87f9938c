/*
 * Keeps a scrollable list of the map objects currently selected in the map editor, plus a settings
 * panel that shows and edits their properties. Each add or remove creates or destroys one row
 * prefab. It then calls update_on_number_of_selected_mapObjects, which resizes the panel, works
 * out which setting groups every selected object supports, shows or hides those groups and
 * refreshes their text. Every frame, Update reads the single selected object (when exactly one is
 * selected) and rewrites a field only when the value differs from the one read on the previous
 * frame. Edits flow the other way: OnValueChanged handlers filter the typed characters, and
 * OnEndEdit handlers parse and clamp the text, apply it to index 0 or to every selected object,
 * refresh the shown text and mark the map as having unsaved changes.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MapMakerUI_SelectedMapObjectsList : MonoBehaviour
{
    /// <summary>
    /// Row prefab instantiated once per selected object under t_ScrollViewContent_to_put_prefab_in.
    /// It must carry a MapMakerUI_SelectedMapObjectInList component, because the result of
    /// GetComponent is used straight away.
    /// </summary>
    [SerializeField] GameObject prefab_SelectedMapObject_in_List;

    /// <summary>
    /// Panel whose sizeDelta.y is set from the row count in
    /// update_on_number_of_selected_mapObjects. Its width is always kept as it is.
    /// </summary>
    [SerializeField] RectTransform rt_this;


    /// <summary>
    /// Parent of the title, the scroll view and the settings. It is deactivated when the selection
    /// becomes empty and reactivated by the next add.
    /// </summary>
    [SerializeField] GameObject obj_Title_ScrollView_and_Settings;

    

    /// <summary>
    /// Settings container. It is hidden only when the selection count is not one and none of the
    /// shared setting groups applies to every selected object.
    /// </summary>
    [SerializeField] GameObject obj_Settings;

    /// <summary>
    /// The position, rotation, scale and size groups are shown only when exactly one object is
    /// selected. The other groups follow the _can_all_selected_objects flags.
    /// </summary>
    [SerializeField] GameObject obj_settings_position;
    [SerializeField] GameObject obj_settings_rotation;
    [SerializeField] GameObject obj_settings_scale;
    [SerializeField] GameObject obj_settings_angularVelocity;
    [SerializeField] GameObject obj_settings_linearVelocity;
    [SerializeField] GameObject obj_settings_redirectorLayerID;
    [SerializeField] GameObject obj_settings_teamNumber;
    [SerializeField] GameObject obj_settings_spawnPointPriority;
    [SerializeField] GameObject obj_settings_powerupSpawn_group;

    /// <summary>
    /// Shown when the single object can set its width or its height. The two input-field objects
    /// below are toggled separately, so one axis can be hidden while the other stays visible.
    /// </summary>
    [SerializeField] GameObject obj_settings_size;
    [SerializeField] GameObject obj_settings_size_inputField_width;
    [SerializeField] GameObject obj_settings_size_inputField_height;

    [SerializeField] GameObject obj_settings_mapEditorLayer;


    /// <summary>
    /// The scroll handler reads scrollSensitivity and the content height from this to turn wheel
    /// input into a normalized step.
    /// </summary>
    [SerializeField] ScrollRect scrollRect_SelectedMapObjectList;
    /// <summary>
    /// Parent for the instantiated rows. list_MapMakerUI_SelectedMapObjectInList holds the same
    /// rows in the order they were added.
    /// </summary>
    [SerializeField] Transform t_ScrollViewContent_to_put_prefab_in;

    /// <summary>
    /// The position fields take floats in the range -2000 to 2000 and always address the object at
    /// index 0.
    /// </summary>
    [SerializeField] TMP_InputField tmp_inputField_settings_positionX;
    [SerializeField] TMP_InputField tmp_inputField_settings_positionY;

    /// <summary>
    /// Update fills this field from transform.eulerAngles.z, which Unity reports in the range 0 to
    /// 360. Typed input is clamped to the range -360 to 360.
    /// </summary>
    [SerializeField] TMP_InputField tmp_inputField_settings_rotation;

    /// <summary>
    /// Editing either scale field sets the same magnitude on both axes; only the signs can differ.
    /// </summary>
    [SerializeField] TMP_InputField tmp_inputField_settings_scaleX;
    [SerializeField] TMP_InputField tmp_inputField_settings_scaleY;

    //Angular velocity stuff
    [SerializeField] TMP_InputField tmp_inputField_settings_angularVelocity;
    /// <summary>
    /// Shown in place of the field's own text when the selected objects hold different angular
    /// velocities. The OnValueChanged handler hides it again as soon as the user types.
    /// </summary>
    [SerializeField] TMP_Text tmp_text_settings_angularVelocity_MultipleDiffererentSettingValues;

    //Linear velocity stuff
    [SerializeField] TMP_InputField tmp_inputField_settings_linearVelocityX;
    /// <summary>
    /// X and Y each have their own multiple-values label, so one axis can show a number while the
    /// other shows the label.
    /// </summary>
    [SerializeField] TMP_Text tmp_text_settings_linearVelocityX_MultipleDiffererentSettingValues;
    [SerializeField] TMP_InputField tmp_inputField_settings_linearVelocityY;
    [SerializeField] TMP_Text tmp_text_settings_linearVelocityY_MultipleDiffererentSettingValues;


    //Redirector layer ID
    [SerializeField] TMP_InputField tmp_inputField_settings_redirectorLayerID;
    /// <summary>
    /// Shown when the selected objects hold different redirector layer IDs.
    /// </summary>
    [SerializeField] TMP_Text tmp_text_settings_redirectorLayerID_MultipleDiffererentSettingValues;




    //SPAWN POINT STUFF

    //Team
    [SerializeField] UI_Button_ChangeColorOnPointerEnter UI_Button_Team1_Button;
    /// <summary>
    /// The two team buttons work as a two-way choice: selecting one deselects the other, and a
    /// selection with mixed team numbers leaves both deselected.
    /// </summary>
    [SerializeField] UI_Button_ChangeColorOnPointerEnter UI_Button_Team2_Button;

    //Spawn point priority
    [SerializeField] TMP_InputField tmp_inputField_settings_spawnPointPriority;
    /// <summary>
    /// Shown when the selected spawn points hold different priorities.
    /// </summary>
    [SerializeField] TMP_Text tmp_text_settings_spawnPointPriority_MultipleDiffererentSettingValues;

    //Powerup spawn point group number
    [SerializeField] TMP_InputField tmp_inputField_settings_powerupSpawn_groupNumber;
    /// <summary>
    /// Shown when the selected powerup spawn points hold different group numbers.
    /// </summary>
    [SerializeField] TMP_Text tmp_text_settings_powerupSpawn_groupNumber_MultipleDiffererentSettingValues;





    [SerializeField] TMP_InputField tmp_inputField_settings_mapEditorLayer;
    /// <summary>
    /// Shown when the selected objects sit on different map editor layers.
    /// </summary>
    [SerializeField] TMP_Text tmp_text_settings_mapEditorLayer_MultipleDiffererentSettingValues;


    //Size
    [SerializeField] TMP_InputField tmp_inputField_settings_size_width;
    /// <summary>
    /// Each size field is clamped to the single object's own minimum and maximum for that axis.
    /// </summary>
    [SerializeField] TMP_InputField tmp_inputField_settings_size_height;






    //STATIC ROTATION/SCALE STUFF
    [SerializeField] GameObject obj_FlipHorizontallyButton;
    /// <summary>
    /// setEnableFlipButtons toggles both flip buttons together, based on whether the whole
    /// selection can be scaled.
    /// </summary>
    [SerializeField] GameObject obj_FlipVerticallyButton;

    /// <summary>
    /// One entry per row in the list. Index 0 is the object that every single-object setting reads
    /// from and writes to. Many methods index [0] directly and rely on the caller to make sure the
    /// list is not empty.
    /// </summary>
    List<MapMakerUI_SelectedMapObjectInList> list_MapMakerUI_SelectedMapObjectInList;


    /// <summary>
    /// Filled in Awake. The order of this list is the order Tab moves through, whatever the fields'
    /// layout on screen.
    /// </summary>
    List<TMP_InputField> list_TABable_settings_input_fields;



    /// <summary>
    /// Maximum length passed to the float filter and parse helpers for every float field.
    /// </summary>
    private int floatNumbers_maxLength = 8;

    /// <summary>
    /// Limits passed to the parser for typed position X and Y.
    /// </summary>
    private float setting_position_minValue = -2000f;
    private float setting_position_maxValue = 2000f;

    /// <summary>
    /// Limits passed to the parser for typed rotation, so a negative angle such as -90 can be
    /// entered directly.
    /// </summary>
    private float setting_rotation_minValue = -360f;
    private float setting_rotation_maxValue = 360f;

    /// <summary>
    /// Spawn point priority range. The number of digits in the maximum (2, for 99) also caps how
    /// many characters the field keeps.
    /// </summary>
    private short setting_spawnPointPriotity_minValue = 1;
    private short setting_spawnPointPriotity_maxValue = 99;

    /// <summary>
    /// Same rule for powerup spawn group numbers: range 1 to 99, with at most two characters kept.
    /// </summary>
    private byte setting_powerupSpawnPoint_groupNumber_minValue = 1;
    private byte setting_powerupSpawnPoint_groupNumber_maxValue = 99;

    /// <summary>
    /// Map editor layer range 0 to 99. Unlike the two ranges above, 0 is allowed.
    /// </summary>
    private byte setting_mapEditorLayer_minValue = 0;
    private byte setting_mapEditorLayer_maxValue = 99;


    /// <summary>
    /// Angle used by the rotate buttons. Sixteen clicks make a full turn, since 16 × 22.5 = 360.
    /// </summary>
    private float rotateButton_degreesToRotateOnClick = 22.5f;

    /// <summary>
    /// Recomputed from the list count in update_on_number_of_selected_mapObjects. It is true only
    /// when the count is exactly 1.
    /// </summary>
    bool _is_only_one_map_object_selected = true;

    /// <summary>
    /// Each _can_all flag is reset to true and then cleared if any selected object lacks that
    /// ability. So it is true only when every selected object has it, and also when no object is
    /// selected.
    /// </summary>
    bool _can_all_selected_objects_set_angular_velocity = true;
    bool _can_all_selected_objects_set_linear_velocity = true;

    bool _can_all_selected_objects_be_affected_by_redirector = true;

    bool _can_all_selected_objects_set_team_number = true;
    bool _can_all_selected_objects_set_spawn_point_priority = true;
    bool _can_all_selected_objects_set_powerup_spawn_group = true;

    bool _can_all_selected_objects_set_map_editor_layer = true;

    /// <summary>
    /// Each current/previous pair holds the last value read from the single selected object, so
    /// Update writes a field only when that value changes. The initial values only seed the first
    /// comparison: if the first reading differs from them, the field is written on that frame.
    /// </summary>
    Vector2 selectedMapObject_current_position = new Vector2(-999999f, -999999f);
    /// <summary>
    /// Each previous value receives the current value at the start of its poll, before the new
    /// reading is taken. It is used only for that comparison.
    /// </summary>
    Vector2 selectedMapObject_previous_position;

    float selectedMapObject_current_rotation = -999999f;
    float selectedMapObject_previous_rotation;

    Vector2 selectedMapObject_current_scale = new Vector2(-999999f, -999999f);
    Vector2 selectedMapObject_previous_scale;

    float selectedMapObject_current_angularVelocity = -999999f;
    float selectedMapObject_previous_angularVelocity;

    Vector2 selectedMapObject_current_linearVelocity = new Vector2(-999999f, -999999f);
    Vector2 selectedMapObject_previous_linearVelocity;

    /// <summary>
    /// Starting value for the redirector layer comparison.
    /// </summary>
    byte selectedMapObject_current_redirectorLayerID = 128;
    byte selectedMapObject_previous_redirectorLayerID;

    /// <summary>
    /// Starting values for the team and spawn priority comparisons; once read, they hold the
    /// object's own values.
    /// </summary>
    short selectedMapObject_current_selectedTeamNumber = -9999;
    short selectedMapObject_previous_selectedTeamNumber;

    short selectedMapObject_current_spawnPointPriority = -9999;
    short selectedMapObject_previous_spawnPointPriority;

    byte selectedMapObject_current_powerupSpawnPoint_groupNumber = 0b0000000;
    byte selectedMapObject_previous_powerupSpawnPoint_groupNumber;

    /// <summary>
    /// Starting value for the map editor layer comparison.
    /// </summary>
    byte selectedMapObject_current_mapEditorLayerID = 0b10000000;
    byte selectedMapObject_previous_mapEditorLayerID;

    /// <summary>
    /// Starting value for the size comparison; X holds width and Y holds height.
    /// </summary>
    Vector2 selectedMapObject_current_size = new Vector2(-999999f, -999999f);
    Vector2 selectedMapObject_previous_size;



    /// <summary>
    /// Upper limit for the panel height. The height formula first reaches it at 7 rows: 26 + 7 × 28
    /// + 2 = 224, which is capped to 200.
    /// </summary>
    float maxSizeDeltaHeight = 200f;



    /// <summary>
    /// Builds the row list and the Tab order. It runs before Start, where
    /// update_on_number_of_selected_mapObjects first reads these lists.
    /// </summary>
    private void Awake()
    {
        // The list starts empty, so the panel stays hidden until the first
        // addSelectedMapObject_to_list call.
        list_MapMakerUI_SelectedMapObjectInList = new List<MapMakerUI_SelectedMapObjectInList>();

        list_TABable_settings_input_fields = new List<TMP_InputField>();

        // Every settings field is added whether or not it is active. Tab skips the inactive ones
        // when it runs.
        list_TABable_settings_input_fields.Add(tmp_inputField_settings_positionX);
        list_TABable_settings_input_fields.Add(tmp_inputField_settings_positionY);
        list_TABable_settings_input_fields.Add(tmp_inputField_settings_rotation);
        list_TABable_settings_input_fields.Add(tmp_inputField_settings_scaleX);
        list_TABable_settings_input_fields.Add(tmp_inputField_settings_scaleY);
        list_TABable_settings_input_fields.Add(tmp_inputField_settings_angularVelocity);
        list_TABable_settings_input_fields.Add(tmp_inputField_settings_linearVelocityX);
        list_TABable_settings_input_fields.Add(tmp_inputField_settings_linearVelocityY);
        list_TABable_settings_input_fields.Add(tmp_inputField_settings_redirectorLayerID);
        list_TABable_settings_input_fields.Add(tmp_inputField_settings_spawnPointPriority);
        list_TABable_settings_input_fields.Add(tmp_inputField_settings_powerupSpawn_groupNumber);
        list_TABable_settings_input_fields.Add(tmp_inputField_settings_size_width);
        list_TABable_settings_input_fields.Add(tmp_inputField_settings_size_height);
        // Map editor layer is added last, after size height, so Tab goes from the height field to
        // the layer field.
        list_TABable_settings_input_fields.Add(tmp_inputField_settings_mapEditorLayer);
    }


    void Start()
    {
        // At this point the list is still empty, so this call hides the panel and sets all flags
        // to true.
        update_on_number_of_selected_mapObjects();
    }


    void Update()
    {
        // Reading every frame is what brings changes made to the object elsewhere, such as
        // dragging it in the scene, into the fields.
        update_selectedMapObjectSettings();
    }






    //HOTKEY TAB FUNCTION
    public void tabToNextSettingInputField()
    {
        // Tab works only when exactly one object is selected. The loop finds the first active,
        // enabled field that has focus and selects the next active field after it. If the end of
        // the list is reached after the focused field, it wraps to index 0. If no field in the
        // list has focus, nothing is selected.
        if (list_MapMakerUI_SelectedMapObjectInList.Count == 1)
        {
            bool focusedOnActive = false;
            for (int i = 0; i < list_TABable_settings_input_fields.Count; i++)
            {
                // Inactive fields, such as those in a hidden group, are skipped both as the
                // focused field and as the target.
                if (list_TABable_settings_input_fields[i].isActiveAndEnabled) //Check if active
                {
                    if(focusedOnActive == false && list_TABable_settings_input_fields[i].isFocused) //Check if currently focused
                    {
                        // Once the focused field is found, the else branch selects the next active
                        // field on a later pass of the loop.
                        focusedOnActive = true;
                    }
                    else if (focusedOnActive)
                    {
                        // The break stops the loop, so only one field is selected and the wrap
                        // check below is not reached.
                        list_TABable_settings_input_fields[i].Select();
                        break;
                    }
                }


                // Example: focus on index 12 with index 13 inactive. Pass 12 sets focusedOnActive,
                // pass 13 is skipped as inactive, and this check then selects index 0. The same
                // check handles focus on the last field itself.
                if (focusedOnActive && i == list_TABable_settings_input_fields.Count - 1)
                {
                    list_TABable_settings_input_fields[0].Select();
                }
            }
        }
    }






    /// <summary>
    /// Runs every frame. With zero or several selected objects, it only decides whether scaling,
    /// and with it flipping and the transform box's resize buttons, is allowed. With exactly one
    /// object, it also rewrites each field whose value changed since the last frame.
    /// </summary>
    public void update_selectedMapObjectSettings()
    {
        if (list_MapMakerUI_SelectedMapObjectInList.Count != 1)
        {
            // Starts true, so an empty selection leaves the flip and resize buttons enabled.
            bool allCanBeScaled = true;
            for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
            {
                // One object that cannot be scaled disables the scaling tools for the whole
                // selection.
                if (!list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getCanBeScaled())
                {
                    allCanBeScaled = false;
                    break;
                }
            }
            setEnableFlipButtons(allCanBeScaled);
            // Sets the transform box's resize buttons from the same flag as the flip buttons, so
            // the two always agree.
            GameMaster.GM.getMapMakerManager().getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().setEnable_SelectionBox_ResizeButtons(allCanBeScaled);
        }
        else
        {
            //Position
            selectedMapObject_previous_position = selectedMapObject_current_position;
            // Converting the transform's Vector3 position to a Vector2 drops z.
            selectedMapObject_current_position = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().transform.position;
            // Writing only on change leaves a field the user is typing in untouched until the
            // object itself moves. Writing every frame would overwrite each keystroke.
            if (selectedMapObject_current_position.x != selectedMapObject_previous_position.x || selectedMapObject_current_position.y != selectedMapObject_previous_position.y)
            {
                // F2 shows two decimals using the current culture's separator; for example, 12.345
                // shows as 12.35.
                tmp_inputField_settings_positionX.text = selectedMapObject_current_position.x.ToString("F2");
                tmp_inputField_settings_positionY.text = selectedMapObject_current_position.y.ToString("F2");
            }


            //Rotation
            selectedMapObject_previous_rotation = selectedMapObject_current_rotation;
            // Only the z angle is shown. An object rotated to -90 degrees reads back here as 270,
            // so the field shows 270.00 on the next change.
            selectedMapObject_current_rotation = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().transform.eulerAngles.z;
            if(selectedMapObject_current_rotation != selectedMapObject_previous_rotation)
            {
                tmp_inputField_settings_rotation.text = selectedMapObject_current_rotation.ToString("F2");
            }


            //Scale
            if (list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCanBeScaled())
            {
                selectedMapObject_previous_scale = selectedMapObject_current_scale;
                // lossyScale is the world scale, so any parent scale is included in what the
                // fields show.
                selectedMapObject_current_scale = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().transform.lossyScale;
                if(selectedMapObject_current_scale.x != selectedMapObject_previous_scale.x || selectedMapObject_current_scale.y != selectedMapObject_previous_scale.y)
                {
                    tmp_inputField_settings_scaleX.text = selectedMapObject_current_scale.x.ToString("F2");
                    tmp_inputField_settings_scaleY.text = selectedMapObject_current_scale.y.ToString("F2");
                }
            }
            // The flip and resize buttons are set on every frame, not only on change, because they
            // depend only on the object's scale flag.
            setEnableFlipButtons(list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCanBeScaled());
            GameMaster.GM.getMapMakerManager().getMapMakerUIManager().getMapMaker_SelectedMapObjects_transformBox().setEnable_SelectionBox_ResizeButtons(list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCanBeScaled());


            //Angular velocity
            if (list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCanSetAngularVelocity())
            {
                selectedMapObject_previous_angularVelocity = selectedMapObject_current_angularVelocity;
                // Each capability check skips both the reading and the cache update for a property
                // the object does not have. The group for that property is hidden by
                // update_on_number_of_selected_mapObjects.
                selectedMapObject_current_angularVelocity = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCurrentAngularVelocity();
                if(selectedMapObject_current_angularVelocity != selectedMapObject_previous_angularVelocity)
                {
                    tmp_inputField_settings_angularVelocity.text = selectedMapObject_current_angularVelocity.ToString("F2");
                }
            }


            //Linear velocity
            if (list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCanSetLinearVelocity())
            {
                selectedMapObject_previous_linearVelocity = selectedMapObject_current_linearVelocity;
                selectedMapObject_current_linearVelocity = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCurrentLinearVelocity();
                // A change in either axis rewrites both the X and Y fields.
                if(selectedMapObject_current_linearVelocity.x != selectedMapObject_previous_linearVelocity.x || selectedMapObject_current_linearVelocity.y != selectedMapObject_previous_linearVelocity.y)
                {
                    tmp_inputField_settings_linearVelocityX.text = selectedMapObject_current_linearVelocity.x.ToString("F2");
                    tmp_inputField_settings_linearVelocityY.text = selectedMapObject_current_linearVelocity.y.ToString("F2");
                }
            }


            //Redirector layer
            if (list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCanBeAffectedByRedirector())
            {
                selectedMapObject_previous_redirectorLayerID = selectedMapObject_current_redirectorLayerID;
                selectedMapObject_current_redirectorLayerID = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCurrentRedirectorLayerID();
                if(selectedMapObject_current_redirectorLayerID != selectedMapObject_previous_redirectorLayerID)
                {
                    // Byte and short values are written with plain ToString, so a layer ID of 3
                    // shows as "3".
                    tmp_inputField_settings_redirectorLayerID.text = selectedMapObject_current_redirectorLayerID.ToString();
                }
            }





            //TEAM
            if (list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMustSetTeamNumber())
            {
                selectedMapObject_previous_selectedTeamNumber = selectedMapObject_current_selectedTeamNumber;
                // The team number is shown through button state, not through text.
                selectedMapObject_current_selectedTeamNumber = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getSelectedTeamNumber();
                if (selectedMapObject_current_selectedTeamNumber != selectedMapObject_previous_selectedTeamNumber)
                {
                    // Both buttons are cleared first. A team number equal to neither FinalSettings
                    // constant leaves both deselected.
                    UI_Button_Team1_Button.setIsSelected(false);
                    UI_Button_Team2_Button.setIsSelected(false);
                    if (selectedMapObject_current_selectedTeamNumber == FinalSettings.team1Number)
                    {
                        UI_Button_Team1_Button.setIsSelected(true);
                    }
                    else if (selectedMapObject_current_selectedTeamNumber == FinalSettings.team2Number)
                    {
                        UI_Button_Team2_Button.setIsSelected(true);
                    }
                }
            }


            //SPAWN POINT PRIORITY
            if (list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getIsSpawnPoint())
            {
                selectedMapObject_previous_spawnPointPriority = selectedMapObject_current_spawnPointPriority;
                // The priority is read only for spawn points, matching the guard that shows its
                // group.
                selectedMapObject_current_spawnPointPriority = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getSpawnPointPriority();
                if (selectedMapObject_current_spawnPointPriority != selectedMapObject_previous_spawnPointPriority)
                {
                    tmp_inputField_settings_spawnPointPriority.text = selectedMapObject_current_spawnPointPriority.ToString();
                }
            }


            //POWERUP SPAWN POINT GROUP NUMBER
            if (list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getIsPowerupSpawnPoint())
            {
                selectedMapObject_previous_powerupSpawnPoint_groupNumber = selectedMapObject_current_powerupSpawnPoint_groupNumber;
                // The group number is read only for powerup spawn points.
                selectedMapObject_current_powerupSpawnPoint_groupNumber = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getPowerupSpawnPointGroupNumber();
                if (selectedMapObject_current_powerupSpawnPoint_groupNumber != selectedMapObject_previous_powerupSpawnPoint_groupNumber)
                {
                    tmp_inputField_settings_powerupSpawn_groupNumber.text = selectedMapObject_current_powerupSpawnPoint_groupNumber.ToString();
                }
            }








            //Size
            if (list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getIsCanSetSize_Width() || list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getIsCanSetSize_Height())
            {
                // Size is read when either axis can be set. Both fields are written even if only
                // one of them is visible.
                selectedMapObject_previous_size = selectedMapObject_current_size;
                selectedMapObject_current_size = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCurrentSize();
                if (selectedMapObject_current_size.x != selectedMapObject_previous_size.x || selectedMapObject_current_size.y != selectedMapObject_previous_size.y)
                {
                    tmp_inputField_settings_size_width.text = selectedMapObject_current_size.x.ToString("F2");
                    tmp_inputField_settings_size_height.text = selectedMapObject_current_size.y.ToString("F2");
                }
            }


            //EDITOR LAYERS STUFF STUFF STUFF STUFF STUFF
            if (list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCanSetMapEditorLayer())
            {
                selectedMapObject_previous_mapEditorLayerID = selectedMapObject_current_mapEditorLayerID;
                // The layer read here is the same value that
                // update_setting_value_text_MapEditorLayer compares across the selection.
                selectedMapObject_current_mapEditorLayerID = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMapEditorLayer();
                if (selectedMapObject_current_mapEditorLayerID != selectedMapObject_previous_mapEditorLayerID)
                {
                    tmp_inputField_settings_mapEditorLayer.text = selectedMapObject_current_mapEditorLayerID.ToString();
                }
            }
        }
    }






    /// <summary>
    /// Adds one row for the given object and rebuilds the panel. There is no duplicate check:
    /// adding the same object twice gives two rows, and removeSelectedMapObject_from_list then
    /// removes only the first of them.
    /// </summary>
    public void addSelectedMapObject_to_list(MapMaker_WorldMapObject mapMaker_WorldMapObject)
    {


        // Reactivated here because update_on_number_of_selected_mapObjects only ever deactivates
        // this object.
        if (!obj_Title_ScrollView_and_Settings.activeSelf)
            obj_Title_ScrollView_and_Settings.SetActive(true);


        // Instantiating under the content transform places the row inside the scroll view's
        // layout.
        GameObject new_SelectedMapObject_in_List = Instantiate(prefab_SelectedMapObject_in_List, t_ScrollViewContent_to_put_prefab_in);
        // The component is needed to hand the row its world object and to keep it in the list.
        MapMakerUI_SelectedMapObjectInList new_MapMakerUI_SelectedMapObjectInList = new_SelectedMapObject_in_List.GetComponent<MapMakerUI_SelectedMapObjectInList>();

        //Add to list
        list_MapMakerUI_SelectedMapObjectInList.Add(new_MapMakerUI_SelectedMapObjectInList);

        //Pass the MapMaker_WorldMapObject reference to the new MapMakerUI_SelectedMapObjectInList
        new_MapMakerUI_SelectedMapObjectInList.setMapMaker_WorldMapObject(mapMaker_WorldMapObject);

        //Update rect transform height and objects active status
        update_on_number_of_selected_mapObjects();
    }




    /// <summary>
    /// Removes the first row whose world object Equals the given one. An object that is not in the
    /// list leaves the rows unchanged, but the recount still runs.
    /// </summary>
    public void removeSelectedMapObject_from_list(MapMaker_WorldMapObject mapMaker_WorldMapObject)
    {
        Debug.Log("removeSelectedMapObject_from_list");
        for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
        {
            if (list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().Equals(mapMaker_WorldMapObject))
            {
                // Unity destroys the row at the end of the frame. RemoveAt drops it from the list
                // immediately, so later code in this frame no longer sees it.
                Destroy(list_MapMakerUI_SelectedMapObjectInList[i].gameObject);

                list_MapMakerUI_SelectedMapObjectInList.RemoveAt(i);

                // The break is needed because RemoveAt shifts later entries down. Continuing the
                // loop would skip the entry that moved into index i.
                break;
            }
        }

        //Update rect transform height and objects active status
        update_on_number_of_selected_mapObjects();
    }




    /// <summary>
    /// Destroys every row and then clears the list in one step. Removing entries while looping
    /// forward would skip some of them.
    /// </summary>
    public void remove_ALL_selectedMapObject_from_list()
    {
        Debug.Log("remove_ALL_selectedMapObject_from_list");
        for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
        {
            Destroy(list_MapMakerUI_SelectedMapObjectInList[i].gameObject);
        }

        // Clearing after the loop keeps the indexes stable while the rows are destroyed.
        list_MapMakerUI_SelectedMapObjectInList.Clear();

        //Update rect transform height and objects active status
        update_on_number_of_selected_mapObjects();
    }




    //Update the rect transform height and objects active status of the scroll view SelectedMapObject list
    public void update_on_number_of_selected_mapObjects()
    {
        //Resize the scrollview height, or deactivate the scrollview (as there are no selected objects)
        if (list_MapMakerUI_SelectedMapObjectInList.Count == 0)
        {
            // Called after every add and remove, and once from Start. With an empty list, it only
            // hides the panel and leaves rt_this's height as it was.
            obj_Title_ScrollView_and_Settings.SetActive(false);
        }
        else
        {
            // Height is 26 plus 28 per row plus 2. For example, 3 rows give 26 + 84 + 2 = 112.
            float rt_this_sizeDelta_y = 26 + list_MapMakerUI_SelectedMapObjectInList.Count * 28 + 2;
            if (rt_this_sizeDelta_y > maxSizeDeltaHeight)
                rt_this_sizeDelta_y = maxSizeDeltaHeight;
            rt_this.sizeDelta = new Vector2(rt_this.sizeDelta.x, rt_this_sizeDelta_y);
        }






        // This flag decides, below, which single-object groups are shown.
        if (list_MapMakerUI_SelectedMapObjectInList.Count == 1)
            _is_only_one_map_object_selected = true;
        else
            _is_only_one_map_object_selected = false;


        // All flags are reset before the scan, so a flag cleared by an earlier selection does not
        // stay false after that object is removed.
        _can_all_selected_objects_set_angular_velocity = true;
        _can_all_selected_objects_set_linear_velocity = true;

        _can_all_selected_objects_be_affected_by_redirector = true;

        _can_all_selected_objects_set_team_number = true;
        _can_all_selected_objects_set_spawn_point_priority = true;
        _can_all_selected_objects_set_powerup_spawn_group = true;

        _can_all_selected_objects_set_map_editor_layer = true;


        //Determine what will be active/unactive, starting by setting all to true
        for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
        {
            // Each check clears its flag on the first object that lacks the ability. The loop does
            // not break, so all seven checks see every object.
            if (list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getCanSetAngularVelocity() == false)
            {
                _can_all_selected_objects_set_angular_velocity = false;
            }

            if (list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getCanSetLinearVelocity() == false)
            {
                _can_all_selected_objects_set_linear_velocity = false;
            }

            if (list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getCanBeAffectedByRedirector() == false)
            {
                _can_all_selected_objects_be_affected_by_redirector = false;
            }

            if (list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getMustSetTeamNumber() == false)
            {
                _can_all_selected_objects_set_team_number = false;
            }

            if (list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getIsSpawnPoint() == false)
            {
                _can_all_selected_objects_set_spawn_point_priority = false;
            }

            if (list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getIsPowerupSpawnPoint() == false)
            {
                _can_all_selected_objects_set_powerup_spawn_group = false;
            }

            if(list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getCanSetMapEditorLayer() == false)
            {
                _can_all_selected_objects_set_map_editor_layer = false;
            }
        }





        //Disable options that are not able to be accessed by any WorldMapObjects currently selected
        if (_is_only_one_map_object_selected == false &&
            _can_all_selected_objects_set_angular_velocity == false         &&
            _can_all_selected_objects_set_linear_velocity == false          &&
            _can_all_selected_objects_be_affected_by_redirector == false    &&
            _can_all_selected_objects_set_team_number == false              &&
            _can_all_selected_objects_set_spawn_point_priority == false     &&
            _can_all_selected_objects_set_powerup_spawn_group == false      &&
            _can_all_selected_objects_set_map_editor_layer == false)
        {
            // Example: with two objects selected that share none of the seven abilities, the
            // settings hide. With one object, the settings always stay shown because position and
            // rotation apply.
            obj_Settings.SetActive(false);
        }
        else
        {

            // Shown whenever at least one group has something to show.
            obj_Settings.SetActive(true);
        }


        if(_is_only_one_map_object_selected)
        {
            obj_settings_position.SetActive(true);
            obj_settings_rotation.SetActive(true);
            // The scale group follows the single object's own scale flag.
            obj_settings_scale.SetActive(list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCanBeScaled());

            if(list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getIsCanSetSize_Width() || list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getIsCanSetSize_Height())
            {
                // The group is shown first, then each axis field is toggled by its own flag.
                obj_settings_size.SetActive(true);

                obj_settings_size_inputField_width.SetActive(list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getIsCanSetSize_Width());
                obj_settings_size_inputField_height.SetActive(list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getIsCanSetSize_Height());
            }
            else
            {
                obj_settings_size.SetActive(false);
            }
        }
        else
        {
            // With zero or several objects selected, these single-object groups are hidden,
            // because their handlers edit only index 0.
            obj_settings_position.SetActive(false);
            obj_settings_rotation.SetActive(false);
            obj_settings_scale.SetActive(false);
            obj_settings_size.SetActive(false);
        }



        // The shared groups follow their flags whatever the selection count.
        obj_settings_angularVelocity.SetActive(_can_all_selected_objects_set_angular_velocity);
        obj_settings_linearVelocity.SetActive(_can_all_selected_objects_set_linear_velocity);

        obj_settings_redirectorLayerID.SetActive(_can_all_selected_objects_be_affected_by_redirector);

        obj_settings_teamNumber.SetActive(_can_all_selected_objects_set_team_number);
        obj_settings_spawnPointPriority.SetActive(_can_all_selected_objects_set_spawn_point_priority);
        obj_settings_powerupSpawn_group.SetActive(_can_all_selected_objects_set_powerup_spawn_group);

        obj_settings_mapEditorLayer.SetActive(_can_all_selected_objects_set_map_editor_layer);






        //Update setting values
        update_all_selected_map_objects_setting_text_values();
    }




    /// <summary>
    /// Refreshes only the visible groups. Hidden groups keep their last text until they are shown
    /// and refreshed again.
    /// </summary>
    private void update_all_selected_map_objects_setting_text_values()
    {
        if (_can_all_selected_objects_set_angular_velocity)
        {
            update_setting_value_text_Angular_velocity();
        }


        if (_can_all_selected_objects_set_linear_velocity)
        {
            update_setting_value_text_Linear_velocity();
        }
        

        if (_can_all_selected_objects_be_affected_by_redirector)
        {
            update_setting_value_text_RedirectorLayer();
        }


        if (_can_all_selected_objects_set_team_number)
        {
            // The team refresh never selects a button. It only clears both buttons, and only when
            // the selection holds mixed team numbers.
            update_setting_value_TeamNumber();
        }


        if (_can_all_selected_objects_set_spawn_point_priority)
        {
            update_setting_value_text_SpawnPointPriority();
        }


        if (_can_all_selected_objects_set_powerup_spawn_group)
        {
            update_setting_value_text_PowerupSpawnPointGroupNumber();
        }


        if (_can_all_selected_objects_set_map_editor_layer)
        {
            // The layer refresh also logs each object's layer through Debug.Log.
            update_setting_value_text_MapEditorLayer();
        }
    }




    public void getSettingValues_from_selected_WorldMapObject()
    {

    }




    public void OnValueChanged_float(string inputString)
    {

    }




    //Enable/disable the flip buttons, if selected MapMaker_WorldMapObject can/cannot be scaled
    public void setEnableFlipButtons(bool isEnable)
    {
        // Both buttons always get the same state.
        obj_FlipHorizontallyButton.SetActive(isEnable);
        obj_FlipVerticallyButton.SetActive(isEnable);
    }




    //Function for scroll when pointer is over the selectedMapObject list object
    //NOTE: USE ScrollSensitivity TO CHANGE THE SCROLL SPEED
    public void OnScroll_when_pointer_is_over_selected_mapObject_list(float scrollDirection)
    {
        //Scrollwheel ScrollSensitivity      (UnityEngine.UI.ScrollRect)
        float scrollRect_scrollSensitivity = scrollRect_SelectedMapObjectList.scrollSensitivity;

        //The height of the content the scrollView is attached to      (UnityEngine.UI.ScrollRect)
        float scrollRect_content_sizeDelta_y = scrollRect_SelectedMapObjectList.content.sizeDelta.y;


        // The step is scrollSensitivity times the wheel direction, divided by the content height
        // to give a normalized step. For example, sensitivity 10, direction -1 and content height
        // 400 add -0.025. On verticalNormalizedPosition, 1 is the top and 0 is the bottom, so a
        // negative direction scrolls down.
        float resultingUnitsToScroll = scrollRect_scrollSensitivity * scrollDirection;


        //add amount to scroll the scroll view of the scrollrect
        scrollRect_SelectedMapObjectList.verticalNormalizedPosition += (resultingUnitsToScroll / scrollRect_content_sizeDelta_y);
    }






    //Updating functions
    public void setSelectedMapObject_Position(Vector2 position)
    {
        // Writes to index 0 without checking the list. Both position OnEndEdit handlers check the
        // list first. The unsaved-changes flag is set on every call.
        list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().setPosition(position);
        GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
    }
    public void OnValueChanged_Setting_Position_X(string inputString)
    {
        // Each keystroke's text goes through the float filter helper with the float length limit,
        // and the field is set to what the helper returns.
        tmp_inputField_settings_positionX.text = StaticMethods.removeCharacters_ThatArent_Numbers_Or_NumberDecimalSeparator(inputString, floatNumbers_maxLength, true);
    }
    public void OnValueChanged_Setting_Position_Y(string inputString)
    {
        tmp_inputField_settings_positionY.text = StaticMethods.removeCharacters_ThatArent_Numbers_Or_NumberDecimalSeparator(inputString, floatNumbers_maxLength, true);
    }
    public void OnEndEdit_Setting_Position_X(string inputString)
    {
        // When nothing is selected, this returns and leaves the field exactly as the user typed
        // it.
        if (!check_if_able_to_edit_map_objects_value())
            return;

        // The parse helper receives the position limits of -2000 and 2000 and the same length
        // limit as the filter.
        float position_x = StaticMethods.getNumberValueFromInputFieldString_float(inputString, setting_position_minValue, setting_position_maxValue, floatNumbers_maxLength, true);

        // The parsed value is written back so the field shows the number that is applied, not the
        // raw typed text.
        tmp_inputField_settings_positionX.text = position_x.ToString();
        // Y comes from the live transform, so only X changes.
        setSelectedMapObject_Position(new Vector2(position_x, list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().transform.position.y));
    }
    public void OnEndEdit_Setting_Position_Y(string inputString)
    {
        if (!check_if_able_to_edit_map_objects_value())
            return;

        float position_y = StaticMethods.getNumberValueFromInputFieldString_float(inputString, setting_position_minValue, setting_position_maxValue, floatNumbers_maxLength, true);

        tmp_inputField_settings_positionY.text = position_y.ToString();
        setSelectedMapObject_Position(new Vector2(list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().transform.position.x, position_y));
    }






    //Returns true if there is at least one map object in the list
    private bool check_if_able_to_edit_map_objects_value()
    {
        // The result is the same as Count > 0. Handlers use it before touching index 0.
        if (list_MapMakerUI_SelectedMapObjectInList.Count > 0)
        {
            return true;
        }
        else
            return false;
    }








    /// <summary>
    /// This guard covers both the typed rotation and the rotate buttons' single-object path.
    /// </summary>
    public void setSelectedMapObject_Rotation(float angle)
    {
        if (!check_if_able_to_edit_map_objects_value())
            return;

        list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().setRotation(angle);
        GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
    }
    public void OnValueChanged_Setting_Rotation(string inputString)
    {
        tmp_inputField_settings_rotation.text = StaticMethods.removeCharacters_ThatArent_Numbers_Or_NumberDecimalSeparator(inputString, floatNumbers_maxLength, true);
    }
    public void OnEndEdit_Setting_Rotation(string inputString)
    {
        // Parsing runs before any check of the list. setSelectedMapObject_Rotation then returns
        // early if nothing is selected.
        float rotationAngle = StaticMethods.getNumberValueFromInputFieldString_float(inputString, setting_rotation_minValue, setting_rotation_maxValue, floatNumbers_maxLength, true);

        tmp_inputField_settings_rotation.text = rotationAngle.ToString();
        // The field keeps the typed angle until Update reads a different eulerAngles.z and
        // rewrites it.
        setSelectedMapObject_Rotation(rotationAngle);
    }






    public void setSelectedMapObject_Scale(Vector2 scale)
    {
        // Writes to index 0 without checking the list. The scale OnEndEdit handlers check the list
        // first.
        list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().setScale(scale);
        GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
    }


    public void OnValueChanged_Setting_ScaleX(string inputString)
    {
        // The X and Y scale fields use the same float filter as position.
        tmp_inputField_settings_scaleX.text = StaticMethods.removeCharacters_ThatArent_Numbers_Or_NumberDecimalSeparator(inputString, floatNumbers_maxLength, true);
    }
    public void OnValueChanged_Setting_ScaleY(string inputString)
    {
        tmp_inputField_settings_scaleY.text = StaticMethods.removeCharacters_ThatArent_Numbers_Or_NumberDecimalSeparator(inputString, floatNumbers_maxLength, true);
    }


    public void OnEndEdit_Setting_ScaleX(string inputString)
    {
        if (!check_if_able_to_edit_map_objects_value())
            return;

        // The first pass limits the value to plus or minus the object's maximum scale, so the sign
        // from the input survives.
        float scale_x = StaticMethods.getNumberValueFromInputFieldString_float(inputString, -list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMaxScale(), list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMaxScale(), floatNumbers_maxLength, true);


        //If number is above 0
        if (scale_x >= 0f)
        {
            //0 - min scale
            if (scale_x < list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMinScale())
            {
                // The magnitude is then pushed into [minScale, maxScale] with the sign kept. With
                // a minimum of 0.1 and a maximum of 5: 0.05 becomes 0.1, 7 becomes 5, and 0 counts
                // as positive and becomes 0.1, so a scale of zero never reaches the object.
                scale_x = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMinScale();
            }
            //max+ scale
            else if (scale_x > list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMaxScale())
            {
                scale_x = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMaxScale();
            }
        }
        //If number is below 0
        else
        {
            //0 - min scale
            if (scale_x > -list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMinScale())
            {
                // Negative values are mirrored: -0.02 becomes -0.1, and -8 becomes -5.
                scale_x = -list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMinScale();
            }
            //max+ scale
            else if (scale_x < -list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMaxScale())
            {
                scale_x = -list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMaxScale();
            }
        }






        //new scale will be the inputField scalar times an abs.value() of the y axis value already present
        //keeps the same sign as the y axis value
        if(list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().transform.lossyScale.y > 0f)
        {
            // Y gets the same magnitude as X, with the sign of the current world Y. For example, a
            // typed 2 with lossyScale.y of -1 gives (2, -2), which keeps a vertical flip. A world
            // Y of exactly 0 takes the negative branch.
            setSelectedMapObject_Scale(new Vector2(scale_x, Mathf.Abs(scale_x)));
        }
        else
        {
            setSelectedMapObject_Scale(new Vector2(scale_x, -Mathf.Abs(scale_x)));
        }



        //IMPORTANT
        //FORCE THE tmp_inputField TO BE EQUAL TO WHAT WAS ACTUALLY SET, IN CASE SOMETHING HAPPENED TO CLAMP THE SCALE
        tmp_inputField_settings_scaleX.text = scale_x.ToString();
    }
    public void OnEndEdit_Setting_ScaleY(string inputString)
    {
        if (!check_if_able_to_edit_map_objects_value())
            return;

        // Mirrors the X handler: first limited to plus or minus the maximum scale, then pushed
        // into [minScale, maxScale] with the sign kept.
        float scale_y = StaticMethods.getNumberValueFromInputFieldString_float(inputString, -list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMaxScale(), list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMaxScale(), floatNumbers_maxLength, true);


        //If number is above 0
        if (scale_y >= 0f)
        {
            if (scale_y < list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMinScale())
            {
                scale_y = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMinScale();
            }
            else if (scale_y > list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMaxScale())
            {
                scale_y = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMaxScale();
            }
        }

        //If number is below 0
        else
        {
            if (scale_y > -list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMinScale())
            {
                scale_y = -list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMinScale();
            }
            else if (scale_y < -list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMaxScale())
            {
                scale_y = -list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMaxScale();
            }
        }


        //new scale will be the inputField scalar times an abs.value() of the x axis value already present
        //keeps the same sign as the x axis value
        if (list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().transform.lossyScale.x > 0f)
        {
            // X gets the same magnitude as Y, with the sign of the current world X. For example, 3
            // with lossyScale.x of -2 gives (-3, 3).
            setSelectedMapObject_Scale(new Vector2(Mathf.Abs(scale_y), scale_y));
        }
        else
        {
            setSelectedMapObject_Scale(new Vector2(-Mathf.Abs(scale_y), scale_y));
        }

        //IMPORTANT
        //FORCE THE tmp_inputField TO BE EQUAL TO WHAT WAS ACTUALLY SET, IN CASE SOMETHING HAPPENED TO CLAMP THE SCALE
        tmp_inputField_settings_scaleY.text = scale_y.ToString();
    }











    public void OnValueChanged_Setting_AngularVelocity(string inputString)
    {
        // Besides filtering, this shows the field's text and hides the multiple-values label, so
        // typing replaces a mixed display.
        tmp_inputField_settings_angularVelocity.text = StaticMethods.removeCharacters_ThatArent_Numbers_Or_NumberDecimalSeparator(inputString, floatNumbers_maxLength, true);
        tmp_inputField_settings_angularVelocity.textComponent.gameObject.SetActive(true);
        tmp_text_settings_angularVelocity_MultipleDiffererentSettingValues.gameObject.SetActive(false);
    }


    public void OnEndEdit_Setting_AngularVelocity(string inputString)
    {
        // Applies to every selected object. Even with an empty selection, the refresh and the
        // unsaved-changes flag below still run.
        for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
        {
            // Each object clamps to its own limits. A typed 50 may stay 50 on one object and
            // become 30 on another whose maximum is 30, after which the refresh shows the
            // multiple-values label.
            float angularVelocity = StaticMethods.getNumberValueFromInputFieldString_float(inputString, list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getMinAngularVelocity(), list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getMaxAngularVelocity(), floatNumbers_maxLength, true);

            list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().setAngularVelocity(angularVelocity);
        }

        // The refresh runs after every object is set, so it shows the clamped results rather than
        // the typed text.
        update_setting_value_text_Angular_velocity();

        GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
    }


    private void update_setting_value_text_Angular_velocity()
    {
        // With no selected objects, this returns before touching index 0.
        if (list_MapMakerUI_SelectedMapObjectInList.Count == 0)
            return;


        bool allAreEqual = true;
        //Check if all values are the same
        for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
        {
            // Uses exact float equality against index 0, so values that differ only in far
            // decimals count as different.
            if (list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getCurrentAngularVelocity() != list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCurrentAngularVelocity())
            {
                allAreEqual = false;
                break;
            }
        }


        // The field always receives index 0's value. When values are mixed, the text component is
        // hidden rather than the text cleared, so the field still holds that value underneath the
        // label.
        tmp_inputField_settings_angularVelocity.text = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCurrentAngularVelocity().ToString("F2");

        tmp_inputField_settings_angularVelocity.textComponent.gameObject.SetActive(allAreEqual);
        tmp_text_settings_angularVelocity_MultipleDiffererentSettingValues.gameObject.SetActive(!allAreEqual);
    }








    public void setSelectedMapObject_LinearVelocity(Vector2 linearVelocity)
    {
        // Writes to index 0 without checking the list or clamping; the rotate button paths call
        // setLinearVelocity themselves.
        list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().setLinearVelocity(linearVelocity);
        GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
    }






    public void OnValueChanged_Setting_LinearVelocity_X(string inputString)
    {
        // After filtering, this shows the X text and hides its multiple-values label; the Y field
        // below does the same for its own axis.
        tmp_inputField_settings_linearVelocityX.text = StaticMethods.removeCharacters_ThatArent_Numbers_Or_NumberDecimalSeparator(inputString, floatNumbers_maxLength, true);
        tmp_inputField_settings_linearVelocityX.textComponent.gameObject.SetActive(true);
        tmp_text_settings_linearVelocityX_MultipleDiffererentSettingValues.gameObject.SetActive(false);
    }
    public void OnValueChanged_Setting_LinearVelocity_Y(string inputString)
    {
        tmp_inputField_settings_linearVelocityY.text = StaticMethods.removeCharacters_ThatArent_Numbers_Or_NumberDecimalSeparator(inputString, floatNumbers_maxLength, true);
        tmp_inputField_settings_linearVelocityY.textComponent.gameObject.SetActive(true);
        tmp_text_settings_linearVelocityY_MultipleDiffererentSettingValues.gameObject.SetActive(false);
    }


    public void OnEndEdit_Setting_LinearVelocity_X(string inputString)
    {
        for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
        {
            // Each object clamps to its own limits for linear velocity, applied to the X component
            // only.
            float velocity_x = StaticMethods.getNumberValueFromInputFieldString_float(inputString, list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getMinLinearVelocity(), list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getMaxLinearVelocity(), floatNumbers_maxLength, true);

            // Each object keeps its own Y. For example, velocities (1, 4) and (2, -3) become (5,
            // 4) and (5, -3) after typing 5 in X.
            list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().setLinearVelocity(new Vector2(velocity_x, list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getCurrentLinearVelocity().y));
        }

        update_setting_value_text_Linear_velocity();

        GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
    }
    public void OnEndEdit_Setting_LinearVelocity_Y(string inputString)
    {
        for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
        {
            float velocity_y = StaticMethods.getNumberValueFromInputFieldString_float(inputString, list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getMinLinearVelocity(), list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getMaxLinearVelocity(), floatNumbers_maxLength, true);

            // Each object keeps its own X, so only the Y components are made equal.
            list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().setLinearVelocity(new Vector2(list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getCurrentLinearVelocity().x, velocity_y));
        }

        update_setting_value_text_Linear_velocity();

        GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
    }


    private void update_setting_value_text_Linear_velocity()
    {
        if (list_MapMakerUI_SelectedMapObjectInList.Count == 0)
            return;


        bool allAreEqualInX = true;
        bool allAreEqualInY = true;
        //Check if all values are the same
        int i;
        // Separate loops let X and Y be equal or mixed independently of each other.
        for (i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
        {
            if (list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getCurrentLinearVelocity().x != list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCurrentLinearVelocity().x)
            {
                allAreEqualInX = false;
                break;
            }
        }
        for (i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
        {
            if (list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getCurrentLinearVelocity().y != list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCurrentLinearVelocity().y)
            {
                allAreEqualInY = false;
                break;
            }
        }


        // Each axis field gets index 0's value, and its text component or label is toggled by that
        // axis's own result.
        tmp_inputField_settings_linearVelocityX.text = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCurrentLinearVelocity().x.ToString("F2");
        tmp_inputField_settings_linearVelocityX.textComponent.gameObject.SetActive(allAreEqualInX);
        tmp_text_settings_linearVelocityX_MultipleDiffererentSettingValues.gameObject.SetActive(!allAreEqualInX);


        tmp_inputField_settings_linearVelocityY.text = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCurrentLinearVelocity().y.ToString("F2");
        tmp_inputField_settings_linearVelocityY.textComponent.gameObject.SetActive(allAreEqualInY);
        tmp_text_settings_linearVelocityY_MultipleDiffererentSettingValues.gameObject.SetActive(!allAreEqualInY);
    }








    public void OnValueChanged_Setting_RedirectorLayer(string inputString)
    {
        // Keeps digits only, up to 2 characters, so the field holds a value from 0 to 99.
        tmp_inputField_settings_redirectorLayerID.text = StaticMethods.formatString_removeCharactersThatArentNumbers_and_shorten(inputString, 2);
        tmp_inputField_settings_redirectorLayerID.textComponent.gameObject.SetActive(true);
        tmp_text_settings_redirectorLayerID_MultipleDiffererentSettingValues.gameObject.SetActive(false);
    }
    public void OnEndEdit_Setting_RedirectorLayer(string inputString)
    {
        // Repeating the filter at end of edit also covers pasted text. Empty text becomes 0, and
        // parsing at most two digits stays within byte range.
        inputString = StaticMethods.formatString_removeCharactersThatArentNumbers_and_shorten(inputString, 2);
        if (inputString == "")
            inputString = "0";

        byte redirectorLayerID = byte.Parse(inputString);

        for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
        {
            // Every selected object gets the same ID. There is no per-object limit here.
            list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().setRedirectorLayerID(redirectorLayerID);
        }

        update_setting_value_text_RedirectorLayer();

        GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
    }


    private void update_setting_value_text_RedirectorLayer()
    {
        if (list_MapMakerUI_SelectedMapObjectInList.Count == 0)
            return;


        bool allAreEqual = true;
        //Check if all values are the same
        for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
        {
            if (list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getCurrentRedirectorLayerID() != list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCurrentRedirectorLayerID())
            {
                allAreEqual = false;
                break;
            }
        }


        tmp_inputField_settings_redirectorLayerID.text = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCurrentRedirectorLayerID().ToString();

        tmp_inputField_settings_redirectorLayerID.textComponent.gameObject.SetActive(allAreEqual);
        tmp_text_settings_redirectorLayerID_MultipleDiffererentSettingValues.gameObject.SetActive(!allAreEqual);
    }








    public void OnPointerClick_Team1Button(BaseEventData data)
    {
        // The cast relies on the event trigger passing a PointerEventData for a click.
        PointerEventData pointerEventData = (PointerEventData)data;

        // Only the left mouse button acts. Other buttons leave both the selection and the flags
        // unchanged.
        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            // The button state is set before the objects are changed, so the refresh below sees a
            // uniform selection and leaves it.
            UI_Button_Team2_Button.setIsSelected(false);
            UI_Button_Team1_Button.setIsSelected(true);

            for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
            {
                // Every selected object gets the team 1 constant.
                list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().setSelectedTeamNumber(FinalSettings.team1Number);
            }
            update_setting_value_TeamNumber();

            GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
        }
    }




    public void OnPointerClick_Team2Button(BaseEventData data)
    {
        PointerEventData pointerEventData = (PointerEventData)data;

        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            // Mirrors the team 1 handler, with the button roles swapped.
            UI_Button_Team1_Button.setIsSelected(false);
            UI_Button_Team2_Button.setIsSelected(true);

            for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
            {
                list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().setSelectedTeamNumber(FinalSettings.team2Number);
            }
            update_setting_value_TeamNumber();

            GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
        }
    }


    private void update_setting_value_TeamNumber()
    {
        if (list_MapMakerUI_SelectedMapObjectInList.Count == 0)
            return;


        bool allAreEqual = true;
        //Check if all values are the same
        for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
        {
            if (list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getSelectedTeamNumber() != list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getSelectedTeamNumber())
            {
                allAreEqual = false;
                break;
            }
        }


        // When all team numbers are equal, the buttons are left as they were.
        if(allAreEqual == false)
        {
            UI_Button_Team1_Button.setIsSelected(false);
            UI_Button_Team2_Button.setIsSelected(false);
        }
    }












    public void OnValueChanged_Setting_SpawnPointPriority(string inputString)
    {
        // The character limit is the length of "99", which is 2.
        tmp_inputField_settings_spawnPointPriority.text = StaticMethods.formatString_removeCharactersThatArentNumbers_and_shorten(inputString, setting_spawnPointPriotity_maxValue.ToString().Length);
        tmp_inputField_settings_spawnPointPriority.textComponent.gameObject.SetActive(true);
        tmp_text_settings_spawnPointPriority_MultipleDiffererentSettingValues.gameObject.SetActive(false);
    }
    public void OnEndEdit_Setting_SpawnPointPriority(string inputString)
    {
        for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
        {
            short spawnPointPriority;

            // An empty entry becomes 0 and is then raised to the minimum of 1.
            if (inputString == "")
                spawnPointPriority = 0;
            else
                spawnPointPriority = short.Parse(StaticMethods.formatString_removeCharactersThatArentNumbers_and_shorten(inputString, setting_spawnPointPriotity_maxValue.ToString().Length));


            // Example: "0" becomes 1. With at most two digits the value cannot exceed 99, so the
            // upper branch changes nothing while the maximum stays 99.
            if (spawnPointPriority < setting_spawnPointPriotity_minValue)
                spawnPointPriority = setting_spawnPointPriotity_minValue;
            else if (spawnPointPriority > setting_spawnPointPriotity_maxValue)
                spawnPointPriority = setting_spawnPointPriotity_maxValue;



            list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().setSpawnPointPriority(spawnPointPriority);
        }

        // The refresh after the loop shows the single applied value.
        update_setting_value_text_SpawnPointPriority();

        GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
    }


    private void update_setting_value_text_SpawnPointPriority()
    {
        if (list_MapMakerUI_SelectedMapObjectInList.Count == 0)
            return;


        bool allAreEqual = true;
        //Check if all values are the same
        for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
        {
            if (list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getSpawnPointPriority() != list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getSpawnPointPriority())
            {
                allAreEqual = false;
                break;
            }
        }


        // The field gets index 0's priority, and the label shows if any object differs.
        tmp_inputField_settings_spawnPointPriority.text = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getSpawnPointPriority().ToString();

        tmp_inputField_settings_spawnPointPriority.textComponent.gameObject.SetActive(allAreEqual);
        tmp_text_settings_spawnPointPriority_MultipleDiffererentSettingValues.gameObject.SetActive(!allAreEqual);
    }












    public void OnValueChanged_Setting_PowerupSpawnPointGroupNumber(string inputString)
    {
        // Like the priority, the group number keeps at most 2 digits.
        tmp_inputField_settings_powerupSpawn_groupNumber.text = StaticMethods.formatString_removeCharactersThatArentNumbers_and_shorten(inputString, setting_powerupSpawnPoint_groupNumber_maxValue.ToString().Length);
        tmp_inputField_settings_powerupSpawn_groupNumber.textComponent.gameObject.SetActive(true);
        tmp_text_settings_powerupSpawn_groupNumber_MultipleDiffererentSettingValues.gameObject.SetActive(false);
    }
    public void OnEndEdit_Setting_PowerupSpawnPointGroupNumber(string inputString)
    {
        for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
        {
            byte powerupSpawnPoint_groupNumber;

            // An empty entry becomes 0 and is then raised to the minimum of 1.
            if (inputString == "")
                powerupSpawnPoint_groupNumber = 0;
            else
                powerupSpawnPoint_groupNumber = byte.Parse(StaticMethods.formatString_removeCharactersThatArentNumbers_and_shorten(inputString, setting_powerupSpawnPoint_groupNumber_maxValue.ToString().Length));


            if (powerupSpawnPoint_groupNumber < setting_powerupSpawnPoint_groupNumber_minValue)
                powerupSpawnPoint_groupNumber = setting_powerupSpawnPoint_groupNumber_minValue;
            else if (powerupSpawnPoint_groupNumber > setting_powerupSpawnPoint_groupNumber_maxValue)
                powerupSpawnPoint_groupNumber = setting_powerupSpawnPoint_groupNumber_maxValue;



            // Every object receives the same clamped group number.
            list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().setPowerupSpawnPointGroupNumber(powerupSpawnPoint_groupNumber);
        }

        update_setting_value_text_PowerupSpawnPointGroupNumber();

        GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
    }


    private void update_setting_value_text_PowerupSpawnPointGroupNumber()
    {
        if (list_MapMakerUI_SelectedMapObjectInList.Count == 0)
            return;


        bool allAreEqual = true;
        //Check if all values are the same
        for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
        {
            if (list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getPowerupSpawnPointGroupNumber() != list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getPowerupSpawnPointGroupNumber())
            {
                allAreEqual = false;
                break;
            }
        }


        // The field gets index 0's group number, and the label shows on a mixed selection.
        tmp_inputField_settings_powerupSpawn_groupNumber.text = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getPowerupSpawnPointGroupNumber().ToString();

        tmp_inputField_settings_powerupSpawn_groupNumber.textComponent.gameObject.SetActive(allAreEqual);
        tmp_text_settings_powerupSpawn_groupNumber_MultipleDiffererentSettingValues.gameObject.SetActive(!allAreEqual);
    }







    public void OnValueChanged_Setting_MapEditorLayer(string inputString)
    {
        // Like the other whole-number fields, the layer keeps at most 2 digits.
        tmp_inputField_settings_mapEditorLayer.text = StaticMethods.formatString_removeCharactersThatArentNumbers_and_shorten(inputString, setting_mapEditorLayer_maxValue.ToString().Length);
        tmp_inputField_settings_mapEditorLayer.textComponent.gameObject.SetActive(true);
        tmp_text_settings_mapEditorLayer_MultipleDiffererentSettingValues.gameObject.SetActive(false);
    }
    public void OnEndEdit_Setting_MapEditorLayer(string inputString)
    {
        for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
        {
            byte mapEditorLayer;

            // An empty entry becomes 0, which is a valid layer, so no raise follows.
            if (inputString == "")
                mapEditorLayer = 0;
            else
                mapEditorLayer = byte.Parse(StaticMethods.formatString_removeCharactersThatArentNumbers_and_shorten(inputString, setting_mapEditorLayer_maxValue.ToString().Length));


            // A byte cannot go below 0, so the lower branch never changes the value while the
            // minimum is 0.
            if (mapEditorLayer < setting_mapEditorLayer_minValue)
                mapEditorLayer = setting_mapEditorLayer_minValue;
            else if (mapEditorLayer > setting_mapEditorLayer_maxValue)
                mapEditorLayer = setting_mapEditorLayer_maxValue;



            list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().setMapEditorLayer(mapEditorLayer);
        }

        update_setting_value_text_MapEditorLayer();
        // Check_MapObjects_LayerID_And_Create_LayerID_Buttons is called only after every object
        // holds its new layer, so it sees the updated values.
        GameMaster.GM.getMapMakerManager().getMapMakerUIManager().getMapEditor_Layer_Selection_Manager().Check_MapObjects_LayerID_And_Create_LayerID_Buttons();

        GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
    }


    private void update_setting_value_text_MapEditorLayer()
    {
        if (list_MapMakerUI_SelectedMapObjectInList.Count == 0)
            return;


        bool allAreEqual = true;
        //Check if all values are the same
        for (int i = 0; i < list_MapMakerUI_SelectedMapObjectInList.Count; i++)
        {
            // Logs each object's layer on every comparison, up to the first mismatch.
            Debug.Log("index: " + i + ", editor layer: " + list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getMapEditorLayer());
            if (list_MapMakerUI_SelectedMapObjectInList[i].getMapMaker_WorldMapObject().getMapEditorLayer() != list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMapEditorLayer())
            {
                allAreEqual = false;
                break;
            }
        }


        // The field gets index 0's layer, and the label shows on a mixed selection.
        tmp_inputField_settings_mapEditorLayer.text = list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMapEditorLayer().ToString();

        tmp_inputField_settings_mapEditorLayer.textComponent.gameObject.SetActive(allAreEqual);
        tmp_text_settings_mapEditorLayer_MultipleDiffererentSettingValues.gameObject.SetActive(!allAreEqual);
    }






    public void setSelectedMapObject_Size(Vector2 size)
    {
        // Writes to index 0 without checking the list. The size group is shown only when exactly
        // one object is selected.
        list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().setSize(size);
        GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
    }




    public void OnValueChanged_Setting_Size_Width(string inputString)
    {
        // Width and height use the same float filter as position.
        tmp_inputField_settings_size_width.text = StaticMethods.removeCharacters_ThatArent_Numbers_Or_NumberDecimalSeparator(inputString, floatNumbers_maxLength, true);
    }
    public void OnValueChanged_Setting_Size_Height(string inputString)
    {
        tmp_inputField_settings_size_height.text = StaticMethods.removeCharacters_ThatArent_Numbers_Or_NumberDecimalSeparator(inputString, floatNumbers_maxLength, true);
    }


    public void OnEndEdit_Setting_Size_Width(string inputString)
    {
        // Width is clamped to the object's own width limits, and the current height is kept.
        float size_width = StaticMethods.getNumberValueFromInputFieldString_float(inputString, list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMinSize_Width(), list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMaxSize_Width(), floatNumbers_maxLength, true);

        tmp_inputField_settings_size_width.text = size_width.ToString();
        setSelectedMapObject_Size(new Vector2(size_width, list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCurrentSize().y));
    }
    public void OnEndEdit_Setting_Size_Height(string inputString)
    {
        // Height is clamped to the object's own height limits, and the current width is kept.
        float size_height = StaticMethods.getNumberValueFromInputFieldString_float(inputString, list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMinSize_Height(), list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getMaxSize_Height(), floatNumbers_maxLength, true);

        tmp_inputField_settings_size_height.text = size_height.ToString();
        setSelectedMapObject_Size(new Vector2(list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCurrentSize().x, size_height));
    }













    public void OnClick_SelectedMapObjects_RotateLeft(BaseEventData data)
    {
        PointerEventData pointerEventData = (PointerEventData)data;

        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            //If only 1 map object is selected
            if (list_MapMakerUI_SelectedMapObjectInList.Count == 1)
            {
                // Adds 22.5 to the current z angle. For example, 350 becomes 372.5, which is
                // passed to setRotation as it is.
                setSelectedMapObject_Rotation(list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().transform.eulerAngles.z + rotateButton_degreesToRotateOnClick);

                if(list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCanSetLinearVelocity())
                {
                    // The linear velocity is rotated by the same 22.5 degrees, so its direction
                    // turns with the object.
                    Vector2 newLinearVelocity = StaticMethods.rotateVector(list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCurrentLinearVelocity(), rotateButton_degreesToRotateOnClick);
                    list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().setLinearVelocity(newLinearVelocity);
                }
            }
            else //If many map objects are selectd
            {
                // Any count other than one, including zero, is handed to the map maker manager
                // with the positive angle.
                GameMaster.GM.getMapMakerManager().Rotate_AllSelectedMapObjects(rotateButton_degreesToRotateOnClick, true);
            }

            // Marked unsaved on every left click, whichever branch ran.
            GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
        }
    }




    public void OnClick_SelectedMapObjects_RotateRight(BaseEventData data)
    {
        PointerEventData pointerEventData = (PointerEventData)data;

        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            //If only 1 map object is selected
            if (list_MapMakerUI_SelectedMapObjectInList.Count == 1)
            {
                // Subtracts 22.5, mirroring the rotate-left handler.
                setSelectedMapObject_Rotation(list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().transform.eulerAngles.z - rotateButton_degreesToRotateOnClick);

                if (list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCanSetLinearVelocity())
                {
                    // The velocity is rotated by -22.5 degrees, matching the object's turn.
                    Vector2 newLinearVelocity = StaticMethods.rotateVector(list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCurrentLinearVelocity(), -rotateButton_degreesToRotateOnClick);
                    list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().setLinearVelocity(newLinearVelocity);
                }
            }
            else //If many map objects are selectd
            {
                // Any count other than one goes to the manager with the negative angle.
                GameMaster.GM.getMapMakerManager().Rotate_AllSelectedMapObjects(-rotateButton_degreesToRotateOnClick, true);
            }

            GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
        }
    }



    public void OnClick_SelectedMapObjects_FlipHorizontally(BaseEventData data)
    {
        PointerEventData pointerEventData = (PointerEventData)data;

        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            //If only 1 map object is selected
            if (list_MapMakerUI_SelectedMapObjectInList.Count == 1)
            {
                // A single object is flipped only if it can be scaled. Its selection box rotation
                // is then updated to match.
                if (list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCanBeScaled())
                {
                    list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().flipHorizontally();
                    list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().update_selectedBox_UI_rotation();
                }
            }
            else //If many map objects are selectd
            {
                // Several selected objects are flipped by the manager.
                GameMaster.GM.getMapMakerManager().FlipHorizontally_AllSelectedMapObjects();
            }

            GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
        }
    }



    public void OnClick_SelectedMapObjects_FlipVertically(BaseEventData data)
    {
        PointerEventData pointerEventData = (PointerEventData)data;

        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            //If only 1 map object is selected
            if (list_MapMakerUI_SelectedMapObjectInList.Count == 1)
            {
                // Same rule as the horizontal flip: a single object is flipped only if it can be
                // scaled.
                if (list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().getCanBeScaled())
                {
                    list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().flipVertically();
                    list_MapMakerUI_SelectedMapObjectInList[0].getMapMaker_WorldMapObject().update_selectedBox_UI_rotation();
                }
            }
            else //If many map objects are selectd
            {
                GameMaster.GM.getMapMakerManager().FlipVertically_AllSelectedMapObjects();
            }

            // Marked unsaved on every left click, even when a single object was not flipped.
            GameMaster.GM.getMapMakerManager().setIsMapGotUnsavedChanges(true);
        }
    }



    public void OnClick_SelectedMapObjects_DuplicateMapObjects(BaseEventData data)
    {
        PointerEventData pointerEventData = (PointerEventData)data;

        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            // Duplication is handed entirely to the manager. This handler does not set the
            // unsaved-changes flag itself.
            GameMaster.GM.getMapMakerManager().duplicateAllSelectedMapObjects_v4();
        }
    }
}
