/*
 * Keeps one scene-wide PoolManager reachable through the static instance field and hands out five
 * ShipFixture pools that are assigned in the Inspector. Awake registers the first PoolManager to
 * wake; any later one logs an error and keeps running, but the static field still points at the
 * first. Callers must not read instance before that Awake has run, or they get null.
 */
using UnityEngine;

public class PoolManager : MonoBehaviour
{
    public static PoolManager instance;

    [SerializeField] PooledObject_ShipFixture pooledObject_ShipFixture;
    [SerializeField] PooledObject_ShipFixture pooledObject_ShipFixture_Engine;
    [SerializeField] PooledObject_ShipFixture pooledObject_ShipFixture_Thruster;
    [SerializeField] PooledObject_ShipFixture pooledObject_ShipFixture_Weapon;
    [SerializeField] PooledObject_ShipFixture pooledObject_ShipFixture_ShieldGenerator;

    private void Awake()
    {
        // First to wake wins: the field is never cleared or replaced in this code, so it keeps
        // pointing at the first PoolManager.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.LogError("[PoolManager] MULTIPLE INSTANCES!");
        }
    }


    public PooledObject_ShipFixture getPooledObject_ShipFixture()
    {
        return pooledObject_ShipFixture;
    }
    public PooledObject_ShipFixture getPooledObject_ShipFixture_Engine()
    {
        return pooledObject_ShipFixture_Engine;
    }
    public PooledObject_ShipFixture getPooledObject_ShipFixture_Thruster()
    {
        return pooledObject_ShipFixture_Thruster;
    }
    public PooledObject_ShipFixture getPooledObject_ShipFixture_Weapon()
    {
        return pooledObject_ShipFixture_Weapon;
    }
    public PooledObject_ShipFixture getPooledObject_ShipFixture_ShieldGenerator()
    {
        return pooledObject_ShipFixture_ShieldGenerator;
    }

}
