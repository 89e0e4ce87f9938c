using UnityEngine;
using Mirror;
using UnityEngine.UI;
using UnityEngine.Scripting;

/// <summary>
/// One saved ship as held in multiplayer; the weapon layout exists only when it was built with
/// isInGame set.
/// </summary>
public class ShipStorageSavedShip_Multiplayer
{

    /// <summary>
    /// For example, 15.03.2024 10:42:07 gives 15*100000000 + 3*1000000 + 24*1000 + 10*10000 +
    /// 42*100 + 7. The hour and minute terms overlap the year term, so this packing does not ensure
    /// unique values.
    /// </summary>
    public ulong shipID; // the unique ID for all ships - shipID is saved as the time in "DD.MM.YYYY_hh.mm.ss" format,  seconds skipped: ulong: (DD * 100000000 + MM * 1000000 + YYYY%1000 * 1000 + hh * 10000 + mm * 100 + ss)
    public short[,] shipBlockIntArray; // the int array containing all the blocks and their rotations
    public string shipName; // the ship name
    public string shipDescription; // ship description maximum 180 characters
    public int ship_optional_intValue1; // int32 the ship value - value is calculated when ship stored (client side) (can be changed afterwards manually)

    //subVersion 1:
    public float ship_optional_floatValue1; // not currently used; optional for adding values when saving - example: used for adding 'Ship_Value_Estimation_float' 

    public Texture2D shipPreviewSprite; // the ships preview for when the ship is selected and loaded

    public ShipStorage_ShipWeaponLayout preferredWeaponLayout;

    RawImage rawImage_shipPreview = null; // ui image to texuture2D


    //constructor
    public ShipStorageSavedShip_Multiplayer(ulong shipID, short[,] shipBlockIntArray, string shipName, string shipDescription, int ship_optional_intValue1, float ship_optional_floatValue1, bool isInGame)
    {
        this.shipID = shipID;
        this.shipBlockIntArray = shipBlockIntArray;
        this.shipName = shipName;
        this.shipDescription = shipDescription;
        this.ship_optional_intValue1 = ship_optional_intValue1;

        //subVersion 1:
        this.ship_optional_floatValue1 = ship_optional_floatValue1;

        if(isInGame)
        {
            // Outside the game preferredWeaponLayout stays null, so callers must check it before
            // use.
            preferredWeaponLayout = new ShipStorage_ShipWeaponLayout(shipBlockIntArray);
        }
    }


    /// <summary>
    /// Both timestamps are set to the present time, so the conversion treats the ship as newly
    /// added and newly edited.
    /// </summary>
    public SavedShip_v1 Convert_to_SavedShip_v1()
    {
        SavedShip_v1 savedShip_v1 = new SavedShip_v1();


        //----- set the ship building varibles -----
        savedShip_v1.shipID = shipID;
        savedShip_v1.shipName = shipName;
        savedShip_v1.shipDescription = shipDescription;


        //versionNumber
        savedShip_v1.shipBuildVersionNumber = ShipCreater_Ship_v1.current_shipBuildVersionNumber;

        //name of player that created the ship file
        savedShip_v1.last_edited_by_playerName = ""; // not in use

        //time of last ship edit made
        savedShip_v1.unixTime_lastTimeEdited = StaticMethods.GetUnixTime_from_DateTimeNow();

        //time the ship was added to the system when entering into the save file for the first time
        savedShip_v1.unixTime_when_file_was_added_to_system = StaticMethods.GetUnixTime_from_DateTimeNow();

        //add preview version number
        savedShip_v1.supported_shipPreview_version = ShipCreater_Ship_v1.getSupportedShipPreviewType(savedShip_v1);


        //----- set the ship game varibles -----
        savedShip_v1.ship_optional_intValue1 = this.ship_optional_intValue1;
        savedShip_v1.ship_optional_floatValue1 = this.ship_optional_floatValue1;


        savedShip_v1.isShipRequirementsMet = true;


        savedShip_v1.shipBlockIntArray = shipBlockIntArray;

        return savedShip_v1;
    }
}
