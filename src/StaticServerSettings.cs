/*
 * Keeps static server identity values and default-reset methods that forward to
 * Static_Local_ServerSettings. The full reset runs server, game-mode and then the advanced group
 * in that order.
 */
using Mirror;
using UnityEngine;

public static class StaticServerSettings
{
    public static ushort portNumber = 7777;
    public static bool isServerPublic = false;
    public static int serverStatusInt = 1;
    public static string serverName = "test name";



    /// <summary>
    /// Neither reset touches portNumber, isServerPublic, serverStatusInt or serverName, which keep
    /// their current values.
    /// </summary>
    public static void setStaticServerSettings_To_DefaultSettings_ALL_SETTINGS()
    {
        Static_Local_ServerSettings.setStaticServerSettings_To_DefaultSettings_Server();
        Static_Local_ServerSettings.setStaticServerSettings_To_DefaultSettings_GameMode();
        setStaticServerSettings_To_DefaultSettings_Advanced_Settings();
    }




    /// <summary>
    /// Resets bots, ship, powerup area and weapons in that order; callable alone without the server
    /// and game-mode resets.
    /// </summary>
    public static void setStaticServerSettings_To_DefaultSettings_Advanced_Settings()
    {
        Static_Local_ServerSettings.setStaticServerSettings_To_DefaultSettings_Bots();
        Static_Local_ServerSettings.setStaticServerSettings_To_DefaultSettings_Ship();
        Static_Local_ServerSettings.setStaticServerSettings_To_DefaultSettings_PowerupArea();
        Static_Local_ServerSettings.setStaticServerSettings_To_DefaultSettings_Weapons();
    }

}
