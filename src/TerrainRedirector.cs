/*
 * Changes the velocity of a rigidbody handed in by the map object collider, either reversing it or
 * turning it onto the redirector's facing direction. It then forces a sync for objects that have
 * MapObjectSync2r. Outside the map maker scene both sprites are hidden. On Start a coroutine
 * registers the redirector with the terrain manager, retrying every fixed update, and destruction
 * removes it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TerrainRedirector : MonoBehaviour
{
    public static int TerrainRedirector_TYPE_ID_REVERSE = 1;
    public static int TerrainRedirector_TYPE_ID_DIRECTIONAL = 2;
    public static int TerrainRedirector_TYPE_ID_ANGULAR_VELOCITY_REVERSE = 3;

    [SerializeField]
    private DynamicTerrainObject dynamicTerrainObject;

    [SerializeField]
    private GameObject obj_sprite_main;

    [SerializeField]
    private GameObject obj_sprite_secondary;

    [SerializeField]
    private int terrainRedirector_TYPE_ID;

    private float width;
    private float height;

    /// <summary>
    /// Layer 0 is the default, and the collider side treats a redirector on layer 0 as applying to
    /// every object.
    /// </summary>
    private byte redirector_layerID = 0;


    // optional
    private byte optional_byte_value1;
    private int optional_int_value1;
    private float optional_float_value1;


    private bool hasAddedSelfToTerrainManager = false;

    void Start()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
        }
        else
        {
            obj_sprite_main.SetActive(false);
            obj_sprite_secondary.SetActive(false);
        }

        StartCoroutine(Coroutine_addSelfToTerrainManager());
    }


    public void redirect_target_rigidbody(Rigidbody2D rigidBody2D)
    {
        MapObjectSync2r mapObjectSync2r = rigidBody2D.transform.GetComponent<MapObjectSync2r>();

        // Only the reverse and directional IDs change the velocity. Any other ID, including the
        // angular reverse one, leaves the velocity as it is but still forces the sync below.
        if(terrainRedirector_TYPE_ID == TerrainRedirector_TYPE_ID_REVERSE)
        {
            redirect_target_rigidbody_REVERSE(rigidBody2D);
        }
        else if (terrainRedirector_TYPE_ID == TerrainRedirector_TYPE_ID_DIRECTIONAL)
        {
            redirect_target_rigidbody_DIRECTIONAL(rigidBody2D);
        }

        if (mapObjectSync2r != null)
        {
            mapObjectSync2r.update_SERVER_CheckSendSyncData(true);
        }
    }

    public void redirect_target_rigidbody_REVERSE(Rigidbody2D rigidBody2D)
    {
        // Negates both components, so (3, -2) becomes (-3, 2).
        rigidBody2D.velocity = new Vector2(-rigidBody2D.velocity.x, -rigidBody2D.velocity.y);
    }
    public void redirect_target_rigidbody_DIRECTIONAL(Rigidbody2D rigidBody2D)
    {
        float currentAngleTranslation = StaticMethods.getAngleFromVectorFloat(rigidBody2D.velocity);
        // Facing is the z rotation plus 90, turned by a further 180 when the y scale is negative.
        // At z = 0 that gives 90, or 270 when flipped.
        float mirrorFacingAngle = this.transform.eulerAngles.z + 90;

        if (this.transform.localScale.y < 0)
        {
            mirrorFacingAngle += 180;
        }

        // Rotates the velocity by the facing angle minus its current angle, turning it onto the
        // facing angle; a velocity at 30 with a facing of 90 is rotated by 60.
        rigidBody2D.velocity = StaticMethods.rotateVector(rigidBody2D.velocity, -currentAngleTranslation + mirrorFacingAngle);
    }



    public float get_width()
    {
        return width;
    }
    public void set_width(float width)
    {
        this.width = width;
    }

    public float get_height()
    {
        return height;
    }
    public void set_height(float height)
    {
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



    /// <summary>
    /// Polls once per fixed update until the map manager, the terrain manager and its redirector
    /// list all exist. While waiting, the transform sits in GameMaster's list of transforms not
    /// finished setting up, and it is taken off that list once registered.
    /// </summary>
    private IEnumerator Coroutine_addSelfToTerrainManager()
    {
        while (!hasAddedSelfToTerrainManager)
        {
            if (GameMaster.GM.getMapManager() != null && GameMaster.GM.getMapManager().getTerrainManager() != null && GameMaster.GM.getMapManager().getTerrainManager().getList_TerrainRedirector() != null)
            {
                GameMaster.GM.getMapManager().getTerrainManager().addTerrainRedirector(this);
                hasAddedSelfToTerrainManager = true;

                if (GameMaster.GM.getList_transforms_not_finished_setting_up().Contains(this.transform))
                    GameMaster.GM.getList_transforms_not_finished_setting_up().Remove(this.transform);
            }


            if (!hasAddedSelfToTerrainManager)
            {
                if (!GameMaster.GM.getList_transforms_not_finished_setting_up().Contains(this.transform))
                    GameMaster.GM.getList_transforms_not_finished_setting_up().Add(this.transform);

                yield return new WaitForFixedUpdate();
            }
        }
    }

    /// <summary>
    /// Before registration there is nothing to remove, so the pending setup coroutine is stopped
    /// instead; otherwise it could still register this redirector later.
    /// </summary>
    public void removeSelfFromTerrainManager()
    {
        if (hasAddedSelfToTerrainManager)
        {
            GameMaster.GM.getMapManager().getTerrainManager().removeTerrainRedirector(this);
        }
        else
        {
            StopAllCoroutines();
        }
    }



    void OnDestroy()
    {
        // Skips removal while the scene is unloading, so tearing down a whole scene does not call
        // into the terrain manager.
        if (this.gameObject.scene.isLoaded)
        {
            removeSelfFromTerrainManager();
        }
    }
}
