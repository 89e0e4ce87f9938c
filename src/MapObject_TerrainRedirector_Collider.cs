/*
 * Changes the velocity of the moving map object it sits on when its trigger enters a tagged
 * redirector or portal enclosure. Start records whether the object is dynamic terrain or an item
 * pickup capture area, caches the Rigidbody2D and adds a redirector collider child from the map
 * manager's prefab. On each trigger entry, the object's layer ID is read from that component and
 * must match the redirector's before the redirector changes the velocity.
 */
using Mirror;
using UnityEngine;

public class MapObject_TerrainRedirector_Collider : MonoBehaviour
{
    private Rigidbody2D rigidbody2d;
    private MapMaker_WorldMapObject mapMaker_WorldMapObject;

    private bool isDynamicTerrain;
    private bool isItemPickupCaptureArea;

    private TerrainRedirector terrainRedirector_latestCollision;

    /// <summary>
    /// Time of the last redirect. The next one needs min_time_between_getting_redirected more
    /// seconds, so after a redirect at 3.0 s the next can come at 3.5 s.
    /// </summary>
    private float time_lastTime_getting_redirected;
    private float min_time_between_getting_redirected = 0.5f;


    void Start()
    {
        setMapObjectType();

        rigidbody2d = transform.GetComponent<Rigidbody2D>();

        mapMaker_WorldMapObject = transform.GetComponent<MapMaker_WorldMapObject>();

        GameObject newColliderObject = Instantiate(GameMaster.GM.getGameManager().mapManager.prefab_MapObject_RedirectorCollider, transform);
    }


    public void setMapObjectType()
    {
        if (transform.GetComponent<DynamicTerrainObject>() != null)
            isDynamicTerrain = true;
        else if (transform.GetComponent<ItemPickupCaptureArea>() != null)
            isItemPickupCaptureArea = true;
    }

    public byte getCurrentRedirectorLayerID()
    {
        if (isDynamicTerrain)
        {
            return transform.GetComponent<DynamicTerrainObject>().get_redirector_layerID();
        }
        else if (isItemPickupCaptureArea)
        {
            return transform.GetComponent<ItemPickupCaptureArea>().getRedirector_layer_ID();
        }
        else
        {
            // Neither component was found, so 0 is returned, and that passes only redirectors that
            // also use layer 0.
            Debug.LogError("getCurrentRedirectorLayerID()");
            return 0;
        }
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Redirects run only while the map maker is simulating or, in other scenes, on the Mirror
        // server, so a pure client never applies them here.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            if (!GameMaster.GM.getMapMakerManager().getIsPlayingMapSimulation())
                return;
        }
        else
        {
            if (!NetworkServer.active)
                return;
        }


        if (collision.gameObject.CompareTag(StaticVariables.tag_TerrainRedirector_LinearVelocity))
        {
            // not 0,0
            if (rigidbody2d.velocity.x != 0 || rigidbody2d.velocity.y != 0)
            {
                TerrainRedirector terrainRedirector = collision.gameObject.GetComponent<TerrainRedirector>();

                // A redirector on layer 0 acts on every object; any other layer must equal this
                // object's layer.
                if (getCurrentRedirectorLayerID() != terrainRedirector.get_redirector_layerID() && terrainRedirector.get_redirector_layerID() != 0)
                    return;

                // The redirector must differ from the last one used and the cooldown must have
                // passed, so the same redirector cannot fire twice in a row.
                if (terrainRedirector != terrainRedirector_latestCollision && Time.time >= time_lastTime_getting_redirected + min_time_between_getting_redirected)
                {
                    terrainRedirector_latestCollision = terrainRedirector;
                    time_lastTime_getting_redirected = Time.time;
                    terrainRedirector.redirect_target_rigidbody(rigidbody2d);
                }

            }
        }
        else if (collision.gameObject.CompareTag(StaticVariables.tag_TerrainRedirector_AngularVelocity))
        {

        }
        else if (collision.gameObject.CompareTag(StaticVariables.tag_Terrain_PortalEnclosure))
        {
            Terrain_PortalEnclosure portalTargetPositionObject = collision.gameObject.GetComponent<Terrain_PortalEnclosure>();
            portalTargetPositionObject.portal_target_to_new_position(rigidbody2d);
        }
    }
}
