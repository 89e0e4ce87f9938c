/*
 * Drives an orthographic Cinemachine camera in two kinds of scene. In game, it follows a target
 * through CameraTargetPosition and adds an offset that the player moves by grip-dragging or edge
 * panning. In the map maker, it moves that target directly by dragging or by arrow-key flags,
 * clamps it inside the map and zooms toward the cursor. Update chooses the mode from the active
 * scene name, after recording the camera's position and zoom for the frame. Input code calls the
 * public setters and OnCameraZoom, which only change state that the next Update reads. Zoom is the
 * lens orthographic size, eased each frame toward cameraZoom_target.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraController : MonoBehaviour
{

    [Header("ADD THESE IN EDITOR")]
    [SerializeField]
    private CinemachineVirtualCamera cinemachineVirtualCamera;
    [SerializeField]
    private CinemachineCameraOffset cinemachineCameraOffset;
    [SerializeField]
    private CameraTargetPosition cameraTargetPosition;



    [Header("OTHER")]

    #region MULTIPLAYER IN GAME CAMERA VARIABLES
    private bool isKeep_TransformToFollow_AtSameScreenPosition = true;
    public float cameraZoom_ZoomSpeed = 2f;
    public float cameraZoomLerpSpeed = 2.5f;

    /// <summary>
    /// The in-game zoom target is clamped to between 10 and 100 in OnCameraZoom.
    /// </summary>
    private float cameraZoom_MinDistance = 10;
    private float cameraZoom_MaxDistance = 100f;
    private float cameraZoom_start = 70f;
    private bool _isDisableCameraZoom = false;

    private float cameraPositionOffsetMaxDistance;
    /// <summary>
    /// Offset from the followed target, in this object's local axes. Grip dragging and edge panning
    /// write it. update_CameraOffset_InGame turns it into the Cinemachine offset.
    /// </summary>
    private Vector3 camera_position_offset = Vector3.zero;
    private float cameraEdgePanSizeX = 2.5f;
    private float cameraEdgePanSizeY = 3f;
    private float cameraEdgePanMoveSpeedMax = 2f;
    private float cameraEdgePanMoveSpeedMax_isKeepShipEngineAtSameScreenPosition = 2f;//moves us proportionate to our zoom level
    private float cameraEdgePanMoveSpeedMax_zoomFromScreenCenter = 40f;//move the same amount at any zoom level

    private Transform t_friendly_spawnArea_to_copy_rotation_from_if_camera_does_not_rotate_with_ship;

    /// <summary>
    /// The last eased lens size. When zoom is disabled in game, it is reapplied every frame so the
    /// lens holds still.
    /// </summary>
    private float cameraZoom_current;
    /// <summary>
    /// The size the lens eases toward. OnCameraZoom moves it in steps and clamps it to the range
    /// for the scene.
    /// </summary>
    public float cameraZoom_target;
    #endregion

    #region MAP MAKER CAMERA VARIABLES
    private float cameraZoom_start_mapMaker = 470f;
    private float cameraZoomSpeed_mapMaker = 12f;
    private float cameraZoomLerpSpeed_mapMaker = 5f;
    private float minCameraDistance_mapMaker = 5f;
    private float maxCameraDistance_mapMaker = 1000;

    /// <summary>
    /// Seconds without a zoom in one direction before that direction's multiplier drops back to 1.
    /// </summary>
    private float time_to_keep_track_of_number_of_times_zoomed = 0.5f;
    private float cameraZoomInMultiplier = 1f;
    private float cameraZoomOutMultiplier = 1f;
    private float cameraZoomMultiplier_per_zoom = 0.2f;//each scroll of the wheel to zoom in will ease us in more the faster we ease

    /// <summary>
    /// Time.time of the last zoom-in and zoom-out, compared in zoomCamera_MapMaker to reset the
    /// multipliers.
    /// </summary>
    private float time_cameraZoomedInLast;
    private float time_cameraZoomedOutLast;

    private Vector3 edge_pan_position_to_add;
    private float edgePanMoveMultiplier;

    /// <summary>
    /// Cursor world positions for map-maker dragging. The previous one is seeded when dragging
    /// starts, and again after each move.
    /// </summary>
    private Vector2 v2_dragCamera_MapMaker_current_Pointer_World_position;
    private Vector2 v2_dragCamera_MapMaker_previous_Pointer_World_position;
    private bool isDragCameraPosition_MapMaker = false;

    private bool _isCameraGripPressed = false;
    /// <summary>
    /// Snapshots taken when the grip is pressed. Each drag frame rebuilds the offset from the start
    /// values, not from the last frame, so error does not build up.
    /// </summary>
    private Vector3 v3_dragCamera_inGame_cursor_startPosition_screen;
    private Vector3 v3_dragCamera_inGame_cursor_position_screen;
    private Vector2 v2_dragCamera_inGame_cameraPositionOffset_WhenStarting_CameraDrag;


    private float mapEditor_move_camera_with_keys_move_speed = 1f;
    private float mapEditor_move_camera_with_keys_move_speed_zoom_multiplier;
    private bool is_moveCamera_Up_MapEditor;
    private bool is_moveCamera_Down_MapEditor;
    private bool is_moveCamera_Left_MapEditor;
    private bool is_moveCamera_Right_MapEditor;

    float finalCameraPosition_MapEditor_x;
    float finalCameraPosition_MapEditor_y;

    #endregion

    /// <summary>
    /// The camera's world position at the start of the frame, before this frame's updates.
    /// </summary>
    public float camera_last_frame_movement_X;
    public float camera_last_frame_movement_Y;

    /// <summary>
    /// Lens size at the start of the frame. zoomCamera_MapMaker compares against it to find out
    /// whether the zoom is still changing.
    /// </summary>
    private float camera_last_frame_zoom;

    private Vector3 dragCamera_InGame_cursor_screen_distance_moved;
    private Vector3 dragCamera_InGame_cursor_world_distance_moved;
    private Vector2 dragCamera_InGame_cursor_world_distance_moved_Rotated;

    private void Awake()
    {
        // The map maker starts at (0, 50) with zoom 470. Other scenes start at 70.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            this.transform.position = new Vector3(0, 50);
            cameraZoom_target = cameraZoom_start_mapMaker;
        }
        else
        {
            cameraZoom_target = cameraZoom_start;
        }

        // Overwritten with the chosen scene value, so getCameraStartZoom returns the start zoom
        // for the current scene.
        cameraZoom_start = cameraZoom_target;

        cameraZoom_current = cameraZoom_target;

        setCameraZoom(cameraZoom_current);

        setKeepShipEngineAtSameScreenPositionWhenZooming(true);



    }
    void Update()
    {
        // Sampled before any mode update, so these hold the pre-update values for the rest of the
        // frame.
        camera_last_frame_movement_X = CameraManager_InGame.cameraManager_InGame.getCamera().transform.position.x;
        camera_last_frame_movement_Y = CameraManager_InGame.cameraManager_InGame.getCamera().transform.position.y;
        camera_last_frame_zoom = getCameraZoom();

        // The test ship scene uses the same camera path as the multiplayer game. A scene matching
        // neither name gets no camera update.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame ||
            SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)//if scene is multiplayer in game scene
        {

            Update_InGame();
        }
        else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)//if scene is map maker
        {
            Update_MapMaker();
        }
    }

    #region IN GAME CAMERA

    public void Update_InGame()
    {
        // Dragging takes precedence over edge panning, so both never change the offset in the same
        // frame.
        if (_isCameraGripPressed)
        {
            updateDragCamera_InGame();
        }
        else if (ClientSettings.IS_ENABLE_EDGE_PAN)
        {
            updateEdgePan_InGame();
        }


        // Rotation and position of the target are updated after the offset change, and zoom comes
        // last.
        update_CameraRotation_InGame();
        update_CameraOffset_InGame();
        update_CameraTargetPosition_InGame();
        update_CameraZoom_InGame();
    }

    void updateDragCamera_InGame()
    {
        // Drag is ignored while there is no local player or controls, while loading, or while the
        // ship selector, scoreboard or escape menu is open. Limiting still runs only on the frames
        // the drag is applied.
        if (GameMaster.GM.getGameManager() == null)
            return;

        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() == null)
            return;

        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame == null)
            return;

        if (GameMaster.GM.getLoadingScreenUI().getIsShowing())
            return;

        if (isShipSelectorMenuOpen())
            return;

        if (isScoreboardOpen())
            return;

        if (isEscMenuOpen())
            return;


        update_dragCameraPosition_Ingame();
        limit_camera_offset_distance();
    }

    public void update_dragCameraPosition_Ingame()
    {
        v3_dragCamera_inGame_cursor_position_screen = new Vector3(GameMaster.GM.cursorScreenPosition.x, GameMaster.GM.cursorScreenPosition.y);


        dragCamera_InGame_cursor_screen_distance_moved = v3_dragCamera_inGame_cursor_position_screen - v3_dragCamera_inGame_cursor_startPosition_screen;
        // Turns the screen-pixel drag into a world-space distance: the world point at the screen
        // origin minus the world point at the pixel delta. This gives the world vector opposite to
        // the cursor motion.
        dragCamera_InGame_cursor_world_distance_moved = CameraManager_InGame.cameraManager_InGame.getCamera().ScreenToWorldPoint(Vector2.zero) - CameraManager_InGame.cameraManager_InGame.getCamera().ScreenToWorldPoint(dragCamera_InGame_cursor_screen_distance_moved);

        // Rotating by the negative camera angle puts the world delta into the camera's own axes.
        // It then matches the local offset that TransformDirection turns back into world space.
        dragCamera_InGame_cursor_world_distance_moved_Rotated = StaticMethods.rotateVector(new Vector2(dragCamera_InGame_cursor_world_distance_moved.x, dragCamera_InGame_cursor_world_distance_moved.y), -CameraManager_InGame.cameraManager_InGame.getCamera().transform.eulerAngles.z);

        if (ClientSettings.IS_REVERSE_CAMERA_GRIP)
        {
            // Dividing by the lens size keeps the offset in zoom units, matching the multiply in
            // update_CameraOffset_InGame. Reverse grip flips the direction of the drag.
            camera_position_offset = v2_dragCamera_inGame_cameraPositionOffset_WhenStarting_CameraDrag - new Vector2(dragCamera_InGame_cursor_world_distance_moved_Rotated.x / getCameraZoom(), dragCamera_InGame_cursor_world_distance_moved_Rotated.y / getCameraZoom());
        }
        else
        {
            camera_position_offset = v2_dragCamera_inGame_cameraPositionOffset_WhenStarting_CameraDrag + new Vector2(dragCamera_InGame_cursor_world_distance_moved_Rotated.x / getCameraZoom(), dragCamera_InGame_cursor_world_distance_moved_Rotated.y / getCameraZoom());
        }
    }

    /// <summary>
    /// The same guards as dragging. Edge panning is skipped behind menus, while loading, and
    /// without a local player.
    /// </summary>
    void updateEdgePan_InGame()
    {
        if (GameMaster.GM.getGameManager() == null)
            return;

        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() == null)
            return;

        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame == null)
            return;

        if (GameMaster.GM.getLoadingScreenUI().getIsShowing())
            return;

        if (isShipSelectorMenuOpen())
            return;

        if (isScoreboardOpen())
            return;

        if (isEscMenuOpen())
            return;

        update_edgePan();

        limit_camera_offset_distance();
    }


    private void update_CameraRotation_InGame()
    {
        cameraTargetPosition.updateCameraRotation_InGame(t_friendly_spawnArea_to_copy_rotation_from_if_camera_does_not_rotate_with_ship);
    }

    private void update_CameraOffset_InGame()
    {
        Transform camera_transform = this.transform;
        if (isKeep_TransformToFollow_AtSameScreenPosition && !GameMaster.is_Testing_REMOVE_CAMERA_LIMITS)
        {
            // Keep mode scales the stored offset by the lens size. With offset (0.5, 0) and zoom
            // 70, the camera shifts 35 units along local x, and TransformDirection rotates that
            // into world space. The testing flag skips the scaling.
            cinemachineCameraOffset.m_Offset = camera_transform.TransformDirection(new Vector3(camera_position_offset.x * getCameraZoom(), camera_position_offset.y * getCameraZoom()));
        }
        else
        {
            cinemachineCameraOffset.m_Offset = camera_transform.TransformDirection(camera_position_offset);
        }
    }

    public void update_CameraTargetPosition_InGame()
    {
        cameraTargetPosition.updatePosition_InGame();
    }

    public void update_CameraZoom_InGame()
    {
        if (!_isDisableCameraZoom)
        {
            // Eases toward the target by a fraction of the remaining gap. At 60 fps the factor is
            // 2.5/60 ≈ 0.042, so going from 70 toward 50 moves about 0.83 in the first frame.
            // Unscaled time keeps zoom working when timeScale is zero.
            cameraZoom_current = Mathf.Lerp(getCameraZoom(), cameraZoom_target, cameraZoomLerpSpeed * Time.unscaledDeltaTime);
            setCameraZoom(cameraZoom_current);
        }
        else
        {
            setCameraZoom(cameraZoom_current);
        }
    }




    public void setFriendly_spawnArea_to_copy_rotation_from(Transform friendly_spawnArea_to_copy_rotation_from)
    {
        t_friendly_spawnArea_to_copy_rotation_from_if_camera_does_not_rotate_with_ship = friendly_spawnArea_to_copy_rotation_from;
    }

    public void init_in_game_scene()
    {
        // Does nothing if the virtual camera already has a follow target. Otherwise every capture
        // point found is passed to setTransformToFollow in turn, so the last one in the list wins.
        if (cinemachineVirtualCamera.m_Follow != null)
            return;

        for (int i = 0; i < GameMaster.GM.getMapManager().getTerrainManager().getList_dynamicTerrainObjects().Count; i++)
        {
            if (GameMaster.GM.getMapManager().getTerrainManager().getList_dynamicTerrainObjects()[i].getIsCaptureThePoint_Point())
            {
                setTransformToFollow(GameMaster.GM.getMapManager().getTerrainManager().getList_dynamicTerrainObjects()[i].transform);
            }
        }
    }
    #endregion

    #region MAP MAKER CAMERA

    public void Update_MapMaker()
    {
        // Dragging takes precedence over key movement. Both move the target, which is then clamped
        // below.
        if (isDragCameraPosition_MapMaker)
        {
            updateDragCameraPosition_MapMaker();
        }
        else if (get_is_moving_camera_with_keys_in_MapEditor())
        {
            update_move_camera_with_keys_in_MapEditor();
        }

        update_CameraTargetPosition_MapEditor();

        zoomCamera_MapMaker();


        //limit camera position
        finalCameraPosition_MapEditor_x = cameraTargetPosition.transform.position.x;
        finalCameraPosition_MapEditor_y = cameraTargetPosition.transform.position.y;

        // Keeps the target inside a rectangle centred on the origin. For a map size of 200×100, x
        // stays in [-100, 100] and y in [-50, 50].
        if (finalCameraPosition_MapEditor_x > GameMaster.GM.getMapMakerManager().getMapSize().x / 2)
            finalCameraPosition_MapEditor_x = GameMaster.GM.getMapMakerManager().getMapSize().x / 2;
        else if (finalCameraPosition_MapEditor_x < -GameMaster.GM.getMapMakerManager().getMapSize().x / 2)
            finalCameraPosition_MapEditor_x = -GameMaster.GM.getMapMakerManager().getMapSize().x / 2;

        if (finalCameraPosition_MapEditor_y > GameMaster.GM.getMapMakerManager().getMapSize().y / 2)
            finalCameraPosition_MapEditor_y = GameMaster.GM.getMapMakerManager().getMapSize().y / 2;
        else if (finalCameraPosition_MapEditor_y < -GameMaster.GM.getMapMakerManager().getMapSize().y / 2)
            finalCameraPosition_MapEditor_y = -GameMaster.GM.getMapMakerManager().getMapSize().y / 2;




        cameraTargetPosition.setPosition_MapEditor(new Vector2(finalCameraPosition_MapEditor_x, finalCameraPosition_MapEditor_y));
    }

    public void updateEdgePan_MapMaker()
    {

    }

    public void updateDragCameraPosition_MapMaker()
    {
        // Moves the target by the cursor's world motion since the last frame, with the sign
        // flipped, so the map is pulled along with the cursor.
        v2_dragCamera_MapMaker_current_Pointer_World_position = CameraManager_InGame.cameraManager_InGame.getCamera().ScreenToWorldPoint(GameMaster.GM.cursorScreenPosition);

        cameraTargetPosition.addToPosition_MapEditor(new Vector3(v2_dragCamera_MapMaker_previous_Pointer_World_position.x - v2_dragCamera_MapMaker_current_Pointer_World_position.x, v2_dragCamera_MapMaker_previous_Pointer_World_position.y - v2_dragCamera_MapMaker_current_Pointer_World_position.y, 0));

        // Recomputed after the move rather than reusing the current value, so the next delta is
        // measured against the updated view.
        v2_dragCamera_MapMaker_previous_Pointer_World_position = CameraManager_InGame.cameraManager_InGame.getCamera().ScreenToWorldPoint(GameMaster.GM.cursorScreenPosition);
    }

    public void update_CameraTargetPosition_MapEditor()
    {
        cameraTargetPosition.updatePosition_MapEditor();
    }

    public void zoomCamera_MapMaker()
    {
        cameraZoom_current = Mathf.Lerp(getCameraZoom(), cameraZoom_target, cameraZoomLerpSpeed_mapMaker * Time.unscaledDeltaTime);

        // Runs only while the eased size differs from the size at the start of the frame. It reads
        // the cursor's world point before and after the lens change and shifts the camera
        // transform by the difference. This anchors the zoom at the cursor rather than at the
        // screen centre.
        if (cameraZoom_current != camera_last_frame_zoom)
        {
            Vector3 world_position_cursorPosition_before_zooming = CameraManager_InGame.cameraManager_InGame.getCamera().ScreenToWorldPoint(GameMaster.GM.cursorScreenPosition);


            setCameraZoom(cameraZoom_current);
            Vector3 world_position_cursorPosition_after_zooming = CameraManager_InGame.cameraManager_InGame.getCamera().ScreenToWorldPoint(GameMaster.GM.cursorScreenPosition);

            Vector3 differenceBetweenWorldPositionCursorBeforeAndAfterZoom = world_position_cursorPosition_before_zooming - world_position_cursorPosition_after_zooming;

            Vector3 cameraPositionBeforeMoving = CameraManager_InGame.cameraManager_InGame.getCamera().transform.position;

            Vector3 newCameraPosition = new Vector3(cameraPositionBeforeMoving.x + differenceBetweenWorldPositionCursorBeforeAndAfterZoom.x, cameraPositionBeforeMoving.y + differenceBetweenWorldPositionCursorBeforeAndAfterZoom.y, cameraPositionBeforeMoving.z);

            CameraManager_InGame.cameraManager_InGame.getCamera().transform.position = newCameraPosition;

            // Selection box UI is resized on every frame the zoom changes.
            GameMaster.GM.getMapMakerManager().update_all_selectedBox_UI_sizes();
        }
        //reset zoom multipliers when we are not zooming for a while. that way, we need to wait a while to go back to our 1x speed


        if (cameraZoomInMultiplier > 1)
        {
            // A multiplier built up by quick scrolling falls back to 1 once half a second passes
            // without a scroll in that direction.
            if (Time.time - time_cameraZoomedInLast >= time_to_keep_track_of_number_of_times_zoomed)
                cameraZoomInMultiplier = 1;
        }

        if (cameraZoomOutMultiplier > 1)
        {
            if (Time.time - time_cameraZoomedOutLast >= time_to_keep_track_of_number_of_times_zoomed)
                cameraZoomOutMultiplier = 1;
        }
    }



    private void update_move_camera_with_keys_in_MapEditor()
    {
        // Key speed per frame is 1% of the lens size. At zoom 470 the target moves 4.7 units per
        // frame on each pressed axis.
        mapEditor_move_camera_with_keys_move_speed_zoom_multiplier = 0.01f * getCameraZoom();

        int yMove = 0;
        int xMove = 0;
        // Opposite keys cancel to zero, and two axes give a diagonal move.
        if (is_moveCamera_Up_MapEditor)
            yMove++;
        if (is_moveCamera_Down_MapEditor)
            yMove--;
        if (is_moveCamera_Right_MapEditor)
            xMove++;
        if (is_moveCamera_Left_MapEditor)
            xMove--;

        cameraTargetPosition.addToPosition_MapEditor(new Vector3(xMove * mapEditor_move_camera_with_keys_move_speed * mapEditor_move_camera_with_keys_move_speed_zoom_multiplier, yMove * mapEditor_move_camera_with_keys_move_speed * mapEditor_move_camera_with_keys_move_speed_zoom_multiplier, 0));
    }



    #endregion

    //GENERIC
    private void setCameraZoom(float zoom)
    {
        // Zoom is the virtual camera's orthographic size, so a larger value shows more of the
        // world.
        cinemachineVirtualCamera.m_Lens.OrthographicSize = zoom;
    }

    private float getCameraZoom()
    {
        return cinemachineVirtualCamera.m_Lens.OrthographicSize;
    }

    public void update_edgePan()
    {
        edge_pan_position_to_add = Vector3.zero;

        // The left zone is the first width/2.5 pixels. For width 1000 that is 0–400, and a cursor
        // at 100 gives multiplier (400−100)/400 = 0.75, which lowers x.
        if (GameMaster.GM.cursorScreenPosition.x >= 0 && GameMaster.GM.cursorScreenPosition.x <= Screen.width / cameraEdgePanSizeX)
        {
            edgePanMoveMultiplier = (Screen.width / cameraEdgePanSizeX - GameMaster.GM.cursorScreenPosition.x) / (Screen.width / cameraEdgePanSizeX);
            edge_pan_position_to_add.x -= ClientSettings.EDGE_PAN_CAMERA_SPEED * edgePanMoveMultiplier * Time.unscaledDeltaTime;
        }
        else if (GameMaster.GM.cursorScreenPosition.x <= Screen.width && GameMaster.GM.cursorScreenPosition.x >= Screen.width - Screen.width / cameraEdgePanSizeX)
        {
            // The right zone is 600–1000 for width 1000. A cursor at 900 gives (1000−400−900)/400
            // = −0.75, so subtracting it raises x. The speed grows toward the edge.
            edgePanMoveMultiplier = (Screen.width - Screen.width / cameraEdgePanSizeX - GameMaster.GM.cursorScreenPosition.x) / (Screen.width / cameraEdgePanSizeX);
            edge_pan_position_to_add.x -= ClientSettings.EDGE_PAN_CAMERA_SPEED * edgePanMoveMultiplier * Time.unscaledDeltaTime;
        }

        // The vertical zones use a third of the height at the bottom and at the top, with the same
        // signs as the horizontal zones.
        if (GameMaster.GM.cursorScreenPosition.y >= 0 && GameMaster.GM.cursorScreenPosition.y <= Screen.height / cameraEdgePanSizeY)
        {
            edgePanMoveMultiplier = (Screen.height / cameraEdgePanSizeY - GameMaster.GM.cursorScreenPosition.y) / (Screen.height / cameraEdgePanSizeY);
            edge_pan_position_to_add.y -= ClientSettings.EDGE_PAN_CAMERA_SPEED * edgePanMoveMultiplier * Time.unscaledDeltaTime;
        }
        else if (GameMaster.GM.cursorScreenPosition.y <= Screen.height && GameMaster.GM.cursorScreenPosition.y >= Screen.height - Screen.height / cameraEdgePanSizeY)
        {
            edgePanMoveMultiplier = (Screen.height - Screen.height / cameraEdgePanSizeY - GameMaster.GM.cursorScreenPosition.y) / (Screen.height / cameraEdgePanSizeY);
            edge_pan_position_to_add.y -= ClientSettings.EDGE_PAN_CAMERA_SPEED * edgePanMoveMultiplier * Time.unscaledDeltaTime;
        }

        // The pan is added to the stored offset, in zoom units when keep mode is on. The callers
        // clamp it afterwards.
        camera_position_offset += edge_pan_position_to_add;
    }

    void limit_camera_offset_distance()
    {
        if (GameMaster.is_Testing_REMOVE_CAMERA_LIMITS)
            return;

        if (isKeep_TransformToFollow_AtSameScreenPosition)
        {
            // 0.9 is in zoom units, because the offset is later multiplied by the lens size. At
            // zoom 70 the offset can reach 63 world units.
            cameraPositionOffsetMaxDistance = 0.9f;
        }
        else
        {
            cameraPositionOffsetMaxDistance = 0;
        }

        // When the testing flag is off and keep mode is off, this clamp zeroes the offset.
        camera_position_offset = Vector2.ClampMagnitude(camera_position_offset, cameraPositionOffsetMaxDistance);
    }
    #region ADD TO CINEMACHINE CAMERA

    public void setTransformToFollow(Transform t)
    {
        // A new target clears the offset. A null target keeps it, and CameraTargetPosition holds
        // the last known pose.
        if (t != null)
        {
            camera_position_offset = Vector3.zero;

        }
        cameraTargetPosition.setTransform_to_follow(t);
    }
    #endregion
    public float getCurrentZoomLevel()
    {
        return cameraZoom_current;
    }

    public float getCameraStartZoom()
    {
        return cameraZoom_start;
    }

    public void setDisableCameraZoom(bool isDisableCameraZoom)
    {
        _isDisableCameraZoom = isDisableCameraZoom;
    }

    public void setDragCameraPosition(bool isDragCameraPosition)
    {
        isDragCameraPosition_MapMaker = isDragCameraPosition;
        // Seeds the previous pointer so the first drag frame measures motion from the press point.
        if (isDragCameraPosition)
        {
            v2_dragCamera_MapMaker_previous_Pointer_World_position = CameraManager_InGame.cameraManager_InGame.getCamera().ScreenToWorldPoint(GameMaster.GM.cursorScreenPosition);
        }
    }

    public void setCameraGripPressed(bool isCameraGripPressed)
    {
        _isCameraGripPressed = isCameraGripPressed;
        if (isCameraGripPressed)
        {
            // Snapshots the cursor and the current offset. update_dragCameraPosition_Ingame
            // measures everything from these. Releasing only clears the flag, so the offset stays
            // where the drag left it.
            v3_dragCamera_inGame_cursor_startPosition_screen = new Vector2(GameMaster.GM.cursorScreenPosition.x, GameMaster.GM.cursorScreenPosition.y);
            v3_dragCamera_inGame_cursor_position_screen = new Vector2(GameMaster.GM.cursorScreenPosition.x, GameMaster.GM.cursorScreenPosition.y);
            v2_dragCamera_inGame_cameraPositionOffset_WhenStarting_CameraDrag = new Vector2(camera_position_offset.x, camera_position_offset.y);

        }
    }
    public void OnCameraZoom(bool zoomIn)
    {
        if (_isDisableCameraZoom)
            return;

        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame ||
            SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)//if scene is multiplayer in game scene
        {
            // In game, each scroll moves the target by a fixed 2, clamped to between 10 and 100.
            if (zoomIn)
                cameraZoom_target -= cameraZoom_ZoomSpeed;
            else
                cameraZoom_target += cameraZoom_ZoomSpeed;

            if (cameraZoom_target > cameraZoom_MaxDistance)
                cameraZoom_target = cameraZoom_MaxDistance;
            if (cameraZoom_target < cameraZoom_MinDistance)
                cameraZoom_target = cameraZoom_MinDistance;
        }
        else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)//if scene is map maker
        {
            if (zoomIn)
            {
                // In the map maker, each scroll in the same direction grows by 0.2×12. Three quick
                // scrolls in lower the target by 12 + 14.4 + 16.8 = 43.2, and the result is
                // clamped to between 5 and 1000.
                cameraZoom_target -= cameraZoomSpeed_mapMaker * cameraZoomInMultiplier;
                cameraZoomInMultiplier += cameraZoomMultiplier_per_zoom;
                time_cameraZoomedInLast = Time.time;
            }
            else
            {
                cameraZoom_target += cameraZoomSpeed_mapMaker * cameraZoomOutMultiplier;
                cameraZoomOutMultiplier += cameraZoomMultiplier_per_zoom;
                time_cameraZoomedOutLast = Time.time;
            }

            if (cameraZoom_target > maxCameraDistance_mapMaker)
                cameraZoom_target = maxCameraDistance_mapMaker;
            if (cameraZoom_target < minCameraDistance_mapMaker)
                cameraZoom_target = minCameraDistance_mapMaker;
        }
    }

    /// <summary>
    /// The flag also decides how the offset is scaled and limited. This method additionally chooses
    /// which preset edge-pan maximum goes into cameraEdgePanMoveSpeedMax.
    /// </summary>
    public void setKeepShipEngineAtSameScreenPositionWhenZooming(bool keepAtSameScreenPos)
    {
        isKeep_TransformToFollow_AtSameScreenPosition = keepAtSameScreenPos;

        if (keepAtSameScreenPos)
        {
            cameraEdgePanMoveSpeedMax = cameraEdgePanMoveSpeedMax_isKeepShipEngineAtSameScreenPosition;
        }
        else
        {
            cameraEdgePanMoveSpeedMax = cameraEdgePanMoveSpeedMax_zoomFromScreenCenter;
        }
    }

    public void set_is_moveCamera_Up_MapEditor(bool isMove)
    {
        is_moveCamera_Up_MapEditor = isMove;
    }

    public void set_is_moveCamera_Down_MapEditor(bool isMove)
    {
        is_moveCamera_Down_MapEditor = isMove;
    }

    public void set_is_moveCamera_Left_MapEditor(bool isMove)
    {
        is_moveCamera_Left_MapEditor = isMove;
    }

    public void set_is_moveCamera_Right_MapEditor(bool isMove)
    {
        is_moveCamera_Right_MapEditor = isMove;
    }

    private bool get_is_moving_camera_with_keys_in_MapEditor()
    {
        if (is_moveCamera_Up_MapEditor || is_moveCamera_Down_MapEditor || is_moveCamera_Left_MapEditor || is_moveCamera_Right_MapEditor)
        {
            return true;
        }

        return false;
    }

    public bool isShipSelectorMenuOpen()
    {
        // Returns false when the UI manager or the selector is null. getGameManager is not checked
        // here, so callers test it first.
        if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() != null)
        {
            if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen)
            {
                return true;
            }
        }

        return false;
    }

    public bool isScoreboardOpen()
    {
        if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getScoreboard() != null)
        {
            if (GameMaster.GM.getGameManager().inGameUIManager.getScoreboard().get_isScoreboardOpen())
            {
                return true;
            }
        }

        return false;
    }

    public bool isEscMenuOpen()
    {
        if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI() != null)
        {
            if (GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().getIsEscMenu_open())
            {
                return true;
            }
        }

        return false;
    }

    public bool isSelfDestructSequenceActivated()
    {
        // Walks the local player, player and active ship, and returns false as soon as any link is
        // null.
        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() != null && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() != null && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().syncVar_hasActivatedSelfDestructSequence)
        {
            return true;
        }
        return false;
    }
}
