/*
 * Drives one weapon slot in the ship preview. It records which ship and which block of that ship
 * the slot stands for, and shows the assigned weapon icon, a destroyed overlay and a frame color.
 * setAssignedWeaponID and setDestroyed each end by calling setFrameColor, so after either setter
 * the frame matches the destroyed flag, the assigned weapon and the unsaved-change flag. Child
 * objects are found by index through the ShipSelector_iconObject_transformReference enum, so the
 * prefab's child order must match that enum.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipPreviewWeaponSlotData : MonoBehaviour
{
    public GameObject obj_button;
    public ulong selectedShipOwnerID;
    public ulong selectedShipID;
    /// <summary>
    /// These are the i and j indices of the weapon block in the ship's block array, as given to
    /// setButtonData.
    /// </summary>
    public short weaponBlockIndexInShipArray_i;
    public short weaponBlockIndexInShipArray_j;
    public short assigned_weaponID;
    public bool isDestroyed;

    /// <summary>
    /// setFrameColor reads this flag. Setting the field alone does not repaint the frame, so call
    /// setFrameColor afterwards.
    /// </summary>
    public bool isUnsavedWeaponIDDifferentFromOriginal;

    public void setButtonData(GameObject obj_button, ulong selectedShipOwnerID, ulong selectedShipID, short weaponBlockIndexInShipArray_i, short weaponBlockIndexInShipArray_j)
    {
        this.obj_button = obj_button;
        this.selectedShipOwnerID = selectedShipOwnerID;
        this.selectedShipID = selectedShipID;
        this.weaponBlockIndexInShipArray_i = weaponBlockIndexInShipArray_i;
        this.weaponBlockIndexInShipArray_j = weaponBlockIndexInShipArray_j;

        // Every newly bound slot starts undamaged, which also hides the destroyed overlay and
        // repaints the frame.
        setDestroyed(false);
    }

    public void setDestroyed(bool isDestroyed)
    {
        this.isDestroyed = isDestroyed;
        
        if(isDestroyed)
        {
            transform.GetChild((int)ShipSelector_iconObject_transformReference.shipPreview_weaponSlot_overlay_image__destroyed_overlay).GetComponent<Image>().enabled = true;
        }
        else
        {
            transform.GetChild((int)ShipSelector_iconObject_transformReference.shipPreview_weaponSlot_overlay_image__destroyed_overlay).GetComponent<Image>().enabled = false;
        }

        setFrameColor();
    }

    public void setAssignedWeaponID(short assigned_weaponID)
    { 
        // The field starts at the default 0, so assigning 0 to a fresh slot returns here without
        // touching the icon, the background or the frame.
        if (this.assigned_weaponID == assigned_weaponID)
        {
            // no change, no need to update
            return;
        }

        this.assigned_weaponID = assigned_weaponID;

        // The no-weapon ID hides the icon and uses the empty-slot background color. Any other ID
        // shows that weapon's icon on the normal background.
        if (assigned_weaponID == (ushort)ItemList_ID.W0_InsufficientPartsToBuildWeapon)
        {
            
            transform.GetChild((int)ShipSelector_iconObject_transformReference.shipPreview_weaponSlot_weaponIcon).transform.GetComponent<Image>().enabled = false;
            transform.GetComponent<Image>().color = StaticColorVariables.color_button_shipSelector_weaponSlot_weaponIcon_background_noWeapon;
        }
        else
        {
            transform.GetChild((int)ShipSelector_iconObject_transformReference.shipPreview_weaponSlot_weaponIcon).transform.GetComponent<Image>().enabled = true;
            transform.GetChild((int)ShipSelector_iconObject_transformReference.shipPreview_weaponSlot_weaponIcon).transform.GetComponent<Image>().sprite = GameMaster.GM.getWeaponIcon_byWeaponID(assigned_weaponID);
            transform.GetComponent<Image>().color = StaticColorVariables.color_button_shipSelector_weaponSlot_weaponIcon_background;
        }

        setFrameColor();
    }

    /// <summary>
    /// Picks the color in priority order. Destroyed wins over everything; next, an empty slot or an
    /// unsaved change gets the no-weapon frame color; otherwise the normal frame color is used.
    /// </summary>
    public void setFrameColor()
    {
        if(isDestroyed)
        {
            transform.GetChild((int)ShipSelector_iconObject_transformReference.shipPreview_weaponSlot_frame).transform.GetComponent<Image>().color = StaticColorVariables.color_button_shipSelector_weaponInInventory_weaponIcon_frame_noWeaponsAvailable;
            return;
        }


        // An unsaved change shares the empty-slot frame color, so the two cases look the same on
        // screen.
        if (assigned_weaponID == (ushort)ItemList_ID.W0_InsufficientPartsToBuildWeapon || isUnsavedWeaponIDDifferentFromOriginal)
        {
            transform.GetChild((int)ShipSelector_iconObject_transformReference.shipPreview_weaponSlot_frame).transform.GetComponent<Image>().color = StaticColorVariables.color_button_shipSelector_weaponSlot_weaponIcon_frame_noWeapon;
        }
        else
        {
            transform.GetChild((int)ShipSelector_iconObject_transformReference.shipPreview_weaponSlot_frame).transform.GetComponent<Image>().color = StaticColorVariables.color_button_shipSelector_weaponSlot_weaponIcon_frame;
        }
    }

    /// <summary>
    /// Paints the no-weapon frame color without checking any state. The next setFrameColor call,
    /// for example from either setter, replaces it.
    /// </summary>
    public void setFrameColor_Yellow()
    {
        transform.GetChild((int)ShipSelector_iconObject_transformReference.shipPreview_weaponSlot_frame).transform.GetComponent<Image>().color = StaticColorVariables.color_button_shipSelector_weaponSlot_weaponIcon_frame_noWeapon;
    }
}
