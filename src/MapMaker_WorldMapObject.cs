/*
 * Acts as the map editor's handle on one placed object: it exposes configured limits and
 * capability flags, and forwards reads and writes of start velocities, redirector layer, team
 * number, size and editor layer to the gameplay component on the same GameObject. Awake classifies
 * the object through setMapObjectType, and the velocity and redirector accessors depend on those
 * flags. While enabled in the map-maker scene it is listed in the map maker manager, which the
 * transform setters ask to refresh its transform box next frame. Rotation and scale changes also
 * resync the selection box and child velocity indicator.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MapMaker_WorldMapObject : MonoBehaviour
{
    // ---

    private MapMaker_WorldMapObject_Velocity_Indicator mapMaker_WorldMapObject_Velocity_Indicator;

    // ---

    [SerializeField]
    private float minScale = 0.2f;
    /// <summary>
    /// Together with minScale, these bounds are only handed out through getMinScale and
    /// getMaxScale; setScale below applies whatever it is given.
    /// </summary>
    [SerializeField]
    private float maxScale = 20f;
    /// <summary>
    /// Returned as is by getScale_on_instantiate; nothing in this class applies it.
    /// </summary>
    [SerializeField]
    private float scale_on_instantiate = 0f;

    [SerializeField]
    private string objectName;

    /// <summary>
    /// The angular, linear and size ranges below are likewise only reported to callers; the
    /// velocity and size setters do not clamp to them.
    /// </summary>
    [SerializeField]
    private float minAngularVelocity = -10;
    [SerializeField]
    private float maxAngularVelocity = 10;

    [SerializeField]
    private float minLinearVelocity = -10;
    [SerializeField]
    private float maxLinearVelocity = 10;

    [SerializeField]
    private float minSize_width = 50;
    [SerializeField]
    private float maxSize_width = 2000;
    [SerializeField]
    private float minSize_height = 50;
    [SerializeField]
    private float maxSize_height = 2000;

    /// <summary>
    /// The only capability flag with a setter, so it can change at runtime; the other flags keep
    /// their serialized values.
    /// </summary>
    [SerializeField]
    private bool canBeSelected;

    [SerializeField]
    private bool canBeScaled;
    [SerializeField]
    private bool canSetAngularVelocity;
    [SerializeField]
    private bool canSetLinearVelocity;

    [SerializeField]
    private bool canBeAffectedByRedirector;

    [SerializeField]
    private bool mustSetTeamNumber;

    [SerializeField]
    private bool isSpawnPoint;
    [SerializeField]
    private bool isPowerupSpawnPoint;

    [SerializeField]
    private bool isCanSetSize_width;
    [SerializeField]
    private bool isCanSetSize_height;

    /// <summary>
    /// Stored as a disable flag and negated by getCanSetMapEditorLayer, so the default false means
    /// the editor layer can be set.
    /// </summary>
    [SerializeField]
    private bool isDisable_MapEditorLayer;

    /// <summary>
    /// Must be assigned: getSpriteBounds_centerPosition and getSpriteBoundsSize read it without a
    /// null check.
    /// </summary>
    [SerializeField]
    private SpriteRenderer mapBounds_sprite;

    private bool isSelected;

    /// <summary>
    /// Selection box currently tied to this object; null when none is attached, which every use
    /// checks.
    /// </summary>
    private MapObject_selectedBox mapObject_selectedBox_UI;

    public ushort mapObject_world_ID;
    public ushort parent_mapObject_world_ID;

    /// <summary>
    /// Filled by setMapObjectType, whose else-if chain sets at most one of these, in the order
    /// dynamic terrain, item pickup capture area, terrain redirector. With none set, the velocity
    /// and redirector accessors log an error and fall back to zero.
    /// </summary>
    private bool isDynamicTerrain;
    private bool isItemPickupCaptureArea;
    private bool isTerrainRedirector;

    /// <summary>
    /// The type flags are set before anything else so later calls can dispatch on them. In the
    /// map-maker scene the velocity indicator is looked up with GetComponentInChildren, which also
    /// searches this GameObject, and stays null if none exists.
    /// </summary>
    private void Awake()
    {
        // -

        setMapObjectType();

        // Runs in every scene, ahead of the scene check, so gameplay scenes keep the redirector
        // collider even though this component is removed.
        if (getCanBeAffectedByRedirector())
        {
            transform.gameObject.AddComponent<MapObject_TerrainRedirector_Collider>();
        }

        // ---

        if (SceneManager.GetActiveScene().name != FinalSettings.sceneName_mapMakerScene)
        {
            // Destroy is deferred until after the current update loop, so OnEnable and OnDisable
            // can still run; their own scene checks keep the object out of the manager's list.
            Destroy(transform.GetComponent<MapMaker_WorldMapObject>());
        }
        else
        {
            // Velocity_Indicator
            mapMaker_WorldMapObject_Velocity_Indicator = transform.GetComponentInChildren<MapMaker_WorldMapObject_Velocity_Indicator>();
        }
    }

    /// <summary>
    /// Paired with the removal in OnDisable, which Unity also calls on destruction, so a disabled
    /// or destroyed object leaves the manager's list.
    /// </summary>
    private void OnEnable()
    {
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            GameMaster.GM.getMapMakerManager().add_MapMaker_WorldMapObject_to_list_ALL_WorldMapObjects(this);
        }
    }
    private void OnDisable()
    {
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            GameMaster.GM.getMapMakerManager().remove_MapMaker_WorldMapObject_from_list_ALL_WorldMapObjects(this);
        }
    }

    /// <summary>
    /// Start runs after Awake, so the indicator reference and type flags are in place; it aligns
    /// the indicator with the object's rotation and scale signs, then hands it the current start
    /// velocities so the right arrows show from the first frame.
    /// </summary>
    private void Start()
    {
        // Velocity Indicators    
        update_MapMaker_WorldMapObject_Velocity_Indicator_rotation();
        update_MapMaker_WorldMapObject_Velocity_Indicator_scale();

        // Queried only when an indicator exists; on an object that is neither dynamic terrain nor
        // an item pickup area these getters log errors and return zeros, which leaves every arrow
        // hidden.
        if (mapMaker_WorldMapObject_Velocity_Indicator != null)
            mapMaker_WorldMapObject_Velocity_Indicator.set_MapObject_Velocities(getCurrentLinearVelocity(), getCurrentAngularVelocity());
    }

    // ---

    public void setMapObjectType()
    {
        // Flags are only ever raised here, never cleared, and the first matching component wins,
        // so an object carrying both a DynamicTerrainObject and a TerrainRedirector is treated as
        // dynamic terrain only.
        if (transform.GetComponent<DynamicTerrainObject>() != null)
        {
            isDynamicTerrain = true;
        }
        else
        if (transform.GetComponent<ItemPickupCaptureArea>() != null)
        {
            isItemPickupCaptureArea = true;
        }
        else
        if (transform.GetComponent<TerrainRedirector>() != null)
        {
            isTerrainRedirector = true;
        }
    }

    // ------

    void Update()
    {
        // Only the box position is followed every frame; its rotation and size change only through
        // update_selectedBox_UI_rotation and update_selectedBox_UI_size.
        if (mapObject_selectedBox_UI != null)
        {
            mapObject_selectedBox_UI.updatePosition(this);
        }
    }

    // ------

    public void update_selectedBox_UI_rotation()
    {
        // The velocity indicator is re-aimed as well because its arrows use world rotations that
        // would otherwise turn along with the object.
        if (mapObject_selectedBox_UI != null)
        {
            mapObject_selectedBox_UI.updateRotation(this);
        }

        update_MapMaker_WorldMapObject_Velocity_Indicator_rotation();
    }

    /// <summary>
    /// Called from setScale; the indicator receives the new world scale so it mirrors itself when
    /// the object has been flipped.
    /// </summary>
    public void update_selectedBox_UI_size()
    {
        if (mapObject_selectedBox_UI != null)
        {
            mapObject_selectedBox_UI.updateSize(this);
        }

        update_MapMaker_WorldMapObject_Velocity_Indicator_scale();
    }

    // ------

    public void setMapObject_selectedBox(MapObject_selectedBox mapObject_selectedBox)
    {
        // Passing null only drops the reference and leaves any previous box alive; a new box is
        // synced at once in rotation, position, size order, so it matches before the next Update.
        mapObject_selectedBox_UI = mapObject_selectedBox;

        if (mapObject_selectedBox != null)
        {
            mapObject_selectedBox.updateRotation(this);
            mapObject_selectedBox.updatePosition(this);
            mapObject_selectedBox.updateSize(this);
        }
    }

    /// <summary>
    /// The field keeps pointing at the box; once Unity completes the destruction the reference
    /// compares equal to null, so the null checks elsewhere skip it.
    /// </summary>
    public void destroyMapObject_selectedBox()
    {
        if (mapObject_selectedBox_UI != null)
        {
            Destroy(mapObject_selectedBox_UI.gameObject);
        }
    }

    // ------

    public Vector2 getSpriteBounds_centerPosition()
    {
        // Renderer bounds are a world-space axis-aligned box, so the centre is in world space; the
        // z component is dropped by the Vector2 conversion.
        return mapBounds_sprite.bounds.center;
    }

    /// <summary>
    /// Uses the sprite's own unrotated bounds times the renderer's world scale, so rotation does
    /// not inflate the result, and Abs keeps flipped objects positive. Example: a 2 by 1 sprite
    /// with lossyScale (-3, 0.5) gives (6, 0.5); z stays the unscaled sprite depth.
    /// </summary>
    public Vector3 getSpriteBoundsSize()
    {
        return new Vector3(Mathf.Abs(mapBounds_sprite.sprite.bounds.size.x * mapBounds_sprite.transform.lossyScale.x), Mathf.Abs(mapBounds_sprite.sprite.bounds.size.y * mapBounds_sprite.transform.lossyScale.y), mapBounds_sprite.sprite.bounds.size.z);

    }

    // ------

    public void setIsSelected(bool isSelected)
    {
        // Selecting only records the flag; deselecting detaches the object from its parent,
        // keeping its world position, and then destroys its selection box.
        this.isSelected = isSelected;

        if (isSelected)
        {
        }
        else if (!isSelected)
        {
            // un-parent from box 
            transform.parent = null;

            // The detach above must come first: if this object is parented under the box's
            // GameObject, destroying that GameObject would destroy this object with it.
            destroyMapObject_selectedBox();
        }
    }
    public bool getIsSelected()
    {
        return isSelected;
    }

    public MapObject_selectedBox getMapObject_selectedBox_UI()
    {
        return mapObject_selectedBox_UI;
    }

    // ------

    public bool getCanBeSelected()
    {
        return canBeSelected;
    }

    public bool getCanBeScaled()
    {
        return canBeScaled;
    }
    public float getMinScale()
    {
        return minScale;
    }
    public float getMaxScale()
    {
        return maxScale;
    }
    /// <summary>
    /// Local scale, which differs from the world scale whenever the object has a scaled parent.
    /// </summary>
    public Vector3 getScale()
    {
        return transform.localScale;
    }

    // ------

    public float getMinAngularVelocity()
    {
        return minAngularVelocity;
    }
    public float getMaxAngularVelocity()
    {
        return maxAngularVelocity;
    }
    /// <summary>
    /// Reads the start-of-game angular velocity stored on the gameplay component chosen by
    /// setMapObjectType; for any other type, terrain redirectors included, it logs an error and
    /// returns 0.
    /// </summary>
    public float getCurrentAngularVelocity()
    {
        if (isDynamicTerrain)
        {
            return transform.GetComponent<DynamicTerrainObject>().getAngularVelocity_onGameStart();
        }
        else
        if (isItemPickupCaptureArea)
        {
            return transform.GetComponent<ItemPickupCaptureArea>().getAngularVelocity_onGameStart();
        }
        else
        {
            Debug.LogError("getCurrentAngularVelocity()");
            return 0;
        }
    }

    // ------

    public float getMinLinearVelocity()
    {
        return minLinearVelocity;
    }
    public float getMaxLinearVelocity()
    {
        return maxLinearVelocity;
    }
    /// <summary>
    /// Same dispatch as getCurrentAngularVelocity, returning the start-of-game linear velocity, or
    /// a zero vector after logging an error.
    /// </summary>
    public Vector2 getCurrentLinearVelocity()
    {
        if (isDynamicTerrain)
        {
            return transform.GetComponent<DynamicTerrainObject>().getLinearVelocity_onGameStart();
        }
        else
        if (isItemPickupCaptureArea)
        {
            return transform.GetComponent<ItemPickupCaptureArea>().getLinearVelocity_onGameStart();
        }
        else
        {
            Debug.LogError("getCurrentLinearVelocity()");
            return new Vector2();
        }
    }

    /// <summary>
    /// Unlike the velocity accessors, terrain redirectors are handled too; when none of the three
    /// flags is set it logs an error and returns 0.
    /// </summary>
    public byte getCurrentRedirectorLayerID()
    {
        if (isDynamicTerrain)
        {
            return transform.GetComponent<DynamicTerrainObject>().get_redirector_layerID();
        }
        else
        if (isItemPickupCaptureArea)
        {
            return transform.GetComponent<ItemPickupCaptureArea>().getRedirector_layer_ID();
        }
        else
        if (isTerrainRedirector)
        {
            return transform.GetComponent<TerrainRedirector>().get_redirector_layerID();
        }
        else
        {
            Debug.LogError("getCurrentRedirectorLayerID()");
            return 0;
        }
    }

    // ------

    public Vector2 getCurrentSize()
    {
        // Checks the components directly rather than the type flags, with OutsideMapBoundsArea
        // taking priority. A team shield reports its width or radius in x and always 0 in y.
        if (transform.GetComponent<OutsideMapBoundsArea>() != null)
        {
            // OutsideMapBoundsArea
            return transform.GetComponent<OutsideMapBoundsArea>().getBoxColliderSize();
        }
        else
        if (transform.GetComponent<Terrain_TeamShield>() != null)
        {
            // Terrain_TeamShield
            return new Vector2(transform.GetComponent<Terrain_TeamShield>().getWidthOrRadius(), 0);
        }
        else
        {
            Debug.LogError("[MapMaker_WorldMapObject] getCurrentSize()");
            return new Vector2();
        }
    }

    public float getMinSize_Width()
    {
        return minSize_width;
    }

    public float getMaxSize_Width()
    {
        return maxSize_width;
    }

    public float getMinSize_Height()
    {
        return minSize_height;
    }

    public float getMaxSize_Height()
    {
        return maxSize_height;
    }

    // ------

    public string getObjectName()
    {
        return objectName;
    }

    // ------

    public bool getCanSetAngularVelocity()
    {
        return canSetAngularVelocity;
    }
    public bool getCanSetLinearVelocity()
    {
        return canSetLinearVelocity;
    }

    // ------

    public bool getCanBeAffectedByRedirector()
    {
        return canBeAffectedByRedirector;
    }

    // ------

    public bool getMustSetTeamNumber()
    {
        return mustSetTeamNumber;
    }

    // ------

    public bool getIsSpawnPoint()
    {
        return isSpawnPoint;
    }

    public bool getIsPowerupSpawnPoint()
    {
        return isPowerupSpawnPoint;
    }

    // ------

    public bool getIsCanSetSize_Width()
    {
        return isCanSetSize_width;
    }

    public bool getIsCanSetSize_Height()
    {
        return isCanSetSize_height;
    }

    // ------

    public bool getCanSetMapEditorLayer()
    {
        return !isDisable_MapEditorLayer;
    }

    // ------ SET selectionBox highlight

    public void setHighlightSelectionBox(bool isHighlight)
    {
        // Does nothing when no selection box is attached.
        if (mapObject_selectedBox_UI != null)
        {
            mapObject_selectedBox_UI.setHighlightSelectionBox(isHighlight);
        }
    }

    // ------

    public void setPosition(Vector2 position)
    {
        // The selection box needs no call here because Update moves it each frame; the manager's
        // transform box refresh is queued for the next frame rather than done now.
        transform.position = position;
        GameMaster.GM.getMapMakerManager().force_update_SelectedMapObjectsTransformBox_nextFrame();
    }

    public void setRotation(float angle)
    {
        // Assigning transform.rotation sets the world rotation about Z even while parented; for
        // example, angle 90 leaves eulerAngles.z at 90.
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        update_selectedBox_UI_rotation();
        GameMaster.GM.getMapMakerManager().force_update_SelectedMapObjectsTransformBox_nextFrame();
    }

    public void setScale(Vector2 scale)
    {
        // Detaching first makes localScale equal the world scale being requested; re-parenting
        // through transform.parent then keeps that world scale by rescaling the local value.
        // Example: under a parent scaled 2, setScale((3, 3)) ends with localScale 1.5 and world
        // scale 3.
        Transform t_parent = transform.parent;
        transform.parent = null;

        transform.localScale = scale;
        transform.parent = t_parent;

        update_selectedBox_UI_size();
        GameMaster.GM.getMapMakerManager().force_update_SelectedMapObjectsTransformBox_nextFrame();
    }

    public void flipHorizontally()
    {
        // Negates the world x scale, then mirrors the rotation by negating its z angle, so an
        // object at 30 degrees ends at -30 degrees. The rotation is written directly rather than
        // through setRotation, so update_selectedBox_UI_rotation is not called here.
        setScale(new Vector2(transform.lossyScale.x * -1, transform.lossyScale.y));


        transform.rotation = Quaternion.AngleAxis(-transform.eulerAngles.z, Vector3.forward);

        // The stored start velocity is mirrored only for objects flagged for linear velocity
        // editing; setLinearVelocity also refreshes the indicator.
        if (getCanSetLinearVelocity())
        {
            Vector2 v2_linearVelocity = StaticMethods.flipVector2_horizontally(getCurrentLinearVelocity());
            setLinearVelocity(v2_linearVelocity);
        }
    }

    public void flipVertically()
    {
        // Same steps as flipHorizontally but on the y axis: the y scale is negated and the z angle
        // mirrored, so 30 degrees becomes -30.
        setScale(new Vector2(transform.lossyScale.x, transform.lossyScale.y * -1));


        transform.rotation = Quaternion.AngleAxis(-transform.eulerAngles.z, Vector3.forward);

        if (getCanSetLinearVelocity())
        {
            Vector2 v2_linearVelocity = StaticMethods.flipVector2_vertically(getCurrentLinearVelocity());
            setLinearVelocity(v2_linearVelocity);
        }
    }

    // ------

    public void setAngularVelocity(float angularVelocity)
    {
        // Writes the start-of-game value on the typed component; any other type only logs an error
        // before the indicator refresh below.
        if (isDynamicTerrain)
        {
            transform.GetComponent<DynamicTerrainObject>().setAngularVelocity_onGameStart(angularVelocity);
        }
        else
        if (isItemPickupCaptureArea)
        {
            transform.GetComponent<ItemPickupCaptureArea>().setAngularVelocity_onGameStart(angularVelocity);
        }
        else
        {
            Debug.LogError("setAngularVelocity()");
        }

        // Velocity Indicators        
        if (mapMaker_WorldMapObject_Velocity_Indicator != null)
            mapMaker_WorldMapObject_Velocity_Indicator.set_MapObject_Velocities(getCurrentLinearVelocity(), getCurrentAngularVelocity());
    }

    // ------

    public void setLinearVelocity(Vector2 v2_linearVelocity)
    {
        // After writing, the indicator is re-aimed and rescaled, then set_MapObject_Velocities
        // receives the values read back through the getters and chooses which arrows to show; the
        // rotation update before it still uses the indicator's previous velocity, which that later
        // call replaces.
        if (isDynamicTerrain)
        {
            transform.GetComponent<DynamicTerrainObject>().setLinearVelocity_onGameStart(v2_linearVelocity);
        }
        else
        if (isItemPickupCaptureArea)
        {
            transform.GetComponent<ItemPickupCaptureArea>().setLinearVelocity_onGameStart(v2_linearVelocity);
        }
        else
        {
            Debug.LogError("setLinearVelocity()");
        }

        // Velocity Indicators
        update_MapMaker_WorldMapObject_Velocity_Indicator_rotation();
        update_MapMaker_WorldMapObject_Velocity_Indicator_scale();

        if (mapMaker_WorldMapObject_Velocity_Indicator != null)
            mapMaker_WorldMapObject_Velocity_Indicator.set_MapObject_Velocities(getCurrentLinearVelocity(), getCurrentAngularVelocity());
    }

    // ------

    public void setRedirectorLayerID(byte redirectorLayerID)
    {
        // Three-way dispatch like getCurrentRedirectorLayerID; an object with no type flag only
        // logs an error and stores nothing.
        if (isDynamicTerrain)
        {
            transform.GetComponent<DynamicTerrainObject>().set_redirector_layerID(redirectorLayerID);
        }
        else
        if (isItemPickupCaptureArea)
        {
            transform.GetComponent<ItemPickupCaptureArea>().set_redirector_layerID(redirectorLayerID);
        }
        else
        if (isTerrainRedirector)
        {
            transform.GetComponent<TerrainRedirector>().set_redirector_layerID(redirectorLayerID);
        }
        else
        {
            Debug.LogError("setRedirectorLayerID()");
        }
    }

    // ------

    public short getSelectedTeamNumber()
    {
        // Checks ShipSpawnPoint, then SpawnArea, then Terrain_TeamShield, and returns -1 when the
        // object has none of them.
        if (transform.GetComponent<ShipSpawnPoint>() != null)
        {
            return transform.GetComponent<ShipSpawnPoint>().getSpawnPointTeamNumber();
        }
        else if (transform.GetComponent<SpawnArea>() != null)
        {
            return transform.GetComponent<SpawnArea>().getSpawnArea_teamNumber();
        }
        else if (transform.GetComponent<Terrain_TeamShield>() != null)
        {
            return transform.GetComponent<Terrain_TeamShield>().getTeamNumber();
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Same order as getSelectedTeamNumber; with none of the three components the call changes
    /// nothing and logs nothing.
    /// </summary>
    public void setSelectedTeamNumber(short teamNumber)
    {
        if (transform.GetComponent<ShipSpawnPoint>() != null)
        {
            transform.GetComponent<ShipSpawnPoint>().setSpawnPointTeamNumber(teamNumber);
        }
        else if (transform.GetComponent<SpawnArea>() != null)
        {
            transform.GetComponent<SpawnArea>().setSpawnArea_teamNumber(teamNumber);
        }
        else if (transform.GetComponent<Terrain_TeamShield>() != null)
        {
            transform.GetComponent<Terrain_TeamShield>().setTeamNumber(teamNumber);
        }
    }

    /// <summary>
    /// Precondition: a ShipSpawnPoint must be on this GameObject; GetComponent returns null
    /// otherwise and the call throws, with no fallback like the team-number methods have.
    /// </summary>
    public void setSpawnPointPriority(short spawnPointPriority)
    {
        transform.GetComponent<ShipSpawnPoint>().setSpawnPointPriorityNumber(spawnPointPriority);
    }

    public short getSpawnPointPriority()
    {
        return transform.GetComponent<ShipSpawnPoint>().getSpawnPointPriorityNumber();
    }

    /// <summary>
    /// Likewise needs an ItemPickupCaptureArea on this GameObject.
    /// </summary>
    public void setPowerupSpawnPointGroupNumber(byte groupNumber)
    {
        transform.GetComponent<ItemPickupCaptureArea>().setItemPickupArea_groupNumber(groupNumber);
    }

    public byte getPowerupSpawnPointGroupNumber()
    {
        return transform.GetComponent<ItemPickupCaptureArea>().getItemPickupArea_groupNumber();
    }

    // ------

    public void setMapEditorLayer(byte layer)
    {
        // Requires a MapObjectData component on this GameObject; the layer value lives there, not
        // in this class.
        transform.GetComponent<MapObjectData>().mapEditorLayer = layer;
    }

    public byte getMapEditorLayer()
    {
        return transform.GetComponent<MapObjectData>().mapEditorLayer;
    }

    // ------

    public void setSize(Vector2 v2_size)
    {
        // Same component priority as getCurrentSize; any other object only logs an error.
        if (transform.GetComponent<OutsideMapBoundsArea>() != null)
        {
            // OutsideMapBoundsArea
            transform.GetComponent<OutsideMapBoundsArea>().setSize_MapMaker(v2_size);
        }
        else
        if (transform.GetComponent<Terrain_TeamShield>() != null)
        {
            // Terrain_TeamShield
            transform.GetComponent<Terrain_TeamShield>().setSize_MapMaker(v2_size);
        }
        else
        {
            Debug.LogError("[MapMaker_WorldMapObject] setSize()");
        }
    }

    // ------

    public float getScale_on_instantiate()
    {
        return scale_on_instantiate;
    }


    // ------

    public void setCanBeSelected(bool canBeSelected)
    {
        // Lets the editor change selectability at runtime, overriding the serialized value.
        this.canBeSelected = canBeSelected;
    }

    // ------

    public void startingMapSimulation()
    {
        // Hides every velocity arrow; they reappear on the next set_MapObject_Velocities call, for
        // example from setLinearVelocity or setAngularVelocity.
        if (mapMaker_WorldMapObject_Velocity_Indicator != null)
            mapMaker_WorldMapObject_Velocity_Indicator.setAllIndicatorsToNotActive();
    }

    // ------

    public void update_MapMaker_WorldMapObject_Velocity_Indicator_rotation()
    {
        // Null-checked because an object without an indicator child never gets one.
        if (mapMaker_WorldMapObject_Velocity_Indicator != null)
            mapMaker_WorldMapObject_Velocity_Indicator.update_Velocity_Indicator_Rotation();
    }

    // ------

    public void update_MapMaker_WorldMapObject_Velocity_Indicator_scale()
    {
        // Passes the world scale; the indicator only looks at its signs, so negative values from a
        // flip mirror it.
        if (mapMaker_WorldMapObject_Velocity_Indicator != null)
            mapMaker_WorldMapObject_Velocity_Indicator.set_MapObject_Scale(transform.lossyScale);
    }
}
