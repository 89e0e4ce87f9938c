/*
 * Draws a screen-space box around the current selection of world map objects and turns presses on
 * its corner handles into resize and rotate modes held by the map maker manager.
 * updateSelectedWorldMapObjects has to run whenever the selection changes. It takes the extremes
 * of the selected boxes' corners, centers this box between them, records the camera zoom and the
 * base size, and re-seats a world-space center transform in the manager. After that,
 * updatePosition and updateSize make the box follow that center transform and the camera zoom.
 * Each corner has a resize handle and a rotate handle: their enter and exit events feed two hover
 * flags, and a left-button press and release start and stop the matching mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MapMaker_SelectedMapObjects_transformBox : MonoBehaviour
{
    /// <summary>
    /// Screen units added to both width and height in updateSize, so the box sits slightly outside
    /// the selected objects.
    /// </summary>
    float borderSpaceFromSelectedBoxes = 8f;

    [SerializeField] RectTransform rt_this;

    [SerializeField] Transform t_cornerButtons_topLeft;
    [SerializeField] Transform t_cornerButtons_topRight;
    [SerializeField] Transform t_cornerButtons_BottomLeft;
    [SerializeField] Transform t_cornerButtons_BottomRight;
    [SerializeField] Transform t_resizeButton_topLeft;
    [SerializeField] Transform t_resizeButton_topRight;
    [SerializeField] Transform t_resizeButton_BottomLeft;
    [SerializeField] Transform t_resizeButton_BottomRight;

    [SerializeField] CanvasScaler mapMakerCanvasScaler;

    Transform draggedResizeButton = null;
    Transform anchorResizeButton = null;

    /// <summary>
    /// Running extremes of all corner positions in the current selection;
    /// updateSelectedWorldMapObjects resets them to far-off values and setOuterVariables_from_v2
    /// widens them one point at a time.
    /// </summary>
    float most_left_x = 0f;
    float most_right_x = 0f;
    float most_top_y = 0f;
    float most_bottom_y = 0f;

    float boxWidth = 0f;
    float boxHeight = 0f;

    /// <summary>
    /// Set by the handle enter and exit events and reset in OnDisable;
    /// getIsPointerInsideAnyTransformButtons combines the two.
    /// </summary>
    bool isPointerInsideResizeButton = false;
    bool isPointerInsideRotateButton = false;
    /// <summary>
    /// Zoom level and unpadded size captured at the last selection update; updateSize scales this
    /// size by the ratio of that zoom to the current zoom.
    /// </summary>
    float cameraZoom_on_selectionUpdate = 0f;
    Vector2 sizeDelta_on_selectionUpdate = Vector2.zero;

    /// <summary>
    /// World positions of the pressed corner and of its diagonal opposite, captured when a resize
    /// starts and handed out by the getters below.
    /// </summary>
    Vector2 v2_worldPosition_dragged_resizeButton = Vector2.zero;
    Vector2 v2_worldPosition_anchor_resizeButton = Vector2.zero;

    /// <summary>
    /// Factor from screen pixels to canvas reference units, refreshed on every selection update.
    /// </summary>
    float canvasScalerResolutionMultiplier_x = 0f;
    float canvasScalerResolutionMultiplier_y = 0f;

    /// <summary>
    /// Z rotation in degrees of the anchor corner at the moment a resize starts.
    /// </summary>
    float angle_worldPosition_anchor_resizeButton = 0f;

    // ↓ Selection ↓

    public void updateSelectedWorldMapObjects(List<MapMaker_WorldMapObject> list_selectedWorldMapObjects)
    {
        // Example: a reference width of 1920 on a 3840-pixel-wide screen gives 0.5, so a box 400
        // pixels wide becomes 200 canvas units.
        canvasScalerResolutionMultiplier_x = mapMakerCanvasScaler.referenceResolution.x / Screen.width;   // Auflösung: 1920x1080
        canvasScalerResolutionMultiplier_y = mapMakerCanvasScaler.referenceResolution.x / Screen.width;   // Auflösung: 1920x1080

        cameraZoom_on_selectionUpdate = CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().getCurrentZoomLevel();
        // A new selection always starts upright; any rotation the box had for the previous
        // selection is dropped.
        transform.rotation = Quaternion.AngleAxis(0f, Vector3.forward);

        // Calculate boundaries, regardless of rotation of the transform

        most_left_x = 100000000f;
        most_right_x = -100000000f;
        most_top_y = -100000000f;   // Top is negative, bc top starts at 0 and then goes up! and: ~ most right or top  corner to ~ most left or bottom corner, the further up/right from 0, the higher the value (more positive).
        most_bottom_y = 100000000f;

        for (int i = 0; i < list_selectedWorldMapObjects.Count; i++)
        {
            // Objects without a selected box UI add no corners to the extent.
            if (list_selectedWorldMapObjects[i].getMapObject_selectedBox_UI() != null)
            {
                // All four corners are fed in, so a rotated object box adds its full rotated
                // extent. Example: corners at x 100, 180, 90 and 170 leave left at 90 and right at
                // 180.
                setOuterVariables_from_v2(list_selectedWorldMapObjects[i].getMapObject_selectedBox_UI().getCornerPosition_TopLeft());
                setOuterVariables_from_v2(list_selectedWorldMapObjects[i].getMapObject_selectedBox_UI().getCornerPosition_TopRight());
                setOuterVariables_from_v2(list_selectedWorldMapObjects[i].getMapObject_selectedBox_UI().getCornerPosition_BottomLeft());
                setOuterVariables_from_v2(list_selectedWorldMapObjects[i].getMapObject_selectedBox_UI().getCornerPosition_BottomRight());
            }
        }

        // Example: left 90 and right 180 give a width of 90, and below the center x becomes 135.
        boxWidth = Mathf.Abs(most_right_x - most_left_x);
        boxHeight = Mathf.Abs(most_top_y - most_bottom_y);

        transform.position = new Vector2((most_right_x + most_left_x) / 2, (most_top_y + most_bottom_y) / 2);   // set position between most left and most right x and top / bottom

        // Stored without the border, because updateSize adds the border again on every call.
        sizeDelta_on_selectionUpdate = new Vector2(boxWidth * canvasScalerResolutionMultiplier_x, boxHeight * canvasScalerResolutionMultiplier_y);

        // update basePosition and Zoom

        GameMaster.GM.getMapMakerManager().set_SelectedMapObjects_TransformBox_CENTER_InWorld_as_parent_for_selected_map_objects(false);
        GameMaster.GM.getMapMakerManager().setSelectedMapObjects_TransformBox_CENTER_InWorld_scale(1f);
        // transform.position is in screen space here, so it is turned into a world point to place
        // the center.
        GameMaster.GM.getMapMakerManager().setSelectedMapObjects_TransformBox_CENTER_InWorld_position(CameraManager_InGame.cameraManager_InGame.getCamera().ScreenToWorldPoint(transform.position));
        GameMaster.GM.getMapMakerManager().set_SelectedMapObjects_TransformBox_CENTER_InWorld_as_parent_for_selected_map_objects(true);

        // Run last, so the box takes the new stored size at the current zoom with a center scale
        // of 1.
        updateSize();
    }

    void OnDisable()
    {
        // Both hover flags are cleared so a box disabled while the pointer is on a handle does not
        // keep reporting it.
        setIsPointerInsideResizeButton(false);
        setIsPointerInsideRotateButton(false);
    }

    public void updatePosition()
    {
        // Projects the world-space center back to the screen on each call, so the box follows
        // camera pans and any move of the center.
        transform.position = CameraManager_InGame.cameraManager_InGame.getCamera().WorldToScreenPoint(GameMaster.GM.getMapMakerManager().getTransform_selectedMapObjects_TransformBox_CenterInWorld().position);
    }

    public void updateSize()
    {
        // Size = stored size × (zoom at selection / current zoom) × |center scale x| + border.
        // Example: stored 200×100 at zoom 50, now zoom 100 with scale 2, gives 200×100, plus 8 is
        // 208×108.
        if (GameMaster.GM.getMapMakerManager().getTransform_selectedMapObjects_TransformBox_CenterInWorld().lossyScale.x > 0f)
        {
            rt_this.sizeDelta = (sizeDelta_on_selectionUpdate * (cameraZoom_on_selectionUpdate / CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().getCurrentZoomLevel()) * GameMaster.GM.getMapMakerManager().getTransform_selectedMapObjects_TransformBox_CenterInWorld().lossyScale.x) + new Vector2(borderSpaceFromSelectedBoxes, borderSpaceFromSelectedBoxes);
        }
        else
        {
            // A negative x scale is negated so a mirrored center still gives a positive size; at a
            // scale of exactly 0 only the border remains.
            rt_this.sizeDelta = (sizeDelta_on_selectionUpdate * (cameraZoom_on_selectionUpdate / CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().getCurrentZoomLevel()) * -GameMaster.GM.getMapMakerManager().getTransform_selectedMapObjects_TransformBox_CenterInWorld().lossyScale.x) + new Vector2(borderSpaceFromSelectedBoxes, borderSpaceFromSelectedBoxes);
        }
    }

    /// <summary>
    /// Widens the four extremes to include one point and ignores z; top keeps the larger y and
    /// bottom the smaller.
    /// </summary>
    public void setOuterVariables_from_v2(Vector3 v3)
    {
        if (v3.x < most_left_x)
            most_left_x = v3.x;
        if (v3.x > most_right_x)
            most_right_x = v3.x;
        if (v3.y > most_top_y)
            most_top_y = v3.y;
        if (v3.y < most_bottom_y)
            most_bottom_y = v3.y;
    }

    public float getPointerAngle_from_TransformBoxCenter()
    {
        // Passes the box position and the cursor screen position, both in screen space, to
        // StaticMethods and returns the angle in degrees.
        return StaticMethods.getAngleBetweenVectorsInDegrees2(transform.position, GameMaster.GM.cursorScreenPosition);
    }

    // ↑ Selection ↑
    // ↓ Buttons ↓

    public bool getIsPointerInsideAnyTransformButtons()
    {
        // True while the pointer is over any resize or rotate handle, as tracked by the hover
        // events.
        if (isPointerInsideResizeButton || isPointerInsideRotateButton)
        {
            return true;
        }
        else
        { 
            return false;
        }
    }

    public void setIsPointerInsideResizeButton(bool isPointerInsideResizeButton)
    {
        this.isPointerInsideResizeButton = isPointerInsideResizeButton;
    }

    public void setIsPointerInsideRotateButton(bool isPointerInsideRotateButton)
    {
        this.isPointerInsideRotateButton = isPointerInsideRotateButton;
    }

    public float getAngle_worldPosition_anchor_resizeButton()
    {
        return angle_worldPosition_anchor_resizeButton;
    }

    // ↑ Buttons ↑
    // ↓ Resize ↓

    public void setStartResizing(Transform t_draggedResizeButton, Transform t_anchor_opposingResizeButton)
    {
        // Both corners are turned from screen into world points at the moment of the press, so the
        // getters return the same points for the whole drag even if the camera moves.
        v2_worldPosition_dragged_resizeButton = CameraManager_InGame.cameraManager_InGame.getCamera().ScreenToWorldPoint(t_draggedResizeButton.position);
        v2_worldPosition_anchor_resizeButton = CameraManager_InGame.cameraManager_InGame.getCamera().ScreenToWorldPoint(t_anchor_opposingResizeButton.position);

        // eulerAngles.z is read, so this angle lies between 0 and 360.
        angle_worldPosition_anchor_resizeButton = t_anchor_opposingResizeButton.eulerAngles.z;

        // The resize mode itself lives in the map maker manager; this box only keeps the two
        // corner points and the angle.
        GameMaster.GM.getMapMakerManager().setIsResizingSelectedMapObjects(true);
    }

    public void stopResizing()
    {
        GameMaster.GM.getMapMakerManager().setIsResizingSelectedMapObjects(false);
    }

    // ↑ Resize ↑
    // ↓ Get / Set ↓

    public Vector2 getV2_worldPosition_dragged_resizeButton()
    {
        return v2_worldPosition_dragged_resizeButton;
    }

    public Vector2 getV2_worldPosition_anchor_resizeButton()
    {
        return v2_worldPosition_anchor_resizeButton;
    }

    public Transform getDraggedResizeButton()
    {
        return draggedResizeButton;
    }

    public Transform getAnchorResizeButton()
    {
        return anchorResizeButton;
    }

    // ↑ Get / Set ↑
    // ↓ BUTTONS ↓
    // ↑↑ Resize selected ↑↑

    // ↑ resizeButton_topLeft ↑
    // ↓ resizeButton_topLeft ↓

    public void OnPointerEnter_resizeButton_topLeft_selectedMapObjectsTransformBox(BaseEventData data)
    {
        // All four resize handles share this one flag, so leaving any resize handle clears it.
        setIsPointerInsideResizeButton(true);
    }

    public void OnPointerExit_resizeButton_topLeft_selectedMapObjectsTransformBox(BaseEventData data)
    {
        setIsPointerInsideResizeButton(false);
    }

    /// <summary>
    /// The cast throws if the event system passes anything other than PointerEventData. Each resize
    /// press hands over the pressed corner and its diagonal opposite as the anchor, here top-left
    /// with bottom-right.
    /// </summary>
    public void OnPointerDown_resizeButton_topLeft_selectedMapObjectsTransformBox(BaseEventData data)
    {
        // Cast BaseEventData to PointerEventData
        PointerEventData pointerData = (PointerEventData)data;

        // Check button
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            setStartResizing(t_cornerButtons_topLeft, t_cornerButtons_BottomRight);
        }
    }

    public void OnPointerUp_resizeButton_topLeft_selectedMapObjectsTransformBox(BaseEventData data)
    {
        // Cast BaseEventData to PointerEventData
        PointerEventData pointerData = (PointerEventData)data;

        // Check button
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            // Only a left-button release ends the mode, matching the press check; other buttons
            // leave it running.
            stopResizing();
        }
    }

    // ↑ resizeButton_topLeft ↑
    // ↓ rotateButton_topLeft ↓

    public void OnPointerEnter_rotateButton_topLeft_selectedMapObjectsTransformBox(BaseEventData data)
    {
        // Rotate handles use a flag separate from the resize handles, so hovering a rotate handle
        // does not count as hovering a resize handle.
        setIsPointerInsideRotateButton(true);
    }

    public void OnPointerExit_rotateButton_topLeft_selectedMapObjectsTransformBox(BaseEventData data)
    {
        setIsPointerInsideRotateButton(false);
    }

    /// <summary>
    /// Rotation keeps no corner data in this box; the press only sets the manager's rotate flag.
    /// </summary>
    public void OnPointerDown_rotateButton_topLeft_selectedMapObjectsTransformBox(BaseEventData data)
    {
        // Cast BaseEventData to PointerEventData
        PointerEventData pointerData = (PointerEventData)data;

        // Check button
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            GameMaster.GM.getMapMakerManager().setIsRotatingSelectedMapObjects(true);
        }
    }

    public void OnPointerUp_rotateButton_topLeft_selectedMapObjectsTransformBox(BaseEventData data)
    {
        // Cast BaseEventData to PointerEventData
        PointerEventData pointerData = (PointerEventData)data;

        // Check button
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            // Any left release on a rotate handle stops rotation, whichever rotate handle started
            // it.
            GameMaster.GM.getMapMakerManager().setIsRotatingSelectedMapObjects(false);
        }
    }

    // ↑ rotateButton_topLeft ↑
    // ↓ resizeButton_bottomLeft ↓

    public void OnPointerEnter_resizeButton_bottomLeft_selectedMapObjectsTransformBox(BaseEventData data)
    {
        setIsPointerInsideResizeButton(true);
    }

    public void OnPointerExit_resizeButton_bottomLeft_selectedMapObjectsTransformBox(BaseEventData data)
    {
        setIsPointerInsideResizeButton(false);
    }

    public void OnPointerDown_resizeButton_bottomLeft_selectedMapObjectsTransformBox(BaseEventData data)
    {
        // Cast BaseEventData to PointerEventData
        PointerEventData pointerData = (PointerEventData)data;

        // Check button
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            // Bottom-left is anchored by top-right.
            setStartResizing(t_cornerButtons_BottomLeft, t_cornerButtons_topRight);
        }
    }

    public void OnPointerUp_resizeButton_bottomLeft_selectedMapObjectsTransformBox(BaseEventData data)
    {
        // Cast BaseEventData to PointerEventData
        PointerEventData pointerData = (PointerEventData)data;

        // Check button
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            stopResizing();
        }
    }

    // ↑ resizeButton_bottomLeft ↑s
    // ↓ rotateButton_bottomLeft ↓

    public void OnPointerEnter_rotateButton_bottomLeft_selectedMapObjectsTransformBox(BaseEventData data)
    {
        setIsPointerInsideRotateButton(true);
    }

    public void OnPointerExit_rotateButton_bottomLeft_selectedMapObjectsTransformBox(BaseEventData data)
    {
        setIsPointerInsideRotateButton(false);
    }

    public void OnPointerDown_rotateButton_bottomLeft_selectedMapObjectsTransformBox(BaseEventData data)
    {
        // Cast BaseEventData to PointerEventData
        PointerEventData pointerData = (PointerEventData)data;

        // Check button
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            // All rotate handles behave the same, whatever corner they sit on.
            GameMaster.GM.getMapMakerManager().setIsRotatingSelectedMapObjects(true);
        }
    }

    public void OnPointerUp_rotateButton_bottomLeft_selectedMapObjectsTransformBox(BaseEventData data)
    {
        // Cast BaseEventData to PointerEventData
        PointerEventData pointerData = (PointerEventData)data;

        // Check button
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            GameMaster.GM.getMapMakerManager().setIsRotatingSelectedMapObjects(false);
        }
    }

    // ↑ rotateButton_bottomLeft ↑
    // ↓ resizeButton_BottomRight ↓

    public void OnPointerEnter_resizeButton_bottomRight_selectedMapObjectsTransformBox(BaseEventData data)
    {
        setIsPointerInsideResizeButton(true);
    }

    public void OnPointerExit_resizeButton_bottomRight_selectedMapObjectsTransformBox(BaseEventData data)
    {
        setIsPointerInsideResizeButton(false);
    }

    public void OnPointerDown_resizeButton_bottomRight_selectedMapObjectsTransformBox(BaseEventData data)
    {
        // Cast BaseEventData to PointerEventData
        PointerEventData pointerData = (PointerEventData)data;

        // Check button
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            // Bottom-right is anchored by top-left.
            setStartResizing(t_cornerButtons_BottomRight, t_cornerButtons_topLeft);
        }
    }

    public void OnPointerUp_resizeButton_bottomRight_selectedMapObjectsTransformBox(BaseEventData data)
    {
        // Cast BaseEventData to PointerEventData
        PointerEventData pointerData = (PointerEventData)data;

        // Check button
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            stopResizing();
        }
    }

    // ↑ resizeButton_BottomRight ↑
    // ↓ rotateButton_BottomRight ↓

    public void OnPointerEnter_rotateButton_bottomRight_selectedMapObjectsTransformBox(BaseEventData data)
    {
        setIsPointerInsideRotateButton(true);
    }

    public void OnPointerExit_rotateButton_bottomRight_selectedMapObjectsTransformBox(BaseEventData data)
    {
        setIsPointerInsideRotateButton(false);
    }

    public void OnPointerDown_rotateButton_bottomRight_selectedMapObjectsTransformBox(BaseEventData data)
    {
        // Cast BaseEventData to PointerEventData
        PointerEventData pointerData = (PointerEventData)data;

        // Check button
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            GameMaster.GM.getMapMakerManager().setIsRotatingSelectedMapObjects(true);
        }
    }

    public void OnPointerUp_rotateButton_bottomRight_selectedMapObjectsTransformBox(BaseEventData data)
    {
        // Cast BaseEventData to PointerEventData
        PointerEventData pointerData = (PointerEventData)data;

        // Check button
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            GameMaster.GM.getMapMakerManager().setIsRotatingSelectedMapObjects(false);
        }
    }

    // ↑ rotateButton_BottomRight ↑
    // ↓ resizeButton_topRight ↓

    public void OnPointerEnter_resizeButton_topRight_selectedMapObjectsTransformBox(BaseEventData data)
    {
        setIsPointerInsideResizeButton(true);
    }

    public void OnPointerExit_resizeButton_topRight_selectedMapObjectsTransformBox(BaseEventData data)
    {
        setIsPointerInsideResizeButton(false);
    }

    public void OnPointerDown_resizeButton_topRight_selectedMapObjectsTransformBox(BaseEventData data)
    {
        // Cast BaseEventData to PointerEventData
        PointerEventData pointerData = (PointerEventData)data;

        // Check button
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            // Top-right is anchored by bottom-left.
            setStartResizing(t_cornerButtons_topRight, t_cornerButtons_BottomLeft);
        }
    }

    public void OnPointerUp_resizeButton_topRight_selectedMapObjectsTransformBox(BaseEventData data)
    {
        // Cast BaseEventData to PointerEventData
        PointerEventData pointerData = (PointerEventData)data;

        // Check button
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            stopResizing();
        }
    }

    // ↑ resizeButton_topRight ↑
    // ↓ rotateButton_topRight ↓

    public void OnPointerEnter_rotateButton_topRight_selectedMapObjectsTransformBox(BaseEventData data)
    {
        setIsPointerInsideRotateButton(true);
    }

    public void OnPointerExit_rotateButton_topRight_selectedMapObjectsTransformBox(BaseEventData data)
    {
        setIsPointerInsideRotateButton(false);
    }

    public void OnPointerDown_rotateButton_topRight_selectedMapObjectsTransformBox(BaseEventData data)
    {
        // Cast BaseEventData to PointerEventData
        PointerEventData pointerData = (PointerEventData)data;

        // Check button
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            GameMaster.GM.getMapMakerManager().setIsRotatingSelectedMapObjects(true);
        }
    }

    public void OnPointerUp_rotateButton_topRight_selectedMapObjectsTransformBox(BaseEventData data)
    {
        // Cast BaseEventData to PointerEventData
        PointerEventData pointerData = (PointerEventData)data;

        // Check button
        if (pointerData.button == PointerEventData.InputButton.Left)
        {
            // Releasing the left button here ends rotation in the manager.
            GameMaster.GM.getMapMakerManager().setIsRotatingSelectedMapObjects(false);
        }
    }

    // ↑ rotateButton_topRight ↑

    public void setEnable_SelectionBox_ResizeButtons(bool isEnable)
    {
        // Toggles only the four resize handle objects; the corner transforms passed to
        // setStartResizing stay active.
        t_resizeButton_topLeft.gameObject.SetActive(isEnable);
        t_resizeButton_topRight.gameObject.SetActive(isEnable);
        t_resizeButton_BottomLeft.gameObject.SetActive(isEnable);
        t_resizeButton_BottomRight.gameObject.SetActive(isEnable);
    }

    // ↑↑ Class: MapMaker_SelectedMapObjects_transformBox ↑↑
    // -------------
}
