/*
 * Registers a static edge-collider border with the terrain manager and keeps its collider shape in
 * step between server and clients. Start launches a coroutine that retries on each fixed update
 * until the map and terrain managers exist, marking the transform as not finished setting up while
 * it waits. The server copies the collider's points, radius and offset into synced state and draws
 * the outline. Clients rebuild their collider from the synced points, and hooks apply radius and
 * offset. OnDestroy unregisters the border only while its scene is still loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Mirror;
using DG.Tweening;

public partial class Terrain_StaticMapBorder : NetworkBehaviour
{
    #region NETWORKING

    /// <summary>
    /// Filled by the server from its collider; clients copy it back into their own collider on
    /// start.
    /// </summary>
    readonly SyncListVector2 syncList_Vector2_EdgeColliderPoints = new SyncListVector2();

    #endregion


    EdgeCollider2D edgeCollider2D;

    [SyncVar(hook = nameof(setStaticMapBorder_type_Changed))]
    private byte staticMapBorder_type;

    [SyncVar(hook = nameof(setEdgeRadiusChanged))]
    private float edgeCollider_edgeRadius;
    [SyncVar(hook = nameof(setEdgeColliderOffsetChanged))]
    private Vector2 edgeCollider_offset;

    public byte optional_byte_value1;
    public int optional_int_value1;
    public float optional_float_value1;


    /// <summary>
    /// Ends the registration loop and keeps the border from being added to the terrain manager
    /// twice.
    /// </summary>
    private bool hasAddedSelfToTerrainManager = false;

    private void Awake()
    {
        edgeCollider2D = GetComponent<EdgeCollider2D>();
    }

    void Start()
    {
        StartCoroutine(Coroutine_addSelfToTerrainManager());
    }

    IEnumerator Coroutine_addSelfToTerrainManager()
    {
        while (!hasAddedSelfToTerrainManager)
        {
            // Registration waits for the map manager, the terrain manager and its map border list;
            // until all three exist, the loop keeps retrying.
            if (GameMaster.GM.getMapManager() != null  && GameMaster.GM.getMapManager().getTerrainManager() != null && GameMaster.GM.getMapManager().getTerrainManager().getList_mapBorders() != null)
            {
                GameMaster.GM.getMapManager().getTerrainManager().addStaticMapBorder(this);

                hasAddedSelfToTerrainManager = true;

                // Once registered, the transform leaves GameMaster's not-finished list, which it
                // joined on any earlier failed attempt.
                if (GameMaster.GM.getList_transforms_not_finished_setting_up().Contains(this.transform)) GameMaster.GM.getList_transforms_not_finished_setting_up().Remove(this.transform);
            }

            if (!hasAddedSelfToTerrainManager)
            {
                // Contains is checked first so repeated waits add the transform only once; the
                // loop then retries after the next physics step.
                if (!GameMaster.GM.getList_transforms_not_finished_setting_up().Contains(this.transform)) GameMaster.GM.getList_transforms_not_finished_setting_up().Add(this.transform);

                yield return new WaitForFixedUpdate();
            }
        }
    }

    public override void OnStartServer()
    {
        base.OnStartServer();


        setSyncValuesFromServer();

        checkIfObjectHasLineRenderer_drawOutLines();
    }

    public void setSyncValuesFromServer()
    {
        // Appends without clearing the list, so each call adds another full copy of the collider's
        // points.
        for (int i = 0; i < edgeCollider2D.points.Length; i++)
        {
            syncList_Vector2_EdgeColliderPoints.Add(new Vector2(edgeCollider2D.points[i].x, edgeCollider2D.points[i].y));
        }
        
        edgeCollider_edgeRadius = edgeCollider2D.edgeRadius;
        edgeCollider_offset = edgeCollider2D.offset;
    }

    public void checkIfObjectHasLineRenderer_drawOutLines()
    {
        if (GetComponent<DrawEdgeCollider2D>() != null)
        { 
            GetComponent<DrawEdgeCollider2D>().init();
        }
    }

    public override void OnStartClient()
    {
        base.OnStartClient();


        syncList_Vector2_EdgeColliderPoints.Callback += SyncList_Vector2_EdgeColliderPoints_Callback1;

        client_setSyncList_to_EdgeColliderPoints();


        // On a host OnStartServer has already drawn the outline, so only a pure client draws it
        // here, once its collider has the synced points.
        if (!NetworkServer.active)
        {
            checkIfObjectHasLineRenderer_drawOutLines();
        }
    }

    void setEdgeRadiusChanged(float oldValue, float newValue)
    {
        edgeCollider2D.edgeRadius = newValue;
    }

    void setStaticMapBorder_type_Changed(byte oldValue, byte newValue)
    {

    }

    void setEdgeColliderOffsetChanged(Vector2 oldValue, Vector2 newValue)
    {
        edgeCollider2D.offset = newValue;
    }



    public void client_setSyncList_to_EdgeColliderPoints()
    {
        // Unlike the outer border, this only sets the points and draws nothing; drawing is left to
        // checkIfObjectHasLineRenderer_drawOutLines.
        edgeCollider2D.points = syncList_Vector2_EdgeColliderPoints.ToArray();
    }




    public byte getStaticMapBorder_type()
    {
        return staticMapBorder_type;
    }

    public void removeSelfFromTerrainManager()
    {
        GameMaster.GM.getMapManager().getTerrainManager().removeStaticMapBorder(this);
    }

    void OnDestroy()
    {
        // Skipped while the scene unloads, when scene.isLoaded is false; only a border destroyed
        // inside a loaded scene is removed from the terrain manager.
        if (this.gameObject.scene.isLoaded)
        {
            removeSelfFromTerrainManager();
        }
        else
        {
            // Changing scenes.
        }
    }
}
