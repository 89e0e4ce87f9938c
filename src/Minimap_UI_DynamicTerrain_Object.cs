/*
 * Mirrors a dynamic terrain object on the minimap. After setDynamicTerrainObject binds the object,
 * set_Minimap_Sprite copies the sprites listed in that object's DynamicTerrain_MinimapData
 * component into the images by index. It returns false, leaving the images untouched, when the
 * object has no such component. Set_Minimap_Images_Alpha changes only the transparency.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class Minimap_UI_DynamicTerrain_Object : MonoBehaviour
{
    [Header("ADD THESE IN EDITOR")]
    [SerializeField]
    private List<Image> list_minimap_images;

    [Header("ADDED IN GAME")]
    [SerializeField]
    private DynamicTerrainObject dynamicTerrainObject;

    /// <summary>
    /// This is stored for callers to read back and is not used by this class itself.
    /// </summary>
    private Minimap_TerrainManager minimap_TerrainManager;
    public void setDynamicTerrainObject(DynamicTerrainObject dynamicTerrainObject)
    {
        this.dynamicTerrainObject = dynamicTerrainObject;
    }

    /// <summary>
    /// setDynamicTerrainObject must run first. The result is true only when the bound object
    /// carries DynamicTerrain_MinimapData.
    /// </summary>
    public bool set_Minimap_Sprite()
    {
        if (dynamicTerrainObject.transform.GetComponent<DynamicTerrain_MinimapData>() != null)
        {
            // The i-th listed sprite goes into the i-th image. Images past the sprite count keep
            // whatever sprite they were given in the editor.
            for (int i = 0; i < dynamicTerrainObject.transform.GetComponent<DynamicTerrain_MinimapData>().get_List_sprites_to_display_in_minimap().Count; i++)
            {
                list_minimap_images[i].sprite = dynamicTerrainObject.transform.GetComponent<DynamicTerrain_MinimapData>().get_List_sprites_to_display_in_minimap()[i].sprite;
                list_minimap_images[i].preserveAspect = true;
                // SetNativeSize resizes the rect to the sprite's own pixel size, and
                // preserveAspect keeps the proportions if the rect is resized later.
                list_minimap_images[i].SetNativeSize();
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    /*----------------------GETTERS START----------------------------*/
    public DynamicTerrainObject getDynamicTerrainObject()
    {
        return dynamicTerrainObject;
    }
    public void setMinimap_TerrainManager(Minimap_TerrainManager minimap_TerrainManager)
    {
        this.minimap_TerrainManager = minimap_TerrainManager;
    }
    public Minimap_TerrainManager getMinimap_TerrainManager()
    {
        return minimap_TerrainManager;
    }
    /*----------------------GETTERS END----------------------------*/

    /*----------------------SETTERS START----------------------------*/
   
    public void Set_Minimap_Images_Alpha(float alpha_percentage)         
    {
        for (int i=0; i<list_minimap_images.Count; i++)
        {
            // RGB is read back from each image, so only alpha changes, for example to 0.5.
            list_minimap_images[i].color = new Color(list_minimap_images[i].color.r, list_minimap_images[i].color.g, list_minimap_images[i].color.b, alpha_percentage);
        }
    }
    /*----------------------SETTERS END----------------------------*/

}
