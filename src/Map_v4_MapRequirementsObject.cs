/*
 * Decides whether a map built in the map maker may be treated as valid by running checks over the
 * terrain manager's object lists. Each check sets a public flag and, when a specific object is at
 * fault, adds that object's MapMaker_WorldMapObject to a matching list. The constructor creates
 * those lists and then runs seven checks in a fixed order, so a new instance already holds a full
 * result. getIsAllMapRequirementsMet reads only the flags, and the list getters let callers find
 * the offending objects. check_SpawnPoints does a narrower pass over saved map data instead of
 * live scene objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class Map_v4_MapRequirementsObject {

    /// <summary>
    /// Several checks only ever set their flag to true and never reset it, so calling such a check
    /// again cannot clear an earlier failure on the same instance.
    /// </summary>
    public bool isAtLeastOneSpawnPointPlaced = false;
    public bool haveAllMapObjectsSetTeamNumber = false;
    public bool is_any_ShipSpawnPoints_blocked_by_other_objects = false;
    public bool is_any_SpawnPoints_position_illegally_placed_outside_mapBounds = false;
    public bool is_any_GameObjectives_position_illegally_placed_outside_mapBounds = false;
    public bool is_any_mapObjects_placed_too_far_away_from_map_area = false;
    public bool has_required_GameMode_gameObjectiveObjects_been_placed = false;
    public bool has_too_many_GameMode_gameObjectiveObjects_been_placed = false;
    public bool has_any_mapObjects_from_other_gameModes_been_placed = false;
    /// <summary>
    /// Total from the last check_if_number_of_map_objects_limit_reached call, summed over seven
    /// terrain manager lists.
    /// </summary>
    public int numberOfMapObjectsPlaced = 0;
    public bool is_number_of_map_objects_limit_reached = false;

    /// <summary>
    /// These lists are never cleared, so running a check a second time appends the same objects
    /// again.
    /// </summary>
    List<MapMaker_WorldMapObject> list_mapObjects_that_has_not_set_team_number;
    List<MapMaker_WorldMapObject> list_mapObjects_blocked_SpawnPoints;
    List<MapMaker_WorldMapObject> list_spawnPoints_illegally_placed_outside_map_bounds;
    List<MapMaker_WorldMapObject> list_gameObjectives_illegally_placed_outside_map_bounds;
    List<MapMaker_WorldMapObject> list_mapObjects_placed_too_far_away_from_map_area;
    List<MapMaker_WorldMapObject> list_mapObjects_too_many_gameMode_objects;
    List<MapMaker_WorldMapObject> list_mapObjects_gameMode_objects_from_other_gameModes;


    /// <summary>
    /// Returns true only when every positive flag is true and every failure flag is false. The
    /// checks read fields and have no side effects beyond the log, so their order only decides
    /// which failure ends the chain first. For example, a map with no spawn point returns false at
    /// the first test even if it also exceeds the object limit.
    /// </summary>
    public bool getIsAllMapRequirementsMet() {

        Debug.Log("[Map_v3_requirementsObject] getIsAllMapRequirementsMet() , isAtLeastOneSpawnPointPlaced: " + isAtLeastOneSpawnPointPlaced + ", haveAllMapObjectsSetTeamNumber: " + haveAllMapObjectsSetTeamNumber
            + ", is_any_ShipSpawnPoints_blocked_by_other_objects: " + is_any_ShipSpawnPoints_blocked_by_other_objects
            + ", is_any_SpawnPoints_position_illegally_placed_outside_mapBounds: " + is_any_SpawnPoints_position_illegally_placed_outside_mapBounds
            + ", is_any_GameObjectives_position_illegally_placed_outside_mapBounds: " + is_any_GameObjectives_position_illegally_placed_outside_mapBounds
            + ", is_any_mapObjects_placed_too_far_away_from_map_area: " + is_any_mapObjects_placed_too_far_away_from_map_area
            + ", has_required_GameMode_gameObjectiveObjects_been_placed: " + has_required_GameMode_gameObjectiveObjects_been_placed
            + ", has_too_many_GameMode_gameObjectiveObjects_been_placed: " + has_too_many_GameMode_gameObjectiveObjects_been_placed
            + ", has_any_mapObjects_from_other_gameModes_been_placed: " + has_any_mapObjects_from_other_gameModes_been_placed
            + ", is_number_of_map_objects_limit_reached: " + is_number_of_map_objects_limit_reached);

        if (!isAtLeastOneSpawnPointPlaced) {
            return false;
        } else if (!haveAllMapObjectsSetTeamNumber) {
            return false;
        } else if (is_any_ShipSpawnPoints_blocked_by_other_objects) {
            return false;
        } else if (is_any_SpawnPoints_position_illegally_placed_outside_mapBounds) {
            return false;
        } else if (is_any_GameObjectives_position_illegally_placed_outside_mapBounds) {
            return false;
        } else if (!has_required_GameMode_gameObjectiveObjects_been_placed) {
            return false;
        } else if (has_too_many_GameMode_gameObjectiveObjects_been_placed) {
            return false;
        } else if (has_any_mapObjects_from_other_gameModes_been_placed) {
            return false;
        } else if (is_number_of_map_objects_limit_reached) {
            return false;
        } else if (is_any_mapObjects_placed_too_far_away_from_map_area) {
            return false;    
        } else {
            return true;
        }
        
    }

    /// <summary>
    /// The lists must be created before the checks run, because every check adds to them.
    /// </summary>
    public Map_v4_MapRequirementsObject(MapManager mapManager) {
        list_mapObjects_that_has_not_set_team_number = new List<MapMaker_WorldMapObject>();
        list_mapObjects_blocked_SpawnPoints = new List<MapMaker_WorldMapObject>();
        list_spawnPoints_illegally_placed_outside_map_bounds = new List<MapMaker_WorldMapObject>();
        list_gameObjectives_illegally_placed_outside_map_bounds = new List<MapMaker_WorldMapObject>();
        list_mapObjects_placed_too_far_away_from_map_area = new List<MapMaker_WorldMapObject>();
        list_mapObjects_too_many_gameMode_objects = new List<MapMaker_WorldMapObject>();
        list_mapObjects_gameMode_objects_from_other_gameModes = new List<MapMaker_WorldMapObject>();



        // This call sets isAtLeastOneSpawnPointPlaced.
        // check_if_ShipSpawnPoints_are_blocked_by_other_objects sets it again later for ship spawn
        // points, so that flag is true if either call saw one.
        count_spawnPoints_AND_check_if_SpawnPoints_has_set_teamNumber(mapManager);
        check_if_mapObjects_has_set_teamNumber(mapManager);
        check_GameModeStuff(mapManager);
        check_SpawnPoint_positions(mapManager);
        check_if_any_mapObjects_are_placed_too_far_away_from_map_area(mapManager);
        check_if_ShipSpawnPoints_are_blocked_by_other_objects(mapManager);
        check_if_number_of_map_objects_limit_reached(mapManager);
    }


    public void check_if_any_mapObjects_are_placed_too_far_away_from_map_area(MapManager mapManager) {
        // Stays 0 when no outer border of type 2 exists, and then any object whose x or y is not
        // exactly 0 is flagged.
        float max_distance_away_from_area = 0;
        for (int i = 0; i < mapManager.getTerrainManager().getList_outerMapBorders().Count; i++) {
            if (mapManager.getTerrainManager().getList_outerMapBorders()[i].getOuterMapBorderType() == 2) {
                // Uses the first point of the border's edge collider, negated and pulled in by 10.
                // If that point's x is -110, the bound is 100. When several type 2 borders exist,
                // the last one in the list wins.
                max_distance_away_from_area = -mapManager.getTerrainManager().getList_outerMapBorders()[i].transform.GetComponent<EdgeCollider2D>().points[0].x - 10f;
            }
        }

        //dynamic terrain objects such as capture the point
        for (int i = 0; i < mapManager.getTerrainManager().getList_dynamicTerrainObjects().Count; i++) {
            // Capture points are measured against their own bound in check_GameModeStuff, so this
            // loop skips them.
            if (mapManager.getTerrainManager().getList_dynamicTerrainObjects()[i].getIsCaptureThePoint_Point()) {
                //ignore other gameModes
            } else if (Mathf.Abs(mapManager.getTerrainManager().getList_dynamicTerrainObjects()[i].transform.position.x) > max_distance_away_from_area || Mathf.Abs(mapManager.getTerrainManager().getList_dynamicTerrainObjects()[i].transform.position.y) > max_distance_away_from_area) {
                // The bound is a square around the origin, checked per axis with a strict
                // comparison. With a bound of 100, an object at (100, -100) passes and one at
                // (100.5, 0) is flagged.
                is_any_mapObjects_placed_too_far_away_from_map_area = true;
                list_mapObjects_placed_too_far_away_from_map_area.Add(mapManager.getTerrainManager().getList_dynamicTerrainObjects()[i].transform.GetComponent<MapMaker_WorldMapObject>());
            }
        }
        //powerup spawning areas
        for (int i = 0; i < mapManager.getTerrainManager().getList_powerupSpawnArea().Count; i++) {
            // Powerup spawn areas use the same square bound as the dynamic objects above.
            if (Mathf.Abs(mapManager.getTerrainManager().getList_powerupSpawnArea()[i].transform.position.x) > max_distance_away_from_area || Mathf.Abs(mapManager.getTerrainManager().getList_powerupSpawnArea()[i].transform.position.y) > max_distance_away_from_area) {
                is_any_mapObjects_placed_too_far_away_from_map_area = true;
                list_mapObjects_placed_too_far_away_from_map_area.Add(mapManager.getTerrainManager().getList_powerupSpawnArea()[i].transform.GetComponent<MapMaker_WorldMapObject>());
            }
        }
        //outside map bounds area
        for (int i = 0; i < mapManager.getTerrainManager().getList_outsideMapBoundsAreas().Count; i++) {
            // Areas marked as outside the map bounds are still held to the same square bound.
            if (Mathf.Abs(mapManager.getTerrainManager().getList_outsideMapBoundsAreas()[i].transform.position.x) > max_distance_away_from_area || Mathf.Abs(mapManager.getTerrainManager().getList_outsideMapBoundsAreas()[i].transform.position.y) > max_distance_away_from_area) {
                is_any_mapObjects_placed_too_far_away_from_map_area = true;
                list_mapObjects_placed_too_far_away_from_map_area.Add(mapManager.getTerrainManager().getList_outsideMapBoundsAreas()[i].transform.GetComponent<MapMaker_WorldMapObject>());
            }
        }
    }


    public void check_SpawnPoint_positions(MapManager mapManager) {
        // This local hides the field of the same name. Its value is copied to the field at the
        // end, so this check overwrites an earlier result in either direction.
        bool is_any_SpawnPoints_position_illegally_placed_outside_mapBounds = false;
        // A spawn point must keep at least this distance from the map edge on both axes.
        float max_distance_away_from_center_axises_before_SpawnPoint_gets_removed = 24;

        for (int i = 0; i < mapManager.getTerrainManager().getList_SpawnAreas().Count; i++) {
            for (int y = 0; y < mapManager.getTerrainManager().getList_SpawnAreas()[i].getList_belongingShipSpawnPoints().Count; y++) {
                // The test compares the absolute coordinate plus the margin against half the map
                // size. With a map 200 wide, the half is 100. A point at x = 80 gives 80 + 24 =
                // 104 > 100 and is flagged, while a point at x = 76 gives exactly 100 and passes.
                if (Mathf.Abs(mapManager.getTerrainManager().getList_SpawnAreas()[i].getList_belongingShipSpawnPoints()[y].transform.position.x) + max_distance_away_from_center_axises_before_SpawnPoint_gets_removed > mapManager.getTerrainManager().getMapSize().x / 2
                    || Mathf.Abs(mapManager.getTerrainManager().getList_SpawnAreas()[i].getList_belongingShipSpawnPoints()[y].transform.position.y) + max_distance_away_from_center_axises_before_SpawnPoint_gets_removed > mapManager.getTerrainManager().getMapSize().y / 2) {
                    is_any_SpawnPoints_position_illegally_placed_outside_mapBounds = true;
                    // The owning spawn area is reported, not the individual ship spawn point that
                    // broke the rule.
                    list_spawnPoints_illegally_placed_outside_map_bounds.Add(mapManager.getTerrainManager().getList_SpawnAreas()[i].transform.GetComponent<MapMaker_WorldMapObject>());

                    // Stops at the first offending child, so each spawn area is added at most once
                    // per call.
                    break;
                }

            }
        }
        for (int i = 0; i < mapManager.getTerrainManager().getList_ShipSpawnPoints().Count; i++) {
            // Points created by a spawn area were already tested through that area in the loop
            // above.
            if (mapManager.getTerrainManager().getList_ShipSpawnPoints()[i].getIsShipSpawnPoint_created_by_SpawnArea()) {
                continue;
            }
            if (Mathf.Abs(mapManager.getTerrainManager().getList_ShipSpawnPoints()[i].transform.position.x) + max_distance_away_from_center_axises_before_SpawnPoint_gets_removed > mapManager.getTerrainManager().getMapSize().x / 2
                || Mathf.Abs(mapManager.getTerrainManager().getList_ShipSpawnPoints()[i].transform.position.y) + max_distance_away_from_center_axises_before_SpawnPoint_gets_removed > mapManager.getTerrainManager().getMapSize().y / 2) {

                is_any_SpawnPoints_position_illegally_placed_outside_mapBounds = true;
                list_spawnPoints_illegally_placed_outside_map_bounds.Add(mapManager.getTerrainManager().getList_ShipSpawnPoints()[i].transform.GetComponent<MapMaker_WorldMapObject>());
            }
        }
        this.is_any_SpawnPoints_position_illegally_placed_outside_mapBounds = is_any_SpawnPoints_position_illegally_placed_outside_mapBounds;
    }

    /// <summary>
    /// Only game mode type 1 is evaluated. It counts capture points and checks them against the
    /// count limit and an inner bound.
    /// </summary>
    public void check_GameModeStuff(MapManager mapManager) {
        int number_of_game_mode_objects_placed = 0;
        int number_of_other_gamemode_objects_placed = 0;
        // Stays 0 when no outer border of type 1 exists, which flags every capture point not
        // exactly at the origin.
        float max_distance_away_from_center_axises_before_game_objective_objects_gets_removed = 0;

        for (int i = 0; i < mapManager.getTerrainManager().getList_outerMapBorders().Count; i++) {
            if (mapManager.getTerrainManager().getList_outerMapBorders()[i].getOuterMapBorderType() == 1) {
                // Same derivation as the type 2 bound, but pulled in by 2. A first point x of -52
                // gives a bound of 50.
                max_distance_away_from_center_axises_before_game_objective_objects_gets_removed = -mapManager.getTerrainManager().getList_outerMapBorders()[i].transform.GetComponent<EdgeCollider2D>().points[0].x - 2;
            }
        }

        // For any other game mode type, nothing here runs.
        // has_required_GameMode_gameObjectiveObjects_been_placed then stays false, and
        // getIsAllMapRequirementsMet returns false.
        if (mapManager.getTerrainManager().getGameModeType() == 1) {
            for (int i = 0; i < mapManager.getTerrainManager().getList_dynamicTerrainObjects().Count; i++) {
                if (mapManager.getTerrainManager().getList_dynamicTerrainObjects()[i].getIsCaptureThePoint_Point()) {
                    number_of_game_mode_objects_placed++;
                    // Every capture point is added here, whether or not the count ends up over the
                    // limit.
                    list_mapObjects_too_many_gameMode_objects.Add(mapManager.getTerrainManager().getList_dynamicTerrainObjects()[i].transform.GetComponent<MapMaker_WorldMapObject>());

                    // This is a strict per-axis check against the square bound derived above.
                    if (Mathf.Abs(mapManager.getTerrainManager().getList_dynamicTerrainObjects()[i].transform.position.x) > max_distance_away_from_center_axises_before_game_objective_objects_gets_removed
                    || Mathf.Abs(mapManager.getTerrainManager().getList_dynamicTerrainObjects()[i].transform.position.y) > max_distance_away_from_center_axises_before_game_objective_objects_gets_removed) {
                        is_any_GameObjectives_position_illegally_placed_outside_mapBounds = true;
                        list_gameObjectives_illegally_placed_outside_map_bounds.Add(mapManager.getTerrainManager().getList_dynamicTerrainObjects()[i].transform.GetComponent<MapMaker_WorldMapObject>());
                    }
                }
            }

            // One capture point is enough to meet the requirement.
            if (number_of_game_mode_objects_placed > 0) {
                has_required_GameMode_gameObjectiveObjects_been_placed = true;
            }

            // The limit itself is allowed. With a maximum of 3, three points pass and a fourth
            // sets the flag.
            if (number_of_game_mode_objects_placed > FinalSettings.captureThePoint_maximum_number_of_points_allowed_in_map) {
                has_too_many_GameMode_gameObjectiveObjects_been_placed = true;
            }

            if (number_of_other_gamemode_objects_placed > 0) {
                has_any_mapObjects_from_other_gameModes_been_placed = true;
            }


        } else {
        }
    }

    /// <summary>
    /// Counts spawn capacity per team. A spawn area of type 1 counts as 5 and an independent ship
    /// spawn point counts as 1. A spawn area of type -1 logs an error and adds nothing, like any
    /// other type. Objects whose team is neither team number add to neither count.
    /// </summary>
    public void count_spawnPoints_AND_check_if_SpawnPoints_has_set_teamNumber(MapManager mapManager) {

        int team1SpawnPoints = 0;
        int team2SpawnPoints = 0;

        //count spawn areas
        for (int i = 0; i < mapManager.getTerrainManager().getList_SpawnAreas().Count; i++) {
            // The presence of any spawn area sets the flag, whatever its type or team.
            isAtLeastOneSpawnPointPlaced = true;
            int startingSpawnPointsAmountDependingOnTypeOfSpawnArea = 0;
            if (mapManager.getTerrainManager().getList_SpawnAreas()[i].spawnAreaTypeID == -1) {
                Debug.LogError("MapData5_SpawnAreaData spawnAreaTypeID NOT SET");
            } else if (mapManager.getTerrainManager().getList_SpawnAreas()[i].spawnAreaTypeID == 1) {
                startingSpawnPointsAmountDependingOnTypeOfSpawnArea = 5;
            }



            if (mapManager.getTerrainManager().getList_SpawnAreas()[i].getSpawnArea_teamNumber() == FinalSettings.team1Number) {
                team1SpawnPoints += startingSpawnPointsAmountDependingOnTypeOfSpawnArea;
            } else if (mapManager.getTerrainManager().getList_SpawnAreas()[i].getSpawnArea_teamNumber() == FinalSettings.team2Number) {
                team2SpawnPoints += startingSpawnPointsAmountDependingOnTypeOfSpawnArea;
            } else {
            }

        }
        //count independant ships spawn points
        for (int i = 0; i < mapManager.getTerrainManager().getList_ShipSpawnPoints().Count; i++) {
            // The flag is set before the skip below, so a point created by a spawn area also
            // counts as present.
            isAtLeastOneSpawnPointPlaced = true;
            if (mapManager.getTerrainManager().getList_ShipSpawnPoints()[i].getIsShipSpawnPoint_created_by_SpawnArea()) {
                continue;
            }
            // Only independent points add here, because area-created points are covered by their
            // area's fixed amount.
            if (mapManager.getTerrainManager().getList_ShipSpawnPoints()[i].getSpawnPointTeamNumber() == FinalSettings.team1Number) {
                team1SpawnPoints++;
            } else if (mapManager.getTerrainManager().getList_ShipSpawnPoints()[i].getSpawnPointTeamNumber() == FinalSettings.team2Number) {
                team2SpawnPoints++;
            } else {
            }
        }
    }
    /// <summary>
    /// Unlike the list, the flag is reset first, so it reflects only this pass.
    /// </summary>
    public void check_if_ShipSpawnPoints_are_blocked_by_other_objects(MapManager mapManager) {
        is_any_ShipSpawnPoints_blocked_by_other_objects = false;

        //spawn areas
        for (int i = 0; i < mapManager.getTerrainManager().getList_SpawnAreas().Count; i++) {
            for (int y = 0; y < mapManager.getTerrainManager().getList_SpawnAreas()[i].getList_belongingShipSpawnPoints().Count; y++) {
                if (mapManager.getTerrainManager().getList_SpawnAreas()[i].getList_belongingShipSpawnPoints()[y].getIsShipSpawnPoint_colliding_with_something()) {
                    is_any_ShipSpawnPoints_blocked_by_other_objects = true;
                    list_mapObjects_blocked_SpawnPoints.Add(mapManager.getTerrainManager().getList_SpawnAreas()[i].transform.GetComponent<MapMaker_WorldMapObject>());
                    // Stops at the first colliding child, so each area is reported once per call.
                    break;
                }
            }
        }
        //independant ships spawn points
        for (int i = 0; i < mapManager.getTerrainManager().getList_ShipSpawnPoints().Count; i++) {
            isAtLeastOneSpawnPointPlaced = true;
            // Area-created points are reported through their owning area in the loop above.
            if (mapManager.getTerrainManager().getList_ShipSpawnPoints()[i].getIsShipSpawnPoint_created_by_SpawnArea()) {
                continue;
            }
            if (mapManager.getTerrainManager().getList_ShipSpawnPoints()[i].getIsShipSpawnPoint_colliding_with_something()) {
                is_any_ShipSpawnPoints_blocked_by_other_objects = true;
                list_mapObjects_blocked_SpawnPoints.Add(mapManager.getTerrainManager().getList_ShipSpawnPoints()[i].transform.GetComponent<MapMaker_WorldMapObject>());
            }
        }
    }

   

    /// <summary>
    /// Starts true and drops to false as soon as any spawn area, independent ship spawn point or
    /// team shield has a team number other than team 1 or team 2.
    /// </summary>
    public void check_if_mapObjects_has_set_teamNumber(MapManager mapManager) {
        haveAllMapObjectsSetTeamNumber = true;

        //spawn areas
        for (int i = 0; i < mapManager.getTerrainManager().getList_SpawnAreas().Count; i++) {


            if (mapManager.getTerrainManager().getList_SpawnAreas()[i].getSpawnArea_teamNumber() == FinalSettings.team1Number) {

            } else if (mapManager.getTerrainManager().getList_SpawnAreas()[i].getSpawnArea_teamNumber() == FinalSettings.team2Number) {

            } else {
                haveAllMapObjectsSetTeamNumber = false;
                list_mapObjects_that_has_not_set_team_number.Add(mapManager.getTerrainManager().getList_SpawnAreas()[i].transform.GetComponent<MapMaker_WorldMapObject>());
            }

        }
        //independant ships spawn points
        for (int i = 0; i < mapManager.getTerrainManager().getList_ShipSpawnPoints().Count; i++) {

            if (mapManager.getTerrainManager().getList_ShipSpawnPoints()[i].getSpawnPointTeamNumber() == FinalSettings.team1Number) {

            } else if (mapManager.getTerrainManager().getList_ShipSpawnPoints()[i].getSpawnPointTeamNumber() == FinalSettings.team2Number) {

            } else {
                // An area-created point without a valid team is skipped, because its spawn area is
                // judged in the loop above.
                if (mapManager.getTerrainManager().getList_ShipSpawnPoints()[i].getIsShipSpawnPoint_created_by_SpawnArea()) {
                    continue;
                }
                haveAllMapObjectsSetTeamNumber = false;
                list_mapObjects_that_has_not_set_team_number.Add(mapManager.getTerrainManager().getList_ShipSpawnPoints()[i].transform.GetComponent<MapMaker_WorldMapObject>());
            }
        }

        //teamShields
        for (int i = 0; i < mapManager.getTerrainManager().getList_TeamShields().Count; i++) {
            // Team shields must also belong to one of the two teams.
            if (mapManager.getTerrainManager().getList_TeamShields()[i].getTeamNumber() == FinalSettings.team1Number) {

            } else if (mapManager.getTerrainManager().getList_TeamShields()[i].getTeamNumber() == FinalSettings.team2Number) {

            } else {
                haveAllMapObjectsSetTeamNumber = false;
                list_mapObjects_that_has_not_set_team_number.Add(mapManager.getTerrainManager().getList_TeamShields()[i].transform.GetComponent<MapMaker_WorldMapObject>());
            }
        }

    }

    /// <summary>
    /// Counts objects across seven lists, with no weighting by type.
    /// </summary>
    public void check_if_number_of_map_objects_limit_reached(MapManager mapManager) {
        numberOfMapObjectsPlaced = 0;
        numberOfMapObjectsPlaced += mapManager.getTerrainManager().getList_outsideMapBoundsAreas().Count;
        numberOfMapObjectsPlaced += mapManager.getTerrainManager().getList_dynamicTerrainObjects().Count;
        numberOfMapObjectsPlaced += mapManager.getTerrainManager().getList_powerupSpawnArea().Count;
        numberOfMapObjectsPlaced += mapManager.getTerrainManager().getList_ShipSpawnPoints().Count;
        numberOfMapObjectsPlaced += mapManager.getTerrainManager().getList_SpawnAreas().Count;
        numberOfMapObjectsPlaced += mapManager.getTerrainManager().getList_TeamShields().Count;
        numberOfMapObjectsPlaced += mapManager.getTerrainManager().getList_TerrainRedirector().Count;

        // The comparison is strict. If the limit were 200, a map with 200 objects passes and one
        // with 201 sets the flag.
        if (numberOfMapObjectsPlaced > ClientSettings.MAPMAKER_MAX_NUMBER_OF_PLACED_MAP_OBJECTS_ALLOWED) {
            is_number_of_map_objects_limit_reached = true;
        }
    }


    /// <summary>
    /// Works on a SavedMap_v4 instead of the terrain manager, and the constructor does not call it.
    /// It sets only the spawn and team flags and fills none of the lists.
    /// </summary>
    public void check_SpawnPoints(SavedMap_v4 savedMap) {

        haveAllMapObjectsSetTeamNumber = true;

        int team1SpawnPoints = 0;
        int team2SpawnPoints = 0;

        //RJB 3 spawn objects
        List<MapData_v4> list_containing_spawn_objects = savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_AREA);

        // A category with no entries has no dictionary key, so the lookup returns null instead of
        // an empty list.
        if (list_containing_spawn_objects != null) {
            for (int i = 0; i < list_containing_spawn_objects.Count; i++) {
                isAtLeastOneSpawnPointPlaced = true;
                // The cast assumes every entry in this category is a MapData_v4_SpawnArea. An
                // entry of another type throws InvalidCastException.
                MapData_v4_SpawnArea spawnData = (MapData_v4_SpawnArea)list_containing_spawn_objects[i];
                // Only entries with this prefab ID are counted and team-checked. Other spawn area
                // entries only mark that a spawn point exists.
                if (list_containing_spawn_objects[i].mapObject_prefab_ID == MapSettings.MAP_OBJECT_ID_SPAWN_AREA_TYPE_RJB_5_SPAWN_POINTS) {
                    if (spawnData.spawnAreaTeamNumber == FinalSettings.team1Number) {
                        team1SpawnPoints += 5;
                    } else if (spawnData.spawnAreaTeamNumber == FinalSettings.team2Number) {
                        team2SpawnPoints += 5;
                    } else {
                        haveAllMapObjectsSetTeamNumber = false;

                    }
                }
            }

        }

        List<MapData_v4> list_spawn_points = savedMap.get_list_containing_map_objects_in_category(MapSettings.MAP_OBJECT_CATEGORY_SPAWN_POINT);

        // The same null rule applies to the spawn point category.
        if (list_spawn_points != null) {
            for (int i = 0; i < list_spawn_points.Count; i++) {
                isAtLeastOneSpawnPointPlaced = true;
                // As above, every entry in this category must be a MapData_v4_ShipSpawnPoint or
                // the cast throws.
                MapData_v4_ShipSpawnPoint spData = (MapData_v4_ShipSpawnPoint)list_spawn_points[i];
                if (spData.teamNumber == FinalSettings.team1Number) {
                    team1SpawnPoints++;
                } else if (spData.teamNumber == FinalSettings.team2Number) {
                    team2SpawnPoints++;
                } else {
                    // An independent point with no valid team fails the whole map, as a spawn area
                    // does above.
                    haveAllMapObjectsSetTeamNumber = false;
                }
            }
        }

    }


    /// <summary>
    /// Each getter returns the stored list itself, so a caller that changes it changes this
    /// object's results.
    /// </summary>
    public List<MapMaker_WorldMapObject> getList_SpawnPoints_illegally_placed_outside_map_bounds() {
        return list_spawnPoints_illegally_placed_outside_map_bounds;
    }
    public List<MapMaker_WorldMapObject> getList_gameObjectives_illegally_placed_outside_map_bounds() {
        return list_gameObjectives_illegally_placed_outside_map_bounds;
    }
    public List<MapMaker_WorldMapObject> getList_mapObjects_blocked_SpawnPoints() {
        return list_mapObjects_blocked_SpawnPoints;
    }
    public List<MapMaker_WorldMapObject> getList_mapObjects_that_has_not_set_team_number() {
        return list_mapObjects_that_has_not_set_team_number;
    }
    public List<MapMaker_WorldMapObject> getList_mapObjects_too_many_gameMode_objects() {
        return list_mapObjects_too_many_gameMode_objects;
    }
    public List<MapMaker_WorldMapObject> getList_mapObjects_gameMode_objects_from_other_gameModes() {
        return list_mapObjects_gameMode_objects_from_other_gameModes;
    }
    public List<MapMaker_WorldMapObject> getList_mapObjects_placed_too_far_away_from_map_area() {
        return list_mapObjects_placed_too_far_away_from_map_area;
    }


}
