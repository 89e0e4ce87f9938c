/*
 * Marks a rectangular trigger zone on a networked map and tells a ship whenever one of its engine
 * fixtures enters or leaves it. On Awake the component picks the live collider. In the map maker
 * scene the trigger is disabled; elsewhere the separate map maker collider object is destroyed.
 * The server copies the collider's offset and size into synced fields, and their hooks apply those
 * values to the collider on clients. Start registers the area with the terrain manager and sizes
 * the child visual, clients also list it on the minimap, and OnDestroy undoes both registrations.
 */
using Mirror;
using pelverio;
using UnityEngine;
using UnityEngine.Serialization;

public class OutsideMapBoundsArea : NetworkBehaviour
{
    [SerializeField]
    public BoxCollider2D boxCollider2D;
    [SerializeField]
    private Transform collider_MapMaker;
    
    [SerializeField]
    public byte outsideMapBoundsArea_typeID;
    
    [SerializeField]
    private byte redirector_layerID;
    
    [SerializeField]
    private byte teamNumber;
    
    //Optional value that are universal to all outsideMapBoundsArea_typeID types. These will be zero if not in use.
    [SerializeField]
    private byte optional_byte_value1;
    [SerializeField]
    private int optional_int_value1;
    [SerializeField]
    private float optional_float_value1;

    /// <summary>
    /// Written on the server in setSyncValuesFromServer and in setSize_MapMaker. The hooks copy
    /// each received value onto boxCollider2D, so a client's collider follows the server's values.
    /// </summary>
    [SyncVar(hook = nameof(setBoxColliderOffset))]
    private Vector2 boxCollider2D_offset;
    [SyncVar(hook = nameof(setBoxColliderSize))]
    private Vector2 boxCollider2D_size;
    
    private OutsideMapBoundsArea_Visual outsideMapBoundsArea_Visual;
    /// <summary>
    /// These are only stored and returned by the accessors below; nothing in this class applies
    /// them to any body.
    /// </summary>
    private float angularVelocity_onGameStart;
    private Vector2 linearVelocity_onGameStart;

    //Pathfinding
    [Header("Pathfinding")]
    [SerializeField]
    private GraphUpdateScene_Extension graphUpdateScene_ext;

    private void Awake()
    {
        // The visual must be the first child. Start and setSize_MapMaker call its init, so a
        // missing component throws there.
        outsideMapBoundsArea_Visual = transform.GetChild(0).GetComponent<OutsideMapBoundsArea_Visual>();

        //Disable the collider inside the map maker scene, otherwise remove the map maker collider
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            // With the trigger off, OnTriggerEnter2D and OnTriggerExit2D never fire in the map
            // maker.
            boxCollider2D.enabled = false;
        }
        else
        {
            // Outside the map maker, only boxCollider2D stays to detect engine fixtures.
            Destroy(collider_MapMaker.transform.gameObject);
        }
    }

    void Start()
    {
        GameMaster.GM.getMapManager().getTerrainManager().addOutsideMapBoundsArea(this);
        outsideMapBoundsArea_Visual.init();
    }

    public override void OnStartServer()
    {
        base.OnStartServer();
        // Copies the authored collider values into the synced fields so clients receive them and
        // overwrite their own collider through the hooks.
        setSyncValuesFromServer();
        
        if(graphUpdateScene_ext != null)
        {
            // The graph update is optional and is set up with the no-team constant rather than
            // this area's teamNumber.
            graphUpdateScene_ext.init(FinalSettings.teamNumber_noTeamSelected);
        }
    }

    public override void OnStartClient()
    {
        base.OnStartClient();

        try_add_self_to_minimap();
    }

    public void setSyncValuesFromServer()
    {
        boxCollider2D_offset = boxCollider2D.offset;
        boxCollider2D_size = boxCollider2D.size;
    }
    
    private void setBoxColliderOffset(Vector2 oldValue, Vector2 newValue)
    {
        boxCollider2D.offset = newValue;
    }
    
    private void setBoxColliderSize(Vector2 oldValue, Vector2 newValue)
    {
        boxCollider2D.size = newValue;
    }

    public Vector2 getBoxColliderSize()
    {
        return boxCollider2D.size;
    }

    public void setSize_MapMaker(Vector2 size)
    {
        // Storing the size keeps the synced field in step. The hook is then called directly so the
        // collider resizes at once; its old-value argument is ignored, so zero is passed. init
        // then re-tiles the sprites to the new size.
        boxCollider2D_size = size;
        setBoxColliderSize(Vector2.zero, boxCollider2D_size);
        
        outsideMapBoundsArea_Visual.init();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only engine-tagged colliders count. The GetComponent chain assumes the tagged object
        // carries a ShipFixture_Engine linked to a ship. Each engine collider reports separately,
        // so a ship with several engines gets one call per engine.
        if (collision.gameObject.CompareTag(StaticVariables.tag_ShipFixture_Engine))
        {
            ShipFixture_Engine shipFixture_engine = collision.gameObject.transform.GetComponent<ShipFixture_Engine>();
            shipFixture_engine.shipFixture.shipBody.ship.setInside_OutsideMapBoundsArea(this, true);
        }
    }
    
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Mirrors the entry check, passing false so the ship can clear the state it set on entry.
        if (collision.gameObject.CompareTag(StaticVariables.tag_ShipFixture_Engine))
        {
            ShipFixture_Engine shipFixture_engine = collision.gameObject.transform.GetComponent<ShipFixture_Engine>();
            shipFixture_engine.shipFixture.shipBody.ship.setInside_OutsideMapBoundsArea(this, false);
        }
    }

    public byte getOutsideMapBoundsArea_typeID()
    {
        return this.outsideMapBoundsArea_typeID;
    }

    public byte get_redirector_layerID()
    {
        return this.redirector_layerID;
    }

    public void set_redirector_layerID(byte redirector_layerID)
    {
        this.redirector_layerID = redirector_layerID;
    }
    
    public byte get_TeamNumber()
    {
        return this.teamNumber;
    }

    public void set_TeamNumber(byte teamNumber)
    {
        this.teamNumber = teamNumber;
    }
    
    public byte getOptionalByte_value1()
    {
        return this.optional_byte_value1;
    }

    public void set_optional_byte_value1(byte optional_byte_value1)
    {
        this.optional_byte_value1 = optional_byte_value1;
    }
    
    public int getOptionalInt_value1()
    {
        return this.optional_int_value1;
    }

    public void set_optional_int_value1(int optional_int_value1)
    {
        this.optional_int_value1 = optional_int_value1;
    }
    
    public float getOptionalFloat_value1()
    {
        return this.optional_float_value1;
    }

    public void set_optional_float_value1(float optional_float_value1)
    {
        this.optional_float_value1 = optional_float_value1;
    }
    
    public void setAngularVelocity_onGameStart(float angularVelocity)
    {
        angularVelocity_onGameStart = angularVelocity;
    }

    public float getAngularVelocity_onGameStart()
    {
        return angularVelocity_onGameStart;
    }

    public void setLinearVelocity_onGameStart(Vector2 linearVelocity)
    {
        linearVelocity_onGameStart = linearVelocity;
    }

    public Vector2 getLinearVelocity_onGameStart()
    {
        return linearVelocity_onGameStart;
    }

    public void removeSelfFromTerrainManager()
    {
        GameMaster.GM.getMapManager().getTerrainManager().removeOutsideMapBoundsArea(this);
    }

    private void OnDestroy()
    {
        if (gameObject.scene.isLoaded)
        {
            //Only run this method when this object is destroyed while the game is active, not just every time a scene is unloaded.
            removeSelfFromTerrainManager();
            try_remove_self_from_minimap();
        }
    }
    
    private void try_add_self_to_minimap()
    {
        // Each link is null-checked because the in-game UI, its minimap manager or the minimap
        // terrain manager may not exist. In that case the area is just not listed, and nothing
        // throws.
        if (GameMaster.GM.getGameManager().inGameUIManager != null
            && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null
            && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager().add_Minimap_UI_Outside_Map_Bounds_Area_Object(this);
        }
    }
    
    private void try_remove_self_from_minimap()
    {
        // The same guard as when adding, so destruction without a minimap does not throw.
        if (GameMaster.GM.getGameManager().inGameUIManager != null
            && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null
            && GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager().remove_Minimap_UI_Outside_Map_Bounds_Area_Object(this);
        }
    }
}
