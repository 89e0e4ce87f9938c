/*
 * Translates hangar input into ship builder actions: rotating and flipping the selected inventory
 * block, releasing pointer buttons on the building grid, and closing the ship selector on Escape.
 * Block handlers first check that the ship builder manager and its inventory exist, and the
 * key-based ones also skip while an input field is selected. Pointer handlers react only to
 * releases and forward them to the grid manager; releaseMouseInput sends both releases at once for
 * callers that must end clicks without a real button release.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Controls_ShipBuilder : MonoBehaviour
{
    /// <summary>
    /// Calls both release methods, each of which does nothing when the manager or the grid manager
    /// is absent.
    /// </summary>
    public void releaseMouseInput()
    {
        releasePointerLeftClicking();
        releasePointerRightClicking();
    }

    #region HANGAR_SCENE_CONTROLS
    public void OnHangar_Inventory_rotateLeft(InputValue inputValue)
    {
        if (inputValue.isPressed)
        {
            // Skipped while an input field is selected, so key presses meant for a text field do
            // not rotate the block.
            if (GameMaster.GM.getShipBuilderManager() != null && GameMaster.GM.getShipBuilderManager().getShipBuilderInventory() != null && !GameMaster.GM.getShipBuilderManager().getIsInputFieldSelected())
            {
                
                GameMaster.GM.getShipBuilderManager().getShipBuilderInventory().getInventoryBlocksManager().rotateSelectedBlockLeft();
            }
        }
        else
        {
            // stop
        }
    }
    public void OnHangar_Inventory_rotateRight(InputValue inputValue)
    {
        if (inputValue.isPressed)
        {
            if (GameMaster.GM.getShipBuilderManager() != null && GameMaster.GM.getShipBuilderManager().getShipBuilderInventory() != null && !GameMaster.GM.getShipBuilderManager().getIsInputFieldSelected())
            {
                
                GameMaster.GM.getShipBuilderManager().getShipBuilderInventory().getInventoryBlocksManager().rotateSelectedBlockRight();
            }
        }
        else
        {
            // nomethod, just stop
        }
    }
    public void OnHangar_Inventory_rotateWithScroll(InputValue inputValue)
    {
        // A positive scroll such as 120 rotates left and a negative one rotates right; 0, or a
        // value that rounds to 0, does nothing. Unlike the key handlers, this one does not check
        // for a selected input field.
        int val = System.Convert.ToInt32(inputValue.Get());

        if (val > 0)
        {

            if (GameMaster.GM.getShipBuilderManager() != null && GameMaster.GM.getShipBuilderManager().getShipBuilderInventory() != null)
            {
                GameMaster.GM.getShipBuilderManager().getShipBuilderInventory().getInventoryBlocksManager().rotateSelectedBlockLeft();
            }
        }
        else if (val < 0)
        {
            if (GameMaster.GM.getShipBuilderManager() != null && GameMaster.GM.getShipBuilderManager().getShipBuilderInventory() != null)
            {
                GameMaster.GM.getShipBuilderManager().getShipBuilderInventory().getInventoryBlocksManager().rotateSelectedBlockRight();
            }
        }
    }
    /// <summary>
    /// The flip handlers share the rotate handlers' guards and act once per press.
    /// </summary>
    public void OnHangar_Inventory_flipHorizontally(InputValue inputValue)
    {
        if (inputValue.isPressed)
        {
            if (GameMaster.GM.getShipBuilderManager() != null && GameMaster.GM.getShipBuilderManager().getShipBuilderInventory() != null && !GameMaster.GM.getShipBuilderManager().getIsInputFieldSelected())
            {
                GameMaster.GM.getShipBuilderManager().getShipBuilderInventory().getInventoryBlocksManager().flipSelectedBlockHorizontally();
            }
        }
        else
        {
            // nomethod, just stop
        }
    }
    public void OnHangar_Inventory_flipVertically(InputValue inputValue)
    {
        if (inputValue.isPressed)
        {
            if (GameMaster.GM.getShipBuilderManager() != null && GameMaster.GM.getShipBuilderManager().getShipBuilderInventory() != null && !GameMaster.GM.getShipBuilderManager().getIsInputFieldSelected())
            {
                GameMaster.GM.getShipBuilderManager().getShipBuilderInventory().getInventoryBlocksManager().flipSelectedBlockVertically();
            }
        }
        else
        {
            // nomethod, just stop
        }
    }

    public void OnHangar_PointerLeftClicking(InputValue inputValue)
    {
        // Presses are ignored here; only the release reaches the grid, through OnPointerLeftUp.
        if (!inputValue.isPressed)
        {
            releasePointerLeftClicking();
        }
    }
    public void releasePointerLeftClicking()
    {
        if (GameMaster.GM.getShipBuilderManager() != null && GameMaster.GM.getShipBuilderManager().getShipBuilder_BuildingGridManager() != null)
        {
            GameMaster.GM.getShipBuilderManager().getShipBuilder_BuildingGridManager().OnPointerLeftUp();
        }
    }

    public void OnHangar_PointerRightClicking(InputValue inputValue)
    {
        // Same as the left click: only a release is forwarded, to OnPointerRightUp.
        if (!inputValue.isPressed)
        {
            releasePointerRightClicking();
        }
    }
    public void releasePointerRightClicking()
    {
        if (GameMaster.GM.getShipBuilderManager() != null && GameMaster.GM.getShipBuilderManager().getShipBuilder_BuildingGridManager() != null)
        {
            GameMaster.GM.getShipBuilderManager().getShipBuilder_BuildingGridManager().OnPointerRightUp();
        }
    }

    public void OnHangar_EscapeButton(InputValue inputValue)
    {
        if (inputValue.isPressed)
        {
            // Passes null as the event argument; Escape has no other effect in the hangar.
            GameMaster.GM.getShipStorageManager().OnClick_CloseShipSelector(null);
        }
        else
        {
            // stop
        }
    }
    #endregion
}
