using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Minimap marker for a spawn area's team shield: a bar the size of the shield's box collider,
/// coloured by whether the shield's team is friendly.
/// </summary>
public class Minimap_UI_Team_Shield_Object : MonoBehaviour
{
    [Header("ADD THESE IN EDITOR")]
    [SerializeField]
    private List<Image> list_minimap_images;

    [Header("ADDED IN GAME")]
    [SerializeField]
    private SpawnAreaShield spawnAreaShield;

    private Minimap_TerrainManager minimap_TerrainManager;

    /// <summary>
    /// The size is copied once here. The terrain manager scales the marker by the shield's scale,
    /// so the images take the collider's local size and offset.
    /// </summary>
    public void setSpawnAreaShield(SpawnAreaShield spawnAreaShield)
    {
        this.spawnAreaShield = spawnAreaShield;
        for (int i = 0; i < list_minimap_images.Count; i++)
        {
            list_minimap_images[i].GetComponent<RectTransform>().sizeDelta = spawnAreaShield.boxCollider2D.size;
            list_minimap_images[i].GetComponent<RectTransform>().anchoredPosition = spawnAreaShield.boxCollider2D.offset;
        }
        Do_when_new_team_number_set();
    }

    /// <summary>
    /// Uses the shield outline colours, friendly or enemy. Colours are replaced whole, so
    /// Set_Minimap_Images_Alpha has to be called again after this.
    /// </summary>
    public void Do_when_new_team_number_set()
    {
        Color color;
        if (GameManager.isTeamNumberFriendly(spawnAreaShield.getTeamNumber()))
        {
            color = StaticColorVariables.color_spawnAreaShield_friendly_outline;
        }
        else
        {
            color = StaticColorVariables.color_spawnAreaShield_enemy_outline;
        }

        for (int i = 0; i < list_minimap_images.Count; i++)
        {
            list_minimap_images[i].color = color;
        }
    }

    /*----------------------GETTERS START----------------------------*/
    public SpawnAreaShield getSpawnAreaShield()
    {
        return spawnAreaShield;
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
