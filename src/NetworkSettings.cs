/*
 * Static timing and scaling values for client input packets, thrusters and server health packets.
 */
using Mirror;
using UnityEngine;



public class NetworkSettings
{
    public static float LOCAL_CLIENT_THRUSTER_POWER_MULTIPLIER = 0.25f;
    public static float CLIENT_TIME_BETWEEN_SHIP_INPUT_PACKETS = 0.05f;
    public static float SERVER_TIME_BETWEEN_SHIP_FIXTURES_HEALTH_DAMAGED_STATE_PACKETS = 0.5f;


}
