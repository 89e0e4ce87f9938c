using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The ship jobs in a match hosted from the start against a lobby bot, with the ship the player
/// saved and selects: the ship is built from the saved block array and the camera follows it, its weapon fires, damage
/// destroys a fixture (the destroyed-fixture packet, and a body that breaks in two), and the
/// self-destruct ends the ship.
/// </summary>
public class ShipTests : InMatch
{
    /// <summary>
    /// The fighter (a reactor at [10,10] with a thruster pushing each way) with a weapon slot at
    /// [7,10] on its front thruster, a line of squares from it to a second weapon slot at [7,16],
    /// and beyond that a group of squares joined to the rest only through [8,19]: fifteen
    /// fixtures, the 2x2 blocks one each.
    /// </summary>
    static short[,] SavedShipBlocks()
    {
        short[,] blocks = Fighter((7, 10), (7, 16));
        foreach (var (row, column) in new[] { (8, 12), (8, 13), (8, 14), (8, 15), (8, 18), (8, 19), (8, 20), (9, 20) })
            blocks[row, column] = (short)(BlockSettings.regular_square * 10);
        return blocks;
    }

    /// <summary>The player picks the saved ship in the ship selector; the server builds and spawns it.</summary>
    static (GameManager game, Ship ship) SpawnSavedShip()
    {
        SaveShipAndMap(SavedShipBlocks());
        GameManager game = HostMatch();
        game.inGameUIManager.getShipSelector().OnClick_SelectNewShipToSpawnWith(null);
        Ship ship = ActiveShip(game.getLocalNetworkInGamePlayer().getPlayer());
        Assert.NotNull(ship);
        return (game, ship);
    }

    [Fact]
    public void ShipFromSavedBlockArray_HasOneFixturePerBuiltCell_AndTheCameraFollowsIt()
    {
        Ship ship = SpawnSavedShip().ship;

        ShipBody shipBody = Assert.Single(ship.getList_ShipBodies());
        Assert.Same(shipBody, ship.mainShipBody);
        Assert.Equal(15, shipBody.list_ALL_shipFixtures_on_this_ShipBody.Count);
        Assert.Same(ship.engineFixture, ship.shipFixtures2DArray[10, 10].shipFixture_Engine);
        Assert.Null(ship.shipFixtures2DArray[11, 11]);
        Assert.All(new[] { ship.shipFixtures2DArray[10, 12], ship.shipFixtures2DArray[12, 11], ship.shipFixtures2DArray[11, 9], ship.shipFixtures2DArray[9, 10] },
            thruster => Assert.True(thruster.get_isThruster()));
        Assert.Equal(4, shipBody.list_thrusterFixtures_on_this_ShipBody.Count);
        Assert.Equal(new[] { ship.shipFixtures2DArray[7, 10].shipFixture_Weapon, ship.shipFixtures2DArray[7, 16].shipFixture_Weapon }, ship.weaponManager.getList_ShipFixture_Weapons());
        Assert.All(ship.weaponManager.getList_ShipFixture_Weapons(), weapon => Assert.True(weapon.shipFixture.get_isWeapon()));
        Assert.Equal(15, ship.shipFixtures2DArray.Cast<ShipFixture>().Count(fixture => fixture != null));

        // The camera follows the ship, at the match's zoom.
        EngineLoop.RunFrames(2);
        Camera camera = CameraManager_InGame.cameraManager_InGame.getCamera();
        Assert.True(Vector2.Distance(ship.engineFixture.transform.position, camera.transform.position) < 0.01f);
        Assert.Equal(70f, camera.orthographicSize);
    }

    [Fact]
    public void WeaponFixtureFires_CreatesItsProjectileWithOwnerTeamAndIndex_AndUsesOneRound()
    {
        (GameManager game, Ship ship) = SpawnSavedShip();
        ShipFixture_Weapon weaponFixture = ship.shipFixtures2DArray[7, 16].shipFixture_Weapon;

        // The server equips the burst laser in the second weapon slot, as Cmd_ChangeWeaponsOnActiveShip does.
        ship.getShip_Systems_Networked().setWeaponFixtureWeaponID(1, FinalSettings.weapon_LaserGun_itemID);
        for (int frame = 0; frame < 600 && !(weaponFixture.get_Selected_Weapon_ID() == FinalSettings.weapon_LaserGun_itemID && weaponFixture.getIsCanFire()); frame++)
            EngineLoop.RunFrames(1);
        Assert.True(weaponFixture.getIsCanFire());
        byte ammoBeforeFiring = weaponFixture.ammoInMagazine;

        weaponFixture.fireWeapon();
        EngineLoop.RunFrames(1);

        ProjectileBase projectile = Assert.Single(ProjectileManager.list_active_projectile_burstLaser, laser => laser.getProjectileBase().syncVar_ownerShip_netID == ship.netId).getProjectileBase();
        Assert.Equal((short)ship.shipTeamNumber, projectile.syncVar_teamNumber);
        Assert.Equal(1, projectile.syncVar_weaponFixtureIndex);
        Assert.Equal(game.getLocalNetworkInGamePlayer().getPlayer().getSyncVar_playerID(), projectile.ownerPlayerID);
        Assert.Same(weaponFixture, projectile.getShipFixture_Weapon());
        Assert.Equal(ammoBeforeFiring - 1, weaponFixture.ammoInMagazine);
    }

    [Fact]
    public void DamagePastHealth_DestroysTheFixture_PacketCarriesThatCell_AndTheBodySplits()
    {
        Ship ship = SpawnSavedShip().ship;
        ShipFixture joiningSquare = ship.shipFixtures2DArray[8, 19];

        joiningSquare.deal_damage_to_ship_fixture_negative_number(-(joiningSquare.health + 1), (ulong)Enum_Player_IDs.Terrain);

        Assert.True(joiningSquare.isDestroyed);
        Bool_2DArray_Section_Packet_With_ShipNetID packet = ship.updateBool2DArray_destroyedShipFixtures_andGetPacket();
        Assert.Equal(ship.netId, packet.shipNetID);
        Assert.Equal((8, 8, 19, 19), (packet.indexStartY, packet.indexEndY, packet.indexStartX, packet.indexEndX));
        Assert.Equal(1, packet.numberOfBlocks);
        Assert.Equal(new[] { true }, Bool_Byte_Converter.ConvertByteArray_to_BoolArray(packet.byteArray_containing_boolArray, packet.numberOfBlocks));

        EngineLoop.RunFrames(1);

        Assert.Equal(2, ship.getList_ShipBodies().Count);
        ShipBody brokenOffBody = ship.getList_ShipBodies().Single(shipBody => shipBody != ship.mainShipBody);
        Assert.Equal(new[] { ship.shipFixtures2DArray[8, 20], ship.shipFixtures2DArray[9, 20] }.OrderBy(f => f.GetInstanceID()),
            brokenOffBody.list_ALL_shipFixtures_on_this_ShipBody.OrderBy(f => f.GetInstanceID()));
        Assert.Equal(12, ship.mainShipBody.list_ALL_shipFixtures_on_this_ShipBody.Count);
    }

    [Fact]
    public void SelfDestruct_SetsItsSyncVar_AndAfterTheCountdown_DestroysTheShipAndItsBodies()
    {
        (GameManager game, Ship ship) = SpawnSavedShip();
        ShipBody[] shipBodies = ship.getList_ShipBodies().ToArray();
        uint shipNetID = ship.netId;

        // The player closes the ship selector, still open from choosing the ship, and holds the
        // self-destruct key until its loading bar fills and the command goes to the server.
        Boot.Action(pelverio.Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_EscapeButton").Trigger(true);
        Assert.False(game.inGameUIManager.getShipSelector().isShipSelectorMenuOpen);
        var selfDestructKey = Boot.Action(pelverio.Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_ActivateSelfDestruct");
        selfDestructKey.Trigger(true);
        for (int frame = 0; frame < 600 && !ship.syncVar_hasActivatedSelfDestructSequence; frame++) EngineLoop.RunFrames(1);
        selfDestructKey.Trigger(false);
        Assert.True(ship.syncVar_hasActivatedSelfDestructSequence);
        Assert.False(ship.mainShipBody.isDestroyed);

        float countdown = GameSettingsManager.getCurrentGameSettings().settings_Ship.ship_self_destruct_sequence_time.value;
        EngineLoop.RunFrames((int)(countdown / EngineLoop.FrameDuration) + 10);
        Assert.All(shipBodies, shipBody => Assert.True(shipBody.isDestroyed));
        Assert.True(ship.getIsShipSetToDestroyAllBelongingShipBodies());

        EngineLoop.RunFrames((int)(11f / EngineLoop.FrameDuration));
        Assert.True(ship == null);
        Assert.All(shipBodies, shipBody => Assert.True(shipBody == null));
        Assert.False(game.shipAndSpawnManager.getDictionary_Ships_netID().ContainsKey(shipNetID));
    }
}
