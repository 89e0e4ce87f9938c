using UnityEngine;

/// <summary>
/// Map header sent ahead of the map data.
/// </summary>
public struct Packet_MapData_Info
{
    /// <summary>
    /// The id only makes server logs easier to read.
    /// </summary>
    public int mapID; // used for log in server so it's easier to see what is being logged. Enum_MapObject_ID_type
    public string mapName;
    public int mapBuildVersionNumber;
    public long unixTime_lastTimeEdited;
    public int mapWidth, mapHeight;
    public Vector2_Serializable v2_mapCenterPositionOffset;
    /// <summary>
    /// Raw byte, read as a game mode value.
    /// </summary>
    public byte gameModeType;

    public byte doesSupportMapPreviewType;
}
