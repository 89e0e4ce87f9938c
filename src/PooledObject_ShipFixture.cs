/*
 * Pools ShipFixture components in the same way as PooledObject, with an extra check. A fixture is
 * handed out only when its GameObject is inactive and its own ready flag is true. Start preloads a
 * scene-dependent number of inactive copies. A fixture created on demand in GetPooledObject has
 * Set_Up_After_Receiving_ServerSettings called before it is returned. Copies made in Start do not
 * get that call here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class PooledObject_ShipFixture : MonoBehaviour
{
    List<ShipFixture> list_pooledObjects = new List<ShipFixture>();

    [SerializeField] GameObject objectPrefab;
    [SerializeField] int _amountToPool_in_game;
    [SerializeField] int _amountToPool_in_TestShipArea;
    [SerializeField] bool _isAllowInstantiateMoreObjects;

    private void Start()
    {

        int _amountToPool;
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
            _amountToPool = _amountToPool_in_TestShipArea;
        else
            _amountToPool = _amountToPool_in_game;

        for (int i = 0; i < _amountToPool; i++)
        {
            instantiate_and_add_objectPrefab_to_list();
        }

    }

    public ShipFixture GetPooledObject()
    {
       
        for (int i = 0; i < list_pooledObjects.Count; i++)
        {
            // Both conditions are required. An inactive fixture that reports it is not ready is
            // skipped and may cause a new one to be created.
            if (!list_pooledObjects[i].gameObject.activeInHierarchy &&
                list_pooledObjects[i].get_is_ShipFixture_GameObject_ready_to_be_activated()
                )
            {
                return list_pooledObjects[i];

            }
        }

        if (_isAllowInstantiateMoreObjects)
        {
            ShipFixture _newFixture = instantiate_and_add_objectPrefab_to_list();
            // Fixtures made after startup run the server-settings setup here because they miss any
            // setup that was done on the preloaded ones.
            _newFixture.Set_Up_After_Receiving_ServerSettings();
            return _newFixture;
        }
        else
            return null;
    }


    ShipFixture instantiate_and_add_objectPrefab_to_list()
    {
        GameObject temp = Instantiate(objectPrefab);
        temp.SetActive(false);
        ShipFixture shipFixture = temp.GetComponent<ShipFixture>();
        list_pooledObjects.Add(shipFixture);

        return shipFixture;

    }


    public List<ShipFixture> getList_pooledObjects()
    {
        // Returns the live list rather than a copy, so changes made by callers affect what later
        // pool lookups see.
        return list_pooledObjects;
    }
}
