/*
 * Shows an item pickup capture area on the minimap. setItemPickupCaptureArea binds the area, sizes
 * each image to the collider's diameter, and then calls setActiveStatus_and_Color. That public
 * method re-reads the area's state each time it runs: an active area shows green, the area marked
 * to activate next shows yellow, and any other area hides its images. Set_Minimap_Images_Alpha
 * fades the images without changing their RGB.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Minimap_UI_Item_Pickup_Capture_Area_Object : MonoBehaviour
{

    [Header("ADD THESE IN EDITOR")]
    [SerializeField]
    private List<Image> list_minimap_images;

    [Header("ADDED IN GAME")]
    [SerializeField]
    private ItemPickupCaptureArea itemPickupCaptureArea;

    private Minimap_TerrainManager minimap_TerrainManager;

    public void setItemPickupCaptureArea(ItemPickupCaptureArea itemPickupCaptureArea)
    {
        this.itemPickupCaptureArea = itemPickupCaptureArea;
        for (int i = 0; i < list_minimap_images.Count; i++)
        {
            // The rect uses the diameter on both axes, so a collider radius of 3 gives a 6 by 6
            // image.
            list_minimap_images[i].GetComponent<RectTransform>().sizeDelta = new Vector2(itemPickupCaptureArea.get_ItemCapturePoint_CircleCollider().radius * 2, itemPickupCaptureArea.get_ItemCapturePoint_CircleCollider().radius * 2);
        }
        // Status is applied right after binding, because setActiveStatus_and_Color reads from the
        // bound area.
        setActiveStatus_and_Color();
    }

    public void setActiveStatus_and_Color()
    {
        // Active is checked first, so an area that is both active and marked next shows green
        // rather than yellow.
        if (itemPickupCaptureArea.getSyncVar_isAreaActive())
        {
            for (int i = 0; i < list_minimap_images.Count; i++)
            {
                list_minimap_images[i].enabled = true;
                list_minimap_images[i].color = Color.green;
            }

        }
        else if (itemPickupCaptureArea.getIsItemPickupArea_to_activate_next())
        {
            for (int i = 0; i < list_minimap_images.Count; i++)
            {
                list_minimap_images[i].enabled = true;
                list_minimap_images[i].color = Color.yellow;
            }
        }
        else
        {
            for (int i = 0; i < list_minimap_images.Count; i++)
            {
                // Hiding only disables the images and keeps their colour; the two visible branches
                // reassign the colour when an image is shown again.
                list_minimap_images[i].enabled = false;
            }
        }
    }

    /*----------------------NON-LOCAL MONOBEHAVIOUR METHODS END----------------------------*/

    /*----------------------GETTERS START----------------------------*/
    public ItemPickupCaptureArea getItemPickupCaptureArea()
    {
        return itemPickupCaptureArea;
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
        for (int i = 0; i < list_minimap_images.Count; i++)
        {
            // setActiveStatus_and_Color assigns whole colours, green or yellow, whose alpha
            // replaces the fade set here, so reapply this after each status update to keep the
            // fade.
            list_minimap_images[i].color = new Color(list_minimap_images[i].color.r, list_minimap_images[i].color.g, list_minimap_images[i].color.b, alpha_percentage);
        }
    }
    /*----------------------SETTERS END----------------------------*/
}
