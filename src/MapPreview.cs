/*
 * Builds a scaled UI preview of a saved map inside a given container transform. setMapToPreview
 * derives a scale factor from the container's width, clears the container's old children and hands
 * the map to MapPreview_SavedMap_v4 for layout. The two create methods then instance prefabs into
 * the container. Both map a map-space position to anchors by dividing by mapSizeMax, so setMapSize
 * must have stored a nonzero size before any object is placed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapPreview : MonoBehaviour
{
    [SerializeField] private RectTransform prefab_MapPreviewTerrainObject;
    [SerializeField] private RectTransform prefab_MapPreview_OutOfMapBoundsArea;

    [SerializeField] private MapPreview_SavedMap_v4 mapPreview_SavedMap_v4;

    private int mapWidth;
    private int mapHeight;
    private int mapSizeMax;

    /// <summary>
    /// This is multiplied by the container width, so a 400-unit-wide container gives a
    /// currentScaleMultiplier of 4.
    /// </summary>
    private float scaleMultiplier_per_size = 0.01f;
    private float currentScaleMultiplier = 0;

    public void setMapToPreview(SavedMap_v4 savedMap, bool isCreateVisualsForObjectives, Transform transform_to_place_preview_on) {
        // The factor is computed before setMapLayout runs, so objects created from then on are
        // scaled for this container's width.
        currentScaleMultiplier = scaleMultiplier_per_size * transform_to_place_preview_on.GetComponent<RectTransform>().rect.width;

        deletePreviousPreviewedMap(transform_to_place_preview_on);

        Debug.Log("TEST savedMap: " + savedMap + ", transform_to_place_preview_on: " + transform_to_place_preview_on);
        mapPreview_SavedMap_v4.setMapLayout(savedMap, isCreateVisualsForObjectives, transform_to_place_preview_on);
    }

    public void deletePreviousPreviewedMap(Transform transform_to_place_preview_on) {
        // Unity's Destroy takes effect at the end of the frame, so iterating the live child list
        // here works, and the old children still exist until then.
        foreach (Transform child in transform_to_place_preview_on) {
            Destroy(child.gameObject);
        }
    }

    public void setMapSize(float mapWidth, float mapHeight) {
        this.mapWidth = (int)mapWidth;
        this.mapHeight = (int)mapHeight;

        // The larger side sets the scale for both axes, which keeps the map's aspect ratio inside
        // the square 0..1 anchor space.
        mapSizeMax = (int)Mathf.Max(mapWidth, mapHeight);
    }

    public RectTransform createMapObjectOnPeviewMap(Transform transform_to_place_preview_on, Vector2 position, float rotation, Vector2 scale, Sprite sprite, bool isTintImageColor, Color color) {
        RectTransform createdGobject = Instantiate(prefab_MapPreviewTerrainObject, transform_to_place_preview_on);
        createdGobject.transform.GetComponent<Image>().sprite = sprite;
        if (isTintImageColor) createdGobject.transform.GetComponent<Image>().color = color;
        createdGobject.transform.GetComponent<Image>().preserveAspect = true;
        // The image first takes the sprite's own pixel size, and localScale below shrinks it to
        // map proportion.
        createdGobject.transform.GetComponent<Image>().SetNativeSize();

        // Position 0 sits at the container centre; for example, mapSizeMax 200 and position (50,
        // -20) give anchors (0.75, 0.4).
        float anchorX = 0.5f + (position.x / mapSizeMax);
        float anchorY = 0.5f + (position.y / mapSizeMax);
        createdGobject.anchorMin = new Vector2(anchorX, anchorY);
        createdGobject.anchorMax = new Vector2(anchorX, anchorY);
        // With both anchors on one point and a zero anchoredPosition, the object's pivot sits
        // exactly on that point.
        createdGobject.anchoredPosition = new Vector3(0f, 0f, 0f);
        createdGobject.eulerAngles = new Vector3(0f, 0f, rotation);

        // For example, a multiplier of 4 and a mapSizeMax of 200 give 0.02 times the object's own
        // scale.
        createdGobject.localScale = new Vector2(currentScaleMultiplier / mapSizeMax * scale.x, currentScaleMultiplier / mapSizeMax * scale.y);

        return createdGobject;
    }

    public void create_OutOfMapBoundsArea_OnPeviewMap(Transform transform_to_place_preview_on, Vector2 position, float rotation, Vector2 boxColliderOffset, Vector2 boxCollider2DSize, Sprite sprite) {
        RectTransform createdGobject = Instantiate(prefab_MapPreview_OutOfMapBoundsArea, transform_to_place_preview_on);
        createdGobject.transform.GetComponent<Image>().sprite = sprite;

        // The size is in map units, and the scale set below turns it into container units.
        createdGobject.sizeDelta = new Vector2(boxCollider2DSize.x, boxCollider2DSize.y);
        float anchorX = 0.5f + (position.x / mapSizeMax);
        float anchorY = 0.5f + (position.y / mapSizeMax);
        createdGobject.anchorMin = new Vector2(anchorX, anchorY);
        createdGobject.anchorMax = new Vector2(anchorX, anchorY);
        createdGobject.anchoredPosition = new Vector3(0f, 0f, 0f);
        createdGobject.eulerAngles = new Vector3(0f, 0f, rotation);

        // This equals container width divided by mapSizeMax: width 400 and mapSizeMax 200 give a
        // scale of 2, so a box 50 units wide spans 100 UI units.
        createdGobject.localScale = new Vector2(1 / (mapSizeMax / transform_to_place_preview_on.GetComponent<RectTransform>().rect.width), 1 / (mapSizeMax / transform_to_place_preview_on.GetComponent<RectTransform>().rect.width));
    }
}
