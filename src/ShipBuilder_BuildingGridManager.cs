/*
 * Runs the ship editor's 24 by 24 building grid: it creates the cell objects, keeps a short block
 * int per cell, previews the selected inventory block under the pointer with up to three mirrored
 * copies, and places or removes blocks while a mouse button is held. Every edit flows through
 * updatePlacedBlocks_BuilderPreventers. That method rebuilds the occupier arrays from the placed
 * blocks and reruns the overlap check that drives the red cells and the canBlocksBePlaced gate. It
 * then copies the grid into shipInt2DArray_to_edit, which is checked against the ship conditions
 * and handed to the ship creator. A coroutine refreshes the center of mass marker and weight text
 * after the next physics step.
 */
using Mirror;
using System.Linq;
using System.Collections;
using UnityEngine;

/// <summary>
/// Throughout the class a block int is split in two: the value divided by 10 is passed on as the
/// block ID, and the last digit (value modulo 10) is passed to the position and rotation helpers.
/// For example, 503 gives ID 50 and digit 3. Cells are addressed as [row, column], which is
/// [index_y, index_x]. The int arrays returned by the position helpers hold x in element 0 and y in
/// element 1.
/// </summary>
public class ShipBuilder_BuildingGridManager : MonoBehaviour
{
    /// <summary>
    /// Result of the last overlap scan, set by
    /// check_Blocks_and_BuildPreventers_Overlapping_and_set_buildPreventer_sprites. A true value
    /// keeps canBlocksBePlaced false.
    /// </summary>
    private bool isPreviewed_Block_or_BuilderPreventers_OverlappingSomething = false;
    /// <summary>
    /// Cleared by setHoveredGridCells_previewed_block_sprites when any previewed footprint leaves
    /// the grid or an active mirror has no cell. It keeps its last value while nothing is hovered.
    /// </summary>
    private bool isAllPreviewedBlockPositionsInsideGrid = true;

    public GameObject prefab_BuildingGrid_GridCell;
    [SerializeField] ShipBuilderManager shipBuilderManager;
    [SerializeField] RectTransform rt_buildingGrid_area;
    [SerializeField] RectTransform rt_buildingGrid;
    [SerializeField] GridMirroringTool gridMirroringTool_vertical;
    [SerializeField] GridMirroringTool gridMirroringTool_horizontal;
    [SerializeField] RectTransform rt_CenterOfMassMarker;
    [SerializeField] ShipBuilder_ShipStatsTextArea shipBuilder_ShipStatsTextArea;

    /// <summary>
    /// Filled once in createGrid_and_GridCells. Every other method indexes it directly, so none of
    /// them may run before Start has built the grid.
    /// </summary>
    BuildingGrid_GridCell[,] gridCell_2DArray;//GridCell dem man alle anderen zuweisen kann

    private ShipStorageSavedShip selected_shipStorageSavedShip;
    /// <summary>
    /// Working copy of the edited ship in the same [row, column] layout as the cells. It stays null
    /// until setSelectedShip_2DIntArray is called, and it is only brought in line with the cells by
    /// applyGridCellChanges_to_shipInt2DArray_to_edit.
    /// </summary>
    private short[,] shipInt2DArray_to_edit;

    //tile and special occupiers places from the currently rendered/loaded (ingame) build
    byte[,] buildingPreventers_alreadyPlaced_all;
    /// <summary>
    /// Same as above, but only for special occupiers of blocks in the currently selected inventory
    /// group. Switching groups therefore needs another update before this array is correct.
    /// </summary>
    byte[,] buildingPreventers_alreadyPlaced_specialBlocks;

    /// <summary>
    /// Set from outside through the setters. While true, FixedUpdate keeps placing blocks every
    /// physics step, and Update clears the flag once the left button is no longer held.
    /// </summary>
    private bool isGridListeningForPointerLeftUp = false;
    /// <summary>
    /// Right-button counterpart that drives removal. Left takes precedence in FixedUpdate if both
    /// flags are set.
    /// </summary>
    private bool isGridListeningForPointerRightUp = false;

    /// <summary>
    /// The cell under the pointer. The three mirrored cells below are derived from it and are null
    /// when their mirror is off or the mirrored index falls outside the grid.
    /// </summary>
    private BuildingGrid_GridCell hovered_GridCell_main;
    private BuildingGrid_GridCell hovered_GridCell_mirrored_vertical;
    private BuildingGrid_GridCell hovered_GridCell_mirrored_horizontal;
    private BuildingGrid_GridCell hovered_GridCell_mirrored_horizontal_and_vertical;

    //tile and special occupiers currently previewed
    byte[,] buildingPreventers2DArray_preview_all;
    byte[,] buildingPreventers2DArray_preview_specialBlocks;
    /// <summary>
    /// Marks cells found overlapping. The scan only ever sets entries to true, and they are reset
    /// only when the hover becomes null.
    /// </summary>
    bool[,] buildingPreventers2DArray_preview_overlapping;

    /// <summary>
    /// Gate for placeBlocksAtHoveredGridCells, recomputed at the end of every overlap scan.
    /// </summary>
    bool canBlocksBePlaced = false;

    /// <summary>
    /// Clipboard for OnClick_CopyShip and OnClick_PasteShip, allocated at grid size so a paste can
    /// write every cell.
    /// </summary>
    private short[,] shipInt2DArray_copiedShip;

    /// <summary>
    /// Lets other code tell whether gridCell_2DArray and the helper arrays exist yet. It is set
    /// only after all of them are allocated.
    /// </summary>
    public bool hasCreatedGrid = false;

    #region Unity Methods



    /// <summary>
    /// Awake runs before any Start, so each mirroring tool knows its axis before
    /// createGrid_and_GridCells builds its steps.
    /// </summary>
    private void Awake()
    {
        //setze den mirroring tool Ausgangspunkt
        gridMirroringTool_horizontal.setIsMirroring_Vertical(false);
        gridMirroringTool_vertical.setIsMirroring_Vertical(true);
    }

    void Start()
    {
        createGrid_and_GridCells();
    }

    void Update()
    {
        // Button release is polled every frame instead of waiting for a pointer-up event. The
        // listening flags are cleared even if the button is released off the grid.
        check_if_mouse_buttons_are_pressed();
    }

    void check_if_mouse_buttons_are_pressed()
    {
        if (!Input.GetMouseButton(0))//cancel grid reaction as soon as left click is let go
        {
            if (isGridListeningForPointerLeftUp)
            {
                OnPointerLeftUp();
            }
        }
        if (!Input.GetMouseButton(1))//cancel grid reaction as soon as right click is let go
        {
            if (isGridListeningForPointerRightUp)
            {
                OnPointerRightUp();
            }
        }
    }

    /// <summary>
    /// Placing and removing run at the physics rate while a button is held, so dragging across
    /// cells edits each cell the pointer passes. The overlap gate keeps a block from being placed
    /// again onto itself.
    /// </summary>
    private void FixedUpdate()
    {
        if (isGridListeningForPointerLeftUp)
        {
            placeBlocksAtHoveredGridCells();
        }
        else if (isGridListeningForPointerRightUp)
        {
            removeBlocksAtHoveredGridCells();
        }
    }




    #endregion

    #region SetGridCellsTo_2DArray_Block_Int_Methods

    /// <summary>
    /// Loads a ship into the editor. The array is cloned so edits never write into the caller's
    /// array. The loops use the ship's dimensions to index the cell grid, so the ship must be at
    /// most 24 by 24 and the grid must already exist.
    /// </summary>
    public void setSelectedShip_2DIntArray(short[,] shipInt2DArray)
    {
        shipInt2DArray_to_edit = shipInt2DArray.Clone() as short[,];
        // The flag is cleared before the deferred update. That update's sync finds grid and copy
        // equal, so loading a ship leaves it unsaved-free.
        getShipBuilderManager().setHas_Any_Unsaved_Changes_Been_Made_To_Ship(false);
        for (int row = 0; row < shipInt2DArray_to_edit.GetLength(0); row++)
        {
            for (int column = 0; column < shipInt2DArray_to_edit.GetLength(1); column++)
            {
                gridCell_2DArray[row, column].setPlacedBlockInt(shipInt2DArray_to_edit[row, column]);
            }
        }

        // The occupier and overlap pass is deferred to the end of the frame instead of running
        // right after the cells are set.
        StartCoroutine(coroutine_check_Blocks_and_BuildPreventers_Overlapping_and_set_buildPreventer_sprites_nextFixedUpdate());
    }

    /// <summary>
    /// Waits until the end of the current frame, then rebuilds occupiers. The rebuild also syncs
    /// the ship array and refreshes conditions and stats.
    /// </summary>
    IEnumerator coroutine_check_Blocks_and_BuildPreventers_Overlapping_and_set_buildPreventer_sprites_nextFixedUpdate()
    {
        yield return new WaitForEndOfFrame();
        updatePlacedBlocks_BuilderPreventers();
    }


    #endregion


    /// <summary>
    /// Builds the fixed 24 by 24 grid and the arrays that mirror its size. Cell size is the grid
    /// width divided by 24, so a 480 wide grid gives 20 per cell.
    /// </summary>
    public void createGrid_and_GridCells()
    {
        byte gridSizeInt = 24;
        gridCell_2DArray = new BuildingGrid_GridCell[gridSizeInt, gridSizeInt];

        // Only the width is used, so cells are square and the grid's height is assumed to match.
        float gridCellSize = rt_buildingGrid.rect.width / gridSizeInt;
        for (byte row = 0; row < gridSizeInt; row++)
        {
            for (byte column = 0; column < gridSizeInt; column++)
            {
                GameObject gridCell_gameObject = GameObject.Instantiate(prefab_BuildingGrid_GridCell, rt_buildingGrid);
                BuildingGrid_GridCell gridCell = gridCell_gameObject.GetComponent<BuildingGrid_GridCell>();
                gridCell.setShipBuilder_BuildingGridManager(this);
                gridCell_2DArray[row, column] = gridCell;
                gridCell.setPlacedBlockInt(BlockSettings.empty);
                gridCell.index_y = row;
                gridCell.index_x = column;
                gridCell.setSize(gridCellSize);
                // Rows grow downward in the UI. For example, row 2, column 3 at a cell size of 20
                // lands at (60, -40).
                gridCell_gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(column * gridCellSize, -(row * gridCellSize));
            }
        }

        // Both mirroring tools get a step per grid line so their selected step can be turned into
        // a mirrored index.
        gridMirroringTool_vertical.createMirroringSteps(gridSizeInt);
        gridMirroringTool_horizontal.createMirroringSteps(gridSizeInt);

        buildingPreventers_alreadyPlaced_all = new byte[gridSizeInt, gridSizeInt];
        buildingPreventers_alreadyPlaced_specialBlocks = new byte[gridSizeInt, gridSizeInt];

        buildingPreventers2DArray_preview_all = new byte[gridSizeInt, gridSizeInt];
        buildingPreventers2DArray_preview_specialBlocks = new byte[gridSizeInt, gridSizeInt];
        buildingPreventers2DArray_preview_overlapping = new bool[gridSizeInt, gridSizeInt];

        shipInt2DArray_copiedShip = new short[gridSizeInt, gridSizeInt];

        hasCreatedGrid = true;
    }

    /// <summary>
    /// Placing is allowed only when the last overlap scan found nothing and every previewed
    /// footprint, mirrors included, lies inside the grid.
    /// </summary>
    public void checkIfBlocksCanBePlaced()
    {
        canBlocksBePlaced = true;
        if (isPreviewed_Block_or_BuilderPreventers_OverlappingSomething)
        {
            canBlocksBePlaced = false;
        }

        if (!isAllPreviewedBlockPositionsInsideGrid)
        {
            canBlocksBePlaced = false;
        }
    }

    /// <summary>
    /// Commits the shown previews as placed blocks. It does nothing when the gate is closed or an
    /// active mirror has no cell, so mirrored building stays symmetric. The mirrored branches skip
    /// a cell whose preview was set to empty because it duplicates the main block or a block
    /// already placed there.
    /// </summary>
    public void placeBlocksAtHoveredGridCells()
    {
        if (!canBlocksBePlaced)
        {
            return;
        }
        if (isAnyHoveredGridCellsNull())
        {
            return;
        }

        //place blocks into the 2DArray of gridCells
        if (hovered_GridCell_main != null)
        {
            // The main preview is written without an empty check. A 2x2 main block then gets its
            // three filler ints from placeBelongingFillerBlockInts.
            gridCell_2DArray[hovered_GridCell_main.index_y, hovered_GridCell_main.index_x].setPlacedBlockInt(hovered_GridCell_main.getBlockInt_previewed_main());
            placeBelongingFillerBlockInts(
                false, hovered_GridCell_main.getBlockInt_previewed_main()
                , hovered_GridCell_main, false, false);
        }
        if (hovered_GridCell_mirrored_vertical != null)
        {
            // The vertical mirror's preview is stored in the slot read by
            // getBlockInt_previewed_mirrored_horizontal, matching the (true, false) flags used
            // when the preview is set and cleared.
            if (hovered_GridCell_mirrored_vertical.getBlockInt_previewed_mirrored_horizontal() != BlockSettings.empty)
            {
                gridCell_2DArray[hovered_GridCell_mirrored_vertical.index_y, hovered_GridCell_mirrored_vertical.index_x].setPlacedBlockInt(hovered_GridCell_mirrored_vertical.getBlockInt_previewed_mirrored_horizontal());
                placeBelongingFillerBlockInts(
                    false, hovered_GridCell_mirrored_vertical.getBlockInt_previewed_mirrored_horizontal()
                    , hovered_GridCell_mirrored_vertical, false, false);
            }
        }
        if (hovered_GridCell_mirrored_horizontal != null)
        {
            // The horizontal mirror likewise reads the slot written with flags (false, true).
            if (hovered_GridCell_mirrored_horizontal.getBlockInt_previewed_mirrored_vertical() != BlockSettings.empty)
            {
                gridCell_2DArray[hovered_GridCell_mirrored_horizontal.index_y, hovered_GridCell_mirrored_horizontal.index_x].setPlacedBlockInt(hovered_GridCell_mirrored_horizontal.getBlockInt_previewed_mirrored_vertical());
                placeBelongingFillerBlockInts(
                    false, hovered_GridCell_mirrored_horizontal.getBlockInt_previewed_mirrored_vertical()
                    , hovered_GridCell_mirrored_horizontal, false, false);
            }
        }
        if (hovered_GridCell_mirrored_horizontal_and_vertical != null)
        {
            if (hovered_GridCell_mirrored_horizontal_and_vertical.getBlockInt_previewed_mirrored_horizontal_and_vertical() != BlockSettings.empty)
            {
                gridCell_2DArray[hovered_GridCell_mirrored_horizontal_and_vertical.index_y, hovered_GridCell_mirrored_horizontal_and_vertical.index_x].setPlacedBlockInt(hovered_GridCell_mirrored_horizontal_and_vertical.getBlockInt_previewed_mirrored_horizontal_and_vertical());
                placeBelongingFillerBlockInts(
                    false, hovered_GridCell_mirrored_horizontal_and_vertical.getBlockInt_previewed_mirrored_horizontal_and_vertical()
                    , hovered_GridCell_mirrored_horizontal_and_vertical, false, false);
            }
        }
        // Rebuilding occupiers also reruns the overlap scan. The previews still lie on the blocks
        // just placed, so the gate closes until the hover changes.
        updatePlacedBlocks_BuilderPreventers();


    }

    /// <summary>
    /// Removes whatever is at the hovered cell and at each active mirror. Mirror positions are
    /// recomputed from the main cell with an empty block int, so they are pure cell mirrors and
    /// ignore the selected block's footprint. Like placing, it does nothing if an active mirror
    /// falls off the grid.
    /// </summary>
    public void removeBlocksAtHoveredGridCells()
    {
        if (isAnyHoveredGridCellsNull())
        {
            return;
        }

        //remove blocks from the 2DArray of gridCells
        bool hasCheckedMainCell = true;

        // Default value, used only if the vertical branch does not run. The combined branch below
        // can only run after the vertical branch has set it, because the combined cell is only
        // non-null when the vertical mirror cell exists.
        IndexInGrid mirroredIndex = new IndexInGrid(0, 0);

        if (hovered_GridCell_main != null)
        {
            // A cell counts as occupied if it holds a block or only lies under another block's
            // occupiers. The second case removes the block that owns those occupiers.
            if (hovered_GridCell_main.getPlacedBlockInt() != BlockSettings.empty
                || buildingPreventers_alreadyPlaced_all[hovered_GridCell_main.index_y, hovered_GridCell_main.index_x] != 0)
            {
                removeBlockAtIndex(hovered_GridCell_main.index_y, hovered_GridCell_main.index_x);
                hasCheckedMainCell = false;
            }
        }
        if (hovered_GridCell_mirrored_vertical != null)
        {
            mirroredIndex = ShipBuilder_StaticMethods.getMirroredIndex(
                new IndexInGrid(hovered_GridCell_main.index_x, hovered_GridCell_main.index_y)
                , BlockSettings.empty, true, getGridMirroringTool_vertical().getSelectedStepNumber());
            if (gridCell_2DArray[mirroredIndex.index_y, mirroredIndex.index_x].getPlacedBlockInt() != BlockSettings.empty
                || buildingPreventers_alreadyPlaced_all[mirroredIndex.index_y, mirroredIndex.index_x] != 0)
            {
                removeBlockAtIndex((byte)mirroredIndex.index_y, (byte)mirroredIndex.index_x);
                hasCheckedMainCell = false;
            }
        }
        if (hovered_GridCell_mirrored_horizontal != null)
        {
            IndexInGrid mirroredIndex2 = ShipBuilder_StaticMethods.getMirroredIndex(
                new IndexInGrid(hovered_GridCell_main.index_x, hovered_GridCell_main.index_y)
                , BlockSettings.empty, false, getGridMirroringTool_horizontal().getSelectedStepNumber());
            if (gridCell_2DArray[mirroredIndex2.index_y, mirroredIndex2.index_x].getPlacedBlockInt() != BlockSettings.empty
                || buildingPreventers_alreadyPlaced_all[mirroredIndex2.index_y, mirroredIndex2.index_x] != 0)
            {
                removeBlockAtIndex((byte)mirroredIndex2.index_y, (byte)mirroredIndex2.index_x);
                hasCheckedMainCell = false;
            }
        }
        if (hovered_GridCell_mirrored_horizontal_and_vertical != null)
        {
            // The both-axes cell is the horizontal mirror of the vertical mirror's index, the same
            // order setHoveredGridCells_Mirrored uses.
            IndexInGrid mirroredIndex3 = ShipBuilder_StaticMethods.getMirroredIndex(
                mirroredIndex
                , BlockSettings.empty, false, getGridMirroringTool_horizontal().getSelectedStepNumber());
            if (gridCell_2DArray[mirroredIndex3.index_y, mirroredIndex3.index_x].getPlacedBlockInt() != BlockSettings.empty
                || buildingPreventers_alreadyPlaced_all[mirroredIndex3.index_y, mirroredIndex3.index_x] != 0)
            {
                removeBlockAtIndex((byte)mirroredIndex3.index_y, (byte)mirroredIndex3.index_x);
                hasCheckedMainCell = false;
            }
        }
        if (!hasCheckedMainCell)
        {
            updatePlacedBlocks_BuilderPreventers();
        }

    }

    /// <summary>
    /// Clears one block and its group. A 2x2 main clears its fillers, then itself. A 2x2 filler
    /// recurses to its main. A 1x1 block is simply cleared. An empty cell covered by occupiers
    /// recurses to the block that owns them. It changes only the cells, so callers must run
    /// updatePlacedBlocks_BuilderPreventers afterwards.
    /// </summary>
    public void removeBlockAtIndex(byte index_y, byte index_x)
    {
        //if main cell has Block
        if (gridCell_2DArray[index_y, index_x].getPlacedBlockInt() != BlockSettings.empty)
        {
            //wenn 2x2 Block, dann verarbeite die 4 Blockteile von 2x2
            //pass along 2x2 filler blocks
            if (BlockSettings.isShipFixture2x2(gridCell_2DArray[index_y, index_x].getPlacedBlockInt() / 10))
            {
                //if this block is 2x2 main block, then remove every filler and itself block
                if (!(BlockSettings.isBlockIDFillerBlock(gridCell_2DArray[index_y, index_x].getPlacedBlockInt() / 10)))
                {
                    // Fillers are cleared first because the block int passed here is read from the
                    // main cell. Clearing the main cell first would pass empty and leave the three
                    // fillers behind.
                    removeBelongingFillerBlockInts(
                        false, gridCell_2DArray[index_y, index_x].getPlacedBlockInt()
                        , gridCell_2DArray[index_y, index_x], false, false);
                    gridCell_2DArray[index_y, index_x].setPlacedBlockInt(BlockSettings.empty);
                }
                else
                {
                    // Recursing to the main block clears all four parts no matter which quarter
                    // was hit.
                    IndexInGrid mainFixture_index = ShipBuilder_StaticMethods.get2x2Block_mainBlockIndex_from_fillerBlockInt(gridCell_2DArray[index_y, index_x].getPlacedBlockInt(), index_y, index_x);
                    removeBlockAtIndex((byte)mainFixture_index.index_y, (byte)mainFixture_index.index_x);
                }
            }
            else
            {
                //simply remove this 1x1 block
                gridCell_2DArray[index_y, index_x].setPlacedBlockInt(BlockSettings.empty);
            }
        }
        else//AND if the cell has not a Block, but has so called "builderPreventers" below it, then remove BlockGroup of the builder'PreventerOriginBlock anyways
        {
            // The occupier array and shipInt2DArray_to_edit both reflect the last update, not
            // removals made earlier in the same batch. This branch also needs
            // shipInt2DArray_to_edit to be set.
            if (buildingPreventers_alreadyPlaced_all[index_y, index_x] > 0)
            {
                IndexInGrid gridCell_to_remove = ShipBuilder_StaticMethods.findBuildPreventerOriginBlock(shipInt2DArray_to_edit, index_y, index_x);
                // A null result means no origin was found, and the cell is left as it is.
                if (gridCell_to_remove != null)
                {
                    removeBlockAtIndex((byte)gridCell_to_remove.index_y
                        , (byte)gridCell_to_remove.index_x);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds both placed-occupier arrays from the cell grid. Filler cells are skipped so each
    /// 2x2 block contributes its occupiers only once, from its main cell. It then reruns the
    /// overlap scan and syncs the ship array. Every edit path ends here.
    /// </summary>
    public void updatePlacedBlocks_BuilderPreventers()
    {
        // Zeroing first is required because the place helpers build the values up. Without it,
        // values would keep growing with each call and every cell would turn red.
        StaticMethods.setByte2DArray_to_0(buildingPreventers_alreadyPlaced_all);
        StaticMethods.setByte2DArray_to_0(buildingPreventers_alreadyPlaced_specialBlocks);

        for (int row = 0; row < gridCell_2DArray.GetLength(0); row++)
        {
            for (int column = 0; column < gridCell_2DArray.GetLength(1); column++)
            {
                if (gridCell_2DArray[row, column].getPlacedBlockInt() != BlockSettings.empty)
                {
                    if (!BlockSettings.isBlockIDFillerBlock(gridCell_2DArray[row, column].getPlacedBlockInt() / 10))
                    {
                        if (StaticMethods_ShipBuilder_BuildPreventers.isGotTileOccupiers((short)(gridCell_2DArray[row, column].getPlacedBlockInt() / 10)))
                        {
                            StaticMethods_ShipBuilder_BuildPreventers.placeBuildPreventers_in_2DArray_all(
                                buildingPreventers_alreadyPlaced_all
                                , gridCell_2DArray[row, column].getPlacedBlockInt()
                                , (byte)row, (byte)column);
                        }
                        // Special occupiers are only laid down for blocks in the selected
                        // inventory group, so they show and collide only for the group being
                        // edited.
                        if (isBlockID_belonging_to_selected_inventoryGroup((short)(gridCell_2DArray[row, column].getPlacedBlockInt() / 10)) && (StaticMethods_ShipBuilder_BuildPreventers.isGotSpecialTileOccupiers((short)(gridCell_2DArray[row, column].getPlacedBlockInt() / 10))))
                        {
                            StaticMethods_ShipBuilder_BuildPreventers.placeBuildPreventers_in_2DArray_special(
                                buildingPreventers_alreadyPlaced_specialBlocks
                                , gridCell_2DArray[row, column].getPlacedBlockInt()
                                , (byte)row, (byte)column);
                        }
                    }
                }
            }
        }
        check_Blocks_and_BuildPreventers_Overlapping_and_set_buildPreventer_sprites();
        // The sync is skipped until a ship has been loaded, so the grid can be edited and scanned
        // before shipInt2DArray_to_edit exists.
        if (gridCell_2DArray != null && shipInt2DArray_to_edit != null)
        {
            applyGridCellChanges_to_shipInt2DArray_to_edit();
        }
    }


    /// <summary>
    /// Compares the block's inventory group number with that of the group currently selected in the
    /// inventory.
    /// </summary>
    public bool isBlockID_belonging_to_selected_inventoryGroup(short blockID)
    {
        if (BlockSettings.getBlockID_inventoryGroupNumber(blockID) == shipBuilderManager.getShipBuilderInventory().getSelected_ShipBuilder_InventoryGroup().inventoryGroupNumber)
        {
            return true;
        }
        return false;
    }



    #region Hovered_BuildingGridCell


    public BuildingGrid_GridCell getHovered_GridCell_Main()
    {
        return hovered_GridCell_main;
    }

    /// <summary>
    /// Reruns the hover pipeline on the same cell, for example after the selected block or a mirror
    /// setting changed, so previews and overlap state match the new input.
    /// </summary>
    public void refreshHoveredBuildingGridCells()
    {
        setHoveredBuildingGridCell_and_checkIfBlocksCanBePlaced(getHovered_GridCell_Main());
    }


    /// <summary>
    /// The order of steps matters. Old previews are cleared while the fields still point at the old
    /// cells. Then the mirrors are found, since previews need them, then previews are drawn, since
    /// occupiers come from them. Occupiers follow, and the scan comes last, since it reads all of
    /// these.
    /// </summary>
    public void setHoveredBuildingGridCell_and_checkIfBlocksCanBePlaced(BuildingGrid_GridCell hovered_GridCell_main)
    {
        //delete old preview sprites
        removeGridCellPreviewSprites();

        this.hovered_GridCell_main = hovered_GridCell_main;

        // With nothing hovered, all preview arrays are cleared and the scan only reports placed
        // conflicts. The mirrored fields keep their old cells until the next hover.
        if (hovered_GridCell_main == null)
        {
            setAllBuildingPreventer2DArrays_preview_to_false_or_0();
            check_Blocks_and_BuildPreventers_Overlapping_and_set_buildPreventer_sprites();
        }
        else
        {
            //set mirrored hovered cellds
            setHoveredGridCells_Mirrored();

            //set PreviewSprites of placable sprites to gridCells
            setHoveredGridCells_previewed_block_sprites();

            placeBuildPreventers_previewed_in_2DArrays();

            check_Blocks_and_BuildPreventers_Overlapping_and_set_buildPreventer_sprites();
        }
    }

    /// <summary>
    /// Unlike placeBuildPreventers_previewed_in_2DArrays, this also clears the overlapping flags.
    /// </summary>
    public void setAllBuildingPreventer2DArrays_preview_to_false_or_0()
    {
        StaticMethods.setByte2DArray_to_0(buildingPreventers2DArray_preview_all);
        StaticMethods.setByte2DArray_to_0(buildingPreventers2DArray_preview_specialBlocks);
        StaticMethods.setBool2DArray_to_false(buildingPreventers2DArray_preview_overlapping);
    }

    /// <summary>
    /// Finds the cells that mirror the main cell. The selected block int is passed so the mirrored
    /// index can account for the block's footprint. A result outside 0 to 23 leaves that field
    /// null.
    /// </summary>
    public void setHoveredGridCells_Mirrored()
    {
        hovered_GridCell_mirrored_vertical = null;
        if (getGridMirroringTool_vertical().getIsMirroringActivated())
        {
            IndexInGrid mirroredIndex = ShipBuilder_StaticMethods.getMirroredIndex(
                new IndexInGrid(hovered_GridCell_main.index_x, hovered_GridCell_main.index_y)
                , shipBuilderManager.getInventorySelectedBlockInt(), true, getGridMirroringTool_vertical().getSelectedStepNumber());
            if (
                mirroredIndex.index_x >= 0
                && mirroredIndex.index_y >= 0
                && mirroredIndex.index_x < gridCell_2DArray.GetLength(0)
                && mirroredIndex.index_y < gridCell_2DArray.GetLength(0)
                )
            {
                hovered_GridCell_mirrored_vertical = gridCell_2DArray[mirroredIndex.index_y, mirroredIndex.index_x];
            }
        }

        hovered_GridCell_mirrored_horizontal = null;
        if (getGridMirroringTool_horizontal().getIsMirroringActivated())
        {
            IndexInGrid mirroredIndex = ShipBuilder_StaticMethods.getMirroredIndex(
                new IndexInGrid(hovered_GridCell_main.index_x, hovered_GridCell_main.index_y)
                , shipBuilderManager.getInventorySelectedBlockInt(), false, getGridMirroringTool_horizontal().getSelectedStepNumber());
            if (
                mirroredIndex.index_x >= 0
                && mirroredIndex.index_y >= 0
                && mirroredIndex.index_x < gridCell_2DArray.GetLength(0)
                && mirroredIndex.index_y < gridCell_2DArray.GetLength(0)
                )
            {
                hovered_GridCell_mirrored_horizontal = gridCell_2DArray[mirroredIndex.index_y, mirroredIndex.index_x];
            }
        }

        hovered_GridCell_mirrored_horizontal_and_vertical = null;
        // The both-axes cell exists only when both mirrors are on and both single mirrors landed
        // inside the grid. It is found by mirroring the vertical mirror cell horizontally, using
        // the block already flipped vertically, so the footprint matches that copy.
        if (getGridMirroringTool_vertical().getIsMirroringActivated()
            && getGridMirroringTool_horizontal().getIsMirroringActivated()
            && hovered_GridCell_mirrored_vertical != null
            && hovered_GridCell_mirrored_horizontal != null
            )
        {
            IndexInGrid mirroredIndex = ShipBuilder_StaticMethods.getMirroredIndex(
                new IndexInGrid(hovered_GridCell_mirrored_vertical.index_x, hovered_GridCell_mirrored_vertical.index_y)
                , ShipBuilder_StaticMethods.flipBlockIntVertical(shipBuilderManager.getInventorySelectedBlockInt()), false, getGridMirroringTool_horizontal().getSelectedStepNumber());
            if (
                mirroredIndex.index_x >= 0
                && mirroredIndex.index_y >= 0
                && mirroredIndex.index_x < gridCell_2DArray.GetLength(0)
                && mirroredIndex.index_y < gridCell_2DArray.GetLength(0)
                )
            {
                hovered_GridCell_mirrored_horizontal_and_vertical = gridCell_2DArray[mirroredIndex.index_y, mirroredIndex.index_x];
            }
        }
    }


    /// <summary>
    /// Rebuilds the preview occupier arrays from the current previews. Mirrored cells whose preview
    /// was suppressed as a duplicate are skipped, so they add no occupiers and are not flagged as
    /// overlapping the main block.
    /// </summary>
    public void placeBuildPreventers_previewed_in_2DArrays()
    {

        StaticMethods.setByte2DArray_to_0(buildingPreventers2DArray_preview_all);
        StaticMethods.setByte2DArray_to_0(buildingPreventers2DArray_preview_specialBlocks);

        if (hovered_GridCell_main != null)
        {
            place_gridCell_buildPreventers_in_bool2DArray(hovered_GridCell_main, buildingPreventers2DArray_preview_all, buildingPreventers2DArray_preview_specialBlocks);
        }

        if (hovered_GridCell_mirrored_vertical != null)
        {
            if (hovered_GridCell_mirrored_vertical.getBlockInt_previewed_mirrored_horizontal() != BlockSettings.empty)
            {
                place_gridCell_buildPreventers_in_bool2DArray(hovered_GridCell_mirrored_vertical, buildingPreventers2DArray_preview_all, buildingPreventers2DArray_preview_specialBlocks);
            }
        }
        // Uses Unity's object-to-bool test, which is false for a null reference, the same as the
        // != null checks above.
        if (hovered_GridCell_mirrored_horizontal)
        {
            if (hovered_GridCell_mirrored_horizontal.getBlockInt_previewed_mirrored_vertical() != BlockSettings.empty)
            {
                place_gridCell_buildPreventers_in_bool2DArray(hovered_GridCell_mirrored_horizontal, buildingPreventers2DArray_preview_all, buildingPreventers2DArray_preview_specialBlocks);
            }
        }
        if (hovered_GridCell_mirrored_horizontal_and_vertical)
        {
            if (hovered_GridCell_mirrored_horizontal_and_vertical.getBlockInt_previewed_mirrored_horizontal_and_vertical() != BlockSettings.empty)
            {
                place_gridCell_buildPreventers_in_bool2DArray(hovered_GridCell_mirrored_horizontal_and_vertical, buildingPreventers2DArray_preview_all, buildingPreventers2DArray_preview_specialBlocks);
            }
        }


    }

    /// <summary>
    /// Adds occupiers for all four preview slots of one cell, not just the slot that cell was
    /// chosen for. Slots holding empty are expected to report no occupiers. Tile and special
    /// occupiers go to separate arrays so they can be judged by different rules.
    /// </summary>
    public void place_gridCell_buildPreventers_in_bool2DArray(BuildingGrid_GridCell gridCell, byte[,] buildingPreventers2DArray_all, byte[,] buildingPreventers2DArray_specialBlocks)
    {
        //set all occupiers
        if (StaticMethods_ShipBuilder_BuildPreventers.isGotTileOccupiers((short)(gridCell.getBlockInt_previewed_main() / 10)))
            StaticMethods_ShipBuilder_BuildPreventers.placeBuildPreventers_in_2DArray_all(
                buildingPreventers2DArray_all
                , gridCell.getBlockInt_previewed_main()
                , gridCell.index_y, gridCell.index_x);

        //add to placed mirrored all occupiers in array
        if (StaticMethods_ShipBuilder_BuildPreventers.isGotTileOccupiers((short)(gridCell.getBlockInt_previewed_mirrored_horizontal() / 10)))
            StaticMethods_ShipBuilder_BuildPreventers.placeBuildPreventers_in_2DArray_all(
                buildingPreventers2DArray_all
                , gridCell.getBlockInt_previewed_mirrored_horizontal()
                , gridCell.index_y, gridCell.index_x);

        //add to placed mirrored all occupiers in array
        if (StaticMethods_ShipBuilder_BuildPreventers.isGotTileOccupiers((short)(gridCell.getBlockInt_previewed_mirrored_vertical() / 10)))
            StaticMethods_ShipBuilder_BuildPreventers.placeBuildPreventers_in_2DArray_all(
                buildingPreventers2DArray_all
                , gridCell.getBlockInt_previewed_mirrored_vertical()
                , gridCell.index_y, gridCell.index_x);

        //add to placed mirrored all occupiers in array
        if (StaticMethods_ShipBuilder_BuildPreventers.isGotTileOccupiers((short)(gridCell.getBlockInt_previewed_mirrored_horizontal_and_vertical() / 10)))
            StaticMethods_ShipBuilder_BuildPreventers.placeBuildPreventers_in_2DArray_all(
                buildingPreventers2DArray_all
                , gridCell.getBlockInt_previewed_mirrored_horizontal_and_vertical()
                , gridCell.index_y, gridCell.index_x);








        //place special block occupiers
        if (StaticMethods_ShipBuilder_BuildPreventers.isGotSpecialTileOccupiers((short)(gridCell.getBlockInt_previewed_main() / 10)))
            StaticMethods_ShipBuilder_BuildPreventers.placeBuildPreventers_in_2DArray_special(
                buildingPreventers2DArray_specialBlocks
                , gridCell.getBlockInt_previewed_main()
                , gridCell.index_y, gridCell.index_x);

        //add to placed mirrored special block occupiers in array
        if (StaticMethods_ShipBuilder_BuildPreventers.isGotSpecialTileOccupiers((short)(gridCell.getBlockInt_previewed_mirrored_horizontal() / 10)))
            StaticMethods_ShipBuilder_BuildPreventers.placeBuildPreventers_in_2DArray_special(
                buildingPreventers2DArray_specialBlocks
                , gridCell.getBlockInt_previewed_mirrored_horizontal()
                , gridCell.index_y, gridCell.index_x);

        //add to placed mirrored special block occupiers in array
        if (StaticMethods_ShipBuilder_BuildPreventers.isGotSpecialTileOccupiers((short)(gridCell.getBlockInt_previewed_mirrored_vertical() / 10)))
            StaticMethods_ShipBuilder_BuildPreventers.placeBuildPreventers_in_2DArray_special(
                buildingPreventers2DArray_specialBlocks
                , gridCell.getBlockInt_previewed_mirrored_vertical()
                , gridCell.index_y, gridCell.index_x);

        //add to placed mirrored special block occupiers in array
        if (StaticMethods_ShipBuilder_BuildPreventers.isGotSpecialTileOccupiers((short)(gridCell.getBlockInt_previewed_mirrored_horizontal_and_vertical() / 10)))
            StaticMethods_ShipBuilder_BuildPreventers.placeBuildPreventers_in_2DArray_special(
                buildingPreventers2DArray_specialBlocks
                , gridCell.getBlockInt_previewed_mirrored_horizontal_and_vertical()
                , gridCell.index_y, gridCell.index_x);

    }

    /// <summary>
    /// Scans every cell and sets its three overlay sprites. It records whether anything conflicts,
    /// then recomputes canBlocksBePlaced. A cell is red when placed content already clashes, or
    /// when the previews clash with each other, with placed blocks, or with occupiers.
    /// </summary>
    public void check_Blocks_and_BuildPreventers_Overlapping_and_set_buildPreventer_sprites()
    {
        isPreviewed_Block_or_BuilderPreventers_OverlappingSomething = false;
        for (int row = 0; row < gridCell_2DArray.GetLength(0); row++)
        {
            for (int column = 0; column < gridCell_2DArray.GetLength(1); column++)
            {
                bool showBuilderPreventerSprite_all = false;

                bool showBuilderPreventerSprite_special = false;

                bool overlaps = false;
                bool showCantPlaceBlockLight_red = false;

                //if this gridCell preexisting placed blocks and builderPreventers OverlapAndCantCoexistHere
                if (buildingPreventers_alreadyPlaced_all[row, column] > 0)
                {
                    showBuilderPreventerSprite_all = true;

                    // Red for placed content when two occupiers meet on the cell, or one occupier
                    // lies on a placed block.
                    if (buildingPreventers_alreadyPlaced_all[row, column] > 1
                        || (gridCell_2DArray[row, column].getPlacedBlockInt() != BlockSettings.empty))
                    {
                        showCantPlaceBlockLight_red = true;
                    }
                }

                //if this gridCell preexisting placed blocks and builderPreventers_specialBlocks OverlapAndCantCoexistHere
                if (buildingPreventers_alreadyPlaced_specialBlocks[row, column] > 0)
                {
                    showBuilderPreventerSprite_special = true;

                    // Special occupiers may touch a cell once. A second one on the same cell is a
                    // clash.
                    if (buildingPreventers_alreadyPlaced_specialBlocks[row, column] > 1)
                        showCantPlaceBlockLight_red = true;
                }

                //if previewed block placing overlaps with another previewed block
                if
                    (gridCell_2DArray[row, column].do_gridCell_have_multiple_previewed_blocks_touching_this_cell()
                    ||
                    (
                        gridCell_2DArray[row, column].hasPreviewedBlocks()
                        &&
                        ( // if hovered_GridCell contains already placed block
                            gridCell_2DArray[row, column].getPlacedBlockInt() != BlockSettings.empty
                            ||
                            // or hovered_GridCell is on an already placed builderPreventer
                            buildingPreventers_alreadyPlaced_all[row, column] > 0
                            ||
                            buildingPreventers2DArray_preview_all[row, column] > 0
                        )
                    )
                    )
                {
                    overlaps = true;
                }

                //check if a previewed gridCell_2DArray[row, column]) is or the hoveredGridCell itself is making it overlap also as a builderPreventer with itself
                if (buildingPreventers2DArray_preview_all[row, column] > 0)
                {
                    //show every gridCell_2DArray[row, column]) that has a stored builderPreventer, influenced by the hoveredGridCell and its mirrored GridCells
                    showBuilderPreventerSprite_all = true;

                    // A preview occupier is fine only if it is the single one on the cell, the
                    // cell has no placed block, no placed occupier, and no main, vertical or
                    // horizontal preview. Any both-axes preview on the cell counts as overlap on
                    // its own.
                    if (!
                        (buildingPreventers2DArray_preview_all[row, column] <= 1
                        && gridCell_2DArray[row, column].getPlacedBlockInt() == BlockSettings.empty
                        && buildingPreventers_alreadyPlaced_all[row, column] <= 0
                        && gridCell_2DArray[row, column].getBlockInt_previewed_main() == BlockSettings.empty
                        && gridCell_2DArray[row, column].getBlockInt_previewed_mirrored_horizontal() == BlockSettings.empty
                        && gridCell_2DArray[row, column].getBlockInt_previewed_mirrored_vertical() == BlockSettings.empty)
                        || gridCell_2DArray[row, column].getBlockInt_previewed_mirrored_horizontal_and_vertical() != BlockSettings.empty
                        )
                    {
                        overlaps = true;
                    }

                }

                if (buildingPreventers2DArray_preview_specialBlocks[row, column] > 0)
                {
                    showBuilderPreventerSprite_special = true;

                    // Preview special occupiers clash with each other, and with any placed special
                    // occupier of the selected group.
                    if (
                        buildingPreventers2DArray_preview_specialBlocks[row, column] > 1
                        || buildingPreventers_alreadyPlaced_specialBlocks[row, column] > 0
                        )
                    {
                        overlaps = true;
                    }


                }

                if (overlaps)
                {
                    isPreviewed_Block_or_BuilderPreventers_OverlappingSomething = true;
                    buildingPreventers2DArray_preview_overlapping[row, column] = true;
                }





                gridCell_2DArray[row, column].setShowBuilderPreventerSprite_all(showBuilderPreventerSprite_all);
                gridCell_2DArray[row, column].setShowBuilderPreventerSprite_special(showBuilderPreventerSprite_special);

                // Red if either a preview clash or a placed clash was found. All three overlay
                // states are written for every cell, so stale sprites from earlier scans are
                // cleared.
                if (overlaps || showCantPlaceBlockLight_red)
                {
                    gridCell_2DArray[row, column].setShowCantPlaceBlockHereSprite(true);
                }
                else
                {
                    gridCell_2DArray[row, column].setShowCantPlaceBlockHereSprite(false);
                }

            }
        }
        // The gate is refreshed from the flag just computed and from the inside-grid result of the
        // last preview pass.
        checkIfBlocksCanBePlaced();
    }

    /// <summary>
    /// Clears every preview slot set by the last hover, fillers included. It must run before the
    /// hovered fields change, because each call reads the block int from the cell it is about to
    /// clear.
    /// </summary>
    public void removeGridCellPreviewSprites()
    {
        if (hovered_GridCell_main != null)
        {
            removeBelongingFillerBlockInts(
                true, hovered_GridCell_main.getBlockInt_previewed_main()
                , hovered_GridCell_main, false, false);

            hovered_GridCell_main.setPlacedBlockPreview(BlockSettings.empty, false, false);
        }
        if (hovered_GridCell_mirrored_vertical != null)
        {
            removeBelongingFillerBlockInts(
                true, hovered_GridCell_mirrored_vertical.getBlockInt_previewed_mirrored_horizontal()
                , hovered_GridCell_mirrored_vertical, true, false);

            hovered_GridCell_mirrored_vertical.setPlacedBlockPreview(BlockSettings.empty, true, false);
        }
        if (hovered_GridCell_mirrored_horizontal != null)
        {
            removeBelongingFillerBlockInts(
                true, hovered_GridCell_mirrored_horizontal.getBlockInt_previewed_mirrored_vertical()
                , hovered_GridCell_mirrored_horizontal, false, true);

            hovered_GridCell_mirrored_horizontal.setPlacedBlockPreview(BlockSettings.empty, false, true);
        }
        if (hovered_GridCell_mirrored_horizontal_and_vertical != null)
        {
            removeBelongingFillerBlockInts(
                true, hovered_GridCell_mirrored_horizontal_and_vertical.getBlockInt_previewed_mirrored_horizontal_and_vertical()
                , hovered_GridCell_mirrored_horizontal_and_vertical, true, true);

            hovered_GridCell_mirrored_horizontal_and_vertical.setPlacedBlockPreview(BlockSettings.empty, true, true);
        }


    }

    /// <summary>
    /// True when nothing is hovered, or when an active mirror produced no in-grid cell. Placing and
    /// removing both refuse to act then, so an edit is never applied to only part of the symmetry.
    /// </summary>
    public bool isAnyHoveredGridCellsNull()
    {
        if (hovered_GridCell_main == null)
            return true;
        else if (hovered_GridCell_mirrored_vertical == null && getGridMirroringTool_vertical().getIsMirroringActivated())
            return true;
        else if (hovered_GridCell_mirrored_horizontal == null && getGridMirroringTool_horizontal().getIsMirroringActivated())
            return true;
        else if (hovered_GridCell_mirrored_horizontal_and_vertical == null && getGridMirroringTool_vertical().getIsMirroringActivated() && getGridMirroringTool_horizontal().getIsMirroringActivated())
            return true;
        return false;
    }

    /// <summary>
    /// Draws the preview for the main cell and each mirror. Each mirror gets the selected block
    /// flipped on its axes. If a footprint would leave the grid, that copy is not drawn and the
    /// whole placement is blocked. A mirrored copy is drawn as empty when it would just repeat the
    /// main block, or repeat the vertical or horizontal copy in the both-axes case, or match a
    /// block already placed.
    /// </summary>
    public void setHoveredGridCells_previewed_block_sprites()
    {
        isAllPreviewedBlockPositionsInsideGrid = true;
        // These start as empty, so a missing earlier cell can only match a comparison whose block
        // int is also empty.
        short blockIntForMain = BlockSettings.empty;
        short blockIntForVertMirror = BlockSettings.empty;
        short blockIntForHoriMirror = BlockSettings.empty;
        short blockIntForMirrorBoth = BlockSettings.empty;

        if (hovered_GridCell_main != null)
        {
            blockIntForMain = shipBuilderManager.getInventorySelectedBlockInt();
            // The grid size is passed as one number, which assumes a square grid.
            if (ShipBuilder_StaticMethods.isAllBlockPositionsInsideGrid(blockIntForMain
                , hovered_GridCell_main.index_x, hovered_GridCell_main.index_y
                , gridCell_2DArray.GetLength(0)))
            {
                hovered_GridCell_main.setPlacedBlockPreview(blockIntForMain, false, false);

                placeBelongingFillerBlockInts(
                    true, blockIntForMain, hovered_GridCell_main, false, false);
            }
            else
            {
                isAllPreviewedBlockPositionsInsideGrid = false;
            }
        }

        if (hovered_GridCell_mirrored_vertical != null)
        {
            blockIntForVertMirror =
                ShipBuilder_StaticMethods.flipBlockIntVertical(
                shipBuilderManager.getInventorySelectedBlockInt());
            if (ShipBuilder_StaticMethods.isAllBlockPositionsInsideGrid(blockIntForVertMirror
                , hovered_GridCell_mirrored_vertical.index_x, hovered_GridCell_mirrored_vertical.index_y
                , gridCell_2DArray.GetLength(0)))
            {
                // The vertical mirror can land on the main cell itself, for example when the main
                // cell sits on the mirror line. Drawing both would double the block, so the copy
                // is suppressed.
                if (isIndexInGridAndBlockIntToPlace_theSameAs(hovered_GridCell_mirrored_vertical, hovered_GridCell_main, blockIntForVertMirror, blockIntForMain, true)
                    || isPlacedBlockInt_theSameAs_previewedBlockInt(hovered_GridCell_mirrored_vertical, blockIntForVertMirror, true)
                    )
                {
                    hovered_GridCell_mirrored_vertical.setPlacedBlockPreview(BlockSettings.empty, true, false);
                }
                else
                {
                    hovered_GridCell_mirrored_vertical.setPlacedBlockPreview(blockIntForVertMirror, true, false);
                    placeBelongingFillerBlockInts(
                        true, blockIntForVertMirror, hovered_GridCell_mirrored_vertical, true, false);
                }
            }
            else
            {
                isAllPreviewedBlockPositionsInsideGrid = false;
            }

        }
        if (hovered_GridCell_mirrored_horizontal != null)
        {
            blockIntForHoriMirror =
                ShipBuilder_StaticMethods.flipBlockIntHorizontal(
                    shipBuilderManager.getInventorySelectedBlockInt());
            if (ShipBuilder_StaticMethods.isAllBlockPositionsInsideGrid(blockIntForHoriMirror
                , hovered_GridCell_mirrored_horizontal.index_x, hovered_GridCell_mirrored_horizontal.index_y
                , gridCell_2DArray.GetLength(0)))
            {
                if (isIndexInGridAndBlockIntToPlace_theSameAs(hovered_GridCell_mirrored_horizontal, hovered_GridCell_main, blockIntForHoriMirror, blockIntForMain, false)
                    || isPlacedBlockInt_theSameAs_previewedBlockInt(hovered_GridCell_mirrored_horizontal, blockIntForHoriMirror, false)
                    )
                {
                    hovered_GridCell_mirrored_horizontal.setPlacedBlockPreview(BlockSettings.empty, false, true);
                }
                else
                {
                    hovered_GridCell_mirrored_horizontal.setPlacedBlockPreview(blockIntForHoriMirror, false, true);
                    placeBelongingFillerBlockInts(
                        true, blockIntForHoriMirror, hovered_GridCell_mirrored_horizontal, false, true);
                }
            }
            else
            {
                isAllPreviewedBlockPositionsInsideGrid = false;
            }

        }
        if (hovered_GridCell_mirrored_horizontal_and_vertical != null)
        {
            blockIntForMirrorBoth =
                ShipBuilder_StaticMethods.flipBlockIntHorizontal(
                    ShipBuilder_StaticMethods.flipBlockIntVertical(
                        shipBuilderManager.getInventorySelectedBlockInt()));
            if (ShipBuilder_StaticMethods.isAllBlockPositionsInsideGrid(blockIntForMirrorBoth
                , hovered_GridCell_mirrored_horizontal_and_vertical.index_x, hovered_GridCell_mirrored_horizontal_and_vertical.index_y
                , gridCell_2DArray.GetLength(0)))
            {
                // The both-axes copy can coincide with either single mirror, so it is compared
                // against both, each with the axis that relates them.
                if (isIndexInGridAndBlockIntToPlace_theSameAs(hovered_GridCell_mirrored_horizontal_and_vertical, hovered_GridCell_mirrored_vertical, blockIntForMirrorBoth, blockIntForVertMirror, false)
                    || isIndexInGridAndBlockIntToPlace_theSameAs(hovered_GridCell_mirrored_horizontal_and_vertical, hovered_GridCell_mirrored_horizontal, blockIntForMirrorBoth, blockIntForHoriMirror, true)
                    || isPlacedBlockInt_theSameAs_previewedBlockInt(hovered_GridCell_mirrored_horizontal_and_vertical, blockIntForMirrorBoth, false)
                    || isPlacedBlockInt_theSameAs_previewedBlockInt(hovered_GridCell_mirrored_horizontal_and_vertical, blockIntForMirrorBoth, true)
                    )
                {
                    hovered_GridCell_mirrored_horizontal_and_vertical.setPlacedBlockPreview(BlockSettings.empty, true, true);
                }
                else
                {
                    hovered_GridCell_mirrored_horizontal_and_vertical.setPlacedBlockPreview(blockIntForMirrorBoth, true, true);
                    placeBelongingFillerBlockInts(
                        true, blockIntForMirrorBoth, hovered_GridCell_mirrored_horizontal_and_vertical, true, true);
                }
            }
            else
            {
                isAllPreviewedBlockPositionsInsideGrid = false;
            }
        }

        // An active mirror with no cell also blocks placing, even though nothing outside the grid
        // was drawn for it.
        if (isAnyHoveredGridCellsNull())
        {
            isAllPreviewedBlockPositionsInsideGrid = false;
        }
    }

    /// <summary>
    /// Tells whether the block to preview is already placed there. For the shield generator block,
    /// a copy with last digit 0 or 2 on a horizontal mirror, or any other digit on a vertical
    /// mirror, is matched as the block rotated twice whose main cell sits back by the offset from
    /// getBottomRightPosition. For example, an offset of {1, 1} at row 5, column 7 compares the
    /// cell at row 4, column 6. Other blocks compare the cell's own placed int.
    /// </summary>
    public bool isPlacedBlockInt_theSameAs_previewedBlockInt(BuildingGrid_GridCell gridCell, short blockIntToPlace, bool isMirrorVertical)
    {
        if (blockIntToPlace / 10 == BlockSettings.shieldGenerator_topLeft_main)
        {
            int[] index_topLeftBlock;
            short rotatedBlockIntToPlace;
            if (isMirrorVertical)
            {
                if (blockIntToPlace % 10 == 0 || blockIntToPlace % 10 == 2)
                {
                    index_topLeftBlock = new int[2] { 0, 0 };
                    rotatedBlockIntToPlace = blockIntToPlace;
                }
                else
                {
                    rotatedBlockIntToPlace = ShipBuilder_StaticMethods.rotateBlockInt(ShipBuilder_StaticMethods.rotateBlockInt(blockIntToPlace, true), true);
                    index_topLeftBlock = ShipBuilder_StaticMethods.getBottomRightPosition(rotatedBlockIntToPlace % 10);
                }
            }
            else
            {
                if (blockIntToPlace % 10 == 0 || blockIntToPlace % 10 == 2)
                {
                    rotatedBlockIntToPlace = ShipBuilder_StaticMethods.rotateBlockInt(ShipBuilder_StaticMethods.rotateBlockInt(blockIntToPlace, true), true);
                    index_topLeftBlock = ShipBuilder_StaticMethods.getBottomRightPosition(rotatedBlockIntToPlace % 10);
                }
                else
                {
                    index_topLeftBlock = new int[2] { 0, 0 };
                    rotatedBlockIntToPlace = blockIntToPlace;
                }
            }
            // The offset is subtracted without a bounds check, so the shifted cell must lie inside
            // the grid. The previous inside-grid test on the footprint is what keeps it there.
            if (gridCell_2DArray[gridCell.index_y - index_topLeftBlock[1], gridCell.index_x - index_topLeftBlock[0]].getPlacedBlockInt() == rotatedBlockIntToPlace)
            {
                return true;
            }
        }
        else if (gridCell.getPlacedBlockInt() == blockIntToPlace)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same rule as isPlacedBlockInt_theSameAs_previewedBlockInt, but it compares against another
    /// previewed cell and its block int instead of the placed grid. Callers use it to decide
    /// whether a mirrored copy duplicates another copy.
    /// </summary>
    public bool isIndexInGridAndBlockIntToPlace_theSameAs(BuildingGrid_GridCell gridCell, BuildingGrid_GridCell gridCell_compareTo, short blockIntToPlace, short blockIntToPlace_compareTo, bool isMirrorVertical)
    {
        if (blockIntToPlace / 10 == BlockSettings.shieldGenerator_topLeft_main)
        {
            int[] index_topLeftBlock;
            short rotatedBlockIntToPlace;
            if (isMirrorVertical)
            {
                if (blockIntToPlace % 10 == 0 || blockIntToPlace % 10 == 2)
                {
                    index_topLeftBlock = new int[2] { 0, 0 };
                    rotatedBlockIntToPlace = blockIntToPlace;
                }
                else
                {
                    rotatedBlockIntToPlace = ShipBuilder_StaticMethods.rotateBlockInt(ShipBuilder_StaticMethods.rotateBlockInt(blockIntToPlace, true), true);
                    index_topLeftBlock = ShipBuilder_StaticMethods.getBottomRightPosition(rotatedBlockIntToPlace % 10);
                }
            }
            else
            {
                if (blockIntToPlace % 10 == 0 || blockIntToPlace % 10 == 2)
                {
                    rotatedBlockIntToPlace = ShipBuilder_StaticMethods.rotateBlockInt(ShipBuilder_StaticMethods.rotateBlockInt(blockIntToPlace, true), true);
                    index_topLeftBlock = ShipBuilder_StaticMethods.getBottomRightPosition(rotatedBlockIntToPlace % 10);
                }
                else
                {
                    index_topLeftBlock = new int[2] { 0, 0 };
                    rotatedBlockIntToPlace = blockIntToPlace;
                }
            }
            if (
                gridCell.index_y - index_topLeftBlock[1] == gridCell_compareTo.index_y
                && gridCell.index_x - index_topLeftBlock[0] == gridCell_compareTo.index_x
                && rotatedBlockIntToPlace == blockIntToPlace_compareTo
                )
            {
                return true;
            }
        }
        else if (gridCell.index_y == gridCell_compareTo.index_y
            && gridCell.index_x == gridCell_compareTo.index_x
            && blockIntToPlace == blockIntToPlace_compareTo
            )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes the three filler parts of a 2x2 main block, either as preview or as placed ints. The
    /// filler IDs are the main ID plus 1, 2 and 3, keeping the last digit, placed at the top-right,
    /// bottom-left and bottom-right offsets for that digit. For example, 503 gives 513, 523 and
    /// 533. Non-2x2 and filler ints are ignored.
    /// </summary>
    public void placeBelongingFillerBlockInts(bool isPreview, short blockIntToPlace, BuildingGrid_GridCell gridCell, bool isMirroredCell_vertical, bool isMirroredCell_horizontal)
    {
        // Passing a filler int would otherwise stack new fillers relative to a filler cell, so
        // only main blocks expand.
        if (BlockSettings.isShipFixture2x2(blockIntToPlace / 10) && !(BlockSettings.isBlockIDFillerBlock(blockIntToPlace / 10)))
        {
            int[] topRightPosition = ShipBuilder_StaticMethods.getTopRightPosition(blockIntToPlace % 10);
            int[] bottomLeftPosition = ShipBuilder_StaticMethods.getBottomLeftPosition(blockIntToPlace % 10);
            int[] bottomRightPosition = ShipBuilder_StaticMethods.getBottomRightPosition(blockIntToPlace % 10);

            // The preview path passes on the mirror flags so the fillers land in the same preview
            // slot as their main block. Placed ints have a single slot.
            if (isPreview)
            {
                gridCell_2DArray[gridCell.index_y + topRightPosition[1], gridCell.index_x + topRightPosition[0]].setPlacedBlockPreview((short)((blockIntToPlace / 10 + 1) * 10 + (blockIntToPlace % 10)), isMirroredCell_vertical, isMirroredCell_horizontal);
                gridCell_2DArray[gridCell.index_y + bottomLeftPosition[1], gridCell.index_x + bottomLeftPosition[0]].setPlacedBlockPreview((short)((blockIntToPlace / 10 + 2) * 10 + (blockIntToPlace % 10)), isMirroredCell_vertical, isMirroredCell_horizontal);
                gridCell_2DArray[gridCell.index_y + bottomRightPosition[1], gridCell.index_x + bottomRightPosition[0]].setPlacedBlockPreview((short)((blockIntToPlace / 10 + 3) * 10 + (blockIntToPlace % 10)), isMirroredCell_vertical, isMirroredCell_horizontal);
            }
            else
            {
                gridCell_2DArray[gridCell.index_y + topRightPosition[1], gridCell.index_x + topRightPosition[0]].setPlacedBlockInt((short)((blockIntToPlace / 10 + 1) * 10 + (blockIntToPlace % 10)));
                gridCell_2DArray[gridCell.index_y + bottomLeftPosition[1], gridCell.index_x + bottomLeftPosition[0]].setPlacedBlockInt((short)((blockIntToPlace / 10 + 2) * 10 + (blockIntToPlace % 10)));
                gridCell_2DArray[gridCell.index_y + bottomRightPosition[1], gridCell.index_x + bottomRightPosition[0]].setPlacedBlockInt((short)((blockIntToPlace / 10 + 3) * 10 + (blockIntToPlace % 10)));
            }
        }
    }

    /// <summary>
    /// Reverse of placeBelongingFillerBlockInts. The filler cells are found from the int passed in,
    /// not from cell contents, so it must be given the main block int that was used to place them.
    /// </summary>
    public void removeBelongingFillerBlockInts(bool isPreview, short blockIntToRemove, BuildingGrid_GridCell gridCell, bool isMirroredCell_vertical, bool isMirroredCell_horizontal)
    {
        if (BlockSettings.isShipFixture2x2(blockIntToRemove / 10) && !(BlockSettings.isBlockIDFillerBlock(blockIntToRemove / 10)))
        {
            int[] topRightPosition = ShipBuilder_StaticMethods.getTopRightPosition(blockIntToRemove % 10);
            int[] bottomLeftPosition = ShipBuilder_StaticMethods.getBottomLeftPosition(blockIntToRemove % 10);
            int[] bottomRightPosition = ShipBuilder_StaticMethods.getBottomRightPosition(blockIntToRemove % 10);

            if (isPreview)
            {
                gridCell_2DArray[gridCell.index_y + topRightPosition[1], gridCell.index_x + topRightPosition[0]].setPlacedBlockPreview(BlockSettings.empty, isMirroredCell_vertical, isMirroredCell_horizontal);
                gridCell_2DArray[gridCell.index_y + bottomLeftPosition[1], gridCell.index_x + bottomLeftPosition[0]].setPlacedBlockPreview(BlockSettings.empty, isMirroredCell_vertical, isMirroredCell_horizontal);
                gridCell_2DArray[gridCell.index_y + bottomRightPosition[1], gridCell.index_x + bottomRightPosition[0]].setPlacedBlockPreview(BlockSettings.empty, isMirroredCell_vertical, isMirroredCell_horizontal);
            }
            else
            {
                gridCell_2DArray[gridCell.index_y + topRightPosition[1], gridCell.index_x + topRightPosition[0]].setPlacedBlockInt(BlockSettings.empty);
                gridCell_2DArray[gridCell.index_y + bottomLeftPosition[1], gridCell.index_x + bottomLeftPosition[0]].setPlacedBlockInt(BlockSettings.empty);
                gridCell_2DArray[gridCell.index_y + bottomRightPosition[1], gridCell.index_x + bottomRightPosition[0]].setPlacedBlockInt(BlockSettings.empty);
            }
        }
    }

    #endregion

    #region MouseEvents_And_delegations
    public GridMirroringTool getGridMirroringTool_vertical()
    {
        return gridMirroringTool_vertical;
    }

    public GridMirroringTool getGridMirroringTool_horizontal()
    {
        return gridMirroringTool_horizontal;
    }

    public BuildingGrid_GridCell[,] getGridCell_2DArray()
    {
        return gridCell_2DArray;
    }

    /// <summary>
    /// Also ends any drag on the mirroring tools, since a left release anywhere is treated as the
    /// end of their interaction.
    /// </summary>
    public void OnPointerLeftUp()
    {
        getGridMirroringTool_vertical().OnPointerUp();
        getGridMirroringTool_horizontal().OnPointerUp();
        if (isGridListeningForPointerLeftUp)
        {
            setIsGridListeningForPointerLeftUp(false);
        }
    }

    public void OnPointerRightUp()
    {
        if (isGridListeningForPointerRightUp)
        {
            setIsGridListeningForPointerRightUp(false);
        }
    }

    public void setIsGridListeningForPointerLeftUp(bool isGridListeningForPointerUp)
    {
        isGridListeningForPointerLeftUp = isGridListeningForPointerUp;
    }

    public void setIsGridListeningForPointerRightUp(bool isGridListeningForPointerUp)
    {
        isGridListeningForPointerRightUp = isGridListeningForPointerUp;
    }
    #endregion

    #region GridButtonsViaMethods

    /// <summary>
    /// Snapshots the placed ints of every cell, fillers included, so a paste restores 2x2 blocks
    /// whole.
    /// </summary>
    public void OnClick_CopyShip()
    {
        for (byte row = 0; row < gridCell_2DArray.GetLength(0); row++)
        {
            for (byte column = 0; column < gridCell_2DArray.GetLength(1); column++)
            {
                shipInt2DArray_copiedShip[row, column] = gridCell_2DArray[row, column].getPlacedBlockInt();
            }
        }
    }

    /// <summary>
    /// Overwrites every cell with the clipboard. The following update rebuilds occupiers and marks
    /// the ship unsaved if anything differs from the working copy.
    /// </summary>
    public void OnClick_PasteShip()
    {
        for (byte row = 0; row < gridCell_2DArray.GetLength(0); row++)
        {
            for (byte column = 0; column < gridCell_2DArray.GetLength(1); column++)
            {
                gridCell_2DArray[row, column].setPlacedBlockInt(shipInt2DArray_copiedShip[row, column]);
            }
        }
        updatePlacedBlocks_BuilderPreventers();
    }

    /// <summary>
    /// Shifts the whole layout one column left. Blocks touching column 0 are removed first through
    /// removeBlockAtIndex, so a 2x2 block spanning columns 0 and 1 goes entirely instead of being
    /// cut in half. Only cells holding a block are checked, not cells covered only by occupiers.
    /// </summary>
    public void OnClick_MoveAllBlocks_Left()
    {
        //delete all left column blocks
        for (byte row = 0; row < gridCell_2DArray.GetLength(0); row++)
        {
            if (gridCell_2DArray[row, 0].getPlacedBlockInt() != BlockSettings.empty)
            {
                removeBlockAtIndex(row, 0);
            }
        }

        //give format
        for (int row = 0; row < gridCell_2DArray.GetLength(0); row++)
        {
            // Each step copies a column into its left neighbour and clears it. The next step
            // refills it, so only column 23 ends empty. For example, column 1 moves to 0 and
            // column 23 to 22. Fillers move with their main block, so 2x2 groups stay intact.
            for (int column = 1; column < gridCell_2DArray.GetLength(1); column++)
            {
                gridCell_2DArray[row, column - 1].setPlacedBlockInt(gridCell_2DArray[row, column].getPlacedBlockInt());
                gridCell_2DArray[row, column].setPlacedBlockInt(BlockSettings.empty);
            }
        }

        updatePlacedBlocks_BuilderPreventers();
    }

    /// <summary>
    /// Mirror of the left shift. Column 23 is cleared of whole blocks first.
    /// </summary>
    public void OnClick_MoveAllBlocks_Right()
    {
        //delete all right column blocks
        for (byte row = 0; row < gridCell_2DArray.GetLength(0); row++)
        {
            if (gridCell_2DArray[row, gridCell_2DArray.GetLength(1) - 1].getPlacedBlockInt() != BlockSettings.empty)
            {
                removeBlockAtIndex(row, (byte)(gridCell_2DArray.GetLength(1) - 1));
            }
        }

        //give format
        for (int row = 0; row < gridCell_2DArray.GetLength(0); row++)
        {
            // Runs from column 22 down to 0 so each column is copied before it is overwritten. A
            // forward loop would smear one column across the row.
            for (int column = gridCell_2DArray.GetLength(1) - 2; column >= 0; column--)
            {
                gridCell_2DArray[row, column + 1].setPlacedBlockInt(gridCell_2DArray[row, column].getPlacedBlockInt());
                gridCell_2DArray[row, column].setPlacedBlockInt(BlockSettings.empty);
            }
        }

        updatePlacedBlocks_BuilderPreventers();
    }

    /// <summary>
    /// Shifts every row up by one after removing the blocks in row 0. Row 23 ends empty.
    /// </summary>
    public void OnClick_MoveAllBlocks_Up()
    {
        //delete all top row blocks
        for (byte column = 0; column < gridCell_2DArray.GetLength(1); column++)
        {
            if (gridCell_2DArray[0, column].getPlacedBlockInt() != BlockSettings.empty)
            {
                removeBlockAtIndex(0, column);
            }
        }

        //give format
        for (int row = 1; row < gridCell_2DArray.GetLength(0); row++)
        {
            // The column bound uses GetLength(0), which equals GetLength(1) on this square grid.
            for (int column = 0; column < gridCell_2DArray.GetLength(0); column++)
            {
                gridCell_2DArray[row - 1, column].setPlacedBlockInt(gridCell_2DArray[row, column].getPlacedBlockInt());
                gridCell_2DArray[row, column].setPlacedBlockInt(BlockSettings.empty);
            }
        }

        updatePlacedBlocks_BuilderPreventers();
    }

    public void OnClick_MoveAllBlocks_Down()
    {
        //delete all bottom row blocks
        for (byte column = 0; column < gridCell_2DArray.GetLength(1); column++)
        {
            if (gridCell_2DArray[gridCell_2DArray.GetLength(0) - 1, column].getPlacedBlockInt() != BlockSettings.empty)
            {
                removeBlockAtIndex((byte)(gridCell_2DArray.GetLength(0) - 1), column);
            }
        }

        //give format
        for (int row = gridCell_2DArray.GetLength(0) - 2; row >= 0; row--)
        {
            for (int column = 0; column < gridCell_2DArray.GetLength(0); column++)
            {
                gridCell_2DArray[row + 1, column].setPlacedBlockInt(gridCell_2DArray[row, column].getPlacedBlockInt());
                gridCell_2DArray[row, column].setPlacedBlockInt(BlockSettings.empty);
            }
        }

        updatePlacedBlocks_BuilderPreventers();
    }

    /// <summary>
    /// Calls removeBlockAtIndex on every cell, so each block goes with its group. Cells already
    /// emptied earlier in the loop pass the empty checks. Occupier data stays from before the loop
    /// until the final update.
    /// </summary>
    public void OnClick_RemoveAllBlocks()
    {
        for (byte row = 0; row < gridCell_2DArray.GetLength(0); row++)
        {
            for (byte column = 0; column < gridCell_2DArray.GetLength(1); column++)
            {
                removeBlockAtIndex(row, column);
            }
        }
        updatePlacedBlocks_BuilderPreventers();
    }
    #endregion


    /// <summary>
    /// Returns the live working array, not a copy, so a caller's changes go straight into the
    /// edited ship.
    /// </summary>
    public short[,] getShipInt2DArray_to_edit()
    {
        return shipInt2DArray_to_edit;
    }

    /// <summary>
    /// The unsaved-changes flag is set when this call finds a difference. A call that finds no
    /// change leaves it as it is.
    /// </summary>
    public void applyGridCellChanges_to_shipInt2DArray_to_edit()
    {
        // Only entries that differ are copied, and any difference marks the ship unsaved.
        bool has_Any_Unsaved_Changes_Been_Made_To_Ship = false;

        for (int row = 0; row < gridCell_2DArray.GetLength(0); row++)
        {
            for (int column = 0; column < gridCell_2DArray.GetLength(1); column++)
            {
                if (shipInt2DArray_to_edit[row, column] != gridCell_2DArray[row, column].getPlacedBlockInt())
                {
                    shipInt2DArray_to_edit[row, column] = gridCell_2DArray[row, column].getPlacedBlockInt();
                    has_Any_Unsaved_Changes_Been_Made_To_Ship = true;
                }
            }
        }

        // Conditions are re-evaluated on every sync, even when nothing changed, so the breaking
        // flag always reflects the current array.
        Ship_v1_ShipRequirementsObject shipRequirementsObject = new Ship_v1_ShipRequirementsObject(shipInt2DArray_to_edit);
        getShipBuilderManager().getShipConditionsManager().checkIfConditionsAreMet(shipRequirementsObject);
        shipBuilderManager.setIsShipBreakingConditionRules(shipRequirementsObject.getIsBreakingConditionRules());
        if (has_Any_Unsaved_Changes_Been_Made_To_Ship)
        {
            getShipBuilderManager().setHas_Any_Unsaved_Changes_Been_Made_To_Ship(true);
        }

        // The ship creator rebuilds its ship from the same array every call. The center of mass
        // and weight are read after the next physics step, once that rebuild has settled.
        getShipBuilderManager().getShipBuilder_ShipCreator().editCurrentShip(shipInt2DArray_to_edit);
        updateCenterOfMassMarker_and_ship_stats();
    }

    /// <summary>
    /// Deferred so the values are read after the physics step that applies the ship creator's
    /// changes.
    /// </summary>
    public void updateCenterOfMassMarker_and_ship_stats()
    {
        StartCoroutine(Coroutine_setCenterOfMass_Marker_Position_and_spacecraft_stats_next_fixed_update());
    }

    IEnumerator Coroutine_setCenterOfMass_Marker_Position_and_spacecraft_stats_next_fixed_update()
    {
        //wait for the next fixed update cycle, where shipBuilder_ShipCreator did finsihed rearanging the inner physics/collider parts
        yield return new WaitForFixedUpdate();

        //If Client has enabled the functionality, set the on-screen Marker of Center-of-Mass-measured of the current ship here.
        if (ClientSettings.SHIPBUILDER_IS_SHOW_CENTER_OF_MASS_MARKER)
        {
            rt_CenterOfMassMarker.gameObject.SetActive(true);
            setCenterOfMass_Marker_Position();
        }
        else
        {
            rt_CenterOfMassMarker.gameObject.SetActive(false);
        }

        //...and update the spacecraft mass value on the screen
        getShipBuilder_ShipStatsTextArea().set_Text_SpaceCraft_Weight(getShipBuilderManager().getShipBuilder_ShipCreator().getShipWeight());

        // Runs after the rebuild so the thrusters are set against the current body.
        getShipBuilderManager().getShipBuilder_ShipCreator().getShipBody_ShipBuilder().setThrustersPowerDirection();
    }

    /// <summary>
    /// Maps the ship body's center of mass onto the grid area. Each axis is divided by half the
    /// grid size (24 / 2 = 12, integer division) and scaled by half the area size. For example, x =
    /// 6 in a 480 wide area gives 6 / 12 * 240 = 120.
    /// </summary>
    private void setCenterOfMass_Marker_Position()
    {
        Vector2 centerOfMassMarker_offset = Vector2.zero;

        // Before any ship is loaded, the offset stays zero and the marker sits at the area's local
        // origin.
        if (shipInt2DArray_to_edit != null)
        {
            centerOfMassMarker_offset = new Vector2(
            (
                getShipBuilderManager().getShipBuilder_ShipCreator().getShipBody_CenterOfMass().x
                /
                (shipInt2DArray_to_edit.GetLength(0) / 2)
            ) * (rt_buildingGrid_area.sizeDelta.x / 2),
            (
                getShipBuilderManager().getShipBuilder_ShipCreator().getShipBody_CenterOfMass().y
                /
                (shipInt2DArray_to_edit.GetLength(1) / 2)
            ) * (rt_buildingGrid_area.sizeDelta.y / 2));
        }
        rt_CenterOfMassMarker.localPosition = centerOfMassMarker_offset;
    }

    public ShipBuilderManager getShipBuilderManager()
    {
        return shipBuilderManager;
    }

    /// <summary>
    /// Asks both mirroring tools to refresh whether their line is shown, after their activation has
    /// changed.
    /// </summary>
    public void updateIsGridMirroringToolsActivated()
    {
        getGridMirroringTool_vertical().updateShouldMirroringLineShow();
        getGridMirroringTool_horizontal().updateShouldMirroringLineShow();
    }

    public ShipBuilder_ShipStatsTextArea getShipBuilder_ShipStatsTextArea()
    {
        return shipBuilder_ShipStatsTextArea;
    }
}
