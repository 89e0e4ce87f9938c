/*
 * Places eight thin Image strips that outline the selected inventory group tab and the blocks area
 * beside it, joined into one border. Awake derives the fixed edges from hard-coded sizes and
 * colors the strips. setSelectedGroup then places the blocks area's top, bottom and right edges,
 * the tab's left, top and bottom edges, and two left-edge pieces of the blocks area that run from
 * the tab's top and bottom toward the area's ends, leaving an opening where the tab joins. The
 * group's localPosition is used as is, so the outlines and the group tabs must share a coordinate
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipBuilder_Inventory_SelectedGroupOutlines : MonoBehaviour {

    //reference to images
    [SerializeField] private RectTransform outline_selectedGroup_left;
    [SerializeField] private RectTransform outline_selectedGroup_top;
    [SerializeField] private RectTransform outline_selectedGroup_bottom;
    [SerializeField] private RectTransform outline_blocksArea_left_top;
    [SerializeField] private RectTransform outline_blocksArea_left_bottom;
    [SerializeField] private RectTransform outline_blocksArea_top;
    [SerializeField] private RectTransform outline_blocksArea_bottom;
    [SerializeField] private RectTransform outline_blocksArea_right;

    //max size and position of outlines
    private float outline_thickness = 2;
    private float inventoryGroup_size = 66;
    private float inventoryGroup_borderSpace = 4;
    private float inventoryBlocksArea_height = 542;
    private float inventoryBlocksArea_width = 134;

    //variable
    private float positionX_selectedGroupLeft;
    private float positionX_blocksAreaLeft;
    private float positionX_blocksAreaRight;
    private float positionY_blocksAreaTop;
    private float positionY_blocksAreaBottom;

    private void Awake() {
        // With the fixed sizes, the left edge is at x = -4, the blocks area left at 66 + 4 = 70,
        // its right at 70 + 134 + 8 = 212, and its top and bottom at y = 275 and -275.
        positionX_selectedGroupLeft = -inventoryGroup_borderSpace;
        positionX_blocksAreaLeft = inventoryGroup_size + inventoryGroup_borderSpace;
        positionX_blocksAreaRight = positionX_blocksAreaLeft + inventoryBlocksArea_width + (inventoryGroup_borderSpace*2);
        positionY_blocksAreaTop = (inventoryBlocksArea_height/2) + inventoryGroup_borderSpace;
        positionY_blocksAreaBottom = -((inventoryBlocksArea_height/2) + inventoryGroup_borderSpace);

        setOutlineColor(StaticColorVariables.color_shipBuilder_inventoryGroup_outline);
    }

    public void setOutlineColor(Color color) {
        outline_selectedGroup_left.GetComponent<Image>().color = color;
        outline_selectedGroup_top.GetComponent<Image>().color = color;
        outline_selectedGroup_bottom.GetComponent<Image>().color = color;
        outline_blocksArea_left_top.GetComponent<Image>().color = color;
        outline_blocksArea_left_bottom.GetComponent<Image>().color = color;
        outline_blocksArea_top.GetComponent<Image>().color = color;
        outline_blocksArea_bottom.GetComponent<Image>().color = color;
        outline_blocksArea_right.GetComponent<Image>().color = color;
    }
    
    public void setSelectedGroup(ShipBuilder_InventoryGroup shipBuilder_InventoryGroup) {
        updateBlocksAreaOutlinePositions();
        updateSelectedGroupOutlinePositions(shipBuilder_InventoryGroup);
    }
    
    public void updateSelectedGroupOutlinePositions(ShipBuilder_InventoryGroup shipBuilder_InventoryGroup) {
        outline_selectedGroup_left.localPosition = new Vector3(positionX_selectedGroupLeft, shipBuilder_InventoryGroup.transform.localPosition.y, 0);
        // The height is the tab plus both gaps minus one thickness: 66 + 8 - 2 = 72.
        outline_selectedGroup_left.sizeDelta = new Vector2(outline_thickness, (inventoryGroup_size + inventoryGroup_borderSpace*2) - outline_thickness);

        // For a tab at x = 0 and y = 100, the top strip sits at (32, 137) and is 66 + 8 = 74 wide.
        outline_selectedGroup_top.localPosition = new Vector3(shipBuilder_InventoryGroup.transform.localPosition.x + (inventoryGroup_size/2) - (outline_thickness/2), shipBuilder_InventoryGroup.transform.localPosition.y + ((inventoryGroup_size/2) + inventoryGroup_borderSpace), 0);
        outline_selectedGroup_top.sizeDelta = new Vector2(inventoryGroup_size + inventoryGroup_borderSpace*2, outline_thickness);

        outline_selectedGroup_bottom.localPosition = new Vector3(shipBuilder_InventoryGroup.transform.localPosition.x + (inventoryGroup_size/2) - (outline_thickness/2), shipBuilder_InventoryGroup.transform.localPosition.y - ((inventoryGroup_size/2) + inventoryGroup_borderSpace), 0);
        outline_selectedGroup_bottom.sizeDelta = new Vector2(inventoryGroup_size + inventoryGroup_borderSpace*2, outline_thickness);

        outline_blocksArea_left_top.localPosition = new Vector3(positionX_blocksAreaLeft, shipBuilder_InventoryGroup.transform.localPosition.y + ((inventoryGroup_size/2) + inventoryGroup_borderSpace) - (outline_thickness/2), 0);
        // The height is measured from the localPosition just assigned: for a tab at y = 100, the
        // strip sits at y = 136 and is 275 - 136 + 1 = 140 tall.
        outline_blocksArea_left_top.sizeDelta = new Vector2(outline_thickness, positionY_blocksAreaTop - outline_blocksArea_left_top.localPosition.y + (outline_thickness/2));

        outline_blocksArea_left_bottom.localPosition = new Vector3(positionX_blocksAreaLeft, shipBuilder_InventoryGroup.transform.localPosition.y - ((inventoryGroup_size/2) + inventoryGroup_borderSpace) + (outline_thickness/2), 0);
        // For a tab at y = 100, the strip sits at y = 64 and is 275 + 64 + 1 = 240 tall.
        outline_blocksArea_left_bottom.sizeDelta = new Vector2(outline_thickness, (-positionY_blocksAreaBottom + outline_blocksArea_left_bottom.localPosition.y) + (outline_thickness/2));
    }

    public void updateBlocksAreaOutlinePositions() {
        // Centred over the blocks area at x = 70 + 67 + 4 = 141, and 134 + 8 - 2 = 140 wide.
        outline_blocksArea_top.localPosition = new Vector3(positionX_blocksAreaLeft + (inventoryBlocksArea_width/2) + inventoryGroup_borderSpace, positionY_blocksAreaTop, 0);
        outline_blocksArea_top.sizeDelta = new Vector2(inventoryBlocksArea_width + (inventoryGroup_borderSpace*2) - outline_thickness, outline_thickness);

        outline_blocksArea_bottom.localPosition = new Vector3(positionX_blocksAreaLeft + (inventoryBlocksArea_width/2) + inventoryGroup_borderSpace, positionY_blocksAreaBottom, 0);
        outline_blocksArea_bottom.sizeDelta = new Vector2(inventoryBlocksArea_width + (inventoryGroup_borderSpace*2) - outline_thickness, outline_thickness);

        outline_blocksArea_right.localPosition = new Vector3(positionX_blocksAreaRight, 0, 0);
        // The right edge spans the full height plus both gaps and one thickness: 542 + 8 + 2 =
        // 552.
        outline_blocksArea_right.sizeDelta = new Vector2(outline_thickness, inventoryBlocksArea_height + (inventoryGroup_borderSpace*2) + outline_thickness);
    }
}
