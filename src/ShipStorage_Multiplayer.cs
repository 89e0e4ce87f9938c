using System.Collections.Generic;
using UnityEngine;
using Mirror;


/// <summary>
/// Holds one player's list of ships, identified by the owner's player ID.
/// </summary>
public class ShipStorage_Multiplayer
{
    /*
        ShipStorage class
    stores a list of ShipStorageSavedShip

    */


    private List<ShipStorageSavedShip_Multiplayer> list_savedShips; // the list of saved ships in the ship storage - good for large storage
    private short selectedShipIndex; // indicates wich ship is spawned at game start

    public ulong owner_playerID;
    public string owner_playerName;


    //version numbers
    private int shipBuildVersionNumber = 1;

    //constructor
    public ShipStorage_Multiplayer()
    {
        list_savedShips = new List<ShipStorageSavedShip_Multiplayer>();
        selectedShipIndex = 0; // start spawning the first ship by default
        
    }
    public ShipStorage_Multiplayer(ulong playerID)
    {
        owner_playerID = playerID;
        // The name comes from the Steam lobby and may be empty; getOwner_playerName falls back to
        // the ID in that case.
        owner_playerName = SteamLobbyManager_Heathen.Get_Player_Name_by_steamID(playerID);
        list_savedShips = new List<ShipStorageSavedShip_Multiplayer>();
        selectedShipIndex = 0; // start spawning the first ship by default
    }


    /// <summary>
    /// Returns null when no ship has this ID, and the first match when IDs repeat.
    /// </summary>
    public ShipStorageSavedShip_Multiplayer getShipByShipID(ulong shipID)
    {
        for (int a = 0; a < list_savedShips.Count; a++)
        {
            if (list_savedShips[a].shipID == shipID)
            {
                return list_savedShips[a];
            }
        }

        return null;
    }
    //getters and setters
    public List<ShipStorageSavedShip_Multiplayer> getShipList()
    {
        return list_savedShips;
    }
    public short getSelectedShipIndex()
    {
        return selectedShipIndex;
    }
    public void setSelectedShipIndex(short selectedShipIndex)
    {
        this.selectedShipIndex = selectedShipIndex;
    }


    public void addShipToList(ShipStorageSavedShip_Multiplayer ship)
    {
        list_savedShips.Add(ship);
    }

    //version number

    public int getVersionNumber()
    {
        return shipBuildVersionNumber;
    }

    public ulong getOwner_playerID()
    {
        return owner_playerID;
    }

    public string getOwner_playerName()
    {
        if(owner_playerName == null || owner_playerName == "")
        {
            // For example, an owner ID of 42 with no name gives "*42".
            return "*" + owner_playerID.ToString();
        }

        return owner_playerName;
    }
}
