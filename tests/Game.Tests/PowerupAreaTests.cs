using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Power-up areas in a hosted match: the map has two groups of areas, one area of each group over
/// the host's spawn point and another area of group 1 elsewhere. With the first power-up due ten
/// seconds into the match (as the host sets it in the lobby), ItemPickupManager announces one group
/// and then activates exactly the areas of that group; the host's ship, sitting in the active area
/// over its spawn point, captures it and its player gets the power-up weapon the area held.
/// </summary>
public class PowerupAreaTests : InMatch
{
    static MapData_v4 Area(ushort worldID, Vector2 at, byte group) =>
        new MapData_v4_PowerupSpawnArea(MapObject(MapSettings.MAP_OBJECT_CATEGORY_POWERUP_SPAWN_AREA, (ushort)MapSettings.MAP_OBJECT_ID_POWERUP_SPAWN_AREA_TYPE_CIRCLE_1, worldID),
            0, new Vector2_Serializable(at.x, at.y), 0f, new Vector2_Serializable(1f, 1f), group, 0f, new Vector2_Serializable(0f, 0f), 0, 0, 0, 0f, 0f);

    [Fact]
    public void ManagerActivatesTheAnnouncedGroup_CapturingAnAreaGivesItsPowerupToThePlayer()
    {
        SaveShipAndMap(more: new[] { Area(20, new Vector2(-104f, 0f), 1), Area(21, new Vector2(-96f, 0f), 2), Area(22, new Vector2(0f, 60f), 1) });
        GameManager game = HostMatch(lobbySettings: () =>
        {
            Struct_Networked_ServerSettings_PowerupArea powerups = Static_Local_ServerSettings.struct_Networked_ServerSettings_PowerupArea;
            powerups.first_powerup_spawn_time = 10;
            Static_Local_ServerSettings.struct_Networked_ServerSettings_PowerupArea = powerups;
        });
        game.inGameUIManager.getShipSelector().OnClick_SelectNewShipToSpawnWith(null);
        Player host = game.getLocalNetworkInGamePlayer().getPlayer();
        ItemPickupManager powerupAreas = null;
        byte announced = 0;
        List<int> weaponsBefore = null;
        for (int step = 0; step < 300 && (powerupAreas == null || !powerupAreas.getList_itemPickupCaptureArea().Any(area => area.getSyncVar_isAreaActive())); step++)
        {
            EngineLoop.RunFrames(10);
            powerupAreas = game.gameObjectiveManager.getItemPickupManager();
            announced = powerupAreas?.getSyncVar_ItemPickupArea_groupNumber_to_activate_next() is byte next && next != 0 ? next : announced;
            weaponsBefore = host.getList_AvailableWeapons().ToList();
        }

        Assert.Contains(announced, new byte[] { 1, 2 });
        List<ItemPickupCaptureArea> areas = powerupAreas.getList_itemPickupCaptureArea();
        Assert.Equal(3, areas.Count);
        Assert.All(areas, area => Assert.Equal(area.getItemPickupArea_groupNumber() == announced, area.getSyncVar_isAreaActive()));
        ItemPickupCaptureArea overSpawn = areas.Single(area => area.getItemPickupArea_groupNumber() == announced && area.transform.position.y == 0f);

        EngineLoop.RunFrames(4 * 60);
        Assert.False(overSpawn.getSyncVar_isAreaActive());
        List<int> weaponsAfter = host.getList_AvailableWeapons().ToList();
        int powerup = Enumerable.Range(0, weaponsAfter.Count).Single(weapon => weaponsAfter[weapon] != weaponsBefore[weapon]);
        Assert.Equal(weaponsBefore[powerup] + 1, weaponsAfter[powerup]);
        Assert.Contains((byte)powerup, game.list_weapons_that_are_powerups);
    }
}
