/*
 * Places, sizes and rotates a screen-space outline over one world map object and exposes its four
 * corner transforms, from which the selection transform box takes its extremes. Each update method
 * reads the object again, so callers run them again after the camera or the object changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapObject_selectedBox : MonoBehaviour
{
    [SerializeField] Image img_boxFiller;
    [SerializeField] Image img_boxLine_top;
    [SerializeField] Image img_boxLine_bottom;
    [SerializeField] Image img_boxLine_left;
    [SerializeField] Image img_boxLine_right;
    [SerializeField] Transform transform_corner_topLeft;
    [SerializeField] Transform transform_corner_topRight;
    [SerializeField] Transform transform_corner_bottomLeft;
    [SerializeField] Transform transform_corner_bottomRight;
    [SerializeField] RectTransform rt_this;

    public void setHighlightSelectionBox(bool isHighlight)
    {
        img_boxFiller.enabled = isHighlight;
    }

    public void updatePosition(MapMaker_WorldMapObject mapMaker_WorldMapObject)
    {
        // The center of the object's sprite bounds is projected to the screen, and the Vector2
        // drops the depth.
        Vector2 v2_pos = CameraManager_InGame.cameraManager_InGame.getCamera().WorldToScreenPoint(mapMaker_WorldMapObject.getSpriteBounds_centerPosition());

        transform.position = v2_pos;
    }

    public void updateSize(MapMaker_WorldMapObject mapMaker_WorldMapObject)
    {
        // Size is bounds size × 500 / zoom: at zoom 100 a 2×1 sprite gives 10×5, and at zoom 50 it
        // gives 20×10.
        rt_this.sizeDelta = mapMaker_WorldMapObject.getSpriteBoundsSize() * (5f / (CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().getCurrentZoomLevel() / 100f));
    }

    public void updateRotation(MapMaker_WorldMapObject mapMaker_WorldMapObject)
    {
        // Copies the object's world rotation so the outline tilts with it.
        transform.rotation = mapMaker_WorldMapObject.transform.rotation;
    }

    public Vector3 getCornerPosition_TopLeft()
    {
        return transform_corner_topLeft.position;
    }

    public Vector3 getCornerPosition_TopRight()
    {
        return transform_corner_topRight.position;
    }

    public Vector3 getCornerPosition_BottomLeft()
    {
        return transform_corner_bottomLeft.position;
    }

    public Vector3 getCornerPosition_BottomRight()
    {
        return transform_corner_bottomRight.position;
    }
}
