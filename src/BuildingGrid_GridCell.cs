/*
 * Draws one square of the ship builder's building grid: the placed block sprite, previews from the
 * main cursor and its three mirrored copies (shown through two shared preview images), and overlay
 * images for blocked or invalid placement. The grid manager hands in block values through
 * setPlacedBlockInt and setPlacedBlockPreview. Each value is split into a block ID (value / 10)
 * and a rotation digit (value % 10), and the sprite comes from a texture resolver fetched once in
 * Start. Pointer events are forwarded to the manager, which does the hovering, placing and
 * removing, while the cell stores the values and answers queries about them.
 */
using UnityEngine.EventSystems;

public class BuildingGrid_GridCell : UnityEngine.MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Set from outside through setShipBuilder_BuildingGridManager. The pointer handlers use it
    /// without a null check, so it must be set before the cell receives input.
    /// </summary>
    private ShipBuilder_BuildingGridManager buildingGridManager;

    private UnityEngine.RectTransform rt_gridCell;

    private UnityEngine.UI.Image image_cellBorder;

    private UnityEngine.RectTransform rt_blockSprite;
    private UnityEngine.UI.Image image_blockSprite;

    /// <summary>
    /// Shared by the main preview and the preview mirrored on both axes. Whichever of those two was
    /// set last decides what this image shows.
    /// </summary>
    private UnityEngine.RectTransform rt_blockSprite_preview_main_and_mirroredBoth;
    private UnityEngine.UI.Image image_blockSprite_preview_main_and_mirroredBoth;

    /// <summary>
    /// Shared by the horizontal-only and vertical-only mirrored previews, with the same rule that
    /// the last call decides the image.
    /// </summary>
    private UnityEngine.RectTransform rt_blockSprite_preview_mirroredHorizontalOrVertical;
    private UnityEngine.UI.Image image_blockSprite_preview_mirroredHorizontalOrVertical;

    /// <summary>
    /// Overlay images switched only through the setShow methods below; Start hides all of them.
    /// </summary>
    private UnityEngine.UI.Image image_builderPreventer_all;
    private UnityEngine.UI.Image image_builderPreventer_special;

    private UnityEngine.UI.Image image_cantPlaceBlockHereSprite;

    /// <summary>
    /// Block ID times ten plus a rotation digit. For example, 253 is block 25 at rotation 3.
    /// BlockSettings.empty marks a free cell.
    /// </summary>
    [UnityEngine.SerializeField] private short blockInt_placed;

    private short blockInt_placed_old;

    /// <summary>
    /// One slot per mirror case, filled by setPlacedBlockPreview from its two flags and read back
    /// by the getters and counters below. BlockSettings.empty means no preview from that source.
    /// </summary>
    private short blockInt_previewed_main;
    private short blockInt_previewed_mirrored_horizontal;
    private short blockInt_previewed_mirrored_vertical;
    private short blockInt_previewed_mirrored_horizontal_and_vertical;

    /// <summary>
    /// Grid coordinates of this cell, passed to the texture resolver with every sprite request.
    /// Being bytes, each stays within 0 to 255.
    /// </summary>
    public byte index_y;
    public byte index_x;

    /// <summary>
    /// Null when GameMaster or its texture manager was missing at Start. Every sprite update then
    /// hides its image instead of drawing.
    /// </summary>
    private pelverio.SpacecraftTextureResolver spacecraftTextureResolver;

    private void Awake()
    {
        rt_gridCell = transform.GetComponent<UnityEngine.RectTransform>();

        // Children are looked up by position, so the prefab's child order (border, placed sprite,
        // two previews, two preventers, can't-place marker) must stay as it is.
        image_cellBorder = transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();

        rt_blockSprite = transform.GetChild(1).GetComponent<UnityEngine.RectTransform>();
        image_blockSprite = transform.GetChild(1).GetComponent<UnityEngine.UI.Image>();

        rt_blockSprite_preview_main_and_mirroredBoth = transform.GetChild(2).GetComponent<UnityEngine.RectTransform>();
        image_blockSprite_preview_main_and_mirroredBoth = transform.GetChild(2).GetComponent<UnityEngine.UI.Image>();

        rt_blockSprite_preview_mirroredHorizontalOrVertical = transform.GetChild(3).GetComponent<UnityEngine.RectTransform>();
        image_blockSprite_preview_mirroredHorizontalOrVertical = transform.GetChild(3).GetComponent<UnityEngine.UI.Image>();

        image_builderPreventer_all = transform.GetChild(4).GetComponent<UnityEngine.UI.Image>();
        image_builderPreventer_special = transform.GetChild(5).GetComponent<UnityEngine.UI.Image>();

        image_cantPlaceBlockHereSprite = transform.GetChild(6).GetComponent<UnityEngine.UI.Image>();
    }

    private void Start()
    {
        // Any set call made before Start runs finds this still null and hides its sprite.
        spacecraftTextureResolver = GetResolverOrNull();

        // Previews and overlays start hidden; the placed-block image keeps its prefab state until
        // setPlacedBlockInt runs.
        image_blockSprite_preview_main_and_mirroredBoth.enabled = false;
        image_blockSprite_preview_mirroredHorizontalOrVertical.enabled = false;
        image_builderPreventer_all.enabled = false;
        image_builderPreventer_special.enabled = false;
        image_cantPlaceBlockHereSprite.enabled = false;
    }

    private pelverio.SpacecraftTextureResolver GetResolverOrNull()
    {
        // Each missing link returns null instead of throwing, which leaves the cell without
        // sprites.
        if (GameMaster.GM == null)
        {
            return null;
        }

        pelverio.SpacecraftTexture_Manager textureManager = GameMaster.GM.Get_SpacecraftTexture_Manager();
        if (textureManager == null)
        {
            return null;
        }

        return textureManager.Get_SpacecraftTextureResolver();
    }

    public void setSize(float cellSize)
    {
        // Square cell, the same size on both axes. ApplySpriteRotationAndFlip later reads this
        // width and height to offset 2x2 sprites.
        transform.GetComponent<UnityEngine.RectTransform>().sizeDelta = new UnityEngine.Vector2(cellSize, cellSize);
    }

    public void setPlacedBlockPreview(short blockInt_previewed, bool isMirrored_horizontal, bool isMirrored_vertical)
    {
        // The two flags pick the slot: neither set means main, horizontal only, vertical only, or
        // both.
        if (!isMirrored_horizontal && !isMirrored_vertical)
        {
            this.blockInt_previewed_main = blockInt_previewed;
        }
        else if (isMirrored_horizontal && !isMirrored_vertical)
        {
            this.blockInt_previewed_mirrored_horizontal = blockInt_previewed;
        }
        else if (!isMirrored_horizontal && isMirrored_vertical)
        {
            this.blockInt_previewed_mirrored_vertical = blockInt_previewed;
        }
        else
        {
            this.blockInt_previewed_mirrored_horizontal_and_vertical = blockInt_previewed;
        }

        // The rotation digit is dropped by dividing by ten before the filler check. Empty and
        // filler values hide the image, but they are still stored in their slot above.
        bool shouldDisableSprite = (blockInt_previewed == BlockSettings.empty || BlockSettings.isBlockIDFillerBlock(blockInt_previewed / 10));
        // Flags (false, false) and (true, true) both go to the first preview image; exactly one
        // flag set goes to the second.
        bool shouldShow_main_and_mirroredBoth = (!isMirrored_horizontal && !isMirrored_vertical) || (isMirrored_horizontal && isMirrored_vertical);

        if (shouldDisableSprite)
        {
            if (shouldShow_main_and_mirroredBoth)
            {
                image_blockSprite_preview_main_and_mirroredBoth.enabled = false;
            }
            else
            {
                image_blockSprite_preview_mirroredHorizontalOrVertical.enabled = false;
            }
        }
        else
        {
            // Without a built resolver there is nothing to draw, so the image is hidden rather
            // than left showing an older sprite.
            if (spacecraftTextureResolver == null || !spacecraftTextureResolver.GetIsBuilt())
            {
                if (shouldShow_main_and_mirroredBoth)
                {
                    image_blockSprite_preview_main_and_mirroredBoth.enabled = false;
                }
                else
                {
                    image_blockSprite_preview_mirroredHorizontalOrVertical.enabled = false;
                }
            }
            else
            {
                // Fixed request arguments for the grid: layer 0, no damage, side-panel and preview
                // mode.
                int shipCellLayer_isRectangleBuildingFooprintTile = 0;
                bool isInSidePanelMenu = true;
                bool isPreviewSprite = true;

                pelverio.STRUCT_SpacecraftSpriteSelection spriteSelection = spacecraftTextureResolver.GetSpriteSelectionForShipCell(
                    blockInt_previewed,
                    ENUM_ShipFixture_DamagedState.No_Damage,
                    shipCellLayer_isRectangleBuildingFooprintTile,
                    index_x,
                    index_y,
                    isInSidePanelMenu,
                    isPreviewSprite);

                // A null sprite from the resolver also hides the image.
                if (spriteSelection.Sprite == null)
                {
                    if (shouldShow_main_and_mirroredBoth)
                    {
                        image_blockSprite_preview_main_and_mirroredBoth.enabled = false;
                    }
                    else
                    {
                        image_blockSprite_preview_mirroredHorizontalOrVertical.enabled = false;
                    }
                }
                else
                {
                    if (shouldShow_main_and_mirroredBoth)
                    {
                        image_blockSprite_preview_main_and_mirroredBoth.enabled = true;
                        image_blockSprite_preview_main_and_mirroredBoth.sprite = spriteSelection.Sprite;
                        // Rotation, offset and flip are reapplied on every update, since the same
                        // image may now show a block with a different rotation or size.
                        ApplySpriteRotationAndFlip(blockInt_previewed, spriteSelection.FlipX, spriteSelection.FlipY, image_blockSprite_preview_main_and_mirroredBoth, rt_blockSprite_preview_main_and_mirroredBoth);
                    }
                    else
                    {
                        image_blockSprite_preview_mirroredHorizontalOrVertical.enabled = true;
                        image_blockSprite_preview_mirroredHorizontalOrVertical.sprite = spriteSelection.Sprite;
                        ApplySpriteRotationAndFlip(blockInt_previewed, spriteSelection.FlipX, spriteSelection.FlipY, image_blockSprite_preview_mirroredHorizontalOrVertical, rt_blockSprite_preview_mirroredHorizontalOrVertical);
                    }
                }
            }
        }
    }

    public void setPlacedBlockInt(short blockInt_placed)
    {
        // Stored before any branch, so getPlacedBlockInt returns the value even when nothing ends
        // up drawn.
        this.blockInt_placed = blockInt_placed;

        // Same hide rules as the previews: empty value, filler ID, missing or unbuilt resolver, or
        // null sprite.
        if (blockInt_placed == BlockSettings.empty || BlockSettings.isBlockIDFillerBlock(blockInt_placed / 10))
        {
            image_blockSprite.enabled = false;
        }
        else
        {
            if (spacecraftTextureResolver == null || !spacecraftTextureResolver.GetIsBuilt())
            {
                image_blockSprite.enabled = false;
            }
            else
            {
                int shipCellLayer_isRectangleBuildingFooprintTile = 0;
                bool isInSidePanelMenu = true;
                bool isPreviewSprite = true;

                pelverio.STRUCT_SpacecraftSpriteSelection spriteSelection = spacecraftTextureResolver.GetSpriteSelectionForShipCell(
                    blockInt_placed,
                    ENUM_ShipFixture_DamagedState.No_Damage,
                    shipCellLayer_isRectangleBuildingFooprintTile,
                    index_x,
                    index_y,
                    isInSidePanelMenu,
                    isPreviewSprite);

                if (spriteSelection.Sprite == null)
                {
                    image_blockSprite.enabled = false;
                }
                else
                {
                    image_blockSprite.enabled = true;
                    image_blockSprite.sprite = spriteSelection.Sprite;
                    ApplySpriteRotationAndFlip(blockInt_placed, spriteSelection.FlipX, spriteSelection.FlipY, image_blockSprite, rt_blockSprite);
                }
            }
        }
    }

    private void ApplySpriteRotationAndFlip(short shipBlockInt, bool flipX, bool flipY, UnityEngine.UI.Image image, UnityEngine.RectTransform rt)
    {
        // Last digit of the block value. For example, 253 gives 3, which turns the image to 90
        // degrees. Steps go clockwise: 1 is 270, 2 is 180 and 3 is 90. Digits 4 to 9 match no case
        // and leave the earlier rotation and 2x2 offset in place.
        byte rotationNumber = (byte)(shipBlockInt % 10);

        if (rotationNumber == 0) image.transform.eulerAngles = new UnityEngine.Vector3(0, 0, 0);
        if (rotationNumber == 1) image.transform.eulerAngles = new UnityEngine.Vector3(0, 0, 270);
        if (rotationNumber == 2) image.transform.eulerAngles = new UnityEngine.Vector3(0, 0, 180);
        if (rotationNumber == 3) image.transform.eulerAngles = new UnityEngine.Vector3(0, 0, 90);

        // The fixture check uses the ID without its rotation digit.
        bool is_shipFixture_2x2 = BlockSettings.isShipFixture2x2((short)(shipBlockInt / 10));
        if (is_shipFixture_2x2)
        {
            // A 2x2 sprite is moved half a cell in a direction set by its rotation: 0 right and
            // down, 1 left and down, 2 left and up, 3 right and up. With a 40-unit cell, rotation
            // 0 gives offset (20, -20).
            if (rotationNumber == 0) SetRectTransform_StretchedOffset(rt, new UnityEngine.Vector2((rt_gridCell.rect.width / 2), -(rt_gridCell.rect.height / 2)));
            if (rotationNumber == 1) SetRectTransform_StretchedOffset(rt, new UnityEngine.Vector2(-(rt_gridCell.rect.width / 2), -(rt_gridCell.rect.height / 2)));
            if (rotationNumber == 2) SetRectTransform_StretchedOffset(rt, new UnityEngine.Vector2(-(rt_gridCell.rect.width / 2), (rt_gridCell.rect.height / 2)));
            if (rotationNumber == 3) SetRectTransform_StretchedOffset(rt, new UnityEngine.Vector2((rt_gridCell.rect.width / 2), (rt_gridCell.rect.height / 2)));

            // Drawn at twice the scale; a flip negates that axis, so flipX alone gives (-2, 2, 1).
            float x = flipX ? -2.0f : 2.0f;
            float y = flipY ? -2.0f : 2.0f;
            image.transform.localScale = new UnityEngine.Vector3(x, y, 1);
        }
        else
        {
            // Single-cell sprites get zero offset and unit scale. This also undoes any 2x2 offset
            // and scale left on the image by an earlier block.
            SetRectTransform_StretchedOffset(rt, new UnityEngine.Vector2(0, 0));
            float x = flipX ? -1.0f : 1.0f;
            float y = flipY ? -1.0f : 1.0f;
            image.transform.localScale = new UnityEngine.Vector3(x, y, 1);
        }
    }

    public void SetRectTransform_StretchedOffset(UnityEngine.RectTransform rt, UnityEngine.Vector2 offset)
    {
        // Setting both corners to the same vector keeps a stretched rect's size and only shifts it
        // by that vector.
        rt.offsetMin = new UnityEngine.Vector2(offset.x, offset.y);
        rt.offsetMax = new UnityEngine.Vector2(offset.x, offset.y);
    }

    public void OnPointerEnter()
    {
        buildingGridManager.setHoveredBuildingGridCell_and_checkIfBlocksCanBePlaced(this);
    }

    public void OnPointerExit()
    {
        // Clears the hover only if this cell is still the manager's main hovered cell, so leaving
        // a cell after another one has taken the hover does not erase it.
        if (buildingGridManager.getHovered_GridCell_Main() == this)
        {
            buildingGridManager.setHoveredBuildingGridCell_and_checkIfBlocksCanBePlaced(null);
        }
    }

    public void setShowBuilderPreventerSprite_all(bool isShow)
    {
        image_builderPreventer_all.enabled = isShow;
    }

    public void setShowBuilderPreventerSprite_special(bool isShow)
    {
        image_builderPreventer_special.enabled = isShow;
    }

    public void setShowCantPlaceBlockHereSprite(bool isShow)
    {
        image_cantPlaceBlockHereSprite.enabled = isShow;
    }

    public void setShipBuilder_BuildingGridManager(ShipBuilder_BuildingGridManager shipBuilder_BuildingGridManager)
    {
        this.buildingGridManager = shipBuilder_BuildingGridManager;
    }

    public short getBlockInt_previewed_main()
    {
        return this.blockInt_previewed_main;
    }

    public short getBlockInt_previewed_mirrored_horizontal()
    {
        return this.blockInt_previewed_mirrored_horizontal;
    }

    public short getBlockInt_previewed_mirrored_vertical()
    {
        return this.blockInt_previewed_mirrored_vertical;
    }

    public short getBlockInt_previewed_mirrored_horizontal_and_vertical()
    {
        return this.blockInt_previewed_mirrored_horizontal_and_vertical;
    }

    public short getPlacedBlockInt()
    {
        return blockInt_placed;
    }

    public bool hasPreviewedBlocks()
    {
        // True as soon as any of the four slots is non-empty, including filler values that are
        // never drawn.
        if (this.blockInt_previewed_main != BlockSettings.empty)
            return true;

        if (this.blockInt_previewed_mirrored_horizontal != BlockSettings.empty)
            return true;

        if (this.blockInt_previewed_mirrored_vertical != BlockSettings.empty)
            return true;

        if (this.blockInt_previewed_mirrored_horizontal_and_vertical != BlockSettings.empty)
            return true;

        return false;
    }

    public bool do_gridCell_have_multiple_previewed_blocks_touching_this_cell()
    {
        // Counts the non-empty slots. If the main preview and the horizontal mirror both reach
        // this cell, the count is 2 and the result is true; a single preview gives false.
        byte previewedBlocksCounter = 0;

        if (this.blockInt_previewed_main != BlockSettings.empty)
            previewedBlocksCounter++;

        if (this.blockInt_previewed_mirrored_horizontal != BlockSettings.empty)
            previewedBlocksCounter++;

        if (this.blockInt_previewed_mirrored_vertical != BlockSettings.empty)
            previewedBlocksCounter++;

        if (this.blockInt_previewed_mirrored_horizontal_and_vertical != BlockSettings.empty)
            previewedBlocksCounter++;

        return previewedBlocksCounter > 1;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // Tells the manager that the left button is held, then refreshes the hovered cells so
            // that placing uses the current cursor and mirror positions.
            buildingGridManager.setIsGridListeningForPointerLeftUp(true);

            //Place blocks
            buildingGridManager.refreshHoveredBuildingGridCells();
            buildingGridManager.placeBlocksAtHoveredGridCells();
            // Each branch ends by calling the manager's up handler for the other mouse button.
            buildingGridManager.OnPointerRightUp();
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            buildingGridManager.setIsGridListeningForPointerRightUp(true);

            //Remove blocks
            buildingGridManager.refreshHoveredBuildingGridCells();
            // Same order as the left button: set the flag, refresh, then remove.
            buildingGridManager.removeBlocksAtHoveredGridCells();
            buildingGridManager.OnPointerLeftUp();
        }
    }
}
