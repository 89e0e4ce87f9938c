using UnityEngine;
using Mirror;

//used for finding errors in ships - compare client side ship data to servers ship data
public class ServerCheckShipIntArrays
{
    /// <summary>
    /// Has no state or behaviour.
    /// </summary>
    public ServerCheckShipIntArrays()
    {

    }
}
