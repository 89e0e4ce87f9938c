/*
 * Ties a collider object back to its owning MapMaker_WorldMapObject through a serialized
 * reference, and in Awake destroys its own GameObject outside the map-maker scene when flagged to.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MapMaker_WorldMapObject_Collider : MonoBehaviour
{
    // ---

    [SerializeField]
    private MapMaker_WorldMapObject main_WorldMapObject;

    [SerializeField]
    private bool isDestroy_when_not_in_MapEditor;

    // ------

    void Awake()
    {
        destroy_self_when_not_in_MapEditor();
    }

    // ------

    public MapMaker_WorldMapObject get_main_MapMaker_WorldMapObject()
    {
        return main_WorldMapObject;
    }

    // ------

    public bool get_isDestroy_when_not_in_MapEditor()
    {
        return isDestroy_when_not_in_MapEditor;
    }

    // ------

    private void destroy_self_when_not_in_MapEditor()
    {

        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
            return;

        if (!isDestroy_when_not_in_MapEditor)
            return;

        // The whole GameObject goes, not just this component, so colliders and children on it are
        // removed too.
        Destroy(gameObject);
    }
}
