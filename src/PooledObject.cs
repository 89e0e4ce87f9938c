/*
 * Preloads copies of a prefab and reuses them. Start creates a batch of inactive copies, choosing
 * the test-ship count or the in-game count by the active scene's name. GetPooledObject returns the
 * first copy that is inactive in the hierarchy. When none is free, it either creates one more or
 * returns null, depending on a flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PooledObject : MonoBehaviour
{
    List<GameObject> list_pooledObjects = new List<GameObject>();

    [SerializeField] GameObject objectPrefab;
    [SerializeField] int _amountToPool_in_game;
    [SerializeField] int _amountToPool_in_TestShipArea;
    [SerializeField] bool _isAllowInstantiateMoreObjects;

    private void Start()
    {

        int _amountToPool;
        // Example: with the test-ship scene active and _amountToPool_in_TestShipArea at 5, five
        // inactive copies exist after Start.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
            _amountToPool = _amountToPool_in_TestShipArea;
        else
            _amountToPool = _amountToPool_in_game;

        for (int i = 0; i < _amountToPool; i++)
        {
            instantiate_and_add_objectPrefab_to_list();
        }

    }

    public GameObject GetPooledObject()
    {
       
        for (int i = 0; i < list_pooledObjects.Count; i++)
        {
            // The returned object stays inactive, so a caller that does not activate it gets the
            // same object on its next call.
            if (!list_pooledObjects[i].activeInHierarchy)
            {
                return list_pooledObjects[i];

            }
        }

        if (_isAllowInstantiateMoreObjects)
        {
            return instantiate_and_add_objectPrefab_to_list();
        }
        else
            return null;
    }


    GameObject instantiate_and_add_objectPrefab_to_list()
    {
        GameObject temp = Instantiate(objectPrefab);
        temp.SetActive(false);
        list_pooledObjects.Add(temp);

        return temp;
        
    }
}
