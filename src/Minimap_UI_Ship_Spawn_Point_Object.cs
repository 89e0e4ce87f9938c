using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Minimap marker for a ship spawn point: shows the spawn point's sprites at their native size and
/// colours them by whether the point's team is friendly.
/// </summary>
public class Minimap_UI_Ship_Spawn_Point_Object : MonoBehaviour
{
    [Header("ADD THESE IN EDITOR")]
    [SerializeField]
    private List<Image> list_minimap_images;

    [Header("ADDED IN GAME")]
    [SerializeField]
    private ShipSpawnPoint shipSpawnPoint;

    private Minimap_TerrainManager minimap_TerrainManager;

    /// <summary>
    /// Copies the sprites of the spawn point's visuals in order into the images. The terrain
    /// manager scales the marker by the visuals' scale, so native sprite size keeps the proportions.
    /// </summary>
    public void setShipSpawnPoint(ShipSpawnPoint shipSpawnPoint)
    {
        this.shipSpawnPoint = shipSpawnPoint;

        SpriteRenderer[] spriteRenderers = shipSpawnPoint.Get_ShipSpawnPoint_Visuals().GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < list_minimap_images.Count && i < spriteRenderers.Length; i++)
        {
            list_minimap_images[i].sprite = spriteRenderers[i].sprite;
            list_minimap_images[i].preserveAspect = true;
            list_minimap_images[i].SetNativeSize();
        }

        Do_when_new_team_number_set();
    }

    /// <summary>
    /// Friendly and enemy use the map preview's spawn point colours. Colours are replaced whole, so
    /// Set_Minimap_Images_Alpha has to be called again after this.
    /// </summary>
    public void Do_when_new_team_number_set()
    {
        Color color;
        if (GameManager.isTeamNumberFriendly(shipSpawnPoint.getSpawnPointTeamNumber()))
        {
            color = StaticColorVariables.color_shipSpawnPoint_friendly_mapPreview;
        }
        else
        {
            color = StaticColorVariables.color_shipSpawnPoint_enemy_mapPreview;
        }

        for (int i = 0; i < list_minimap_images.Count; i++)
        {
            list_minimap_images[i].color = color;
        }
    }

    /*----------------------GETTERS START----------------------------*/
    public ShipSpawnPoint getShipSpawnPoint()
    {
        return shipSpawnPoint;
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
