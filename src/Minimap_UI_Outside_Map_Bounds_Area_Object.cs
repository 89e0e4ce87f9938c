using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Minimap marker for an area outside the map bounds, sized to the area's box collider. The images
/// are drawn size_multiplier times larger and the terrain manager divides the marker's scale by the
/// same factor, so the marker keeps the area's size on the minimap.
/// </summary>
public class Minimap_UI_Outside_Map_Bounds_Area_Object : MonoBehaviour
{
    [Header("ADD THESE IN EDITOR")]
    [SerializeField]
    private List<Image> list_minimap_images;
    [SerializeField]
    private float size_multiplier = 10f;

    [Header("ADDED IN GAME")]
    [SerializeField]
    private OutsideMapBoundsArea outsideMapBoundsArea;

    private Minimap_TerrainManager minimap_TerrainManager;

    /// <summary>
    /// The size and offset are copied once here, from the collider values synced by the server.
    /// </summary>
    public void setOutsideMapBoundsArea(OutsideMapBoundsArea outsideMapBoundsArea)
    {
        this.outsideMapBoundsArea = outsideMapBoundsArea;
        for (int i = 0; i < list_minimap_images.Count; i++)
        {
            list_minimap_images[i].GetComponent<RectTransform>().sizeDelta = outsideMapBoundsArea.getBoxColliderSize() * size_multiplier;
            list_minimap_images[i].GetComponent<RectTransform>().anchoredPosition = outsideMapBoundsArea.boxCollider2D.offset * size_multiplier;
        }
    }

    /*----------------------GETTERS START----------------------------*/
    public OutsideMapBoundsArea getOutsideMapBoundsArea()
    {
        return outsideMapBoundsArea;
    }
    public float Get_SizeMultiplier()
    {
        return size_multiplier;
    }
    public void setMinimap_TerrainManager(Minimap_TerrainManager minimap_TerrainManager)
    {
        this.minimap_TerrainManager = minimap_TerrainManager;
    }
    /*----------------------GETTERS END----------------------------*/

    /*----------------------SETTERS START----------------------------*/
    public void Set_Minimap_Images_Alpha(float alpha_percentage)
    {
        for (int i = 0; i < list_minimap_images.Count; i++)
        {
            list_minimap_images[i].color = new Color(list_minimap_images[i].color.r, list_minimap_images[i].color.g, list_minimap_images[i].color.b, alpha_percentage);
        }
    }
    /*----------------------SETTERS END----------------------------*/
}
