/*
 * Serializable capture-the-point map data. Each point pairs terrain object data with a byte ID, a
 * radius and a position offset, and the objective holds a game-mode flag and the list of points.
 * Parameterless constructors leave the fields at their defaults.
 */
using System.Collections.Generic;

[System.Serializable]
public class MapData20_CaptureThePoint_PointData {
    /// <summary>
    /// These fields are public, so serialisers that only read
    /// public fields write all of them.
    /// </summary>
    public MapData7_TerrainObjectData terrainObjectData;
    /// <summary>
    /// A byte, so IDs range from 0 to 255.
    /// </summary>
    public byte pointID;
    public float pointRadius;
    /// <summary>
    /// Offset of the point relative to its terrain object.
    /// </summary>
    public Vector2_Serializable pointPositionOffset;


    public MapData20_CaptureThePoint_PointData(MapData7_TerrainObjectData terrainObjectData, byte pointID, float pointRadius, Vector2_Serializable pointPositionOffset){
        this.terrainObjectData = terrainObjectData;
        this.pointID = pointID;
        this.pointRadius = pointRadius;
        this.pointPositionOffset = pointPositionOffset;
    }

    public MapData20_CaptureThePoint_PointData(){
        
    }
}


[System.Serializable]
public class MapData20_GameObjective_CaptureThePoint {
    public bool isActiveGameMode;
    public List<MapData20_CaptureThePoint_PointData> list_captureThePoint_points;


    /// <summary>
    /// This constructor leaves the point list null, so readers must check it before use.
    /// </summary>
    public MapData20_GameObjective_CaptureThePoint(bool isActiveGameMode){
        this.isActiveGameMode = isActiveGameMode;
    }

    public MapData20_GameObjective_CaptureThePoint(bool isActiveGameMode, List<MapData20_CaptureThePoint_PointData> list_captureThePoint_points){
        this.isActiveGameMode = isActiveGameMode;
        // Stores the caller's list itself, not a copy.
        this.list_captureThePoint_points = list_captureThePoint_points;
    }

    public MapData20_GameObjective_CaptureThePoint(){
        
    }
}
