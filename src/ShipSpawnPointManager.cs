/*
 * Holds the collections of ShipSpawnPoint on server and clients: a list filled and emptied as each
 * point registers and unregisters, and a netId dictionary the points fill themselves. The list is
 * created in init, so init must run before any point registers. Lookups scan the list for unowned
 * points of one team. At game start the server asks ShipAndSpawnManager to create a ship for each
 * owned point whose player is ready.
 */
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
using Mirror;


public class ShipSpawnPointManager : MonoBehaviour
{
    public GameObject prefab_ShipSpawnPoint;

    void Start()
    {

    }

    private ShipAndSpawnManager spawnManager;
    public List<ShipSpawnPoint> list_ShipSpawnPoints;
    private Dictionary<uint, ShipSpawnPoint> dictionary_shipSpawnPoints = new Dictionary<uint, ShipSpawnPoint>();

    private short spawnPointIDCounter = 0;

    public void init(ShipAndSpawnManager spawnManager)
    {
        this.spawnManager = spawnManager;
        // Replaces the list, so any point added before this call is dropped.
        list_ShipSpawnPoints = new List<ShipSpawnPoint>();
    }

    public void addShipSpawnPointToList(ShipSpawnPoint shipSpawnPoint)
    {
        list_ShipSpawnPoints.Add(shipSpawnPoint);
    }

    public void removeShipSpawnPointFromList(ShipSpawnPoint shipSpawnPoint)
    {
        list_ShipSpawnPoints.Remove(shipSpawnPoint);
    }

    public void seSpawnPointsHasBeenCreated()
    {
        
    }

    /// <summary>
    /// Returns true at the first point of the team with no player; an empty list gives false.
    /// </summary>
    public bool Get_is_any_Ship_Spaw_Points_available_for_team_number(short team_number)
    {
        for (int i = 0; i < list_ShipSpawnPoints.Count; i++)
        {
            if (list_ShipSpawnPoints[i].getSpawnPointTeamNumber() == team_number &&
                    list_ShipSpawnPoints[i].getPlayer() == null)
            {
                return true;
            }
        }

        return false;
    }

    public ShipSpawnPoint getAvailableSpawnPoint(int teamNumber)
    {
        // The strict comparison means a point with priority 9999 or more is never picked.
        short bestSpawnPointPriorityNumber = 9999;
        int bestListIndex = -1;

        Debug.Log(string.Format("[ShipSpawnPoint] getAvailableSpawnPoint() teamNumber {0}", teamNumber));

        for (int i = 0; i < list_ShipSpawnPoints.Count; i++)
        {
            if (list_ShipSpawnPoints[i].getSpawnPointTeamNumber() == teamNumber &&
                list_ShipSpawnPoints[i].getPlayer() == null)
            {
                // Lowest priority wins, and ties keep the earlier list entry. For example, unowned
                // team points with priorities 3, 1, 1 return the point at index 1. With no match,
                // null is returned.
                if (list_ShipSpawnPoints[i].getSpawnPointPriorityNumber() < bestSpawnPointPriorityNumber)
                {
                    bestSpawnPointPriorityNumber = list_ShipSpawnPoints[i].getSpawnPointPriorityNumber();
                    bestListIndex = i;
                }
            }
        }

        if (bestListIndex == -1)
        {
            return null;
        }
        else
        {
            return list_ShipSpawnPoints[bestListIndex];
        }
    }

    public ShipSpawnPoint getSpawnPoint_by_spawnPointPriority(int teamNumber, short spawnPointPriority)
    {
        short searchingFor_SpawnPointPriorityNumber = spawnPointPriority;
        int listIndex = -1;

        for (int i = 0; i < list_ShipSpawnPoints.Count; i++)
        {
            // The loop does not stop at a match, so if several unowned team points share the
            // priority, the last one in the list is returned.
            if (list_ShipSpawnPoints[i].getSpawnPointTeamNumber() == teamNumber &&
                list_ShipSpawnPoints[i].getPlayer() == null)
            {
                if (list_ShipSpawnPoints[i].getSpawnPointPriorityNumber() == searchingFor_SpawnPointPriorityNumber)
                {
                    listIndex = i;
                }
            }
        }

        if (listIndex == -1)
        {
            return null;
        }
        else
        {
            return list_ShipSpawnPoints[listIndex];
        }
    }

    // Server Only.
    [Server]
    public void createAndSpawnShipsAtGameStart_SERVER_ONLY()
    {
        Debug.Log("[ShipSpawnPointManager] createAndSpawnShipsAtGameStart()");

        for (int i = 0; i < list_ShipSpawnPoints.Count; i++)
        {
            // A player qualifies only after choosing a ship following team selection, and only if
            // not forced to pick a new ship after a ship storage removal.
            if (list_ShipSpawnPoints[i].getPlayer() != null &&
                list_ShipSpawnPoints[i].getPlayer().getSyncVar_hasPlayerSelectedShipAfterSelectingTeam() &&
                !list_ShipSpawnPoints[i].getPlayer().getSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval())
            {
                spawnManager.startCreatingAndSpawningShip(list_ShipSpawnPoints[i].getPlayer());
            }
        }
    }

    /// <summary>
    /// Returns the live dictionary; ShipSpawnPoint adds to it directly.
    /// </summary>
    public Dictionary<uint, ShipSpawnPoint> getDictionary_ShipSpawnPoints()
    {
        return dictionary_shipSpawnPoints;
    }
}
