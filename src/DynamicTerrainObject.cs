using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Mirror;
using Pathfinding;

/// <summary>
/// Networked terrain piece that syncs its type, ID and capture-point role, registers with the
/// terrain manager and minimap, and sets its start spin and drift.
/// </summary>
public class DynamicTerrainObject : NetworkBehaviour
{
    private Rigidbody2D rigidBody_terrain; // set in start
    private Collider2D collider2D_terrain; // set in start

    /// <summary>
    /// Not a SyncVar with a hook, since a freshly spawned copy still needs these values as they
    /// stand.
    /// </summary>
    public float angularVelocity_onGameStart; // set when spawned or in map maker. Still need it when spawned and its a new dummy author copy, so dont make hook
    public Vector2 linearVelocity_onGameStart; // set when spawned or in map maker. Still need it when spawned and its a new dummy author copy, so dont make hook


    /// <summary>
    /// SyncVars are written by the server and copied to clients, so setting these on a client does
    /// not spread.
    /// </summary>
    [SerializeField] [SyncVar] private short TERRAIN_TYPE;
    [SerializeField] [SyncVar] private short TERRAIN_OBJECT_ID;

    [SerializeField] [SyncVar] private bool isCaptureThePoint_Point;
    [SerializeField] [SyncVar] private byte captureThePoint_PointID;

    /// <summary>
    /// Zero means no redirector layer.
    /// </summary>
    private byte redirector_layerID = 0; // for no layer use 0
    private byte optional_byte_value1;
    private int optional_int_value1;
    private float optional_float_value1;
    private float optional_float_value2;

    private bool hasAddedSelfToTerrainManager = false;

    [SerializeField] private MapMaker_WorldMapObject_Collider mapMaker_Colliders = null;
    [SerializeField] private Terrain_MaskedSpriteManager terrain_MaskedSpriteManager = null;



    private DynamicGridObstacle dynamicGridObstacle;

    /// <summary>
    /// Terrain type codes compared against TERRAIN_TYPE; only the asteroid code changes body setup
    /// here.
    /// </summary>
    public static short DYNAMIC_TERRAIN_TYPE_NO_TERRAIN = 1;
    public static short DYNAMIC_TERRAIN_TYPE_ASTEROID = 10;

    private void Awake() {
        // Derived from the serialized ID at Awake, before the SyncVar values arrive from the
        // server.
        isCaptureThePoint_Point = FinalSettings.IS_TERRAIN_ID_CAPTURE_THE_POINT_POINT(TERRAIN_OBJECT_ID);

        // if this is the ingame scene, not the map maker and its a prefab with the mapMaker collider, destroy it because those are just for the map maker
        if(SceneManager.GetActiveScene().name != FinalSettings.sceneName_mapMakerScene && mapMaker_Colliders != null && mapMaker_Colliders.get_isDestroy_when_not_in_MapEditor()) {
            // Map-maker colliders are removed outside the map maker when they are flagged to be
            // destroyed there.
            Destroy(mapMaker_Colliders.gameObject);
        }
    }
    void Start()
    {
        // Started first, so registration keeps retrying even if the body setup below throws.
        StartCoroutine(Coroutine_addSelfToTerrainManager());

        rigidBody_terrain = transform.GetComponent<Rigidbody2D>();
        collider2D_terrain = transform.GetComponent<Collider2D>();

        // In the map maker the body is left alone at Start; elsewhere the start values are
        // applied.
        if(SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene) {
        } else {
            setBodyValues();
        }

        if (NetworkServer.active) {
        } else {
        }
    }

    /// <summary>
    /// Retries on every fixed step until the terrain manager and its list exist. While waiting, the
    /// transform stays in the not-finished-setting-up list, and it is taken out once added.
    /// </summary>
    private IEnumerator Coroutine_addSelfToTerrainManager() {
        while (!hasAddedSelfToTerrainManager) {
            if (GameMaster.GM.getMapManager() != null && GameMaster.GM.getMapManager().getTerrainManager() != null && GameMaster.GM.getMapManager().getTerrainManager().getList_dynamicTerrainObjects() != null) { // have to add manually
                GameMaster.GM.getMapManager().getTerrainManager().addDynamicTerrainObject(this);

                hasAddedSelfToTerrainManager = true;
                // The Contains checks keep the shared list free of duplicates across retries.
                if (GameMaster.GM.getList_transforms_not_finished_setting_up().Contains(transform)) GameMaster.GM.getList_transforms_not_finished_setting_up().Remove(transform);
            }

            if (!hasAddedSelfToTerrainManager) {
                if (!GameMaster.GM.getList_transforms_not_finished_setting_up().Contains(transform)) GameMaster.GM.getList_transforms_not_finished_setting_up().Add(transform);
                yield return new WaitForFixedUpdate();
            }
        }
    }

    /// <summary>
    /// If registration never happened, stopping the coroutine keeps it from adding this object
    /// later.
    /// </summary>
    public void removeSelfFromTerrainManager() {
        if (hasAddedSelfToTerrainManager) {
            GameMaster.GM.getMapManager().getTerrainManager().removeDynamicTerrainObject(this);
        } else {
            StopAllCoroutines();
        }
    }

    /// <summary>
    /// Velocities are applied only in the map maker or on the server; clients rely on the server's
    /// synced physics.
    /// </summary>
    public void setBodyValues() {
        // only set these in start if we are in the man maker, or if we are the server (because then we are the bodies puppetmaster
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene || NetworkServer.active) { 
            rigidBody_terrain.angularVelocity = angularVelocity_onGameStart;
            rigidBody_terrain.velocity = linearVelocity_onGameStart;
        } else { // client, so wait until server sets these variables instantly. Or perhaps they were already defined before this spawned. Either way, we need the client to create equal weights for the clusters of terrain for determinism
            
        }
        // Angular drag is applied on every peer, so clients damp spin the same way.
        rigidBody_terrain.angularDrag = GameSettingsManager.getCurrentGameSettings().dynamicTerrain_angularDrag;

        // Mass is not synced due to it being dependent off Polygon collider. Rigidbody automass is activated so float clusters arent bad, so no need to have mass on some clusters but not the other

        if (TERRAIN_TYPE == DYNAMIC_TERRAIN_TYPE_ASTEROID) { // asteroids need to have same weight as no weight so they can float in zero gravity FRC style, so use automass. Everything else doesnt have automass, because they tend to be cheaper sprites that fill up bigger areas that can clog the game if a cluster is too big.
            // Auto mass ties mass to collider area, so every peer works out the same mass without
            // syncing it.
            rigidBody_terrain.useAutoMass = true;

            // Density only affects dynamic bodies.
            if(rigidBody_terrain.bodyType == RigidbodyType2D.Dynamic) { // dont change density for kinematic or static. Static couldnt have density anyway. Kinematic turns static when moving anyway, so also no density
                if(collider2D_terrain != null) {// currently this only works with polygon colliders but that might chage in the future. Dont have null pointer if collider is disabled while rotating.
                    collider2D_terrain.density = GameSettingsManager.getCurrentGameSettings().asteroidDensity;
                }
            }
        }

        // set initial sleepmode to never 
        if(!(angularVelocity_onGameStart == 0 && linearVelocity_onGameStart.x == 0 && linearVelocity_onGameStart.y == 0)) {
            rigidBody_terrain.sleepMode = RigidbodySleepMode2D.NeverSleep; // force it on once only if rotating or moving
        }
    }





    public override void OnStartClient() {
        base.OnStartClient();

        // A capture point becomes the camera's follow target when the client starts.
        if(isCaptureThePoint_Point) {
            CameraManager_InGame.cameraManager_InGame.getCameraController_InGame().setTransformToFollow(this.transform);
        }

        // Done at client start rather than Start; any missing UI link skips registration silently.
        try_add_self_to_minimap();
    }

    private void try_add_self_to_minimap() {    // dont do this in start if youre going to use this in disasters, because nested prefabs dont load
        // use this on on start client because the start function doesnt work on disasters?
        if(GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager() != null) {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager().add_Minimap_UI_DynamicTerrain_Object(this);
        }
    }







    public short getTERRAIN_TYPE() {
        return TERRAIN_TYPE;
    }
    public short getTERRAIN_OBJECT_ID() {
        return TERRAIN_OBJECT_ID;
    }
    public bool getIsCaptureThePoint_Point() {
        return isCaptureThePoint_Point;
    }
    public byte getCaptureThePoint_PointID() {
        return captureThePoint_PointID;
    }
    public void setTERRAIN_TYPE(short TERRAIN_TYPE) {
        this.TERRAIN_TYPE = TERRAIN_TYPE;
    }
    public void setTERRAIN_OBJECT_ID(short TERRAIN_OBJECT_ID) { // this variable will be used the next time this body is respawned (which will never happen?)
        this.TERRAIN_OBJECT_ID = TERRAIN_OBJECT_ID;
    }

    public void setIsCaptureThePoint_Point(bool isCaptureThePoint_Point) { // this variable will be used the next time this body is respawned (which will never happen?)
        this.isCaptureThePoint_Point = isCaptureThePoint_Point;
    }
    public void setCaptureThePoint_PointID(byte captureThePoint_PointID) { // this variable will be used the next time this body is respawned (which will never happen?)
        this.captureThePoint_PointID = captureThePoint_PointID;
    }

    public float getAngularVelocity_onGameStart() {
        return angularVelocity_onGameStart;
    }
    public void setAngularVelocity_onGameStart(float angularVelocity) { // this variable will be used the next time this body is respawned (which will never happen?)
        angularVelocity_onGameStart = angularVelocity;
    }
    public Vector2 getLinearVelocity_onGameStart() {
        return linearVelocity_onGameStart;
    }
    public void setLinearVelocity_onGameStart(Vector2 linearVelocity) { // this variable will be used the next time this body is respawned (which will never happen?)
        linearVelocity_onGameStart = linearVelocity;
    }
    private void OnDestroy() {
        // Skipped while the scene is unloading, when the managers may already be gone.
        if(gameObject.scene.isLoaded) {
            removeSelfFromTerrainManager();
            try_remove_self_from_minimap();
        } else {
        }
        
    }
    private void try_remove_self_from_minimap() {
        // Also checks the game manager for null, since it may already be torn down at destroy
        // time.
        if(GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager() != null) {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager().remove_Minimap_UI_DynamicTerrain_Object(this);
        }
    }

    public byte get_redirector_layerID() {
        return redirector_layerID;
    }
    public void set_redirector_layerID(byte redirector_layerID) {
        this.redirector_layerID = redirector_layerID;
    }
    public byte getOptionalByte_value1() {
        return optional_byte_value1;
    }
    public void set_optional_byte_value1(byte optional_byte_value1) {
        this.optional_byte_value1 = optional_byte_value1;
    }
    public int getOptionalInt_value1() {
        return optional_int_value1;
    }
    public void set_optional_int_value1(int optional_int_value1) {
        this.optional_int_value1 = optional_int_value1;
    }
    public float getOptionalFloat_value1() {
        return optional_float_value1;
    }
    public void set_optional_float_value1(float optional_float_value1) {
        this.optional_float_value1 = optional_float_value1;
    }
    public float getOptionalFloat_value2() {
        return optional_float_value2;
    }
    public void set_optional_float_value2(float optional_float_value2) {
        this.optional_float_value2 = optional_float_value2;
    }

    public Terrain_MaskedSpriteManager getTerrain_MaskedSpriteManager() {
        return terrain_MaskedSpriteManager;
    }
}
