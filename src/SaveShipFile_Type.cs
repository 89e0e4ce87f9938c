/*
 * Reasons a ship file is saved: new, duplicate ID change, normal or overwrite, copy from another
 * player, or a save after checks.
 */
using UnityEngine;

public enum SaveShipFile_Type
{
    NewShip,
    Duplicate_ShipID_Changed_On_Game_Start,
    Normal,
    Normal_Overwrite_Existing_File,
    CopyShipFromAnotherPlayer,
    Save_after_checking_for_duplicate_shipID_and_ship_requirements
}
