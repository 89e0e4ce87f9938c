/*
 * Checks that a map packet and five lobby settings structs come back unchanged from a Mirror
 * NetworkWriter and NetworkReader round trip. The test fills the global settings with defaults and
 * builds a map holding three kinds of map data. It writes the packet and then each struct into one
 * buffer, and reads them back in the same order to compare. It then requires that no bytes are
 * left over. The finally block resets the shared static settings, so later tests in the process do
 * not start from this test's values.
 */
using System;
using System.Collections.Generic;
using Mirror;
using pelverio;
using UnityEngine;
using Xunit;

public class NetworkSerializationTests
{
    /// <summary>
    /// The host sends the selected map and the lobby settings to its clients; what a client reads
    /// must equal what the host wrote.
    /// </summary>
    [Fact]
    public void SelectedMapAndLobbySettings_ReadBackEqual_AfterCrossingTheWire()
    {
        // Registers the generated reader and writer functions, so the generic Write and Read calls
        // below find one for each packet and struct type.
        GeneratedNetworkCode.InitReadWriters();
        try
        {
            // As at the game's start: the default settings are made, and a host copies them
            // into the lobby settings it sends.
            GameSettingsManager.setCurrentGameSettings_to_DefaultSettings();
            // Each of these five calls fills one of the five struct fields that are written and
            // compared below, and the finally block resets the same five.
            Static_Local_ServerSettings.setStaticServerSettings_To_DefaultSettings_Server();
            Static_Local_ServerSettings.setStaticServerSettings_To_DefaultSettings_GameMode();
            Static_Local_ServerSettings.setStaticServerSettings_To_DefaultSettings_Bots();
            Static_Local_ServerSettings.setStaticServerSettings_To_DefaultSettings_Ship();
            Static_Local_ServerSettings.setStaticServerSettings_To_DefaultSettings_PowerupArea();

            // The values include edge cases: a null description, a player name with a non-ASCII
            // letter, a negative optional int and a fractional map size. The round trip therefore
            // covers null strings, multi-byte text and signed values.
            SavedMap_v4 savedMap = new SavedMap_v4
            {
                mapID = 4242, mapName = "Twin Rings", mapDescription = null, mapBuildVersionNumber = 31,
                unixTime_lastTimeEdited = 1700000000L, last_edited_by_playerName = "Åsa", supported_mapPreview_version = 4,
                numberOfTeam1SpawnPoints = 1, numberOfTeam2SpawnPoints = 0, mapSize = new Vector2_Serializable(160f, 90.5f),
                gameModeType = 1, map_optional_intValue1 = -7, map_optional_floatValue1 = 0.25f, isMapPlayable = true
            };
            // The collider point list holds a null between two points, so the read copy must
            // reproduce a null list entry in its place.
            savedMap.addMapData(new MapData_v4_OuterMapBorder
            {
                mapObject_prefab_category_ID = MapSettings.MAP_OBJECT_CATEGORY_OUTER_MAP_BORDER, mapObject_prefab_ID = 1, mapObject_world_ID = 1,
                position = new Vector2_Serializable(0f, 0f), borderWidth = 2f, offset = new Vector2_Serializable(0.5f, -0.5f),
                list_colliderPoints = new List<Vector2_Serializable> { new Vector2_Serializable(-80f, 45f), null, new Vector2_Serializable(80f, -45f) }
            });
            savedMap.addMapData(new MapData_v4_SpawnArea
            {
                mapObject_prefab_category_ID = MapSettings.MAP_OBJECT_CATEGORY_SPAWN_AREA, mapObject_world_ID = 2,
                spawnAreaPosition = new Vector2_Serializable(-60f, 0f), spawnAreaRotation = 90f, spawnAreaTeamNumber = 1, spawnAreaSize = 5
            });
            // The parent world ID 2 refers to the spawn area added just above, which has world ID
            // 2.
            savedMap.addMapData(new MapData_v4_ShipSpawnPoint
            {
                mapObject_prefab_category_ID = MapSettings.MAP_OBJECT_CATEGORY_SPAWN_POINT, mapObject_world_ID = 3, parent_mapObject_world_ID = 2,
                position = new Vector2_Serializable(-60f, 3f), spawnPointNumber = 1, teamNumber = 1, optional_float_value1 = 1.5f
            });
            // Only this packet, built from the filled map, is written and compared, not the
            // SavedMap_v4 itself.
            SavedMap_v4_packet sentMap = new SavedMap_v4_packet(savedMap);

            NetworkWriter writer = new NetworkWriter();
            // The buffer carries no type tags, so reads must follow this exact write order;
            // swapping two writes without swapping the reads would decode the wrong type.
            writer.Write(sentMap);
            writer.Write(Static_Local_ServerSettings.struct_Networked_ServerSettings_Server);
            writer.Write(Static_Local_ServerSettings.struct_Networked_ServerSettings_GameMode);
            writer.Write(Static_Local_ServerSettings.struct_Networked_ServerSettings_Bots);
            writer.Write(Static_Local_ServerSettings.struct_Networked_ServerSettings_Ship);
            writer.Write(Static_Local_ServerSettings.struct_Networked_ServerSettings_PowerupArea);

            // The reader works over a copy of the bytes written so far.
            NetworkReader reader = new NetworkReader(writer.ToArray());
            // Equivalent compares members deeply, so lists and nested objects are checked by
            // content rather than by reference; strict also rejects members that the read copy has
            // but the sent one lacks.
            Assert.Equivalent(sentMap, reader.Read<SavedMap_v4_packet>(), strict: true);
            Assert.Equal(Static_Local_ServerSettings.struct_Networked_ServerSettings_Server, reader.Read<Struct_Networked_ServerSettings_Server>());
            Assert.Equal(Static_Local_ServerSettings.struct_Networked_ServerSettings_GameMode, reader.Read<Struct_Networked_ServerSettings_GameMode>());
            Assert.Equal(Static_Local_ServerSettings.struct_Networked_ServerSettings_Bots, reader.Read<Struct_Networked_ServerSettings_Bots>());
            Assert.Equal(Static_Local_ServerSettings.struct_Networked_ServerSettings_Ship, reader.Read<Struct_Networked_ServerSettings_Ship>());
            Assert.Equal(Static_Local_ServerSettings.struct_Networked_ServerSettings_PowerupArea, reader.Read<Struct_Networked_ServerSettings_PowerupArea>());
            // Zero remaining bytes shows that each reader consumed exactly what its writer
            // produced.
            Assert.Equal(0, reader.Remaining);
        }
        finally
        {
            // This runs even when an assertion fails, so the defaulted statics do not leak into
            // other tests.
            GameSettingsManager.defaultGameSettings = null;
            GameSettingsManager.currentGameSettings = default;
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Server = default;
            Static_Local_ServerSettings.struct_Networked_ServerSettings_GameMode = default;
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Bots = default;
            Static_Local_ServerSettings.struct_Networked_ServerSettings_Ship = default;
            Static_Local_ServerSettings.struct_Networked_ServerSettings_PowerupArea = default;
        }
    }
}
