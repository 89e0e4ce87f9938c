/*
 * Holds a serialized list of 2D colliders and hands out that same list object; outside the
 * map-maker scene Awake removes only this component and leaves its GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MapMaker_CollidersToDisableWhenDragging : MonoBehaviour
{
    // ---

    [SerializeField]
    private List<Collider2D> list_Colliders_to_disable;

    // ------

    private void Awake()
    {
        if (SceneManager.GetActiveScene().name != FinalSettings.sceneName_mapMakerScene)
        {
            Destroy(this);
        }
    }

    // ------

    public List<Collider2D> getList_Colliders_to_disable()
    {
        return list_Colliders_to_disable;
    }
}
