/*
 * Creates inactive instances up front in Start from each itemsToPool entry, and hands them out by
 * tag through the static SharedInstance assigned in Awake. GetPooledObject returns the first
 * inactive match. Failing that, it grows the pool only through a matching entry that allows
 * expansion, else it returns null.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ObjectPoolItem
{
    public GameObject objectToPool;
    public int amountToPool;
    public bool shouldExpand;
}
public class ObjectPooler : MonoBehaviour
{
    public static ObjectPooler SharedInstance;
    public List<GameObject> pooledObjects;
    public List<ObjectPoolItem> itemsToPool;
    void Start()
    {
        pooledObjects = new List<GameObject>();
        foreach (ObjectPoolItem item in itemsToPool)
        {
            for (int i=0; i < item.amountToPool; i++)
            {
                GameObject obj = Instantiate(item.objectToPool);
                obj.SetActive(false);
                pooledObjects.Add(obj);
            }
        }
    }
    void Awake()
    {
        SharedInstance = this;
    }

    public GameObject GetPooledObject(string tag)
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            // A destroyed object compares equal to null here. Removing it and decrementing i makes
            // the loop re-check the element that shifted into slot i.
            if (pooledObjects[i] == null) {
                pooledObjects.RemoveAt(i);
                i--;
                continue;
            }

            if (!pooledObjects[i].activeInHierarchy && pooledObjects[i].tag == tag)
            {
                return pooledObjects[i];
            }
        }
        foreach (ObjectPoolItem item in itemsToPool)
        {
            if (item.objectToPool.tag == tag)
            {
                // The returned object is still inactive; until the caller activates it, the next
                // call can hand out the same one.
                if (item.shouldExpand)
                {
                    GameObject obj = Instantiate(item.objectToPool);
                    obj.SetActive(false);
                    pooledObjects.Add(obj);
                    return obj;
                }
            }
        }
        return null;
    }
}
