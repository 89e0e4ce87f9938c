/*
 * Keeps a networked edge-collider border in step between server and clients, and registers it with
 * the terrain manager and the minimap. On the server, OnStartServer copies the collider's points,
 * radius and offset into synced state. For the outer border type it also derives the map size from
 * those points, then flags a bot pathfinding scan. Clients copy the synced points back onto their
 * collider, set the same map size and add the border to the minimap, while SyncVar hooks push
 * radius and offset changes onto the collider. setSize rebuilds the rectangle on the local
 * collider, and OnDestroy unregisters the border only while its scene stays loaded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Mirror;

public partial class Terrain_OuterMapBorder : NetworkBehaviour
{
    #region NETWORKING

    /// <summary>
    /// Filled by the server from its collider; clients rebuild their collider from it, so its order
    /// matches the collider's and index 3 must exist for the map size read.
    /// </summary>
    readonly SyncListVector2 syncList_Vector2_EdgeColliderPoints = new SyncListVector2();

    #endregion

    /// <summary>
    /// Cached in Awake and used by every hook and sync step that reads or writes the collider
    /// shape.
    /// </summary>
    EdgeCollider2D edgeCollider2D;

    [SerializeField]
    [TooltipAttribute("1 = outer map border, 2 = portal enclosure")]
    [SyncVar(hook = nameof(setOuterMapBorderTypeChanged))]
    private byte outerMapBorderType;

    [SyncVar(hook = nameof(setEdgeRadiusChanged))]
    private float edgeCollider_edgeRadius;
    [SyncVar(hook = nameof(setEdgeColliderOffsetChanged))]
    private Vector2 edgeCollider_offset;

    [SerializeField]
    private LineRenderer lineRenderer_border;

    private void Awake()
    {
        edgeCollider2D = GetComponent<EdgeCollider2D>();

        // The type is decided from the components on this object: sharing it with a portal
        // enclosure gives type 2, anything else gives type 1. The server's value then reaches
        // clients through the SyncVar.
        if (GetComponent<Terrain_PortalEnclosure>() != null)
        {
            outerMapBorderType = 2;
        }
        else
        {
            outerMapBorderType = 1;
        }

        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            lineRenderer_border.sortingLayerName = "Shields";
        }
    }

    void Start()
    {
        GameMaster.GM.getMapManager().getTerrainManager().addOuterMapBorder(this);
    }

    public override void OnStartServer()
    {
        base.OnStartServer();

        setSyncValuesFromServer();

        // Comes after setSyncValuesFromServer, so the map size is already set when the bot
        // pathfinding scan is queued for the next fixed update.
        GameMaster.GM.getGameManager().Get_GameEventsManager().Get_GameEvents_Bots().Set_Map_Ready_for_pathfinding_scan_next_fixed_update();
    }

    public void setSyncValuesFromServer()
    {
        // Appends without clearing the list, so each call adds another full copy of the collider's
        // points.
        for (int i = 0; i < edgeCollider2D.points.Length; i++)
        {
            syncList_Vector2_EdgeColliderPoints.Add(new Vector2(edgeCollider2D.points[i].x, edgeCollider2D.points[i].y));
        }


        // Index 3 is the top-right corner in the layout setSize builds, so doubling it gives full
        // width and height; a border with fewer than four points throws here. As on the client
        // path, only the outer map border sets the map size.
        if (outerMapBorderType == 1)
        {
            GameMaster.GM.getGameManager().mapManager.getTerrainManager().setMapSize(syncList_Vector2_EdgeColliderPoints[3] * 2);
        }

        // Assigning these SyncVars on the server sends them to clients, where the hooks apply them
        // to each client's collider.
        edgeCollider_edgeRadius = edgeCollider2D.edgeRadius;
        edgeCollider_offset = edgeCollider2D.offset;

        // The outline drawer, when present, is initialised after the points are in place so its
        // lines follow the collider.
        if (GetComponent<DrawEdgeCollider2D>() != null)
        {            
            GetComponent<DrawEdgeCollider2D>().init();
        }
    }

    public override void OnStartClient()
    {
        base.OnStartClient();

        // Subscribed before the first copy, so later list changes from the server also reach the
        // collider through the callback.
        syncList_Vector2_EdgeColliderPoints.Callback += SyncList_Vector2_EdgeColliderPoints_Callback1;

        // Replaces whatever points the client's collider started with by the list as received from
        // the server.
        client_setSyncList_to_EdgeColliderPoints();

        if (outerMapBorderType == 1)
        {
            // On a host the server path has already set the map size; this repeats the call with
            // the same value.
            GameMaster.GM.getGameManager().mapManager.getTerrainManager().setMapSize(syncList_Vector2_EdgeColliderPoints[3] * 2);
        }

        try_add_self_to_minimap();
    }

    /// <summary>
    /// Hooks only mirror synced values onto the local collider and leave the point list untouched.
    /// </summary>
    void setEdgeRadiusChanged(float oldValue, float newValue)
    {
        edgeCollider2D.edgeRadius = newValue;
    }

    void setOuterMapBorderTypeChanged(byte oldValue, byte newValue)
    {

    }

    void setEdgeColliderOffsetChanged(Vector2 oldValue, Vector2 newValue)
    {
        edgeCollider2D.offset = newValue;
    }


    public void client_setSyncList_to_EdgeColliderPoints()
    {
        edgeCollider2D.points = syncList_Vector2_EdgeColliderPoints.ToArray();


        if (GetComponent<DrawEdgeCollider2D>() != null)
        {
            GetComponent<DrawEdgeCollider2D>().init();
        }
    }




    /// <summary>
    /// Rebuilds the border as a closed rectangle around the origin, with the collider's current
    /// edge radius added to each side, and then redraws it. Only the local collider changes; the
    /// synced list and the map size are left as they were.
    /// </summary>
    public void setSize(float width, float height)
    {
        Vector2 offset = new Vector2(0, 0);

        float edgeRadius = edgeCollider2D.edgeRadius;

        List<Vector2> edgeColliderPoints = new List<Vector2>();



        // With width 100, height 60 and edgeRadius 2, the corners are (±51, ±31). The chain starts
        // at (-51, 16), runs down the left side and round the bottom, right and top, and ends back
        // at (-51, 16), which closes the loop. Corner 3 is (51, 31), the one the map size code
        // reads.
        edgeColliderPoints.Add(new Vector2((-width - edgeRadius) / 2, (height / 2 + edgeRadius) / 2));
        edgeColliderPoints.Add(new Vector2((-width - edgeRadius) / 2, (-height - edgeRadius) / 2));
        edgeColliderPoints.Add(new Vector2((width + edgeRadius) / 2, (-height - edgeRadius) / 2));
        edgeColliderPoints.Add(new Vector2((width + edgeRadius) / 2, (height + edgeRadius) / 2));
        edgeColliderPoints.Add(new Vector2((-width - edgeRadius) / 2, (height + edgeRadius) / 2));
        edgeColliderPoints.Add(new Vector2((-width - edgeRadius) / 2, (height / 2 + edgeRadius) / 2));

        // SetPoints replaces all existing points of the collider with this list.
        edgeCollider2D.SetPoints(edgeColliderPoints);

        if (GetComponent<DrawEdgeCollider2D>() != null)
        {
            GetComponent<DrawEdgeCollider2D>().init();
        }
    }



    public byte getOuterMapBorderType()
    {
        return outerMapBorderType;
    }

    public void removeSelfFromTerrainManager()
    {
        GameMaster.GM.getMapManager().getTerrainManager().removeOuterMapBorder(this);
    }

    void OnDestroy()
    {
        // scene.isLoaded is false while the scene unloads, so the terrain manager and minimap are
        // updated only when this border is destroyed inside a loaded scene.
        if (this.gameObject.scene.isLoaded)
        {
            removeSelfFromTerrainManager();

            try_remove_self_from_minimap();
        }
        else
        {
            // Changing scenes.
        }
    }

    /// <summary>
    /// Returns the live synced list itself, not a copy.
    /// </summary>
    public SyncListVector2 getSyncList_Vector2_EdgeColliderPoints()
    {
        return syncList_Vector2_EdgeColliderPoints;
    }

    void try_add_self_to_minimap()
    {
        // Each link of the UI chain is checked first; if any of them is null, the border is simply
        // left off the minimap.
        if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager().add_Minimap_UI_Outer_Map_Border_Object(this);
        }
    }

    void try_remove_self_from_minimap()
    {
        // Uses the same null checks as adding, so removal is skipped when no minimap terrain
        // manager exists.
        if (GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager().remove_Minimap_UI_Outer_Map_Border_Object(this);
        }
    }
}
