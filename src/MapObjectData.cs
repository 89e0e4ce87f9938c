using UnityEngine;
// For all object categories. Each category handles MapObjectData differently.
public class MapObjectData : MonoBehaviour
{
	/// <summary>
	/// The category and prefab ids identify what is spawned when loading, so changing them on a
	/// prefab breaks saved maps that use it.
	/// </summary>
	[Header("Set prefab IDs on prefab")]
	[SerializeField] public ushort mapObject_category_ID; // Just a readable enum value. Set on prefab and never change.
	[SerializeField] public ushort mapObject_prefab_ID; // Just a readable enum value. Set on prefab and never change.
    // General data
	[Header("Don't touch these on prefab")]
    public ushort mapObject_world_ID;
    /// <summary>
    /// Links a child object to its parent by world id, not by reference, so the link survives
    /// saving and loading.
    /// </summary>
    public ushort parent_mapObject_world_ID;
    public byte mapEditorLayer; // Different layers, some things might collide or not depending on what layer they have.
    /// <summary>
    /// Copies the identity fields into a new MapData_v4. Position and per-category data are not
    /// included here.
    /// </summary>
    public MapData_v4 getMapData_v4(){
		MapData_v4 mapData_v4 = new MapData_v4();
        mapData_v4.mapObject_prefab_category_ID = mapObject_category_ID;
        mapData_v4.mapObject_prefab_ID = mapObject_prefab_ID;
        mapData_v4.mapObject_world_ID = mapObject_world_ID;
        mapData_v4.parent_mapObject_world_ID = parent_mapObject_world_ID;
		mapData_v4.mapEditorLayer = mapEditorLayer;
		return mapData_v4;
	}
	/// <summary>
	/// Copies only the per-instance ids and layer back. The category and prefab ids stay as set on
	/// the prefab.
	/// </summary>
	public void setData_from_MapData_v4(MapData_v4 mapData_v4){
        mapObject_world_ID = mapData_v4.mapObject_world_ID;
        parent_mapObject_world_ID = mapData_v4.parent_mapObject_world_ID;
		mapEditorLayer = mapData_v4.mapEditorLayer;
	}
}
