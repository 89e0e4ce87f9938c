/*
 * Keeps minimap UI markers in step with eight kinds of map object: dynamic terrain, capture
 * points, item pickup areas, spawn areas, team shields, ship spawn points, outside-bounds areas
 * and outer borders. For each tracked source object it instantiates a marker prefab under a parent
 * transform. It then stores the source and the marker at the same index in a pair of parallel
 * lists. Every add method does nothing while the minimap manager reports the minimap inactive, and
 * skips sources it already tracks; remove methods destroy the marker and drop both list entries at
 * the shared index. update_positions first computes a shared scale factor, then maps each source's
 * world position, rotation and scale into its marker's local space. Other calls recolour markers
 * after a team-number change or fade all of them at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The only Unity message handled here is Awake; all adding, removing, positioning and recolouring
/// happens when other code calls the public methods.
/// </summary>
public class Minimap_TerrainManager : MonoBehaviour
{
    /// <summary>
    /// Every conversion below reads live values from this manager: the active flag, map size, zoom,
    /// position offset, position multiplier and main window rect. It has to be assigned before any
    /// add or update call runs.
    /// </summary>
    [Header("---ADD THESE IN EDITOR---")]
    [SerializeField] private MinimapManager minimapManager;


    [Header("Prefabs")]
    [SerializeField] private GameObject pf_Minimap_UI_DynamicTerrain_Object;
    [SerializeField] private GameObject pf_Minimap_UI_Spawn_Area;
    [SerializeField] private GameObject pf_Minimap_UI_Ship_Spawn_Point;
    [SerializeField] private GameObject pf_Minimap_UI_Terrain_TeamShield;
    [SerializeField] private GameObject pf_Minimap_UI_CaptureThePoint_Point_Object;
    [SerializeField] private GameObject pf_Minimap_UI_Item_Pickup_Capture_Area_Object;
    [SerializeField] private GameObject pf_Minimap_UI_Outside_Map_Bounds_Area;
    [SerializeField] private GameObject pf_Minimap_UI_Outer_map_border;

    [Header("Parent objects")]
    [SerializeField] private Transform t_parentObject_DynamicTerrain_Objects;
    [SerializeField] private Transform t_parentObject_Spawn_Area_Objects;
    [SerializeField] private Transform t_parentObject_Terrain_TeamShield_Objects;
    [SerializeField] private Transform t_parentObject_Ship_Spawn_Points_Objects;
    [SerializeField] private Transform t_parentObject_CaptureThePoint_Point_Objects;
    [SerializeField] private Transform t_parentObject_Item_Pickup_Capture_Area_Objects;
    [SerializeField] private Transform t_parentObject_Outside_Map_Bounds_Area_Objects;
    [SerializeField] private Transform t_parentObject_Outer_map_borders;

    [Header("---ADDED IN GAME---")]
    private List<DynamicTerrainObject> list_DynamicTerrainObject;
    private List<Minimap_UI_DynamicTerrain_Object> list_Minimap_UI_DynamicTerrain_Object;

    private List<CaptureThePoint_Point> list_CaptureThePoint_Points;
    private List<Minimap_UI_CaptureThePoint_Point_Object> list_Minimap_UI_CaptureThePoint_Point_Object;
    private List<ItemPickupCaptureArea> list_ItemPickupCaptureAreas;
    private List<Minimap_UI_Item_Pickup_Capture_Area_Object> list_Minimap_UI_Item_Pickup_Capture_Area_Object;
    private List<SpawnArea> list_SpawnArea;
    private List<Minimap_UI_Spawn_Area_Object> list_Minimap_UI_Spawn_Area_Object;
    private List<SpawnAreaShield> list_SpawnAreaShield;
    private List<Minimap_UI_Team_Shield_Object> list_Minimap_UI_Terrain_TeamShield_Object;
    private List<OutsideMapBoundsArea> list_OutsideMapBoundsArea;
    private List<Minimap_UI_Outside_Map_Bounds_Area_Object> list_Minimap_UI_Outside_Map_Bounds_Area_Object;
    private List<ShipSpawnPoint> list_ShipSpawnPoint;
    private List<Minimap_UI_Ship_Spawn_Point_Object> list_Minimap_UI_Minimap_UI_Ship_Spawn_Point_Object;
    private List<Terrain_OuterMapBorder> list_Terrain_OuterMapBorder;
    private List<Minimap_UI_Outer_Map_Border_Object> list_Minimap_UI_Terrain_Outer_Map_Border_Object;
    /// <summary>
    /// Shared scale factor used by the dynamic terrain, spawn area and ship spawn point updates. It
    /// is zero until update_positions first sets it, so those markers get zero scale if their
    /// update method runs before that. The other kinds compute their own factor from the window
    /// width instead.
    /// </summary>
    private float scaleMultiplier_TerrainObjects = 0;

    /// <summary>
    /// The lists are created here rather than at declaration, and the remove_all methods still test
    /// for null, which covers a call made before Awake has run.
    /// </summary>
    private void Awake()
    {
        list_DynamicTerrainObject = new List<DynamicTerrainObject>();
        list_Minimap_UI_DynamicTerrain_Object = new List<Minimap_UI_DynamicTerrain_Object>();
        this.list_CaptureThePoint_Points = new List<CaptureThePoint_Point>();
        list_Minimap_UI_CaptureThePoint_Point_Object = new List<Minimap_UI_CaptureThePoint_Point_Object>();
        list_ItemPickupCaptureAreas = new List<ItemPickupCaptureArea>();
        list_Minimap_UI_Item_Pickup_Capture_Area_Object = new List<Minimap_UI_Item_Pickup_Capture_Area_Object>();
        list_SpawnArea = new List<SpawnArea>();
        list_Minimap_UI_Spawn_Area_Object = new List<Minimap_UI_Spawn_Area_Object>();
        this.list_SpawnAreaShield = new List<SpawnAreaShield>();
        this.list_Minimap_UI_Terrain_TeamShield_Object = new List<Minimap_UI_Team_Shield_Object>();
        this.list_OutsideMapBoundsArea = new List<OutsideMapBoundsArea>();
        this.list_Minimap_UI_Outside_Map_Bounds_Area_Object = new List<Minimap_UI_Outside_Map_Bounds_Area_Object>();
        this.list_ShipSpawnPoint = new List<ShipSpawnPoint>();
        this.list_Minimap_UI_Minimap_UI_Ship_Spawn_Point_Object = new List<Minimap_UI_Ship_Spawn_Point_Object>();
        this.list_Terrain_OuterMapBorder = new List<Terrain_OuterMapBorder>();
        this.list_Minimap_UI_Terrain_Outer_Map_Border_Object = new List<Minimap_UI_Outer_Map_Border_Object>();
    }
    /// <summary>
    /// The scale factor must be computed before the per-kind calls below, since three of them read
    /// it; the per-kind calls themselves are independent of one another.
    /// </summary>
    public void update_positions()
    {
        // Example: current scale multiplier 400, map size 1000 and zoom 1.5 give 400 / 1000 * 1.5
        // = 0.6, so a dynamic terrain object with local scale 5 gets a marker scale of 3.
        this.scaleMultiplier_TerrainObjects = getMinimapManager().getCurrentScaleMultiplier() / getMinimapManager().getMapSize() * getMinimapManager().Get_Minimap_Zoom();

        this.update_positions_DynamicTerrain_Objects();
        this.update_positions_CaptureThePoint_Point_Objects();
        this.update_positions_Item_Pickup_Capture_Area_Objects();
        this.update_positions_SpawnAreas();
        this.update_positions_Terrain_TeamShield();
        this.update_positions_Ship_Spawn_Points();
        this.update_positions_Outside_Map_Bounds_Area();
        this.update_positions_Outer_Map_Border();
    }
    /// <summary>
    /// Recolours the three team-dependent kinds of marker. Each called method returns at once while
    /// the minimap is inactive, and a kind with no markers simply loops zero times.
    /// </summary>
    public void Do_when_new_team_number_set()
    {
        this.update_Capture_the_point_Points_color();
        this.update_Ship_Spawn_Points_color();
        this.update_Team_Shield_color();
    }


    #region Getters_and_Setters

    public MinimapManager getMinimapManager()
    {
        return this.minimapManager;
    }
    /// <summary>
    /// Each shield marker works out its own colour from the new team number; this method only
    /// forwards the event to all of them.
    /// </summary>
    public void update_Team_Shield_color()
    {
        if (!getMinimapManager().getIsMinimapActive())
            return;

        for (int i = 0; i < this.list_Minimap_UI_Terrain_TeamShield_Object.Count; i++)
        {
            this.list_Minimap_UI_Terrain_TeamShield_Object[i].Do_when_new_team_number_set();
        }
    }
    /// <summary>
    /// Moves, turns and scales every shield marker, reading the shield at the same index in the
    /// source list.
    /// </summary>
    public void update_positions_Terrain_TeamShield() // called in update
    {
        for (int i = 0; i < this.list_Minimap_UI_Terrain_TeamShield_Object.Count; i++)
        {
            // World to minimap mapping is (world - offset) * multiplier per axis: world x 50,
            // offset x 20 and multiplier 2 give a local x of 60. The z value is dropped because a
            // Vector2 is assigned.
            this.list_Minimap_UI_Terrain_TeamShield_Object[i].transform.localPosition = new Vector2((this.list_SpawnAreaShield[i].transform.position.x - getMinimapManager().get_minimap_objects_position_offset().x) * getMinimapManager().get_minimap_objects_position_multiplier(), (this.list_SpawnAreaShield[i].transform.position.y - getMinimapManager().get_minimap_objects_position_offset().y) * getMinimapManager().get_minimap_objects_position_multiplier());
            // The marker takes the shield's world rotation as its local rotation, so it turns with
            // the shield relative to its parent.
            this.list_Minimap_UI_Terrain_TeamShield_Object[i].transform.localRotation = this.list_SpawnAreaShield[i].transform.rotation;
            // Scale is window width / map size * zoom * shield scale: width 200, map size 1000,
            // zoom 2 and shield scale 5 give 0.2 * 2 * 5 = 2. The shield here is reached through
            // the marker's own reference, which is set to the same shield that was stored at index
            // i.
            this.list_Minimap_UI_Terrain_TeamShield_Object[i].transform.localScale = new Vector2(getMinimapManager().Get_rt_MinimapWindowMain().rect.width / getMinimapManager().getMapSize() * getMinimapManager().Get_Minimap_Zoom() * this.list_Minimap_UI_Terrain_TeamShield_Object[i].getSpawnAreaShield().transform.localScale.x, getMinimapManager().Get_rt_MinimapWindowMain().rect.width / getMinimapManager().getMapSize() * getMinimapManager().Get_Minimap_Zoom() * this.list_Minimap_UI_Terrain_TeamShield_Object[i].getSpawnAreaShield().transform.localScale.y);
        }
    }
    /// <summary>
    /// Builds markers for every shield the terrain manager lists, taken through getSpawnAreaShield.
    /// Null entries are skipped, and the add call logs and ignores shields that are already
    /// tracked.
    /// </summary>
    public void add_all_active_Terrain_TeamShield()
    {
        for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_TeamShields().Count; i++)
        {
            if (GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_TeamShields()[i] == null)
                continue;
            this.add_Minimap_UI_Terrain_TeamShield_Object(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_TeamShields()[i].getSpawnAreaShield());
        }
    }
    /// <summary>
    /// This also clears shields that were brought in by add_Minimap_UI_Spawn_Area_Object, since
    /// they share the same lists.
    /// </summary>
    public void remove_all_Terrain_TeamShield()
    {
        if (this.list_SpawnAreaShield == null) return;
        if (this.list_SpawnAreaShield.Count == 0) return;
        // The loop runs backward because each removal shrinks the list; a forward loop would skip
        // the element that slides into the freed slot.
        for (int i = this.list_SpawnAreaShield.Count - 1; i >= 0; i--)
        {
            this.remove_Minimap_UI_Terrain_TeamShield_Object(this.list_SpawnAreaShield[i]);
        }
    }
    /// <summary>
    /// Nothing is created while the minimap is inactive, so objects added in that time appear only
    /// if an add or add_all call is made again once it is active.
    /// </summary>
    public void add_Minimap_UI_Terrain_TeamShield_Object(SpawnAreaShield spawnAreaShield)
    {
        if (!getMinimapManager().getIsMinimapActive())
            return;

        // Refusing duplicates keeps each source object to a single marker and keeps the two lists
        // one-to-one.
        if (this.list_SpawnAreaShield.Contains(spawnAreaShield))
        {
            Debug.Log("[Minimap_TerrainManager] add minimap object - ALREADY EXIST, RETURNING.");
            return;
        }

        // The marker gets its back-references before either list changes, and both lists gain
        // their entries together at the end.
        GameObject spawnObject = Instantiate(this.pf_Minimap_UI_Terrain_TeamShield, this.t_parentObject_Terrain_TeamShield_Objects);
        Minimap_UI_Team_Shield_Object minimap_UI_Terrain_TeamShield_Object = spawnObject.GetComponent<Minimap_UI_Team_Shield_Object>();
        minimap_UI_Terrain_TeamShield_Object.setMinimap_TerrainManager(this);
        minimap_UI_Terrain_TeamShield_Object.setSpawnAreaShield(spawnAreaShield);

        this.list_SpawnAreaShield.Add(spawnAreaShield);
        this.list_Minimap_UI_Terrain_TeamShield_Object.Add(minimap_UI_Terrain_TeamShield_Object);
    }
    /// <summary>
    /// Unlike the add, this does not check whether the minimap is active, so markers can be cleared
    /// at any time. A shield that is not tracked is ignored.
    /// </summary>
    public void remove_Minimap_UI_Terrain_TeamShield_Object(SpawnAreaShield spawnAreaShield)
    {
        if (this.list_SpawnAreaShield.Contains(spawnAreaShield))
        {
            // The index is taken from the source list once, before any removal, and is used for
            // the Destroy and for both RemoveAt calls so that the pairing stays aligned.
            int index = this.list_SpawnAreaShield.IndexOf(spawnAreaShield);
            Destroy(this.list_Minimap_UI_Terrain_TeamShield_Object[index].gameObject);

            this.list_SpawnAreaShield.RemoveAt(index);
            this.list_Minimap_UI_Terrain_TeamShield_Object.RemoveAt(index);
        }
    }
    /// <summary>
    /// Every border marker is placed at the world origin (0, 0) mapped through the offset and
    /// multiplier, not at the border object's own position; offset (20, 10) and multiplier 2 put it
    /// at (-40, -20).
    /// </summary>
    public void update_positions_Outer_Map_Border() // called in update
    {
        for (int i = 0; i < this.list_Minimap_UI_Terrain_Outer_Map_Border_Object.Count; i++)
        {
            this.list_Minimap_UI_Terrain_Outer_Map_Border_Object[i].transform.localPosition = new Vector2((0 - getMinimapManager().get_minimap_objects_position_offset().x) * getMinimapManager().get_minimap_objects_position_multiplier(), (0 - getMinimapManager().get_minimap_objects_position_offset().y) * getMinimapManager().get_minimap_objects_position_multiplier());

            // Size goes through setSize rather than localScale: the marker's box size times window
            // width / map size * zoom, so box size 1000 with width 200, map 1000 and zoom 1 gives
            // 200.
            this.list_Minimap_UI_Terrain_Outer_Map_Border_Object[i].setSize(new Vector2(getMinimapManager().Get_rt_MinimapWindowMain().rect.width / getMinimapManager().getMapSize() * getMinimapManager().Get_Minimap_Zoom() * this.list_Minimap_UI_Terrain_Outer_Map_Border_Object[i].GetBoxSize().x,
             getMinimapManager().Get_rt_MinimapWindowMain().rect.width / getMinimapManager().getMapSize() * getMinimapManager().Get_Minimap_Zoom() * this.list_Minimap_UI_Terrain_Outer_Map_Border_Object[i].GetBoxSize().y));
        }
    }
    /// <summary>
    /// Only borders whose MapObjectData prefab ID equals 100 are added; every other border in the
    /// terrain manager's list is skipped, as are null entries.
    /// </summary>
    public void add_all_active_Outer_Map_Border()
    {
        for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_outerMapBorders().Count; i++)
        {
            if (GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_outerMapBorders()[i] == null)
                continue;
            if (GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_outerMapBorders()[i].transform.GetComponent<MapObjectData>().mapObject_prefab_ID != 100)
                continue; 
            this.add_Minimap_UI_Outer_Map_Border_Object(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_outerMapBorders()[i]);
        }
    }
    public void remove_all_Outer_Map_Border()
    {
        if (this.list_Terrain_OuterMapBorder == null) return;
        if (this.list_Terrain_OuterMapBorder.Count == 0) return;
        // The loop runs backward for the same reason as in remove_all_Terrain_TeamShield; the null
        // and empty checks only return early.
        for (int i = this.list_Terrain_OuterMapBorder.Count - 1; i >= 0; i--)
        {
            this.remove_Minimap_UI_Outer_Map_Border_Object(this.list_Terrain_OuterMapBorder[i]);
        }
    }
    public void add_Minimap_UI_Outer_Map_Border_Object(Terrain_OuterMapBorder terrain_OuterMapBorder)
    {
        if (!getMinimapManager().getIsMinimapActive())
            return;

        if (this.list_Terrain_OuterMapBorder.Contains(terrain_OuterMapBorder))
        {
            Debug.Log("[Minimap_TerrainManager] add minimap object - ALREADY EXIST, RETURNING.");
            return;
        }

        GameObject spawnObject = Instantiate(this.pf_Minimap_UI_Outer_map_border, this.t_parentObject_Outer_map_borders);
        Minimap_UI_Outer_Map_Border_Object minimap_UI_Terrain_Outer_Map_Border_Object = spawnObject.GetComponent<Minimap_UI_Outer_Map_Border_Object>();
        minimap_UI_Terrain_Outer_Map_Border_Object.setMinimap_TerrainManager(this);
        minimap_UI_Terrain_Outer_Map_Border_Object.setTerrain_OuterMapBorder(terrain_OuterMapBorder);

        this.list_Terrain_OuterMapBorder.Add(terrain_OuterMapBorder);
        this.list_Minimap_UI_Terrain_Outer_Map_Border_Object.Add(minimap_UI_Terrain_Outer_Map_Border_Object);
    }
    public void remove_Minimap_UI_Outer_Map_Border_Object(Terrain_OuterMapBorder terrain_OuterMapBorder)
    {
        if (this.list_Terrain_OuterMapBorder.Contains(terrain_OuterMapBorder))
        {
            int index = this.list_Terrain_OuterMapBorder.IndexOf(terrain_OuterMapBorder);
            Destroy(this.list_Minimap_UI_Terrain_Outer_Map_Border_Object[index].gameObject);

            this.list_Terrain_OuterMapBorder.RemoveAt(index);
            this.list_Minimap_UI_Terrain_Outer_Map_Border_Object.RemoveAt(index);
        }
    }
    public void update_positions_Outside_Map_Bounds_Area() // called in update
    {
        for (int i = 0; i < this.list_Minimap_UI_Outside_Map_Bounds_Area_Object.Count; i++)
        {
            // Position and rotation follow the same mapping as the shields.
            this.list_Minimap_UI_Outside_Map_Bounds_Area_Object[i].transform.localPosition = new Vector2((this.list_OutsideMapBoundsArea[i].transform.position.x - getMinimapManager().get_minimap_objects_position_offset().x) * getMinimapManager().get_minimap_objects_position_multiplier(), (this.list_OutsideMapBoundsArea[i].transform.position.y - getMinimapManager().get_minimap_objects_position_offset().y) * getMinimapManager().get_minimap_objects_position_multiplier());
            this.list_Minimap_UI_Outside_Map_Bounds_Area_Object[i].transform.localRotation = this.list_OutsideMapBoundsArea[i].transform.rotation;
            // The scale is also divided by the marker's own size multiplier: width 200, map size
            // 1000, zoom 1, area scale 10 and size multiplier 4 give 0.2 * 10 / 4 = 0.5.
            this.list_Minimap_UI_Outside_Map_Bounds_Area_Object[i].transform.localScale = new Vector2(getMinimapManager().Get_rt_MinimapWindowMain().rect.width / getMinimapManager().getMapSize() * getMinimapManager().Get_Minimap_Zoom() * this.list_Minimap_UI_Outside_Map_Bounds_Area_Object[i].getOutsideMapBoundsArea().transform.localScale.x / this.list_Minimap_UI_Outside_Map_Bounds_Area_Object[i].Get_SizeMultiplier(),
             getMinimapManager().Get_rt_MinimapWindowMain().rect.width / getMinimapManager().getMapSize() * getMinimapManager().Get_Minimap_Zoom() * this.list_Minimap_UI_Outside_Map_Bounds_Area_Object[i].getOutsideMapBoundsArea().transform.localScale.y / this.list_Minimap_UI_Outside_Map_Bounds_Area_Object[i].Get_SizeMultiplier());
        }
    }
    public void add_all_active_Outside_Map_Bounds_Area()
    {
        for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_outsideMapBoundsAreas().Count; i++)
        {
            if (GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_outsideMapBoundsAreas()[i] == null)
                continue;
            this.add_Minimap_UI_Outside_Map_Bounds_Area_Object(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_outsideMapBoundsAreas()[i]);
        }
    }
    public void remove_all_Outside_Map_Bounds_Area()
    {
        if (this.list_OutsideMapBoundsArea == null) return;
        if (this.list_OutsideMapBoundsArea.Count == 0) return;
        for (int i = this.list_OutsideMapBoundsArea.Count - 1; i >= 0; i--)
        {
            this.remove_Minimap_UI_Outside_Map_Bounds_Area_Object(this.list_OutsideMapBoundsArea[i]);
        }
    }
    public void add_Minimap_UI_Outside_Map_Bounds_Area_Object(OutsideMapBoundsArea outsideMapBoundsArea)
    {
        if (!getMinimapManager().getIsMinimapActive())
            return;

        if (this.list_OutsideMapBoundsArea.Contains(outsideMapBoundsArea))
        {
            Debug.Log("[Minimap_TerrainManager] add minimap object - ALREADY EXIST, RETURNING.");
            return;
        }

        GameObject spawnObject = Instantiate(this.pf_Minimap_UI_Outside_Map_Bounds_Area, this.t_parentObject_Outside_Map_Bounds_Area_Objects);
        Minimap_UI_Outside_Map_Bounds_Area_Object minimap_UI_Outside_Map_Bounds_Area_Object = spawnObject.GetComponent<Minimap_UI_Outside_Map_Bounds_Area_Object>();
        minimap_UI_Outside_Map_Bounds_Area_Object.setMinimap_TerrainManager(this);
        minimap_UI_Outside_Map_Bounds_Area_Object.setOutsideMapBoundsArea(outsideMapBoundsArea);

        this.list_OutsideMapBoundsArea.Add(outsideMapBoundsArea);
        this.list_Minimap_UI_Outside_Map_Bounds_Area_Object.Add(minimap_UI_Outside_Map_Bounds_Area_Object);
    }
    public void remove_Minimap_UI_Outside_Map_Bounds_Area_Object(OutsideMapBoundsArea outsideMapBoundsArea)
    {
        if (this.list_OutsideMapBoundsArea.Contains(outsideMapBoundsArea))
        {
            int index = this.list_OutsideMapBoundsArea.IndexOf(outsideMapBoundsArea);
            Destroy(this.list_Minimap_UI_Outside_Map_Bounds_Area_Object[index].gameObject);

            this.list_OutsideMapBoundsArea.RemoveAt(index);
            this.list_Minimap_UI_Outside_Map_Bounds_Area_Object.RemoveAt(index);
        }
    }
    /// <summary>
    /// The same percentage is passed to every marker of all eight kinds that exists at the time of
    /// the call; markers added later are not changed by it.
    /// </summary>
    public void Set_alpha_to_all_minimap_terrain_objects(float alpha_percentage)
    {
        for (int i = 0; i < this.list_Minimap_UI_DynamicTerrain_Object.Count; i++)
        {
            list_Minimap_UI_DynamicTerrain_Object[i].Set_Minimap_Images_Alpha(alpha_percentage);
        }
        for (int i = 0; i < this.list_Minimap_UI_CaptureThePoint_Point_Object.Count; i++)
        {
            list_Minimap_UI_CaptureThePoint_Point_Object[i].Set_Minimap_Images_Alpha(alpha_percentage);
        }
        for (int i = 0; i < this.list_Minimap_UI_Item_Pickup_Capture_Area_Object.Count; i++)
        {
            list_Minimap_UI_Item_Pickup_Capture_Area_Object[i].Set_Minimap_Images_Alpha(alpha_percentage);
        }
        for (int i = 0; i < this.list_Minimap_UI_Spawn_Area_Object.Count; i++)
        {
            list_Minimap_UI_Spawn_Area_Object[i].Set_Minimap_Images_Alpha(alpha_percentage);
        }
        for (int i = 0; i < this.list_Minimap_UI_Terrain_TeamShield_Object.Count; i++)
        {
            list_Minimap_UI_Terrain_TeamShield_Object[i].Set_Minimap_Images_Alpha(alpha_percentage);
        }
        for (int i = 0; i < this.list_Minimap_UI_Outside_Map_Bounds_Area_Object.Count; i++)
        {
            list_Minimap_UI_Outside_Map_Bounds_Area_Object[i].Set_Minimap_Images_Alpha(alpha_percentage);
        }
        for (int i = 0; i < this.list_Minimap_UI_Minimap_UI_Ship_Spawn_Point_Object.Count; i++)
        {
            list_Minimap_UI_Minimap_UI_Ship_Spawn_Point_Object[i].Set_Minimap_Images_Alpha(alpha_percentage);
        }
        for (int i = 0; i < this.list_Minimap_UI_Terrain_Outer_Map_Border_Object.Count; i++)
        {
            list_Minimap_UI_Terrain_Outer_Map_Border_Object[i].Set_Minimap_Images_Alpha(alpha_percentage);
        }
    }

    public void update_Ship_Spawn_Points_color()
    {
        if (!getMinimapManager().getIsMinimapActive())
            return;

        // Ship spawn point markers update their colour themselves when told that the team number
        // changed.
        for (int i = 0; i < this.list_Minimap_UI_Minimap_UI_Ship_Spawn_Point_Object.Count; i++)
        {
            this.list_Minimap_UI_Minimap_UI_Ship_Spawn_Point_Object[i].Do_when_new_team_number_set();
        }
    }
    public void update_positions_Ship_Spawn_Points() // called in update
    {
        for (int i = 0; i < this.list_Minimap_UI_Minimap_UI_Ship_Spawn_Point_Object.Count; i++)
        {
            this.list_Minimap_UI_Minimap_UI_Ship_Spawn_Point_Object[i].transform.localPosition = new Vector2((this.list_ShipSpawnPoint[i].transform.position.x - getMinimapManager().get_minimap_objects_position_offset().x) * getMinimapManager().get_minimap_objects_position_multiplier(), (this.list_ShipSpawnPoint[i].transform.position.y - getMinimapManager().get_minimap_objects_position_offset().y) * getMinimapManager().get_minimap_objects_position_multiplier());
            this.list_Minimap_UI_Minimap_UI_Ship_Spawn_Point_Object[i].transform.localRotation = this.list_ShipSpawnPoint[i].transform.rotation;
            // The scale uses the shared scaleMultiplier_TerrainObjects times the scale of the
            // spawn point's visuals object, not of the spawn point itself. With a multiplier of
            // 0.6 and a visuals scale of 2, the marker scale is 1.2.
            this.list_Minimap_UI_Minimap_UI_Ship_Spawn_Point_Object[i].transform.localScale = new Vector2(this.scaleMultiplier_TerrainObjects * this.list_Minimap_UI_Minimap_UI_Ship_Spawn_Point_Object[i].getShipSpawnPoint().Get_ShipSpawnPoint_Visuals().transform.localScale.x, this.scaleMultiplier_TerrainObjects * this.list_Minimap_UI_Minimap_UI_Ship_Spawn_Point_Object[i].getShipSpawnPoint().Get_ShipSpawnPoint_Visuals().transform.localScale.y);
        }
    }
    public void add_all_active_Ship_Spawn_Points()
    {
        for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_ShipSpawnPoints().Count; i++)
        {
            if (GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_ShipSpawnPoints()[i] == null)
                continue;
            this.add_Minimap_UI_Ship_Spawn_Point_Object(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_ShipSpawnPoints()[i]);
        }
    }
    public void remove_all_Ship_Spawn_Points()
    {
        if (this.list_ShipSpawnPoint == null) return;
        if (this.list_ShipSpawnPoint.Count == 0) return;
        for (int i = this.list_ShipSpawnPoint.Count - 1; i >= 0; i--)
        {
            this.remove_Minimap_UI_Ship_Spawn_Point_Object(this.list_ShipSpawnPoint[i]);
        }
    }
    public void add_Minimap_UI_Ship_Spawn_Point_Object(ShipSpawnPoint shipSpawnPoint)
    {
        if (!getMinimapManager().getIsMinimapActive())
            return;
        // Spawn points with collider and visuals disabled get no marker. If that flag changes
        // later, the point shows up only when an add call is made for it again.
        if (shipSpawnPoint.getIsDisableColliderAndVisuals())
            return;

        if (this.list_ShipSpawnPoint.Contains(shipSpawnPoint))
        {
            Debug.Log("[Minimap_TerrainManager] add minimap object - ALREADY EXIST, RETURNING.");
            return;
        }

        GameObject spawnObject = Instantiate(this.pf_Minimap_UI_Ship_Spawn_Point, this.t_parentObject_Ship_Spawn_Points_Objects);
        Minimap_UI_Ship_Spawn_Point_Object minimap_UI_Ship_Spawn_Point_Object = spawnObject.GetComponent<Minimap_UI_Ship_Spawn_Point_Object>();
        minimap_UI_Ship_Spawn_Point_Object.setMinimap_TerrainManager(this);
        minimap_UI_Ship_Spawn_Point_Object.setShipSpawnPoint(shipSpawnPoint);

        this.list_ShipSpawnPoint.Add(shipSpawnPoint);
        this.list_Minimap_UI_Minimap_UI_Ship_Spawn_Point_Object.Add(minimap_UI_Ship_Spawn_Point_Object);
    }
    public void remove_Minimap_UI_Ship_Spawn_Point_Object(ShipSpawnPoint shipSpawnPoint)
    {
        if (this.list_ShipSpawnPoint.Contains(shipSpawnPoint))
        {
            int index = this.list_ShipSpawnPoint.IndexOf(shipSpawnPoint);
            Destroy(this.list_Minimap_UI_Minimap_UI_Ship_Spawn_Point_Object[index].gameObject);

            this.list_ShipSpawnPoint.RemoveAt(index);
            this.list_Minimap_UI_Minimap_UI_Ship_Spawn_Point_Object.RemoveAt(index);
        }
    }
    public void update_positions_SpawnAreas() // called in update
    {
        for (int i = 0; i < this.list_Minimap_UI_Spawn_Area_Object.Count; i++)
        {
            // A spawn area without a visuals sprite transform is skipped, so its marker keeps its
            // last position, rotation and scale during this pass.
            if (this.list_SpawnArea[i].GetVisuals_SpritePosition() == null)
                continue;
            // Position comes from the sprite transform, but the rotation on the next line comes
            // from the spawn area's own transform.
            this.list_Minimap_UI_Spawn_Area_Object[i].transform.localPosition = new Vector2((this.list_SpawnArea[i].GetVisuals_SpritePosition().position.x - getMinimapManager().get_minimap_objects_position_offset().x) * getMinimapManager().get_minimap_objects_position_multiplier(), (this.list_SpawnArea[i].GetVisuals_SpritePosition().position.y - getMinimapManager().get_minimap_objects_position_offset().y) * getMinimapManager().get_minimap_objects_position_multiplier());
            this.list_Minimap_UI_Spawn_Area_Object[i].transform.localRotation = this.list_SpawnArea[i].transform.rotation;
            // The scale is the shared multiplier times the sprite transform's local scale; a
            // sprite scale of 4 with a multiplier of 0.6 gives 2.4.
            this.list_Minimap_UI_Spawn_Area_Object[i].transform.localScale = new Vector2(this.scaleMultiplier_TerrainObjects * this.list_Minimap_UI_Spawn_Area_Object[i].getSpawnArea().GetVisuals_SpritePosition().localScale.x, this.scaleMultiplier_TerrainObjects * this.list_Minimap_UI_Spawn_Area_Object[i].getSpawnArea().GetVisuals_SpritePosition().localScale.y);
        }
    }
    public void add_all_active_Spawn_Area()
    {
        for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_SpawnAreas().Count; i++)
        {
            if (GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_SpawnAreas()[i] == null)
                continue;
            this.add_Minimap_UI_Spawn_Area_Object(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_SpawnAreas()[i]);
        }
    }
    public void remove_all_Spawn_Area()
    {
        if (this.list_SpawnArea == null) return;
        if (this.list_SpawnArea.Count == 0) return;
        for (int i = this.list_SpawnArea.Count - 1; i >= 0; i--)
        {
            this.remove_Minimap_UI_Spawn_Area_Object(this.list_SpawnArea[i]);
        }
    }
    public void add_Minimap_UI_Spawn_Area_Object(SpawnArea spawnArea)
    {
        if (!getMinimapManager().getIsMinimapActive())
            return;

        if (this.list_SpawnArea.Contains(spawnArea))
        {
            Debug.Log("[Minimap_TerrainManager] add minimap object - ALREADY EXIST, RETURNING.");
            return;
        }

        GameObject spawnObject = Instantiate(this.pf_Minimap_UI_Spawn_Area, this.t_parentObject_Spawn_Area_Objects);
        Minimap_UI_Spawn_Area_Object minimap_UI_Spawn_Area_Object = spawnObject.GetComponent<Minimap_UI_Spawn_Area_Object>();
        minimap_UI_Spawn_Area_Object.setMinimap_TerrainManager(this);
        minimap_UI_Spawn_Area_Object.setSpawnArea(spawnArea);

        // set_Minimap_Sprite decides whether the marker is kept. When it returns false, the new
        // instance is destroyed and neither list changes, so a later add of the same spawn area
        // tries again.
        bool isSpawn = minimap_UI_Spawn_Area_Object.set_Minimap_Sprite();

        if (isSpawn)
        {
            this.list_SpawnArea.Add(spawnArea);
            this.list_Minimap_UI_Spawn_Area_Object.Add(minimap_UI_Spawn_Area_Object);
            // A kept spawn area also brings its shield onto the minimap. The shield add repeats
            // the active check and skips a shield that is already tracked.
            this.add_Minimap_UI_Terrain_TeamShield_Object(spawnArea.spawnAreaShield);
        }
        else
        {
            Destroy(minimap_UI_Spawn_Area_Object.gameObject);
        }
    }
    public void remove_Minimap_UI_Spawn_Area_Object(SpawnArea spawnArea)
    {
        if (this.list_SpawnArea.Contains(spawnArea))
        {
            int index = this.list_SpawnArea.IndexOf(spawnArea);
            Destroy(this.list_Minimap_UI_Spawn_Area_Object[index].gameObject);

            this.list_SpawnArea.RemoveAt(index);
            this.list_Minimap_UI_Spawn_Area_Object.RemoveAt(index);
            // The shield marker goes with its spawn area; if that shield was never tracked, the
            // call does nothing.
            this.remove_Minimap_UI_Terrain_TeamShield_Object(spawnArea.spawnAreaShield);
        }
    }
    /// <summary>
    /// Refreshes one pickup area's marker through the shared index. Areas with no marker, or calls
    /// made while the minimap is inactive, change nothing.
    /// </summary>
    public void update_Item_Pickup_Capture_Area_active_status(ItemPickupCaptureArea itemPickupCaptureArea)
    {
        if (!getMinimapManager().getIsMinimapActive())
            return;

        if (this.list_ItemPickupCaptureAreas == null) return;
        if (this.list_ItemPickupCaptureAreas.Contains(itemPickupCaptureArea))
        {
            this.list_Minimap_UI_Item_Pickup_Capture_Area_Object[this.list_ItemPickupCaptureAreas.IndexOf(itemPickupCaptureArea)].setActiveStatus_and_Color();
        }
    }
    public void update_positions_Item_Pickup_Capture_Area_Objects() // called in update
    {
        for (int i = 0; i < this.list_Minimap_UI_Item_Pickup_Capture_Area_Object.Count; i++)
        {
            // Areas whose circle collider is missing are skipped; Unity's == also treats a
            // destroyed collider as null. These markers get no rotation update.
            if (this.list_ItemPickupCaptureAreas[i].get_ItemCapturePoint_CircleCollider() == null)
                continue;
            this.list_Minimap_UI_Item_Pickup_Capture_Area_Object[i].transform.localPosition = new Vector2((this.list_ItemPickupCaptureAreas[i].get_ItemCapturePoint_CircleCollider().transform.position.x - getMinimapManager().get_minimap_objects_position_offset().x) * getMinimapManager().get_minimap_objects_position_multiplier(), (this.list_ItemPickupCaptureAreas[i].get_ItemCapturePoint_CircleCollider().transform.position.y - getMinimapManager().get_minimap_objects_position_offset().y) * getMinimapManager().get_minimap_objects_position_multiplier());
            // Position follows the collider's transform, while the scale follows the area's own
            // transform times window width / map size * zoom.
            this.list_Minimap_UI_Item_Pickup_Capture_Area_Object[i].transform.localScale = new Vector2(getMinimapManager().Get_rt_MinimapWindowMain().rect.width / getMinimapManager().getMapSize() * getMinimapManager().Get_Minimap_Zoom() * this.list_Minimap_UI_Item_Pickup_Capture_Area_Object[i].getItemPickupCaptureArea().transform.localScale.x, getMinimapManager().Get_rt_MinimapWindowMain().rect.width / getMinimapManager().getMapSize() * getMinimapManager().Get_Minimap_Zoom() * this.list_Minimap_UI_Item_Pickup_Capture_Area_Object[i].getItemPickupCaptureArea().transform.localScale.y);
        }
    }
    public void add_all_active_Item_Pickup_Capture_Area()
    {
        // The source here is the terrain manager's getList_powerupSpawnArea; each non-null entry
        // is passed to the add method.
        for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_powerupSpawnArea().Count; i++)
        {
            if (GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_powerupSpawnArea()[i] == null)
                continue;
            this.add_Minimap_UI_Item_Pickup_Capture_Area_Object(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_powerupSpawnArea()[i]);
        }
    }
    public void remove_all_Item_Pickup_Capture_Area()
    {
        if (this.list_ItemPickupCaptureAreas == null) return;
        if (this.list_ItemPickupCaptureAreas.Count == 0) return;
        for (int i = this.list_ItemPickupCaptureAreas.Count - 1; i >= 0; i--)
        {
            this.remove_Minimap_UI_Item_Pickup_Capture_Area_Object(this.list_ItemPickupCaptureAreas[i]);
        }
    }
    public void add_Minimap_UI_Item_Pickup_Capture_Area_Object(ItemPickupCaptureArea itemPickupCaptureArea)
    {
        if (!getMinimapManager().getIsMinimapActive())
            return;

        if (this.list_ItemPickupCaptureAreas.Contains(itemPickupCaptureArea))
        {
            Debug.Log("[Minimap_TerrainManager] add minimap object - ALREADY EXIST, RETURNING.");
            return;
        }

        GameObject spawnObject = Instantiate(this.pf_Minimap_UI_Item_Pickup_Capture_Area_Object, this.t_parentObject_Item_Pickup_Capture_Area_Objects);
        Minimap_UI_Item_Pickup_Capture_Area_Object minimap_UI_Item_Pickup_Capture_Area_Object = spawnObject.GetComponent<Minimap_UI_Item_Pickup_Capture_Area_Object>();
        minimap_UI_Item_Pickup_Capture_Area_Object.setMinimap_TerrainManager(this);
        minimap_UI_Item_Pickup_Capture_Area_Object.setItemPickupCaptureArea(itemPickupCaptureArea);

        this.list_ItemPickupCaptureAreas.Add(itemPickupCaptureArea);
        this.list_Minimap_UI_Item_Pickup_Capture_Area_Object.Add(minimap_UI_Item_Pickup_Capture_Area_Object);
    }
    public void remove_Minimap_UI_Item_Pickup_Capture_Area_Object(ItemPickupCaptureArea itemPickupCaptureArea)
    {
        if (this.list_ItemPickupCaptureAreas.Contains(itemPickupCaptureArea))
        {
            int index = this.list_ItemPickupCaptureAreas.IndexOf(itemPickupCaptureArea);
            Destroy(this.list_Minimap_UI_Item_Pickup_Capture_Area_Object[index].gameObject);

            this.list_ItemPickupCaptureAreas.RemoveAt(index);
            this.list_Minimap_UI_Item_Pickup_Capture_Area_Object.RemoveAt(index);
        }
    }
    public void update_Capture_the_point_Points_color()
    {
        if (!getMinimapManager().getIsMinimapActive())
            return;

        for (int i = 0; i < this.list_Minimap_UI_CaptureThePoint_Point_Object.Count; i++)
        {
            // Capture point markers recolour through setTeamColor rather than the team-number
            // handler that the shield and spawn point markers use.
            this.list_Minimap_UI_CaptureThePoint_Point_Object[i].setTeamColor();
        }
    }
    public void update_positions_CaptureThePoint_Point_Objects() // called in update
    {
        for (int i = 0; i < this.list_Minimap_UI_CaptureThePoint_Point_Object.Count; i++)
        {
            // Points whose circle collider is missing are skipped, and their markers keep their
            // last position and scale.
            if (this.list_CaptureThePoint_Points[i].get_CaptureThePoint_Point_CircleCollider() == null)
                continue;
            this.list_Minimap_UI_CaptureThePoint_Point_Object[i].transform.localPosition = new Vector2((this.list_CaptureThePoint_Points[i].get_CaptureThePoint_Point_CircleCollider().transform.position.x - getMinimapManager().get_minimap_objects_position_offset().x) * getMinimapManager().get_minimap_objects_position_multiplier(), (this.list_CaptureThePoint_Points[i].get_CaptureThePoint_Point_CircleCollider().transform.position.y - getMinimapManager().get_minimap_objects_position_offset().y) * getMinimapManager().get_minimap_objects_position_multiplier());
            // The letter's world rotation is set to the minimap manager's z angle negated, so a
            // manager at 30 degrees gives the letter -30 degrees. The marker itself gets no
            // rotation update.
            this.list_Minimap_UI_CaptureThePoint_Point_Object[i].get_tmp_point_identification_letter().transform.rotation = Quaternion.Euler(0f, 0f, -getMinimapManager().transform.eulerAngles.z);
            this.list_Minimap_UI_CaptureThePoint_Point_Object[i].transform.localScale = new Vector2(getMinimapManager().Get_rt_MinimapWindowMain().rect.width / getMinimapManager().getMapSize() * getMinimapManager().Get_Minimap_Zoom() * this.list_Minimap_UI_CaptureThePoint_Point_Object[i].getCaptureThePoint_Point().transform.localScale.x, getMinimapManager().Get_rt_MinimapWindowMain().rect.width / getMinimapManager().getMapSize() * getMinimapManager().Get_Minimap_Zoom() * this.list_Minimap_UI_CaptureThePoint_Point_Object[i].getCaptureThePoint_Point().transform.localScale.y);
        }
    }
    /// <summary>
    /// Within this class the only caller is add_Minimap_UI_DynamicTerrain_Object, and there is no
    /// add_all method for this kind.
    /// </summary>
    public void add_Minimap_UI_CaptureThePoint_Point_Object(CaptureThePoint_Point captureThePoint_Point)
    {
        if (!getMinimapManager().getIsMinimapActive())
            return;

        if (this.list_CaptureThePoint_Points.Contains(captureThePoint_Point))
        {
            Debug.Log("[Minimap_TerrainManager] add minimap object - ALREADY EXIST, RETURNING.");
            return;
        }

        GameObject spawnObject = Instantiate(this.pf_Minimap_UI_CaptureThePoint_Point_Object, this.t_parentObject_CaptureThePoint_Point_Objects);
        Minimap_UI_CaptureThePoint_Point_Object minimap_UI_CaptureThePoint_Point_Object = spawnObject.GetComponent<Minimap_UI_CaptureThePoint_Point_Object>();
        minimap_UI_CaptureThePoint_Point_Object.setMinimap_TerrainManager(this);
        minimap_UI_CaptureThePoint_Point_Object.setCaptureThePoint_Point(captureThePoint_Point);

        this.list_CaptureThePoint_Points.Add(captureThePoint_Point);
        this.list_Minimap_UI_CaptureThePoint_Point_Object.Add(minimap_UI_CaptureThePoint_Point_Object);
    }
    public void remove_Minimap_UI_CaptureThePoint_Point_Object(CaptureThePoint_Point captureThePoint_Point)
    {
        if (this.list_CaptureThePoint_Points.Contains(captureThePoint_Point))
        {
            int index = this.list_CaptureThePoint_Points.IndexOf(captureThePoint_Point);
            Destroy(this.list_Minimap_UI_CaptureThePoint_Point_Object[index].gameObject);

            this.list_CaptureThePoint_Points.RemoveAt(index);
            this.list_Minimap_UI_CaptureThePoint_Point_Object.RemoveAt(index);
        }
    }
    public void update_positions_DynamicTerrain_Objects() // called in update
    {
        for (int i = 0; i < this.list_Minimap_UI_DynamicTerrain_Object.Count; i++)
        {
            this.list_Minimap_UI_DynamicTerrain_Object[i].transform.localPosition = new Vector2((this.list_DynamicTerrainObject[i].transform.position.x - getMinimapManager().get_minimap_objects_position_offset().x) * getMinimapManager().get_minimap_objects_position_multiplier(), (this.list_DynamicTerrainObject[i].transform.position.y - getMinimapManager().get_minimap_objects_position_offset().y) * getMinimapManager().get_minimap_objects_position_multiplier());
            this.list_Minimap_UI_DynamicTerrain_Object[i].transform.localRotation = this.list_DynamicTerrainObject[i].transform.rotation;
            // The scale uses the shared multiplier times the terrain object's local scale, as
            // computed in update_positions.
            this.list_Minimap_UI_DynamicTerrain_Object[i].transform.localScale = new Vector2(this.scaleMultiplier_TerrainObjects * this.list_Minimap_UI_DynamicTerrain_Object[i].getDynamicTerrainObject().transform.localScale.x, this.scaleMultiplier_TerrainObjects * this.list_Minimap_UI_DynamicTerrain_Object[i].getDynamicTerrainObject().transform.localScale.y);
        }
    }
    public void add_all_active_DynamicTerrain()
    {
        for (int i = 0; i < GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_dynamicTerrainObjects().Count; i++)
        {
            if (GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_dynamicTerrainObjects()[i] == null)
                continue;
            this.add_Minimap_UI_DynamicTerrain_Object(GameMaster.GM.getGameManager().mapManager.getTerrainManager().getList_dynamicTerrainObjects()[i]);
        }
    }
    /// <summary>
    /// Each removal also takes out the object's capture point marker when it has one, so this
    /// clears the capture point markers tied to those terrain objects as well.
    /// </summary>
    public void remove_all_DynamicTerrain()
    {
        if (this.list_DynamicTerrainObject == null) return;
        if (this.list_DynamicTerrainObject.Count == 0) return;
        for (int i = this.list_DynamicTerrainObject.Count - 1; i >= 0; i--)
        {
            this.remove_Minimap_UI_DynamicTerrain_Object(this.list_DynamicTerrainObject[i]);
        }
    }
    public void add_Minimap_UI_DynamicTerrain_Object(DynamicTerrainObject dynamicTerrainObject)
    {
        if (!getMinimapManager().getIsMinimapActive())
            return; // don't add map object if minimap is disabled

        if (this.list_DynamicTerrainObject.Contains(dynamicTerrainObject))
        {
            Debug.Log("[Minimap_TerrainManager] add_Minimap_UI_DynamicTerrain_Object() - ALREADY EXIST, RETURNING.");
            return;
        }

        GameObject spawnObject = Instantiate(this.pf_Minimap_UI_DynamicTerrain_Object, this.t_parentObject_DynamicTerrain_Objects);
        Minimap_UI_DynamicTerrain_Object minimap_UI_DynamicTerrain_Object = spawnObject.GetComponent<Minimap_UI_DynamicTerrain_Object>();
        minimap_UI_DynamicTerrain_Object.setMinimap_TerrainManager(this);
        minimap_UI_DynamicTerrain_Object.setDynamicTerrainObject(dynamicTerrainObject);
        // This follows the same keep-or-destroy rule as spawn areas: if set_Minimap_Sprite returns
        // false, the instance is destroyed and nothing is tracked.
        bool isSpawn = minimap_UI_DynamicTerrain_Object.set_Minimap_Sprite();

        if (isSpawn)
        {
            this.list_DynamicTerrainObject.Add(dynamicTerrainObject);
            this.list_Minimap_UI_DynamicTerrain_Object.Add(minimap_UI_DynamicTerrain_Object);
        }
        else
        {
            Destroy(minimap_UI_DynamicTerrain_Object.gameObject);
        }


        // This step is reached even when the terrain marker was just destroyed, but not after the
        // inactive or duplicate early returns above. The capture point component is taken from the
        // same GameObject.
        if (dynamicTerrainObject.getIsCaptureThePoint_Point())
        {
            this.add_Minimap_UI_CaptureThePoint_Point_Object(dynamicTerrainObject.transform.GetComponent<CaptureThePoint_Point>());
        }

    }
    /// <summary>
    /// The capture-point marker is removed whether or not the terrain object itself was tracked,
    /// as add_Minimap_UI_DynamicTerrain_Object adds it either way.
    /// </summary>
    public void remove_Minimap_UI_DynamicTerrain_Object(DynamicTerrainObject dynamicTerrainObject)
    {
        Debug.Log("[Minimap_TerrainManager] remove_Minimap_UI_DynamicTerrain_Object()");

        // Unlike the other remove methods, an untracked object does not end the call here, because
        // the capture point step below still runs.
        if (this.list_DynamicTerrainObject.Contains(dynamicTerrainObject))
        {
            int index = this.list_DynamicTerrainObject.IndexOf(dynamicTerrainObject);
            Destroy(this.list_Minimap_UI_DynamicTerrain_Object[index].gameObject);

            this.list_DynamicTerrainObject.RemoveAt(index);
            this.list_Minimap_UI_DynamicTerrain_Object.RemoveAt(index);
        }

        if (dynamicTerrainObject.getIsCaptureThePoint_Point())
        {
            // The point is found in its own lists, so its index is not affected by the terrain
            // lists.
            this.remove_Minimap_UI_CaptureThePoint_Point_Object(dynamicTerrainObject.transform.GetComponent<CaptureThePoint_Point>());
        }
    }


    #endregion

}
