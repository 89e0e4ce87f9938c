/*
 * Runs the hangar's ship library through its click handlers, checking ship files under relative
 * paths and the static list of ship IDs selected for combat. The first test creates, renames
 * (refusing an empty name) and deletes a ship. It then clicks every remaining ship, and the
 * selection stops at the maximum. The second test writes the selection file by hand with more IDs
 * than allowed. Both tests restart and check what the static list holds.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// The ship library job in the hangar: new ships are made as CustomShipN files, a ship is renamed (an empty name is
/// refused) and deleted, and at most twenty ships stay selected for combat, also after a restart.
/// </summary>
public class ShipLibraryTests : InOwnDirectory
{
    [Fact]
    public void ShipsAreMadeRenamedDeletedAndAtMostTwentySelectedForCombatAcrossARestart()
    {
        Boot.StartAndRun();
        GameMaster.GM.getMainMenuManager().OnClick_Hangar();
        EngineLoop.RunFrames(3);
        ShipStorageManager library = Boot.Find<ShipStorageManager>();
        // Twenty-two ships are created, two more than the twenty allowed for combat; the
        // twenty-second file is named CustomShip22.
        for (int i = 0; i < 22; i++) library.OnClick_CreateNewShip(null);
        Assert.True(File.Exists("Ships/Custom ships/CustomShip22.ship1"));

        // The rename window acts on CustomShip22: an empty name leaves its file in place, while
        // "Fighter" moves it to Fighter.ship1.
        library.setOpen_EnterShipName_window(true);
        TMP_InputField shipName = Boot.Get<TMP_InputField>(library, "tmp_inputField_EnterShipNameWindow");
        shipName.text = "";
        library.OnClick_EnterShipName_Save(null);
        Assert.True(File.Exists("Ships/Custom ships/CustomShip22.ship1"));
        shipName.text = "Fighter";
        library.OnClick_EnterShipName_Save(null);
        Assert.False(File.Exists("Ships/Custom ships/CustomShip22.ship1"));
        Assert.True(File.Exists("Ships/Custom ships/Fighter.ship1"));

        // Deleting takes two clicks; the file goes only after the confirm.
        library.OnClick_DeleteShip(null);
        library.OnClick_ConfirmDeleteShip(null);
        Assert.False(File.Exists("Ships/Custom ships/Fighter.ship1"));

        library.setOpenShipSelecter(true);
        library.OnClick_FolderObject(Path.GetFullPath("Ships/Custom ships"));
        Transform folderContent = Boot.Get<Transform>(library, "transform_ScrollView_content");
        // Twenty-one ships remain after the delete, so clicking each one shows that selection
        // stops at Max_Number_of_Ships_selected_for_combat.
        foreach (ShipSelecter_ShipObject ship in UnityEngine.Object.FindObjectsOfType<ShipSelecter_ShipObject>().Where(s => s.transform.parent == folderContent))
            ship.OnPointerClick_SelectShipForCombat(null);
        ulong[] selected = ShipsSelectedForCombatManager.STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT.ToArray();
        Assert.Equal(FinalSettings.Max_Number_of_Ships_selected_for_combat, selected.Length);

        // After the restart the selection must equal the same array in the same order.
        Boot.StartAndRun(seed: 1);

        Assert.Equal(selected, ShipsSelectedForCombatManager.STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT);
    }

    [Fact]
    public void ADeletedShipAheadOfTooManySelectedShipsStillLeavesTwentySelectedAtTheNextStart()
    {
        Boot.StartAndRun();
        GameMaster.GM.getMainMenuManager().OnClick_Hangar();
        EngineLoop.RunFrames(3);
        for (int i = 0; i < 21; i++) Boot.Find<ShipStorageManager>().OnClick_CreateNewShip(null);
        ulong[] ships = ShipStorageManager_ShipFileManager.DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH.Keys.ToArray();
        // The game is stopped before its selection file is replaced by hand.
        Boot.Stop();
        using (BinaryWriter writer = new BinaryWriter(File.Create(ShipsSelectedForCombatManager.ShipsSelectedForCombatManager_SavedFile_filePath)))
        {
            // This ID comes first and has no ship file. Worked example: 22 IDs are written; with
            // this one dropped, 21 are left, and the first 20 of those are expected after the
            // restart.
            writer.Write(12345UL);
            foreach (ulong ship in ships) writer.Write(ship);
        }

        Boot.StartAndRun(seed: 1);

        Assert.Equal(ships.Take(FinalSettings.Max_Number_of_Ships_selected_for_combat), ShipsSelectedForCombatManager.STATIC_LIST_SHIP_IDS_SELECTED_FOR_COMBAT);
    }
}
