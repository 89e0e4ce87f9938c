/*
 * Serializable data for the outer map border colliders. Each entry holds a position and a
 * rotation, plus a collider edge radius, an offset and its collider points; the wrapper holds the
 * list of entries. The parameterless constructors leave every field at its default, for
 * serializers.
 */
using System.Collections.Generic;

[System.Serializable]
public class MapData1_OuterMapBorderData {
    public Vector2_Serializable position;
    public float rotation;
    public float edgeRadius;
    public Vector2_Serializable offset;
    public List<Vector2_Serializable> list_colliderPoints;



    public MapData1_OuterMapBorderData(Vector2_Serializable position, float rotation, float edgeRadius, Vector2_Serializable offset, List<Vector2_Serializable> list_colliderPoints){
        this.position = position;
        this.rotation = rotation;
        this.edgeRadius = edgeRadius;
        this.offset = offset;
        // The list is stored by reference, not copied.
        this.list_colliderPoints = list_colliderPoints;
    }

    public MapData1_OuterMapBorderData(){
        
    }

}


[System.Serializable]
public class MapData1_OuterMapBorders {
    public List<MapData1_OuterMapBorderData> list_MapData1_OuterMapBorderData;

    public MapData1_OuterMapBorders(List<MapData1_OuterMapBorderData> list_MapData1_OuterMapBorderData){
        // Stores the caller's list itself.
        this.list_MapData1_OuterMapBorderData = list_MapData1_OuterMapBorderData;
    }

    public MapData1_OuterMapBorders(){
        
    }
}
