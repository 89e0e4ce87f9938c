/*
 * Drives a corner minimap that can grow into a larger, screen-centred map while the expand key is
 * held. Each frame, Update moves an expand multiplier between 0 (shrunk) and 1 (expanded). From
 * that multiplier it derives the window size, anchors, zoom, terrain and background alpha, and the
 * rotation of the objects parent. It then publishes a position offset and a world-to-pixel
 * multiplier, which the spacecraft and terrain managers read back to place their markers.
 * Activating the minimap fills those managers, deactivating it empties them, and canvas visibility
 * is recomputed from the active flag, the options, the HUD setting, game start and the multiplier.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MinimapManager : MonoBehaviour
{
    [Header("ADD THESE IN EDITOR")]
    [SerializeField] private GameObject pf_MinimapWorldObject;
    [SerializeField] private Minimap_SpacecraftManager minimap_SpacecraftManager;
    [SerializeField] private Minimap_TerrainManager minimap_TerrainManager;
    [SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private RectTransform rt_MinimapWindowMain;
    [SerializeField] private Image img_minimap_background;
    [SerializeField] private RectTransform rt_Minimap_Objects_Parent;



    [Header("ADDED IN GAME")]
    [SerializeField] private MinimapWorldObject minimapWorldObject;
    /// <summary>
    /// Update does nothing until this is assigned through set_Transform_to_follow.
    /// </summary>
    [SerializeField] private Transform transform_to_follow;

    private bool isMinimapActive = false;

    /// <summary>
    /// Current zoom factor, which multiplies the world-to-pixel scale in
    /// update_minimap_objects_positions.
    /// </summary>
    [SerializeField] private float minimap_zoom = 1f;
    /// <summary>
    /// Base side length in pixels, before the size option percentage is applied.
    /// </summary>
    private float minimap_size_default = 250;
    private float minimap_size;
    /// <summary>
    /// Index into list_minimap_zoom_steps; the zoom toggles keep it within 0..Count-1.
    /// </summary>
    private int minimap_zoom_step_index;
    int minimap_zoom_step_index_default_value = 2; // 2 = 2x zoom
    /// <summary>
    /// Nine steps from 1x to 5x in 0.5 increments; while the map expands, zoom blends from the
    /// selected step toward 1x.
    /// </summary>
    private List<float> list_minimap_zoom_steps = new List<float> { 1f, 1.5f, 2f, 2.5f, 3f, 3.5f, 4f, 4.5f, 5f };
    private float minimap_window_size;
    /// <summary>
    /// Larger of the terrain's width and height in world units; it stays 0 until Start runs.
    /// </summary>
    private float map_size;

    /// <summary>
    /// Shared with the marker managers: a marker's local position is (world position - offset) *
    /// multiplier.
    /// </summary>
    private Vector2 minimap_objects_position_offset;
    private float minimap_objects_position_multiplier;
    private float minimap_rotation;

    float minimap_corner_position_distance_from_screen_border = 10f; // in pixels
    private Vector2 minimap_top_left_corner_position;

    /// <summary>
    /// Held state of the expand key; true means the map grows toward expanded and false means it
    /// shrinks.
    /// </summary>
    private bool is_Toggle_Minimap_Expand_Key_Pressed = false;
    /// <summary>
    /// Set when the key changes with animation enabled, so the next Update steps the multiplier
    /// even from a resting 0 or 1; cleared after that step.
    /// </summary>
    bool did_Toggle_Minimap_Expand_Key_Pressed_change_this_update = false;

    float expand_or_shrink_minimap_multiplier = 0f; // 0 = shrunk, 1 = expanded
    /// <summary>
    /// Shrink progress from 0 to 1, advanced so that it reaches 1 when the multiplier reaches 0; it
    /// blends the rotation while shrinking.
    /// </summary>
    float expand_or_shrink_minimap_multiplier_from_when_shrinking_started = 0f;
    /// <summary>
    /// Multiplier captured at the moment the key changed; it sets how fast the shrink progress
    /// advances.
    /// </summary>
    float expand_or_shrink_minimap_multiplier_when_starting_shrink_or_expand = 0f;
    /// <summary>
    /// Seconds of unscaled time for a full 0 to 1 transition.
    /// </summary>
    float time_to_fully_expand_minimap = 0.5f;
    /// <summary>
    /// Side length in pixels of the window at multiplier 1.
    /// </summary>
    float minimap_expanded_full_size = 1000f;



    /// <summary>
    /// Scale per pixel of window width, so a 250 px window gives a current multiplier of 2.5.
    /// </summary>
    float scaleMultiplier_per_size = 0.01f;
    float currentScaleMultiplier = 0f;

    /// <summary>
    /// Mirrors the display-minimap option, set in Start and through Set_toggle_is_display_minimap.
    /// </summary>
    bool is_Options_display_minimap_enabled = false;



    /// <summary>
    /// Paired with the unsubscribe in OnDisable, so a disabled manager stops reacting to team
    /// changes.
    /// </summary>
    private void OnEnable()
    {
        GameManager.OnFriendlyTeamNumberChanged += Do_when_new_team_number_set;

    }
    private void OnDisable()
    {
        GameManager.OnFriendlyTeamNumberChanged -= Do_when_new_team_number_set;
    }
    private void Awake()
    {
        setMinimap_size_from_settings();
        SetMinimapWindowMain_Size_and_adjust_position(minimap_size);


        // Begins at the default zoom step, before any expansion blending applies.
        minimap_zoom_step_index = minimap_zoom_step_index_default_value;
        Set_Minimap_Zoom(list_minimap_zoom_steps[minimap_zoom_step_index]);


        // Starting inactive hides the canvas and empties the marker managers until something
        // activates the minimap.
        setMinimapActive(false);
    }
    private void Start()
    {
        // Takes the larger side so the square window covers the whole map; a 400 by 600 map gives
        // 600.
        map_size = Mathf.Max(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getMapSize().x, GameMaster.GM.getGameManager().mapManager.getTerrainManager().getMapSize().y);

        Set_toggle_is_display_minimap(Options_Video_Map_and_minimap.STATIC_IS_DISPLAY_MINIMAP);
    }

    public float getMapSize()
    {
        return map_size;
    }

    public void setMinimapActive(bool isMinimapActive) 
    { 
        Debug.Log("[MinimapManager] setMinimapActive(): " + isMinimapActive);

        // The flag must be set before the add calls below, because
        // add_Minimap_UI_Spacecraft_object returns early while the minimap is inactive.
        this.isMinimapActive = isMinimapActive;

        update_if_should_display_minimap();

        // Every change of the active state returns the map to its shrunk state.
        expand_or_shrink_minimap_multiplier = 0f;

       

        if(isMinimapActive)
        {
            minimap_SpacecraftManager.add_all_active_spacecrafts();
            minimap_TerrainManager.add_all_active_DynamicTerrain();
            minimap_TerrainManager.add_all_active_Item_Pickup_Capture_Area();
            minimap_TerrainManager.add_all_active_Spawn_Area();
            minimap_TerrainManager.add_all_active_Terrain_TeamShield();
            minimap_TerrainManager.add_all_active_Ship_Spawn_Points();
            minimap_TerrainManager.add_all_active_Outside_Map_Bounds_Area();
            minimap_TerrainManager.add_all_active_Outer_Map_Border();

        }
        else
        {
            // Deactivation destroys the world object and empties every marker category.
            if(minimapWorldObject != null)
            {
                Destroy(minimapWorldObject.gameObject);
                minimapWorldObject = null;
            }

            minimap_SpacecraftManager.remove_all_spacecrafts();
            minimap_TerrainManager.remove_all_DynamicTerrain();
            minimap_TerrainManager.remove_all_Item_Pickup_Capture_Area();
            minimap_TerrainManager.remove_all_Spawn_Area();
            minimap_TerrainManager.remove_all_Terrain_TeamShield();
            minimap_TerrainManager.remove_all_Ship_Spawn_Points();
            minimap_TerrainManager.remove_all_Outside_Map_Bounds_Area();
            minimap_TerrainManager.remove_all_Outer_Map_Border();


        }
    }
    public float getScaleMultiplier_per_size()
    {
        return scaleMultiplier_per_size;
    }
    private void setScalingValues()
    {
        // Follows the live window width, so it changes during expansion: 250 px gives 2.5 and 1000
        // px gives 10.
        currentScaleMultiplier = scaleMultiplier_per_size * rt_MinimapWindowMain.rect.width;
    }
    public float getCurrentScaleMultiplier()
    {
        return currentScaleMultiplier;
    }
    public void SetMinimapWindowMain_Size_and_adjust_position(float size)
    {
        rt_MinimapWindowMain.sizeDelta = new Vector2(size, size);
        minimap_window_size = rt_MinimapWindowMain.rect.width;

        // Anchors move from the top-left corner (0,1) at multiplier 0 to the screen centre
        // (0.5,0.5) at 1; at 0.5 they sit at (0.25,0.75).
        rt_MinimapWindowMain.anchorMin = new Vector2(0f + 0.5f * expand_or_shrink_minimap_multiplier, 1f - 0.5f * expand_or_shrink_minimap_multiplier);
        rt_MinimapWindowMain.anchorMax = new Vector2(0f + 0.5f * expand_or_shrink_minimap_multiplier, 1f - 0.5f * expand_or_shrink_minimap_multiplier);



        // The offset from the anchor is half the width plus the 10 px margin, to the right and
        // down, and it shrinks to zero as the map expands: a shrunk 250 px window gives (135,
        // -135), an expanded one gives (0, 0).
        minimap_top_left_corner_position = new Vector2(((rt_MinimapWindowMain.rect.width / 2f) + minimap_corner_position_distance_from_screen_border) * (1f - expand_or_shrink_minimap_multiplier),
            -((rt_MinimapWindowMain.rect.width / 2f) + minimap_corner_position_distance_from_screen_border) * (1f - expand_or_shrink_minimap_multiplier));


        rt_MinimapWindowMain.anchoredPosition = minimap_top_left_corner_position;

        // Recomputed after every resize so that getCurrentScaleMultiplier tracks the window width.
        setScalingValues();
    }
    public bool getIsMinimapActive()
    {
        return isMinimapActive;
    }

    public void setShowCanvas(bool isShow)
    {
        if(isShow)
        {
            // Showing is refused while inactive; the hide branch sets alpha to 0 regardless.
            if(isMinimapActive == false) return;

            canvasGroup.alpha = 1f;
        }
        else
        {
            canvasGroup.alpha = 0f;
        }   
    }
    private void Update()
    {
        // Nothing moves until the minimap is active, the local player is loaded in and a follow
        // target exists.
        if(isMinimapActive == false) return;

        if(GameMaster.GM.getGameManager().islocal_NetworkPlayer_LoadedIn== false) return;

        if(transform_to_follow == null) return;

        // The multiplier is stepped first because every later call in this frame blends by it.
        update_expand_or_shrink_minimap_multiplier();

        update_expand_or_shrink_minimap_size_and_position();
        update_minimap_world_object_position();

        update_minimap_objects_positions();


    }
    private void update_expand_or_shrink_minimap_multiplier()
    {
        // Runs only on the frame the key changed or while the multiplier is strictly between 0 and
        // 1, so a map at rest skips this work.
        if(did_Toggle_Minimap_Expand_Key_Pressed_change_this_update == true || is_expanding_or_shrinking_minimap())
        {
            if (is_Toggle_Minimap_Expand_Key_Pressed == true)
            {
                // Unscaled time keeps the animation running when the time scale is slowed or zero.
                expand_or_shrink_minimap_multiplier += Time.unscaledDeltaTime / (time_to_fully_expand_minimap);
            }
            else
            {
                expand_or_shrink_minimap_multiplier -= Time.unscaledDeltaTime / (time_to_fully_expand_minimap);

                // A shrink that starts from 0 has nothing to animate, so rotation progress jumps
                // straight to 1.
                if(expand_or_shrink_minimap_multiplier_when_starting_shrink_or_expand == 0f)
                {
                    expand_or_shrink_minimap_multiplier_from_when_shrinking_started = 1f;
                }
                else
                {
                    // Progress rises 1/start times faster than the multiplier falls, so both
                    // finish together: from 0.5 the multiplier falls at 2 per second for 0.25 s
                    // while progress climbs at 4 per second from 0 to 1.
                    expand_or_shrink_minimap_multiplier_from_when_shrinking_started += (1f/ (expand_or_shrink_minimap_multiplier_when_starting_shrink_or_expand)) * (Time.unscaledDeltaTime / (time_to_fully_expand_minimap));
                }
            }

            // Clamping lands the value exactly on 0 or 1, which ends the animation because
            // is_expanding_or_shrinking_minimap then returns false.
            if (expand_or_shrink_minimap_multiplier < 0f) expand_or_shrink_minimap_multiplier = 0f;
            if (expand_or_shrink_minimap_multiplier > 1f) expand_or_shrink_minimap_multiplier = 1f;

            if (did_Toggle_Minimap_Expand_Key_Pressed_change_this_update == true)
            {
                // On the change frame the multiplier is already above 0 when expanding, so the
                // canvas can appear even if the corner minimap is hidden.
                update_if_should_display_minimap();
            }
            
            did_Toggle_Minimap_Expand_Key_Pressed_change_this_update = false;
        }
    }
    private void update_expand_or_shrink_minimap_size_and_position()
    {
        // Size blends from the settings size to the expanded size; 250 px at multiplier 0.5 gives
        // 625 px.
        SetMinimapWindowMain_Size_and_adjust_position(minimap_size + (minimap_expanded_full_size - minimap_size) * expand_or_shrink_minimap_multiplier);

        // Zoom blends from the selected step to 1x, so the expanded view shows the whole map; a 2x
        // step at 0.5 gives 1.5x.
        Set_Minimap_Zoom(1f * expand_or_shrink_minimap_multiplier + list_minimap_zoom_steps[minimap_zoom_step_index] * (1f - expand_or_shrink_minimap_multiplier));


        update_minimap_alpha_when_shrinking_or_expanding_map();

    }
    private void update_minimap_alpha_when_shrinking_or_expanding_map()
    {
        // The alpha option is a percentage and blends toward fully opaque: 40 gives 0.4 shrunk,
        // 0.7 half expanded and 1 expanded.
        getMinimap_TerrainManager().Set_alpha_to_all_minimap_terrain_objects(Options_Video_Map_and_minimap.STATIC_MINIMAP_TERRAIN_ALPHA/100f + (1f- (Options_Video_Map_and_minimap.STATIC_MINIMAP_TERRAIN_ALPHA / 100f)) * expand_or_shrink_minimap_multiplier);

        Set_alpha_to_minimap_background(Options_Video_Map_and_minimap.STATIC_MINIMAP_BACKGROUND_ALPHA / 100f + (1f - (Options_Video_Map_and_minimap.STATIC_MINIMAP_BACKGROUND_ALPHA / 100f)) * expand_or_shrink_minimap_multiplier);
    }
    private void update_minimap_objects_positions()
    {
        // Re-read because the resize earlier in this frame may have changed the width.
        minimap_window_size = rt_MinimapWindowMain.rect.width;

        minimap_objects_position_offset = transform_to_follow.position;

        // Dropping z into a Vector2, the offset centres the view on the followed transform when
        // shrunk and fades to the world origin when expanded.
        minimap_objects_position_offset = minimap_objects_position_offset * (1f - expand_or_shrink_minimap_multiplier);


        // Pixels per world unit: a 250 px window over a 500 unit map at zoom 2 gives 1.
        minimap_objects_position_multiplier = (minimap_window_size / map_size) * Get_Minimap_Zoom();

        setMinimapRotation();

        // Visibility is refreshed before positions, because update_positions skips hidden
        // spacecraft markers.
        minimap_SpacecraftManager.update_is_show_spacecraft_in_minimap();
        minimap_SpacecraftManager.update_positions();

        minimap_TerrainManager.update_positions();
    }
    public float getMinimap_Window_Size()
    {
        return minimap_window_size;
    }
    void rotate_minimap_towards_target_angle2(float target_angle)
    {
        // DeltaAngle gives the shorter signed turn, so a start of 350 and a target of 10 gives 20,
        // and halfway lands on 360. Expanding blends by the multiplier, while shrinking blends by
        // the shrink progress.
        float normalized_angle_difference = Mathf.DeltaAngle(minimap_angle_on_expanding_or_skrinking_start, target_angle);

        if (is_Toggle_Minimap_Expand_Key_Pressed == true)
        {
            minimap_rotation = minimap_angle_on_expanding_or_skrinking_start + normalized_angle_difference * expand_or_shrink_minimap_multiplier;
        }
        else
        {
            minimap_rotation = minimap_angle_on_expanding_or_skrinking_start + normalized_angle_difference * expand_or_shrink_minimap_multiplier_from_when_shrinking_started;
        }
    }
    /// <summary>
    /// Rotation of the objects parent, captured when an animated key change began.
    /// </summary>
    float minimap_angle_on_expanding_or_skrinking_start;
    float angle_transform_to_follow = 0f;
    /// <summary>
    /// During the animation, expanding turns the map north-up (0) and shrinking turns it back
    /// toward the target's heading. At rest, the expanded map stays at 0 and the shrunk map
    /// counter-rotates by the target's z angle.
    /// </summary>
    private void setMinimapRotation()
    {
        angle_transform_to_follow = transform_to_follow.eulerAngles.z;

        if (is_expanding_or_shrinking_minimap() == true)
        {
            if (is_Toggle_Minimap_Expand_Key_Pressed == true)
            {
                rotate_minimap_towards_target_angle2(0f);
            }
            else
            {
                rotate_minimap_towards_target_angle2(-angle_transform_to_follow);
            }
        }
        else
        {
            if (expand_or_shrink_minimap_multiplier == 1f)
            {
                minimap_rotation = 0f;
            }
            else
            {
                minimap_rotation = -angle_transform_to_follow;
            }
        }

        rt_Minimap_Objects_Parent.rotation = Quaternion.Euler(0, 0, minimap_rotation);
    }
    private void update_minimap_world_object_position()
    {
        // Skipped until a world object has been assigned.
        if(minimapWorldObject == null) return;
        if(transform_to_follow == null) return;

        minimapWorldObject.setPosition(transform_to_follow.position);
    }


    public void Set_Minimap_Zoom(float minimap_zoom)
    {
        this.minimap_zoom = minimap_zoom;
    }
    public float Get_Minimap_Zoom()
    {
        return minimap_zoom;
    }



    public void Toggle_Minimap_Expand_Key_Pressed(bool isPressed)
    {
        is_Toggle_Minimap_Expand_Key_Pressed = isPressed;

        // Without a target, only the key state and visibility change; the multiplier is left
        // alone.
        if(transform_to_follow == null)
        {
            update_if_should_display_minimap();
            return;
        }


        // These settings snap directly to expanded or shrunk with no animation.
        if(Options_Video_Map_and_minimap.STATIC_IS_DISPLAY_MAP_INSTANTLY == true || ClientSettings.IS_SHOW_SCREEN_HUD == false || Options_Video_Map_and_minimap.STATIC_IS_DISPLAY_MINIMAP == false)
        {
            if (isPressed == true)
            {
                expand_or_shrink_minimap_multiplier = 1f;
            }
            else
            {
                expand_or_shrink_minimap_multiplier = 0f;
            }
        }
        else
        {
            did_Toggle_Minimap_Expand_Key_Pressed_change_this_update = true;

            // Records where the transition starts and resets shrink progress, so the next Update
            // animates from the current state.
            expand_or_shrink_minimap_multiplier_when_starting_shrink_or_expand = expand_or_shrink_minimap_multiplier;
            expand_or_shrink_minimap_multiplier_from_when_shrinking_started = 0f;



            // The start angle is the parent's current rotation, so reversing mid-animation
            // continues from where the map is.
            minimap_angle_on_expanding_or_skrinking_start = rt_Minimap_Objects_Parent.eulerAngles.z;
            angle_transform_to_follow = transform_to_follow.eulerAngles.z;
        }

        

        update_if_should_display_minimap();
    }
    public bool is_expanding_or_shrinking_minimap()
    {
        // True only strictly between 0 and 1; zoom changes are blocked during this time.
        if (expand_or_shrink_minimap_multiplier > 0f && expand_or_shrink_minimap_multiplier < 1f)
        {
            return true;
        }

        return false;
    }
    public void Toggle_minimap_zoom_in()
    {
        Debug.Log("[MinimapManager] toogle_minimap_zoom_in()");

        if(is_expanding_or_shrinking_minimap())
        {
            return;
        }

        minimap_zoom_step_index++;
        // Clamps at the last step, 5x.
        if (minimap_zoom_step_index >= list_minimap_zoom_steps.Count - 1) minimap_zoom_step_index = list_minimap_zoom_steps.Count - 1;

        Set_Minimap_Zoom(list_minimap_zoom_steps[minimap_zoom_step_index]);
    }
    public void Toggle_minimap_zoom_out()
    {

        Debug.Log("[MinimapManager] toogle_minimap_zoom_out()");

        if (is_expanding_or_shrinking_minimap())
        {
            return;
        }

        minimap_zoom_step_index--;
        // Clamps at the first step, 1x.
        if (minimap_zoom_step_index < 0) minimap_zoom_step_index = 0;

        Set_Minimap_Zoom(list_minimap_zoom_steps[minimap_zoom_step_index]);
    }

    public void Do_when_new_team_number_set()
    {
        // Invoked through GameManager.OnFriendlyTeamNumberChanged; skipped while inactive, since
        // deactivation empties the marker managers.
        if (getIsMinimapActive() == false) return;

        getMinimap_SpacecraftManager().Do_when_new_team_number_set();
        getMinimap_TerrainManager().Do_when_new_team_number_set();
    }

    public void update_if_should_display_minimap()
    {
        bool is_show_minimap = false;


        // The corner minimap shows only when all four conditions hold.
        if (isMinimapActive == true && 
            is_Options_display_minimap_enabled == true && 
            ClientSettings.IS_SHOW_SCREEN_HUD == true &&
            GameMaster.GM.getGameManager().getGameSyncVars().hasGameStarted())
        {
            is_show_minimap = true;
        }


        // Any nonzero expand multiplier shows the canvas anyway, so the expanded map appears even
        // with the minimap option off or the HUD hidden.
        if (expand_or_shrink_minimap_multiplier > 0f)
        {
            is_show_minimap = true;
        }

        if (is_show_minimap)
        {
            // When shown, the canvas neither blocks raycasts nor is interactable; the hidden state
            // sets both back to true.
            canvasGroup.alpha = 1f;
            canvasGroup.blocksRaycasts = false;
            canvasGroup.interactable = false;
        }
        else
        {
            canvasGroup.alpha = 0f;
            canvasGroup.blocksRaycasts = true;
            canvasGroup.interactable = true;
        }
    }

    public void Set_toggle_is_display_minimap(bool is_display_minimap)
    {
        is_Options_display_minimap_enabled = is_display_minimap;
        update_if_should_display_minimap();


    }
    public void OnValueChanged_slider_minimapSize(float value)
    {
        // The slider value is ignored; size is re-read from the static option percentage.
        setMinimap_size_from_settings();
    }

    public void OnValueChanged_slider_minimap_background_alpha(float value)
    {
        Set_alpha_to_minimap_background(value);
    }
    void Set_alpha_to_minimap_background(float alpha_percentage)
    {
        // Keeps the current RGB and writes the value straight into the 0 to 1 alpha channel.
        img_minimap_background.color = new Color(img_minimap_background.color.r, img_minimap_background.color.g, img_minimap_background.color.b, alpha_percentage);
    }

    public void OnValueChanged_slider_minimap_terrain_alpha(float alpha_percentage)
    {
        getMinimap_TerrainManager().Set_alpha_to_all_minimap_terrain_objects(alpha_percentage);
    }
    public void OnValueChanged_slider_minimap_spacecraft_radar_range_alpha(float alpha)
    {
        getMinimap_SpacecraftManager().Set_alpha_to_spacecraft_radar_range_circle(alpha);
    }

    public void set_Transform_to_follow(Transform transform_to_follow)
    {
        this.transform_to_follow = transform_to_follow;
        
    }
    public Minimap_SpacecraftManager getMinimap_SpacecraftManager()
    {
        return minimap_SpacecraftManager;
    }
    public Minimap_TerrainManager getMinimap_TerrainManager()
    {
        return minimap_TerrainManager;
    }

    public Vector2 get_minimap_objects_position_offset()
    {
        return minimap_objects_position_offset;
    }
    public float get_minimap_objects_position_multiplier()
    {
        return minimap_objects_position_multiplier;
    }
    public RectTransform Get_rt_MinimapWindowMain()
    {
        return rt_MinimapWindowMain;
    }
    public void setMinimap_size_from_settings() 
    {
        // The size option is a percentage of 250 px, so 80 gives 200 px.
        minimap_size = minimap_size_default * (Options_Video_Map_and_minimap.STATIC_MINIMAP_SIZE / 100f);
        SetMinimapWindowMain_Size_and_adjust_position(minimap_size);
    }


}
