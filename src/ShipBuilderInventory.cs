/*
 * Holds the inventory groups and coordinates group selection. Selecting a group marks it selected
 * and deselects the others. It then refills InventoryBlocksManager's 16 slots from the group,
 * restores the group's last selected block, and moves the selection outline. Once the building
 * grid exists, it also refreshes the grid's mirroring tools and placement preventers. The button
 * handlers forward to InventoryBlocksManager, and the accessors let other builder components reach
 * the shared inventory objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShipBuilderInventory : MonoBehaviour
{
    private ShipBuilderManager shipBuilderManager;
    [SerializeField] private List<ShipBuilder_InventoryGroup> list_ShipBuilder_InventoryGroups;
    [SerializeField] private ShipBuilder_Inventory_SelectedGroupOutlines shipBuilder_Inventory_SelectedGroupOutlines;
    [SerializeField] private InventoryBlocksManager inventoryBlocksManager;
    [SerializeField] private ShipBuilder_BlockInfoTextObject blockInfoTextObject;
    [SerializeField] private RectTransform rt_inventoryGroupButtons;
    [SerializeField] private RectTransform rt_inventoryBlocksButtons;
    private ShipBuilder_InventoryGroup selected_ShipBuilder_InventoryGroup;

    private void Awake()
    {
        // Searches this object and its ancestors. It may find nothing, which is why the grid
        // refresh below checks for null.
        shipBuilderManager = transform.GetComponentInParent<ShipBuilderManager>();
    }

    public void setSelected_ShipBuilder_InventoryGroup(ShipBuilder_InventoryGroup selected_ShipBuilder_InventoryGroup)
    {
        // Must be assigned before the block calls below, because
        // setSelectedInventoryBlock_by_index reads this field back through
        // getSelected_ShipBuilder_InventoryGroup.
        this.selected_ShipBuilder_InventoryGroup = selected_ShipBuilder_InventoryGroup;
        selected_ShipBuilder_InventoryGroup.setSelected(true);

        // Deselects every other group that reports itself selected, leaving the new one as the
        // only selected group in the list.
        for (int i = 0; i < list_ShipBuilder_InventoryGroups.Count; i++)
        {
            if (list_ShipBuilder_InventoryGroups[i] == selected_ShipBuilder_InventoryGroup)
            {
                continue;
            }

            if (list_ShipBuilder_InventoryGroups[i].getIsSelected())
            {
                list_ShipBuilder_InventoryGroups[i].setSelected(false);
            }
        }

        // Slots are filled before the block selection runs, so the restored selection lands on the
        // new group's contents.
        inventoryBlocksManager.setBlocksFromSelectedGroup(selected_ShipBuilder_InventoryGroup);
        // Restores the index that InventoryBlocksManager saved on this group the last time one of
        // its blocks was selected.
        inventoryBlocksManager.setSelectedInventoryBlock_by_index(selected_ShipBuilder_InventoryGroup.getLastInventoryBlockIndexSelected());

        shipBuilder_Inventory_SelectedGroupOutlines.setSelectedGroup(selected_ShipBuilder_InventoryGroup);

        // when selected new inventory group, update grid mirroring and placed blocks builder preventers,
        // because certain builder blocks are not to be mirrored (engines, weapons, etc)
        if (shipBuilderManager != null && shipBuilderManager.getShipBuilder_BuildingGridManager() != null
            && shipBuilderManager.getShipBuilder_BuildingGridManager().hasCreatedGrid)
        {
            shipBuilderManager.getShipBuilder_BuildingGridManager().updateIsGridMirroringToolsActivated();
            shipBuilderManager.getShipBuilder_BuildingGridManager().updatePlacedBlocks_BuilderPreventers();
        }
    }

    /// <summary>
    /// These button handlers act on the block InventoryBlocksManager currently has selected.
    /// </summary>
    public void OnClick_RotateLeft()
    {
        inventoryBlocksManager.rotateSelectedBlockLeft();
    }
    public void OnClick_RotateRight()
    {
        inventoryBlocksManager.rotateSelectedBlockRight();
    }
    public void OnClick_FlipHorizontally()
    {
        inventoryBlocksManager.flipSelectedBlockVertically();
    }
    public void OnClick_FlipVertically()
    {
        inventoryBlocksManager.flipSelectedBlockHorizontally();
    }

    public List<ShipBuilder_InventoryGroup> getList_ShipBuilder_InventoryGroups()
    {
        return list_ShipBuilder_InventoryGroups;
    }

    public InventoryBlocksManager getInventoryBlocksManager()
    {
        return inventoryBlocksManager;
    }

    public ShipBuilder_InventoryGroup getSelected_ShipBuilder_InventoryGroup()
    {
        return selected_ShipBuilder_InventoryGroup;
    }

    public ShipBuilder_BlockInfoTextObject getBlockInfoTextObject()
    {
        return blockInfoTextObject;
    }

    public ShipBuilderManager getShipBuilderManager()
    {
        return shipBuilderManager;
    }

    /// <summary>
    /// Returns true only when the selected group is Thrusters, Weapons or ShieldGenerators. A group
    /// must already be selected, because the field is read through
    /// getSelected_ShipBuilder_InventoryGroup.
    /// </summary>
    public bool doesSelectedBlockGroupHaveSpecialTileOccupiers()
    {
        if (getSelected_ShipBuilder_InventoryGroup().inventoryGroupNumber == InventoryGroupType.Thrusters ||
            getSelected_ShipBuilder_InventoryGroup().inventoryGroupNumber == InventoryGroupType.Weapons ||
            getSelected_ShipBuilder_InventoryGroup().inventoryGroupNumber == InventoryGroupType.ShieldGenerators)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
