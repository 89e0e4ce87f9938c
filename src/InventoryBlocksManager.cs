/*
 * Drives a row of 16 inventory block slots, taken from the first 16 children of this object's
 * transform in child order. It fills the slots from the selected inventory group's block ints,
 * keeps a single selected slot, and applies rotate and flip edits to that slot. The selected
 * slot's index is written back to the group through ShipBuilderInventory, so the group can restore
 * it when it is selected again. Both selection methods and every edit call
 * getSelected_ShipBuilder_InventoryGroup, so a group must already be selected on
 * ShipBuilderInventory before they run.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryBlocksManager : MonoBehaviour
{
    /// <summary>
    /// Awake reads the ShipBuilderInventory from this canvas, so it must be assigned in the
    /// inspector before Awake runs.
    /// </summary>
    public Canvas canvas_ShipBuilder_Inventory;

    private ShipBuilderInventory shipBuilderInventory;
    private List<ShipBuilder_InventoryBlock> list_shipBuilder_InventoryBlock;

    private ShipBuilder_InventoryBlock selected_ShipBuilder_InventoryBlock;
    /// <summary>
    /// Position of the selected slot in the list. It stays 0 until a selection method runs, and the
    /// rotate and flip methods use it to write the edited block back to the same position.
    /// </summary>
    private int selected_ShipBuilder_InventoryBlock_index;

    private void Awake()
    {
        shipBuilderInventory = canvas_ShipBuilder_Inventory.transform.GetComponent<ShipBuilderInventory>();

        list_shipBuilder_InventoryBlock = new List<ShipBuilder_InventoryBlock>( );
        // The inclusive bound 15 gives 16 slots, so this object needs at least 16 children. Child
        // order decides which group entry each slot shows.
        for (int i = 0; i <= 15; i++)
        {
            list_shipBuilder_InventoryBlock.Add(this.transform.GetChild(i).GetComponent<ShipBuilder_InventoryBlock>());
        }
    }

    public void setBlocksFromSelectedGroup(ShipBuilder_InventoryGroup shipBuilder_InventoryGroup)
    {
        // Copies entries 0 through 15 of the group's list_shipBlockInts, so that list must hold at
        // least 16 values.
        for (int i=0; i<=15; i++)
        {
            list_shipBuilder_InventoryBlock[i].setInventoryBlockInt(shipBuilder_InventoryGroup.list_shipBlockInts[i], true);
        }
    }

    public void setSelectedInventoryBlock(ShipBuilder_InventoryBlock shipBuilder_InventoryBlock)
    {
        selected_ShipBuilder_InventoryBlock = shipBuilder_InventoryBlock;
        // The new block is marked first; the loop then skips it and deselects every other selected
        // slot. If the block is not in the list, the stored index and the group's last index keep
        // their old values.
        selected_ShipBuilder_InventoryBlock.setSelected(true);

        for (int i = 0; i < list_shipBuilder_InventoryBlock.Count; i++)
        {
            if (list_shipBuilder_InventoryBlock[i] == selected_ShipBuilder_InventoryBlock)
            {
                // Saved on the group so ShipBuilderInventory can reselect this slot when the group
                // is chosen again.
                shipBuilderInventory.getSelected_ShipBuilder_InventoryGroup().setLastInventoryBlockIndexSelected( i );
                selected_ShipBuilder_InventoryBlock_index = i;
                continue;
            }

            if (list_shipBuilder_InventoryBlock[i].getIsSelected())
            {
                list_shipBuilder_InventoryBlock[i].setSelected(false);
            }
        }
    }

    /// <summary>
    /// Same as setSelectedInventoryBlock but looks the slot up by position. An index outside 0 to
    /// 15 makes the List indexer throw ArgumentOutOfRangeException.
    /// </summary>
    public void setSelectedInventoryBlock_by_index(int index)
    {
        selected_ShipBuilder_InventoryBlock = list_shipBuilder_InventoryBlock[index];
        selected_ShipBuilder_InventoryBlock.setSelected(true);

        for (int i = 0; i < list_shipBuilder_InventoryBlock.Count; i++)
        {
            if (i == index)
            {
                shipBuilderInventory.getSelected_ShipBuilder_InventoryGroup().setLastInventoryBlockIndexSelected( i );
                selected_ShipBuilder_InventoryBlock_index = i;
                continue;
            }

            if (list_shipBuilder_InventoryBlock[i].getIsSelected())
            {
                list_shipBuilder_InventoryBlock[i].setSelected(false);
            }
        }
    }

    public void setNewShipBlockIntToIndex(int index, short newShipBlockInt)
    {
        // The group's stored value is updated first, then the slot's display, so the two stay in
        // step.
        shipBuilderInventory.getSelected_ShipBuilder_InventoryGroup().setNewShipBlockIntToIndex(index, newShipBlockInt);
        list_shipBuilder_InventoryBlock[index].setInventoryBlockInt( newShipBlockInt, false );
    }

    public void rotateSelectedBlockLeft()
    {
        // Works on whichever slot the selection methods last set. Left passes false to
        // rotateBlockInt and right passes true.
        short newShipBlockInt = ShipBuilder_StaticMethods.rotateBlockInt(selected_ShipBuilder_InventoryBlock.shipBlockInt, false);
        setNewShipBlockIntToIndex(selected_ShipBuilder_InventoryBlock_index, newShipBlockInt);
    }

    public void rotateSelectedBlockRight()
    {
        short newShipBlockInt = ShipBuilder_StaticMethods.rotateBlockInt(selected_ShipBuilder_InventoryBlock.shipBlockInt, true);
        setNewShipBlockIntToIndex(selected_ShipBuilder_InventoryBlock_index, newShipBlockInt);
    }

    public void flipSelectedBlockVertically()
    {
        // The flipped int replaces the slot's value through setNewShipBlockIntToIndex, the same
        // path the rotations use.
        short newShipBlockInt = ShipBuilder_StaticMethods.flipBlockIntVertical(selected_ShipBuilder_InventoryBlock.shipBlockInt);
        setNewShipBlockIntToIndex(selected_ShipBuilder_InventoryBlock_index, newShipBlockInt);
    }

    public void flipSelectedBlockHorizontally()
    {
        short newShipBlockInt = ShipBuilder_StaticMethods.flipBlockIntHorizontal(selected_ShipBuilder_InventoryBlock.shipBlockInt);
        setNewShipBlockIntToIndex(selected_ShipBuilder_InventoryBlock_index, newShipBlockInt);
    }

    public ShipBuilderInventory getShipBuilderInventory()
    {
        return shipBuilderInventory;
    }

    public ShipBuilder_InventoryBlock getSelected_ShipBuilder_InventoryBlock()
    {
        return selected_ShipBuilder_InventoryBlock;
    }
}
