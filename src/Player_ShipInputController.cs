/*
 * Networked behaviour that holds a synced player netId, a synced movement-and-shooting byte and
 * local pressed flags; its Start and Update are empty.
 */
using Mirror;
using UnityEngine;


public class Player_ShipInputController : NetworkBehaviour
{
    public NetworkInGamePlayer networkInGamePlayer;
    [SyncVar] public uint syncVar_NetworkInGamePlayer_netId;

    [SyncVar] public byte syncVar_ship_movement_and_shooting_byte;
    public bool isMoveForwardPressed;
    public bool isMoveReversePressed;
    public bool isRotateRightPressed;
    public bool isRotateLeftPressed;
    public bool isStrafeRightPressed;
    public bool isStrafeLeftPressed;
    public bool isShootingPressed;

    void Start()
    {

    }

    void Update()
    {

    }
}
