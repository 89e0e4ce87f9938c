/*
 * Lists compass arrow targets: own spawn point, team spawn areas, the capture point, or a powerup
 * area.
 */
using UnityEngine;

public enum CompassArrowType
{
    LocalPlayerSpawnPoint,
    SpawnArea_Team1,
    SpawnArea_Team2,
    GameObjective_CaptureThePoint,
    PowerupSpawnArea
}
