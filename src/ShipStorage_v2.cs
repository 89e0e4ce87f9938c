using System.Collections.Generic;
using UnityEngine;

/*
    ShipStorage class
stores a list of ShipStorageSavedShip

*/
[System.Serializable]
public class ShipStorage_v2
{

    private List<ShipStorageSavedShip> list_savedShips; // the list of saved ships in the ship storage - good for large storage
    private byte selectedShipIndex; // indicates wich ship is spawned at game start

    //version numbers
    private int shipStorageVersionNumber = 3;

    //constructor
    public ShipStorage_v2()
    {
        list_savedShips = new List<ShipStorageSavedShip>();
        selectedShipIndex = 0; // start spawning the first ship by default
    }

    /// <summary>
    /// The index is not range-checked, so an index past the end of the list throws.
    /// </summary>
    public ShipStorageSavedShip getShipByIndex(byte shipIndex)
    {
        return list_savedShips[shipIndex];
    }

    public List<ShipStorageSavedShip> getShipList()
    {
        return list_savedShips;
    }
    public byte getSelectedShipIndex()
    {
        return selectedShipIndex;
    }
    public void setSelectedShipIndex(byte selectedShipIndex)
    {
        this.selectedShipIndex = selectedShipIndex;
    }


    public void addShipToList(ShipStorageSavedShip ship)
    {
        list_savedShips.Add(ship);
    }

    //version number

    public int getShipStorageVersionNumber()
    {
        return shipStorageVersionNumber;
    }
}
