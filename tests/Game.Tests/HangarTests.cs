/*
 * Drives the hangar through the same calls its UI makes. OpenHangarWithNewShip boots the game and
 * creates a blank ship. Select clicks an inventory group and then a block slot, and Place adds
 * hovering a grid cell and placing there. After each step the tests read getShipInt2DArray_to_edit
 * to check block values and counts. BuildFlyableShip relies on the mirroring toggle that its
 * caller left on. The first test ends by restarting the game and reopening the ship from disk; the
 * second checks that pasting an identical copy still lets the autosave write the earlier edit.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The hangar job: blocks are placed and removed on the building grid with mirroring off and on, the inventory block
/// is rotated and flipped, the ship is copied, pasted, moved and cleared, the requirements name what is missing until a
/// reactor and thrusters in every direction are joined, and the two-second autosave writes the block array that loading
/// the file gives back.
/// </summary>
public class HangarTests : InOwnDirectory
{
    /// <summary>Starts the game, opens the hangar and makes a new ship there, as the player would.</summary>
    internal static ShipBuilder_BuildingGridManager OpenHangarWithNewShip()
    {
        Boot.StartAndRun();
        GameMaster.GM.getMainMenuManager().OnClick_Hangar();
        // These frames let the hangar scene load before ShipStorageManager is looked up; the
        // single frame after creating the ship does the same for the grid.
        EngineLoop.RunFrames(3);
        Boot.Find<ShipStorageManager>().OnClick_CreateNewShip(null);
        EngineLoop.RunFrames(1);
        return Boot.Find<ShipBuilder_BuildingGridManager>();
    }

    /// <summary>Picks a block of an inventory group, then points at a grid cell and clicks.</summary>
    internal static void Place(ShipBuilder_BuildingGridManager grid, InventoryGroupType group, int slot, int row, int column)
    {
        Select(group, slot);
        // Placement acts on the hovered cells, so the hover has to come first.
        grid.getGridCell_2DArray()[row, column].OnPointerEnter();
        grid.placeBlocksAtHoveredGridCells();
    }

    internal static void Select(InventoryGroupType group, int slot)
    {
        UnityEngine.Object.FindObjectsOfType<ShipBuilder_InventoryGroup>().First(g => g.inventoryGroupNumber == group).OnPointerClick();
        UnityEngine.Object.FindObjectsOfType<ShipBuilder_InventoryBlock>()[slot].OnPointerClick();
    }

    /// <summary>With vertical mirroring on: a reactor, forward and reverse thrusters below and above it, and a strafing
    /// thruster on a square at each side.</summary>
    internal static void BuildFlyableShip(ShipBuilder_BuildingGridManager grid)
    {
        Place(grid, InventoryGroupType.Engine, 0, 11, 11);
        Place(grid, InventoryGroupType.Thrusters, 0, 13, 11);
        // Two right turns point this thruster the opposite way from the one at row 13, for the
        // thruster above the reactor.
        Boot.Action("Hangar", "Hangar_Inventory_rotateRight").Trigger(true);
        Boot.Action("Hangar", "Hangar_Inventory_rotateRight").Trigger(true);
        grid.getGridCell_2DArray()[10, 11].OnPointerEnter();
        grid.placeBlocksAtHoveredGridCells();
        Place(grid, InventoryGroupType.NormalBlock, 0, 12, 10);
        Select(InventoryGroupType.Thrusters, 0);
        Boot.Action("Hangar", "Hangar_Inventory_rotateLeft").Trigger(true);
        grid.getGridCell_2DArray()[12, 9].OnPointerEnter();
        grid.placeBlocksAtHoveredGridCells();
    }

    [Fact]
    public void BlocksArePlacedMirroredMovedAndTheAutosavedShipLoadsTheSame()
    {
        ShipBuilder_BuildingGridManager grid = OpenHangarWithNewShip();
        ShipBuilderManager hangar = Boot.Find<ShipBuilderManager>();
        short[,] ship() => grid.getShipInt2DArray_to_edit();
        // An unrotated square is stored as its block setting times 10, and one right turn adds 1,
        // as the sloped block's value checked below shows.
        short square = (short)(BlockSettings.regular_square * 10);

        Toggle mirrorVertically = Boot.Get<GameObject>(hangar, "obj_toggle_mirrorVertically").GetComponent<Toggle>();
        mirrorVertically.isOn = false;
        Place(grid, InventoryGroupType.NormalBlock, 0, 5, 5);
        Assert.Equal(square, ship()[5, 5]);
        Assert.Equal(1, ship().Cast<short>().Count(b => b != BlockSettings.empty));
        mirrorVertically.isOn = true;
        // With mirroring on, one placement adds two blocks, so the count goes from 1 to 3;
        // removing at the still-hovered cell takes both away, back to 1.
        Place(grid, InventoryGroupType.NormalBlock, 0, 6, 5);
        Assert.Equal(3, ship().Cast<short>().Count(b => b != BlockSettings.empty));
        grid.removeBlocksAtHoveredGridCells();
        Assert.Equal(1, ship().Cast<short>().Count(b => b != BlockSettings.empty));

        Select(InventoryGroupType.NormalBlock, 1);
        short sloped = (short)(BlockSettings.regular_slopedBlock * 10);
        Boot.Action("Hangar", "Hangar_Inventory_rotateRight").Trigger(true);
        Assert.Equal(sloped + 1, UnityEngine.Object.FindObjectsOfType<ShipBuilder_InventoryBlock>()[1].shipBlockInt);
        // Left undoes the right turn, and flipping twice returns the sloped block to its unrotated
        // value.
        Boot.Action("Hangar", "Hangar_Inventory_rotateLeft").Trigger(true);
        Boot.Action("Hangar", "Hangar_Inventory_flipHorizontally").Trigger(true);
        Assert.NotEqual(sloped, UnityEngine.Object.FindObjectsOfType<ShipBuilder_InventoryBlock>()[1].shipBlockInt);
        Boot.Action("Hangar", "Hangar_Inventory_flipHorizontally").Trigger(true);
        Assert.Equal(sloped, UnityEngine.Object.FindObjectsOfType<ShipBuilder_InventoryBlock>()[1].shipBlockInt);

        // Only the square at 5,5 is on the grid here, so the rules fail for both the missing
        // reactor and the missing thrusters.
        Ship_v1_ShipRequirementsObject requirements = hangar.getShipConditionsManager().getShipInt2DArrayCondition();
        Assert.True(requirements.getIsBreakingConditionRules());
        Assert.False(requirements.is_One_Reactor_Placed);
        Assert.False(requirements.is_At_Least_One_Thruster_In_Each_Direction);

        grid.OnClick_RemoveAllBlocks();
        BuildFlyableShip(grid);
        Assert.False(hangar.getShipConditionsManager().getShipInt2DArrayCondition().getIsBreakingConditionRules());

        // Clone keeps a snapshot, so the move and clear below cannot change the expected layout
        // whatever ship() returns.
        short[,] flyable = (short[,])ship().Clone();
        grid.OnClick_CopyShip();
        // The copy was taken before the move. Moving left shifts each block one column, so the
        // reactor part at 11,11 shows up at 11,10, and the paste restores the unmoved layout.
        grid.OnClick_MoveAllBlocks_Left();
        Assert.Equal(flyable[11, 11], ship()[11, 10]);
        grid.OnClick_RemoveAllBlocks();
        Assert.All(ship().Cast<short>(), b => Assert.Equal(BlockSettings.empty, b));
        grid.OnClick_PasteShip();
        Assert.Equal(flyable, ship());

        // These frames run past the autosave delay; the file path is relative to the test's own
        // working directory.
        EngineLoop.RunFrames(150);
        string file = Path.GetFullPath("Ships/Custom ships/CustomShip1.ship1");
        Assert.Equal(flyable, ShipStorageManager_ShipFileManager.Get_SavedShip_v1_from_full_file_path(file).shipBlockIntArray);

        // A fresh start with another seed reads the ship back from disk into the editing grid.
        Boot.StartAndRun(seed: 1);
        GameMaster.GM.getMainMenuManager().OnClick_Hangar();
        EngineLoop.RunFrames(3);
        Boot.Find<ShipStorageManager>().OnClick_EditShip(null);
        EngineLoop.RunFrames(1);
        Assert.Equal(flyable, Boot.Find<ShipBuilder_BuildingGridManager>().getShipInt2DArray_to_edit());
    }

    [Fact]
    public void AnEditStaysUnsavedAndIsAutosavedAfterPastingAnIdenticalCopy()
    {
        ShipBuilder_BuildingGridManager grid = OpenHangarWithNewShip();
        Boot.Get<GameObject>(Boot.Find<ShipBuilderManager>(), "obj_toggle_mirrorVertically").GetComponent<Toggle>().isOn = false;
        Place(grid, InventoryGroupType.NormalBlock, 0, 5, 5);
        grid.OnClick_CopyShip();
        // This paste leaves the grid as it was, yet the file still gets the square, so the earlier
        // edit is written by the autosave.
        grid.OnClick_PasteShip();

        EngineLoop.RunFrames(150);
        string file = Path.GetFullPath("Ships/Custom ships/CustomShip1.ship1");
        Assert.Equal((short)(BlockSettings.regular_square * 10), ShipStorageManager_ShipFileManager.Get_SavedShip_v1_from_full_file_path(file).shipBlockIntArray[5, 5]);
    }
}
