/*
 * Drives one category tab of the ship builder inventory, such as walls, thrusters or weapons.
 * Awake caches the ShipBuilderInventory from the assigned canvas and the tab's four child images,
 * then picks the group icon and the tooltip keys from inventoryGroupNumber. In Start the
 * NormalBlock tab asks the inventory to select it, which makes it the default group. Hover and
 * selection recolor the tab in the same way as the block cells, and clicks are passed to
 * ShipBuilderInventory. The tab also holds its group's packed block values and remembers the last
 * chosen block index for the inventory to read back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShipBuilder_InventoryGroup : MonoBehaviour {

    /// <summary>
    /// Must be assigned in the inspector; Awake reads ShipBuilderInventory from it before anything
    /// else can run.
    /// </summary>
    public Canvas canvas_ShipBuilder_Inventory;
    private ShipBuilderInventory shipBuilderInventory;
    public bool isDisabled;
    /// <summary>
    /// Chooses both the icon block and the tooltip keys; a type with no matching branch leaves the
    /// icon empty and the strings null.
    /// </summary>
    public InventoryGroupType inventoryGroupNumber;
    /// <summary>
    /// Serialized so it shows in the inspector; written and read only through the setter and getter
    /// below.
    /// </summary>
    [SerializeField] private int lastInventoryBlockIndexSelected = 0;
    private bool isSelected;
    private bool isHovered;
    
    //description
    private string string_title_key;
    private string string_description_key;
    private List<ShipBuilder_InventoryBlock> list_shipBuilder_InventoryBlocks;
    private ShipBuilder_InventoryBlock selected_shipBuilder_InventoryBlock;

    //visualisation elements
    private Image image_background1;
    private Image image_background2;
    private Image image_frame;
    private Image image_icon;

    /// <summary>
    /// Entries are replaced in place by setNewShipBlockIntToIndex; the list is never resized in
    /// this file.
    /// </summary>
    public List<short> list_shipBlockInts; //all blocks of the group

    void Awake() {
        list_shipBuilder_InventoryBlocks = new List<ShipBuilder_InventoryBlock>();
        shipBuilderInventory = canvas_ShipBuilder_Inventory.transform.GetComponent<ShipBuilderInventory>();

        // The images must be cached before setGroupIcon runs, because it returns early when
        // image_icon is null.
        image_background1 = transform.GetChild(0).GetComponent<Image>();
        image_background2 = transform.GetChild(1).GetComponent<Image>();
        image_frame = transform.GetChild(2).GetComponent<Image>();
        image_icon = transform.GetChild(3).GetComponent<Image>();

        // For any group that maps to a block, this reads GameMaster.GM and its texture manager
        // directly, so both must exist before this Awake runs.
        setGroupIcon();
        setDescriptionStrings();
    }
    void Start() {
        // Start runs after every Awake, so the disabled colors replace whatever the tab showed
        // before.
        if (isDisabled) {
            setState_Disabled();
        } else {
        }

        // The NormalBlock tab selects itself at startup.
        if (inventoryGroupNumber == InventoryGroupType.NormalBlock) {
            shipBuilderInventory.setSelected_ShipBuilder_InventoryGroup(this);
        }
    }

    /// <summary>
    /// The index must already exist in list_shipBlockInts; an index outside it throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void setNewShipBlockIntToIndex(int index, short newShipBlockInt) {
        list_shipBlockInts[index] = newShipBlockInt;
    }

    void Update() {
    }

    public void OnPointerEnter() {
        setHovered(true);
        // Groups have no stats of their own, so hp, weight and thruster power are passed as null.
        shipBuilderInventory.getBlockInfoTextObject().setPointerEnterInventoryBlock(string_title_key, string_description_key, null, null, null);
    }
    public void OnPointerExit() {
        setHovered(false);
        shipBuilderInventory.getBlockInfoTextObject().setPointerExitInventoryBlock();
    }
    /// <summary>
    /// No isDisabled check here; a disabled tab still reaches the inventory, and its own
    /// setSelected then returns without changing it.
    /// </summary>
    public void OnPointerClick() {
        shipBuilderInventory.setSelected_ShipBuilder_InventoryGroup(this);
    }

    public void setHovered(bool isHovered) {
        if (isDisabled) return;
        this.isHovered = isHovered;
        if (isSelected) return;
        if (isHovered) {
            setState_Hovered();
        } else {
            setState_Normal();
        }
    }

    /// <summary>
    /// Disabled tabs keep their disabled colors; when deselected, the stored hover flag decides
    /// between hovered and normal.
    /// </summary>
    public void setSelected(bool isSelected) {
        if (isDisabled) return;
        this.isSelected = isSelected;
        if (isSelected) {
            setState_Selected();
        } else {
            if (isHovered) {
                setState_Hovered();
            } else {
                setState_Normal();
            }
        }
    }

    /// <summary>
    /// Each non-disabled setter returns early on a disabled tab, so only setState_Disabled can
    /// paint it.
    /// </summary>
    public void setState_Normal() {
        if (isDisabled) return;
        image_background2.color = StaticColorVariables.color_shipBuilder_inventoryGroup_background_normal;
        image_frame.color = StaticColorVariables.color_shipBuilder_inventoryGroup_frame_normal;
    }
    public void setState_Hovered() {
        if (isDisabled) return;
        image_background2.color = StaticColorVariables.color_shipBuilder_inventoryGroup_background_hovered;
        image_frame.color = StaticColorVariables.color_shipBuilder_inventoryGroup_frame_hovered;
    }
    public void setState_Selected() {
        if (isDisabled) return;
        image_background2.color = StaticColorVariables.color_shipBuilder_inventoryGroup_background_selected;
        image_frame.color = StaticColorVariables.color_shipBuilder_inventoryGroup_frame_selected;
    }
    public void setState_Disabled() {
        image_background2.color = StaticColorVariables.color_shipBuilder_inventoryGroup_background_disabled;
        image_frame.color = StaticColorVariables.color_shipBuilder_inventoryGroup_frame_disabled;
    }

    public bool getIsSelected() {
        return isSelected;
    }

    public void setLastInventoryBlockIndexSelected(int index) {
        lastInventoryBlockIndexSelected = index;
    }
    public int getLastInventoryBlockIndexSelected() {
        return lastInventoryBlockIndexSelected;
    }

    /// <summary>
    /// Maps the group to one representative block and draws its sprite. Shield generators and the
    /// engine ask for the editor variant of their sprite.
    /// </summary>
    public void setGroupIcon() {
        bool useEditorVariant = false;
        pelverio.ENUM_ShipBlockID block = pelverio.ENUM_ShipBlockID.Empty;

        if (inventoryGroupNumber == InventoryGroupType.NormalBlock) {
            block = pelverio.ENUM_ShipBlockID.Regular_Square;
        } else if (inventoryGroupNumber == InventoryGroupType.ArmoredBlock) {
            block = pelverio.ENUM_ShipBlockID.Armored_Square;
        } else if (inventoryGroupNumber == InventoryGroupType.Thrusters) {
            block = pelverio.ENUM_ShipBlockID.SmallThruster;
        } else if (inventoryGroupNumber == InventoryGroupType.Weapons) {
            block = pelverio.ENUM_ShipBlockID.WeaponSlot_TopMounted_TopLeft_Main;
        } else if (inventoryGroupNumber == InventoryGroupType.ShieldGenerators) {
            block = pelverio.ENUM_ShipBlockID.ShieldGenerator_TopLeft_Main;
            useEditorVariant = true;
        } else if (inventoryGroupNumber == InventoryGroupType.Engine) {
            block = pelverio.ENUM_ShipBlockID.BigEngine_TopLeft_Main;
            useEditorVariant = true;
        }

        if (image_icon == null) {
            return;
        }

        // With no block, the sprite is cleared and any flip is removed; image_icon.enabled is left
        // as it was.
        if (block == pelverio.ENUM_ShipBlockID.Empty) {
            image_icon.sprite = null;
            // Clear any flip while keeping the magnitude of the icon's scale.
            RectTransform iconRect = image_icon.rectTransform;
            Vector3 shipBuilderScale = iconRect.localScale;
            iconRect.localScale = new Vector3(Mathf.Abs(shipBuilderScale.x), Mathf.Abs(shipBuilderScale.y), shipBuilderScale.z);
        } else {
            pelverio.SpacecraftTexture_Manager textureManager = GameMaster.GM.Get_SpacecraftTexture_Manager();
            pelverio.SpacecraftTextureResolver textureResolver = textureManager.Get_SpacecraftTextureResolver();
            // Packs the block ID with 0 as its second component, so the icon is drawn with no
            // rotation and no damage.
            short packedBlock = BlockSettings.Compose(block, 0);
            ENUM_ShipFixture_DamagedState damagedState = ENUM_ShipFixture_DamagedState.No_Damage;
            bool upIsXPlus = true;
            pelverio.STRUCT_SpacecraftSpriteSelection selection = textureResolver.GetSpriteSelectionForShipCell(packedBlock, damagedState, 0, 0, 0, upIsXPlus, useEditorVariant);

            image_icon.sprite = selection.Sprite;
            // The icon is hidden when the resolver returns no sprite, so an empty image does not
            // show.
            image_icon.enabled = selection.Sprite != null;
            image_icon.preserveAspect = true;

            // Apply the sprite's flip to the magnitude of the icon's scale.
            RectTransform iconRect = image_icon.rectTransform;
            // The flip is applied to the absolute scale so repeated calls do not stack; a scale of
            // (-1, 1, 1) with FlipX false becomes (1, 1, 1).
            Vector3 shipBuilderScale = iconRect.localScale;
            float absShipBuilderX = Mathf.Abs(shipBuilderScale.x);
            float absShipBuilderY = Mathf.Abs(shipBuilderScale.y);
            float shipBuilderNewX = selection.FlipX ? -absShipBuilderX : absShipBuilderX;
            float shipBuilderNewY = selection.FlipY ? -absShipBuilderY : absShipBuilderY;
            iconRect.localScale = new Vector3(shipBuilderNewX, shipBuilderNewY, shipBuilderScale.z);
        }
    }

    /// <summary>
    /// Sets both title and description keys for each group type; a type with no branch keeps its
    /// previous keys.
    /// </summary>
    public void setDescriptionStrings() {
        if (inventoryGroupNumber == InventoryGroupType.NormalBlock) {
            string_title_key = StringSettings.SHIPBUILDER_INVENTORY_GROUP_REGULAR_WALLS_TITLE;
            string_description_key = StringSettings.SHIPBUILDER_INVENTORY_GROUP_REGULAR_WALLS_DESCRIPTION;
        }else if (inventoryGroupNumber == InventoryGroupType.ArmoredBlock) {
            string_title_key = StringSettings.SHIPBUILDER_INVENTORY_GROUP_ARMORED_WALLS_TITLE;
            string_description_key = StringSettings.SHIPBUILDER_INVENTORY_GROUP_ARMORED_WALLS_DESCRIPTION;
        }else if (inventoryGroupNumber == InventoryGroupType.Thrusters) {
            string_title_key = StringSettings.SHIPBUILDER_INVENTORY_GROUP_THRUSTERS_TITLE;
            string_description_key = StringSettings.SHIPBUILDER_INVENTORY_GROUP_THRUSTERS_DESCRIPTION;
        }else if (inventoryGroupNumber == InventoryGroupType.Weapons) {
            string_title_key = StringSettings.SHIPBUILDER_INVENTORY_GROUP_WEAPONS_TITLE;
            string_description_key = StringSettings.SHIPBUILDER_INVENTORY_GROUP_WEAPONS_DESCRIPTION;
        }else if (inventoryGroupNumber == InventoryGroupType.ShieldGenerators) {
            string_title_key = StringSettings.SHIPBUILDER_INVENTORY_GROUP_SHIELD_GENERATOR_TITLE;
            string_description_key = StringSettings.SHIPBUILDER_INVENTORY_GROUP_SHIELD_GENERATOR_DESCRIPTION;
        } else if (inventoryGroupNumber == InventoryGroupType.Engine) {
            string_title_key = StringSettings.SHIPBUILDER_INVENTORY_GROUP_ENGINE_TITLE;
            string_description_key = StringSettings.SHIPBUILDER_INVENTORY_GROUP_ENGINE_DESCRIPTION;
        }
    }
}
