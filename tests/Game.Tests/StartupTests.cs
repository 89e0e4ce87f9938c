using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The start-up job: the game started in an empty folder makes its data folders and the combat-selection file and builds
/// the spacecraft textures from the default pack, and at the next start a ship file whose id another file already has
/// gets a new id and is saved again.
/// </summary>
public class StartupTests : InOwnDirectory
{
    [Fact]
    public void EmptyFolderGetsTheDataFoldersAndACopiedShipGetsANewIdAtTheNextStart()
    {
        Boot.StartAndRun();

        foreach (string folder in new[] { "Ships", "Ships/Downloads", "Ships/Custom ships", "Maps", "Maps/Downloads", "Maps/Custom maps" })
            Assert.True(Directory.Exists(folder), folder);
        Assert.True(File.Exists("Ships/ShipsSelectedForCombat.selectedShips1"));
        Assert.True(GameMaster.GM.Get_SpacecraftTexture_Manager().Get_SpacecraftTextureResolver().GetIsBuilt());

        // A ship made in the hangar, then a copy of its file (the same ship id) under another name.
        GameMaster.GM.getMainMenuManager().OnClick_Hangar();
        EngineLoop.RunFrames(3);
        Boot.Find<ShipStorageManager>().OnClick_CreateNewShip(null);
        string original = Path.GetFullPath("Ships/Custom ships/CustomShip1.ship1"), copy = Path.GetFullPath("Ships/Custom ships/Copy.ship1");
        File.Copy(original, copy);
        Assert.Equal(ShipId(original), ShipId(copy));

        Boot.StartAndRun(seed: 1);

        Assert.NotEqual(ShipId(original), ShipId(copy));
        Assert.Equal(copy, ShipStorageManager_ShipFileManager.DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH[ShipId(copy)]);
        Assert.Equal(original, ShipStorageManager_ShipFileManager.DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH[ShipId(original)]);
    }

    [Fact]
    public void AnUnreadableShipFileIsSkippedAndTheOtherShipsStillLoadAtTheNextStart()
    {
        Boot.StartAndRun();
        GameMaster.GM.getMainMenuManager().OnClick_Hangar();
        EngineLoop.RunFrames(3);
        Boot.Find<ShipStorageManager>().OnClick_CreateNewShip(null);
        string ship = Path.GetFullPath("Ships/Custom ships/CustomShip1.ship1");
        File.WriteAllText("Ships/Custom ships/Broken.ship1", "not a ship");
        ShipsSelectedForCombatManager.STATIC_DICTIONARY_SHIPS_SELECTED_FOR_COMBAT = null; // as a new process starts

        Boot.StartAndRun(seed: 1);

        Assert.Equal(ship, ShipStorageManager_ShipFileManager.DICTIONARY_ALL_SHIP_IDs_FULL_FILE_PATH[ShipId(ship)]);
        Assert.NotNull(ShipsSelectedForCombatManager.STATIC_DICTIONARY_SHIPS_SELECTED_FOR_COMBAT);
    }

    [Fact]
    public void AnUnreadableBanListIsStartedAnewAndABanMadeThenIsKeptAtTheNextStart()
    {
        const ulong otherPlayerID = 76561190000000123;
        File.WriteAllText("MutedBannedPlayersStorage.dat", ""); // as a save cut off before its first byte leaves it

        Boot.StartAndRun();
        GameMaster.GM.getMutedBannedPlayersManager().banPlayer(otherPlayerID, "Other", System.DateTime.Now.AddDays(7));
        Boot.StartAndRun(seed: 1);

        Assert.True(GameMaster.GM.getMutedBannedPlayersManager().isPlayerBanned(otherPlayerID));
    }

    private static ulong ShipId(string file) => ShipStorageManager_ShipFileManager.Get_SavedShip_v1_from_full_file_path(file).shipID;
}
