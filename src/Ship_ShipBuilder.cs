/*
 * Exposes the ship reference only in the ship builder scene; in any other scene the component
 * removes itself on Awake.
 */
using UnityEngine;
using Mirror;

public class Ship_ShipBuilder : MonoBehaviour
{
    [SerializeField] private Ship ship;

    void Awake() 
    {
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != FinalSettings.sceneName_shipBuilder)
        {
            Destroy(this.transform.GetComponent<Ship_ShipBuilder>());
        }
    }

    public Ship getShip()
    {
        return ship;
    }
}
