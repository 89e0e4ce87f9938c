using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Minimap marker for the outer map border: a frame the size of the border's box. The terrain
/// manager places it at the world origin and sizes it through setSize, not through its scale.
/// </summary>
public class Minimap_UI_Outer_Map_Border_Object : MonoBehaviour
{
    [Header("ADD THESE IN EDITOR")]
    [SerializeField]
    private List<Image> list_minimap_images;

    [Header("ADDED IN GAME")]
    [SerializeField]
    private Terrain_OuterMapBorder terrain_OuterMapBorder;

    private Minimap_TerrainManager minimap_TerrainManager;

    public void setTerrain_OuterMapBorder(Terrain_OuterMapBorder terrain_OuterMapBorder)
    {
        this.terrain_OuterMapBorder = terrain_OuterMapBorder;
    }

    /// <summary>
    /// Full width and height of the border, read the same way the map size is: the top-right
    /// corner of the edge collider (point 3) doubled.
    /// </summary>
    public Vector2 GetBoxSize()
    {
        return terrain_OuterMapBorder.transform.GetComponent<EdgeCollider2D>().points[3] * 2;
    }

    /*----------------------GETTERS START----------------------------*/
    public void setMinimap_TerrainManager(Minimap_TerrainManager minimap_TerrainManager)
    {
        this.minimap_TerrainManager = minimap_TerrainManager;
    }
    /*----------------------GETTERS END----------------------------*/

    /*----------------------SETTERS START----------------------------*/
    public void setSize(Vector2 size)
    {
        for (int i = 0; i < list_minimap_images.Count; i++)
        {
            list_minimap_images[i].GetComponent<RectTransform>().sizeDelta = size;
        }
    }

    public void Set_Minimap_Images_Alpha(float alpha_percentage)
    {
        for (int i = 0; i < list_minimap_images.Count; i++)
        {
            list_minimap_images[i].color = new Color(list_minimap_images[i].color.r, list_minimap_images[i].color.g, list_minimap_images[i].color.b, alpha_percentage);
        }
    }
    /*----------------------SETTERS END----------------------------*/
}
