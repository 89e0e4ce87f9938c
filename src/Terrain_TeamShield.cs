/*
 * Networked terrain piece that wraps a SpawnAreaShield, holding its width, team, motion and extra
 * values as Mirror SyncVars and pushing width and team into the shield and its visuals. On each
 * client, OnStartClient reapplies the synced width and team and registers the shield on the
 * minimap. Start launches a coroutine that waits until the terrain manager's team shield list
 * exists, adds itself there, and tracks the transform in GameMaster's list of objects not yet set
 * up. In the map maker scene the shield's own box collider is turned off; elsewhere the separate
 * map maker collider is destroyed.
 */
using Mirror;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Terrain_TeamShield : NetworkBehaviour
{
    [SerializeField] private SpawnAreaShield spawnAreaShield;
    [SerializeField] private Transform collider_MapMaker;

    /// <summary>
    /// Stored copy of the width; getWidthOrRadius reads the shield instead, so the two only match
    /// after setWidthOrRadius.
    /// </summary>
    [SerializeField][SyncVar] private float widthOrRadius = 100;
    [SerializeField][SyncVar] private float height = 0;

    /// <summary>
    /// 0 means neutral to the visuals; set it through setTeamNumber so the shield and its colors
    /// follow.
    /// </summary>
    [SerializeField][SyncVar] private short teamNumber;

    [SerializeField][SyncVar] private float angularVelocity;           // degrees/sec
    [SerializeField][SyncVar] private Vector2_Serializable velocity;   // meters/sec

    [SerializeField][SyncVar] private byte redirector_layerID;

    [SerializeField][SyncVar] private byte optional_byte_value1;
    [SerializeField][SyncVar] private int optional_int_value1;
    [SerializeField][SyncVar] private float optional_float_value1;


    /// <summary>
    /// Recolors when the local friendly team changes, since friend or enemy depends on it.
    /// </summary>
    void OnEnable()
    {
        GameManager.OnFriendlyTeamNumberChanged += updateShieldColors;
    }

    void OnDisable()
    {
        GameManager.OnFriendlyTeamNumberChanged -= updateShieldColors;
    }



    void Awake()
    {
        // One collider stays active: the map maker collider in the editor scene, the shield's own
        // box collider everywhere else.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            // turn off the collider
            spawnAreaShield.boxCollider2D.enabled = false;
        }
        else
        {
            // destroy mapMaker collider, we don't need it
            Destroy(collider_MapMaker.transform.gameObject);
        }
    }

    void Start()
    {
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            // Only the x component is used as width; the zero height is ignored.
            setSize_MapMaker(new Vector2(widthOrRadius, 0));
        }

        StartCoroutine(Coroutine_addSelfToTerrainManager());
    }

    public override void OnStartClient()
    {
        base.OnStartClient();

        // Mirror applies the initial SyncVar state before OnStartClient, so these calls copy the
        // synced width and team into the local shield and its colors.
        setWidthOrRadius(widthOrRadius);
        setTeamNumber(teamNumber);

        try_add_self_to_minimap();
    }

    public void setSize_MapMaker(Vector2 size)
    {
        setWidthOrRadius(size.x);
    }

    public float getWidthOrRadius()
    {
        return spawnAreaShield.getWidth();
    }

    public void setWidthOrRadius(float widthOrRadius)
    {
        this.widthOrRadius = widthOrRadius;

        spawnAreaShield.setWidth(widthOrRadius);
    }

    public SpawnAreaShield getSpawnAreaShield()
    {
        return spawnAreaShield;
    }

    public short getTeamNumber()
    {
        return teamNumber;
    }

    public void setTeamNumber(short teamNumber)
    {
        // The shield gets the team before updateShieldColors runs, because setAlphaAndColors reads
        // the team from the shield, not from this field.
        this.teamNumber = teamNumber;

        spawnAreaShield.setTeamNumber(teamNumber);

        updateShieldColors();
    }

    public void updateShieldColors()
    {
        spawnAreaShield.spawnAreaShield_visuals.setAlphaAndColors();
    }

    public float get_height()
    {
        return height;
    }

    public void set_height(float height)
    {
        // Plain field assignment; unlike setWidthOrRadius and setTeamNumber, nothing is forwarded
        // to the shield.
        this.height = height;
    }



    public byte get_redirector_layerID()
    {
        return redirector_layerID;
    }

    public void set_redirector_layerID(byte redirector_layerID)
    {
        this.redirector_layerID = redirector_layerID;
    }



    public byte getOptionalByte_value1()
    {
        return optional_byte_value1;
    }

    public void set_optional_byte_value1(byte optional_byte_value1)
    {
        this.optional_byte_value1 = optional_byte_value1;
    }

    public int getOptionalInt_value1()
    {
        return optional_int_value1;
    }

    public void set_optional_int_value1(int optional_int_value1)
    {
        this.optional_int_value1 = optional_int_value1;
    }

    public float getOptionalFloat_value1()
    {
        return optional_float_value1;
    }

    public void set_optional_float_value1(float optional_float_value1)
    {
        this.optional_float_value1 = optional_float_value1;
    }



    public float get_angularVelocity()
    {
        return angularVelocity;
    }

    public void set_angularVelocity(float angularVelocity)
    {
        this.angularVelocity = angularVelocity;
    }



    public Vector2_Serializable get_velocity()
    {
        return velocity;
    }

    public void set_velocity(Vector2_Serializable velocity)
    {
        this.velocity = velocity;
    }



    /// <summary>
    /// Stays false until registration succeeds; removeSelfFromTerrainManager uses it to choose
    /// between unregistering and stopping the coroutine.
    /// </summary>
    bool hasAddedSelfToTerrainManager = false;
    IEnumerator Coroutine_addSelfToTerrainManager()
    {
        // Polls once per fixed update until the map manager, terrain manager and team shield list
        // all exist, since this object can start before them.
        while (hasAddedSelfToTerrainManager == false)
        {
            // go ahead and start trying now
            if (GameMaster.GM.getMapManager() != null && GameMaster.GM.getMapManager().getTerrainManager() != null &&
                GameMaster.GM.getMapManager().getTerrainManager().getList_TeamShields() != null)
            {
                GameMaster.GM.getMapManager().getTerrainManager().addTeamShield(this);
                hasAddedSelfToTerrainManager = true;

                // Once registered the transform leaves the not-finished list, which it joined on
                // any earlier failed attempt.
                if (GameMaster.GM.getList_transforms_not_finished_setting_up().Contains(this.transform))
                    GameMaster.GM.getList_transforms_not_finished_setting_up().Remove(this.transform);
            }

            if (hasAddedSelfToTerrainManager == false)
            {
                // The Contains check keeps the transform from being listed twice across retries.
                if (GameMaster.GM.getList_transforms_not_finished_setting_up().Contains(this.transform) == false)
                    GameMaster.GM.getList_transforms_not_finished_setting_up().Add(this.transform);
                yield return new WaitForFixedUpdate();
            }
        }
    }



    public void removeSelfFromTerrainManager()
    {
        if (hasAddedSelfToTerrainManager)
        {
            GameMaster.GM.getMapManager().getTerrainManager().removeTeamShield(this);
        }
        else
        {
            // Not registered yet, so stopping the coroutine prevents a later registration of a
            // shield that is being removed.
            StopAllCoroutines();
        }
    }

    void OnDestroy()
    {
        // Skipped when the object's scene is no longer loaded, such as while that scene is being
        // unloaded.
        if (this.gameObject.scene.isLoaded)
        {
            removeSelfFromTerrainManager();
            try_remove_self_from_minimap();
        }
    }

    void try_add_self_to_minimap()
    {
        // Each link of the UI chain is checked because the in-game UI, minimap manager or minimap
        // terrain manager can be null.
        if (GameMaster.GM.getGameManager().inGameUIManager != null &&
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null &&
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager().add_Minimap_UI_Terrain_TeamShield_Object(getSpawnAreaShield());
        }
    }

    void try_remove_self_from_minimap()
    {
        if (GameMaster.GM.getGameManager().inGameUIManager != null &&
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager() != null &&
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager() != null)
        {
            // Passes the same SpawnAreaShield that try_add_self_to_minimap registered, so the
            // minimap can match its entry.
            GameMaster.GM.getGameManager().inGameUIManager.getMinimapManager().getMinimap_TerrainManager().remove_Minimap_UI_Terrain_TeamShield_Object(getSpawnAreaShield());
        }
    }
}
