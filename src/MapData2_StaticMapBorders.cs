/*
 * Serializable data for the static map border colliders: one entry per border with position,
 * rotation, edge radius, offset and collider points, gathered into a list by the wrapper.
 * Parameterless constructors leave every field at its default.
 */
using System.Collections.Generic;

[System.Serializable]
public class MapData2_StaticMapBorderData {
    public Vector2_Serializable position;
    public float rotation;
    public float edgeRadius;
    public Vector2_Serializable offset;
    public List<Vector2_Serializable> list_colliderPoints;



    public MapData2_StaticMapBorderData(Vector2_Serializable position, float rotation, float edgeRadius, Vector2_Serializable offset, List<Vector2_Serializable> list_colliderPoints){
        this.position = position;
        this.rotation = rotation;
        this.edgeRadius = edgeRadius;
        this.offset = offset;
        // The point list is stored by reference, not copied.
        this.list_colliderPoints = list_colliderPoints;
    }

    public MapData2_StaticMapBorderData(){
        
    }

}


[System.Serializable]
public class MapData2_StaticMapBorders {
    public List<MapData2_StaticMapBorderData> list_MapData2_StaticMapBorderData;

    public MapData2_StaticMapBorders(List<MapData2_StaticMapBorderData> list_MapData2_StaticMapBorderData){
        // Stores the caller's list itself.
        this.list_MapData2_StaticMapBorderData = list_MapData2_StaticMapBorderData;
    }

    public MapData2_StaticMapBorders(){
        
    }
}
