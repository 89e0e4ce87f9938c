/*
 * Drives one cell of the ship builder's block palette. setInventoryBlockInt stores a packed block
 * value: 0 disables the cell, and any other value gets an icon sprite from the texture resolver, a
 * rotation from its last digit and, when asked, tooltip strings derived from the value divided by
 * ten. Pointer events feed hover and selection flags that recolor the cell, with priority
 * disabled, then selected, then hovered, then normal. Clicks are passed to the parent
 * InventoryBlocksManager. The resolver is fetched in Start, so a value set before Start is shown
 * without a sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Mirror;
using Steamworks;

public class ShipBuilder_InventoryBlock : MonoBehaviour {

    /// <summary>
    /// Taken from the parent transform in Awake; it is the route to the selection logic and to the
    /// shared block info text object.
    /// </summary>
    private InventoryBlocksManager inventoryBlocksManager;
    public bool isDisabled;
    /// <summary>
    /// The tens and above (shipBlockInt/10) give the block type and the last digit gives the
    /// direction, so 123 is type 12 facing direction 3. A value of 0 marks an empty, disabled cell.
    /// </summary>
    public short shipBlockInt;
    /// <summary>
    /// Both flags are only written while the cell is enabled; setDisabled(false) reads them to
    /// restore the right colors.
    /// </summary>
    private bool isSelected;
    private bool isHovered;

    //description strings
    private string string_title_key;
    private string string_description_key;
    private string string_hp;
    private string string_weight;
    private string string_thrusterPower;

    /// <summary>
    /// Any inspector assignments are overwritten in Awake by the first four children.
    /// </summary>
    [SerializeField] private Image image_background1;
    [SerializeField] private Image image_background2;
    [SerializeField] private Image image_frame;
    [SerializeField] private Image image_icon;
    private pelverio.SpacecraftTextureResolver spacecraftTextureResolver;

    //called at start of game
    void Awake() {
        inventoryBlocksManager = transform.parent.GetComponent<InventoryBlocksManager>();

        // The prefab must keep its children in this order: background1, background2, frame, icon.
        // Only background2 and the frame are recolored by the state setters.
        image_background1 = transform.GetChild(0).GetComponent<Image>();
        image_background2 = transform.GetChild(1).GetComponent<Image>();
        image_frame = transform.GetChild(2).GetComponent<Image>();
        image_icon = transform.GetChild(3).GetComponent<Image>();
    }

    void Start() {
        // Looked up once; if GameMaster or its texture manager is missing at this point, the cell
        // keeps drawing without sprites.
        spacecraftTextureResolver = GetResolverOrNull();
    }

    // Returns null when there is no GameMaster or no texture manager yet,
    // in which case the inventory cell is rendered without an icon sprite.
    private pelverio.SpacecraftTextureResolver GetResolverOrNull() {
        if (GameMaster.GM == null) {
            return null;
        }
        pelverio.SpacecraftTexture_Manager textureManager = GameMaster.GM.Get_SpacecraftTexture_Manager();
        if (textureManager == null) {
            return null;
        }
        return textureManager.Get_SpacecraftTextureResolver();
    }

    /// <summary>
    /// Applies a new packed value to the cell: disable for 0, otherwise enable, draw and orient the
    /// icon, notify the builder manager if this cell is selected, and rebuild the tooltip strings
    /// only when hasAlsoSetNewInventoryGroup is true.
    /// </summary>
    public void setInventoryBlockInt(short shipBlockInt, bool hasAlsoSetNewInventoryGroup) {
        this.shipBlockInt = shipBlockInt;

        if (shipBlockInt == 0) {
            setDisabled(true);
        } else {
            setDisabled(false);
            // When the resolver is missing or not built yet, the sprite is cleared and the flips
            // are reset, but the direction rotation is still applied.
            if (spacecraftTextureResolver != null && spacecraftTextureResolver.GetIsBuilt()) {
                bool upIsXPlus = true;
                bool leftIsYPlus = true;
                // Asks for the undamaged sprite from variant column 0 with both axis flags fixed
                // to true; the returned flips are applied to the icon's scale.
                pelverio.STRUCT_SpacecraftSpriteSelection selection = spacecraftTextureResolver.GetSpriteSelectionForBlock_StaticVariantColumn(shipBlockInt, ENUM_ShipFixture_DamagedState.No_Damage, 0, upIsXPlus, leftIsYPlus);
                image_icon.sprite = selection.Sprite;
                ApplyRotationAndFlip(shipBlockInt, selection.FlipX, selection.FlipY);
            } else {
                image_icon.sprite = null;
                ApplyRotationAndFlip(shipBlockInt, false, false);
            }

            // A selected cell whose value changes must tell the builder manager, so that the block
            // being placed follows the new value.
            if (getIsSelected()) {
                inventoryBlocksManager.getShipBuilderInventory().getShipBuilderManager().inventorySelectedBlockInt_changed();
            }
            if (hasAlsoSetNewInventoryGroup) {
                setDescriptionStrings();
            }
        }
    }

    // The trailing direction digit (shipBlockInt % 10) sets the icon's
    // rotation; a flipped sprite negates the icon's scale on that axis.
    private void ApplyRotationAndFlip(short shipBlockInt, bool flipX, bool flipY) {
        // The last decimal digit is the direction. Digits 0 to 3 set an absolute Z rotation; any
        // other digit leaves the previous rotation in place.
        byte inventoryDirection = (byte)(shipBlockInt % 10);
        if (inventoryDirection == 0) image_icon.transform.eulerAngles = new Vector3(0, 0, 0);
        // Direction 1 gives 270 and direction 3 gives 90, so each step turns the icon a quarter
        // turn clockwise on screen.
        if (inventoryDirection == 1) image_icon.transform.eulerAngles = new Vector3(0, 0, 270);
        if (inventoryDirection == 2) image_icon.transform.eulerAngles = new Vector3(0, 0, 180);
        if (inventoryDirection == 3) image_icon.transform.eulerAngles = new Vector3(0, 0, 90);

        // Flip is applied to the absolute scale on every refresh so a previous
        // block's flip state does not carry over.
        Vector3 currentScale = image_icon.transform.localScale;
        float absX = Mathf.Abs(currentScale.x);
        float absY = Mathf.Abs(currentScale.y);
        float newX = flipX ? -absX : absX;
        float newY = flipY ? -absY : absY;
        image_icon.transform.localScale = new Vector3(newX, newY, currentScale.z);
    }

    /// <summary>
    /// Hover is recorded even while the cell is selected, but the selected colors win;
    /// setSelected(false) later falls back to hovered or normal from this flag.
    /// </summary>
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
    /// The info text is only updated for enabled cells, so pointing at an empty cell leaves the
    /// tooltip as it was.
    /// </summary>
    public void OnPointerEnter() {
        setHovered(true);
        if (!isDisabled) {
            inventoryBlocksManager.getShipBuilderInventory().getBlockInfoTextObject().setPointerEnterInventoryBlock(string_title_key, string_description_key, string_hp, string_weight, string_thrusterPower);
        }
    }

    public void OnPointerExit() {
        setHovered(false);
        if (!isDisabled) {
            inventoryBlocksManager.getShipBuilderInventory().getBlockInfoTextObject().setPointerExitInventoryBlock();
        }
    }

    /// <summary>
    /// Disabled cells ignore clicks; otherwise the manager decides what selection follows.
    /// </summary>
    public void OnPointerClick() {
        if (isDisabled) return;
        inventoryBlocksManager.setSelectedInventoryBlock(this);
    }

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
    /// Disabling hides the icon and forces the disabled colors. Re-enabling rebuilds the colors
    /// from the stored flags, with selected before hovered before normal.
    /// </summary>
    public void setDisabled(bool isDisabled) {
        this.isDisabled = isDisabled;
        if (isDisabled) {
            image_icon.enabled = false;
            setState_Disabled();
        } else {
            image_icon.enabled = true;
            if (isSelected) {
                setState_Selected();
            } else if (isHovered) {
                setState_Hovered();
            } else {
                setState_Normal();
            }
        }
    }

    /// <summary>
    /// Each non-disabled setter returns early on a disabled cell, so only setState_Disabled can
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

    /// <summary>
    /// string_title_key is not cleared here; setDescriptionStrings assigns it in the armored and
    /// regular branches, but a special block that matches none of the listed IDs keeps the previous
    /// title.
    /// </summary>
    private void reset_strings_to_null() {
        string_description_key = null;
        string_hp = null;
        string_weight = null;
        string_thrusterPower = null;
    }

    public void setDescriptionStrings() {
        reset_strings_to_null();
        // Integer division drops the direction digit, so 123 and 120 give the same stats for block
        // type 12.
        string_hp = " " + BlockSettings.getBlockMaxHealth(shipBlockInt/10).ToString();
        string_weight = " " + BlockSettings.getBlockWeightDisplayedInShipBuilder(shipBlockInt/10).ToString();
        // Special blocks are matched against their main-part IDs. Only the two thruster branches
        // add a thruster power string.
        if (BlockSettings.isBlockSpecial(shipBlockInt/10)) {
            if (shipBlockInt/10 == BlockSettings.bigEngine_topLeft_main) {
                string_title_key = StringSettings.SHIPBUILDER_INVENTORY_BLOCK_ENGINE;
            } else if (shipBlockInt/10 == BlockSettings.smallThruster) {
                string_title_key = StringSettings.SHIPBUILDER_INVENTORY_BLOCK_SMALL_THRUSTER;
                string_thrusterPower = " " + BlockSettings.getThrusterPower(shipBlockInt / 10).ToString();
            } else if (shipBlockInt/10 == BlockSettings.bigThruster_baseLeft_main) {
                string_title_key = StringSettings.SHIPBUILDER_INVENTORY_BLOCK_BIG_THRUSTER;
                string_thrusterPower = " " + BlockSettings.getThrusterPower(shipBlockInt / 10).ToString();
            } else if (shipBlockInt/10 == BlockSettings.shieldGenerator_topLeft_main) {
                string_title_key = StringSettings.SHIPBUILDER_INVENTORY_BLOCK_SHIELD_GENERATOR;
            } else if (shipBlockInt/10 == BlockSettings.weaponSlot_topMounted_topLeft_main) {
                string_title_key = StringSettings.SHIPBUILDER_INVENTORY_BLOCK_TOP_MOUNTED_WEAPON;
            } else if (shipBlockInt/10 == BlockSettings.weaponSlot_sideMounted_right_topLeft_main || shipBlockInt/10 == BlockSettings.weaponSlot_sideMounted_left_topLeft_main) {
                string_title_key = StringSettings.SHIPBUILDER_INVENTORY_BLOCK_SIDE_MOUNTED_WEAPON;
            }
        } else if (BlockSettings.isBlockArmored(shipBlockInt / 10)) {
            string_title_key = StringSettings.SHIPBUILDER_INVENTORY_BLOCK_ARMORED_WALL;
        } else {
            string_title_key = StringSettings.SHIPBUILDER_INVENTORY_BLOCK_REGULAR_WALL;
        }
    }
}
