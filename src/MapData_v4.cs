using UnityEngine;

/// <summary>
/// Marking the class serializable lets Unity serialize its public fields, all plain value types.
/// </summary>
[System.Serializable]
public class MapData_v4
{
    public ushort mapObject_prefab_category_ID;
    public ushort mapObject_prefab_ID;
    public ushort mapObject_world_ID;
    public ushort parent_mapObject_world_ID;
    public byte mapEditorLayer;

    /// <summary>
    /// Copies every field from the given instance into this one; a null argument throws
    /// NullReferenceException before any field changes.
    /// </summary>
    public void setMapData_from_MapData(MapData_v4 mapData_v4)
    {
        this.mapObject_prefab_category_ID = mapData_v4.mapObject_prefab_category_ID;
        this.mapObject_prefab_ID = mapData_v4.mapObject_prefab_ID;
        mapObject_world_ID = mapData_v4.mapObject_world_ID;
        parent_mapObject_world_ID = mapData_v4.parent_mapObject_world_ID;
        this.mapEditorLayer = mapData_v4.mapEditorLayer;
    }
}
