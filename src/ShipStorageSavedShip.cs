using UnityEngine;

[System.Serializable]
public class ShipStorageSavedShip
{
    /// <summary>
    /// Kept in the saved data even though the index no longer identifies a ship.
    /// </summary>
    public short shipIndex; // not used and wont work because ship indexes are no longer constant
    public short[,] shipBlockIntArray; // the int array containing all the blocks and their rotations
    public string shipName; // the ship name - after savefile 3 ships will all have unique names at all time (when saving)

    public ShipStorageSavedShip(short shipIndex, short[,] shipBlockIntArray, string shipName)
    {
        this.shipBlockIntArray = shipBlockIntArray;
        this.shipName = shipName;
        this.shipIndex = shipIndex;
    }

}
