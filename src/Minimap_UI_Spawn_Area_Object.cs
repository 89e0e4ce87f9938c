using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Minimap marker for a spawn area: shows the sprites under the area's visuals transform.
/// </summary>
public class Minimap_UI_Spawn_Area_Object : MonoBehaviour
{
    [Header("ADD THESE IN EDITOR")]
    [SerializeField]
    private List<Image> list_minimap_images;

    [Header("ADDED IN GAME")]
    [SerializeField]
    private SpawnArea spawnArea;

    private Minimap_TerrainManager minimap_TerrainManager;

    public void setSpawnArea(SpawnArea spawnArea)
    {
        this.spawnArea = spawnArea;
    }

    /// <summary>
    /// Returns false when the spawn area has no visuals transform or no sprite under it; otherwise
    /// it copies the sprites in order into the images at their native size, which the terrain
    /// manager scales by the visuals' scale.
    /// </summary>
    public bool set_Minimap_Sprite()
    {
        if (spawnArea.GetVisuals_SpritePosition() == null)
        {
            return false;
        }

        SpriteRenderer[] spriteRenderers = spawnArea.GetVisuals_SpritePosition().GetComponentsInChildren<SpriteRenderer>();
        if (spriteRenderers.Length == 0)
        {
            return false;
        }

        for (int i = 0; i < list_minimap_images.Count && i < spriteRenderers.Length; i++)
        {
            list_minimap_images[i].sprite = spriteRenderers[i].sprite;
            list_minimap_images[i].preserveAspect = true;
            list_minimap_images[i].SetNativeSize();
        }

        return true;
    }

    /*----------------------GETTERS START----------------------------*/
    public SpawnArea getSpawnArea()
    {
        return spawnArea;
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
