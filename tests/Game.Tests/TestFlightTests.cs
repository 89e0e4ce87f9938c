using System.IO;
using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The test flight from the hangar (hosted with the two test options from PlayerPrefs, and left through the Escape
/// menu back to the hangar), and copying another player's ship there into ./Ships/Downloads.
/// </summary>
public class TestFlightTests : InOwnDirectory
{
    /// <summary>Builds a flyable ship in the hangar with the two test options saved (no enemy ships), and starts its test flight.</summary>
    private static void FlyNewShip(bool noWeaponCooldowns)
    {
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_ShipBuilder_isNoWeaponCooldowns_in_TestShipScene, noWeaponCooldowns ? 1 : 0);
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_ShipBuilder_isSpawnEnemyShips_in_TestShipScene, 0);
        PlayerPrefs.Save();
        HangarTests.BuildFlyableShip(HangarTests.OpenHangarWithNewShip());
        Boot.Find<ShipBuilderManager>().OnClick_TestShip();
        EngineLoop.RunFrames(10);
    }

    [Fact]
    public void TestFlightTakesTheOptionsFromPlayerPrefsAndEscapeReturnsToTheHangar()
    {
        FlyNewShip(noWeaponCooldowns: false);

        Assert.Equal(FinalSettings.sceneName_testShipScene, SceneManager.GetActiveScene().name);
        Assert.True(NetworkServer.active && NetworkClient.active);
        Assert.False(GameSettingsManager.static_isNoWeaponCooldowns_inTestShipScene);
        Assert.False(ClientSettings.IS_SPAWN_ENEMY_DUMMY_AND_BOT_SHIPS_IN_TEST_SHIP_SCENE);
        Struct_Settings_Weapon laser = GameSettingsManager.getCurrentGameSettings().weapon_BurstLaser.baseSettings;
        Assert.NotEqual(laser.time_between_shots.value, laser.recharge_ammo_time.value);
        Assert.NotNull(InMatch.ActiveShip(GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer()));

        Boot.Action("In_Game_Controls", "InGame_EscapeButton").Trigger(true);
        EscMenu_UI escMenu = Boot.Find<EscMenu_UI>();
        Assert.True(escMenu.getIsEscMenu_open());
        escMenu.OnClick_ReturnToLobby_ConfirmationWindow_Confirm();
        EngineLoop.RunFrames(3);

        Assert.Equal(FinalSettings.sceneName_shipBuilder, SceneManager.GetActiveScene().name);
        Assert.False(NetworkServer.active);
    }

    [Fact]
    public void AnotherPlayersShipIsCopiedToTheDownloadsFolder()
    {
        FlyNewShip(noWeaponCooldowns: true);
        Struct_Settings_Weapon laser = GameSettingsManager.getCurrentGameSettings().weapon_BurstLaser.baseSettings;
        Assert.Equal(laser.time_between_shots.value, laser.recharge_ammo_time.value);

        // The other player's ships, as their client sends them to every player.
        short[,] blocks = ClientSettings.selected_SavedShip_v1_when_entering_TestShipScene.shipBlockIntArray;
        var theirShips = new ShipStorage_Multiplayer(4242);
        theirShips.addShipToList(new ShipStorageSavedShip_Multiplayer(777, blocks, "Raider", "", 0, 0f, true));
        GameMaster.GM.getGameManager().multiplayer_shipStorageManager.addMultiplayerShipStorageToList(
            NetworkClassConverter.create_ShipStorage_Multiplayer_from_NetworkedShipStorage(NetworkClassConverter.create_NetworkedShipStorage_from_MultiplayerShipStorage(theirShips)));

        ShipStorageManager_ShipFileManager.SaveShipFromAnotherPlayer(4242, 777);

        SavedShip_v1 copy = ShipStorageManager_ShipFileManager.Get_SavedShip_v1_from_full_file_path(Path.GetFullPath("Ships/Downloads/Raider.ship1"));
        Assert.Equal(blocks, copy.shipBlockIntArray);
    }
}
