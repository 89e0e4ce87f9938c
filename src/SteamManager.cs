/*
 * Keeps one persistent manager that GameMaster exposes, holding the achievement, overlay, settings
 * and lobby-manager references; the lobby manager registers itself here from its own Awake. It
 * obtains the local ping location through Steam networking utilities and caches it in a static
 * string. While that string is empty it retries once a second, then raises OnLocalPingLocationSet,
 * which SteamLobbyManager_Heathen handles. A static flag for joining from a friend invite is set
 * and read through static accessors.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using HeathenEngineering.SteamworksIntegration;
using HeathenEngineering.SteamworksIntegration.UI;
using HeathenEngineering.SteamworksIntegration.API;

using TMPro;

public class SteamManager : MonoBehaviour
{
    [SerializeField] GameMaster gameMaster;
    [SerializeField] AchievementManager achievementManager;
    [SerializeField] SteamEventCalls_OverlayManager steamEventCalls_OverlayManager;
    SteamLobbyManager_Heathen steamLobbyManager_Heathen;
    [SerializeField] SteamSettings SO_SteamSettings;

    /// <summary>
    /// Cached text form of the local ping location; null or empty means it has not been obtained
    /// yet. SteamLobbyManager_Heathen copies it into the lobby metadata when the local user is
    /// host.
    /// </summary>
    public static string STATIC_LOCAL_PING_LOCATION;
    public static event LocalPingLocationSet OnLocalPingLocationSet;
    public delegate void LocalPingLocationSet();

    static bool IS_IN_THE_PROGRESS_OF_JOINING_LOBBY_FROM_FRIEND_INVITE = false;

    /// <summary>
    /// Keeps only the instance that GameMaster returns as its SteamManager; any other instance
    /// destroys its GameObject.
    /// </summary>
    private void Awake()
    {
        if (gameMaster.getSteamManager() != this)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(this);
        }
    }

    /// <summary>
    /// Repeats until a ping location string exists: each empty result starts the coroutine, which
    /// calls back here one second later. Every call made after the string is set raises the event
    /// again, with no check for earlier calls.
    /// </summary>
    public void SetLocalPingLocation()
    {
        print("[SteamManager] setLocalPingLocation() - Checking if local ping location has been set. Requesting ping location if not.");
        if (STATIC_LOCAL_PING_LOCATION == null || STATIC_LOCAL_PING_LOCATION == "")
        {
            StartCoroutine(coroutine_setServerPingLocation());
        }
        else
        {
            print("[SteamManager] setLocalPingLocation() - Ping location has been set.");
            if (OnLocalPingLocationSet != null)
            {
                OnLocalPingLocationSet();
            }
        }
    }

    System.Collections.IEnumerator coroutine_setServerPingLocation()
    {
        Steamworks.SteamNetworkPingLocation_t result_location;
        Steamworks.SteamNetworkingUtils.GetLocalPingLocation(out result_location);
        string result_location_string;
        // Converts the location to text with a 1024-character buffer. The string can still be
        // empty if Steam has no location yet, which leads to another round.
        Steamworks.SteamNetworkingUtils.ConvertPingLocationToString(ref result_location, out result_location_string, 1024);
        STATIC_LOCAL_PING_LOCATION = result_location_string;
        yield return new WaitForSeconds(1);
        SetLocalPingLocation();
    }
    

    public AchievementManager getAchievementManager()
    {
        return achievementManager;
    }

    /// <summary>
    /// Called from SteamLobbyManager_Heathen.Awake to register the surviving lobby manager.
    /// </summary>
    public void setSteamLobbyManager_Heathen(SteamLobbyManager_Heathen steamLobbyManager_Heathen)
    {
        this.steamLobbyManager_Heathen = steamLobbyManager_Heathen;
    }

    public SteamLobbyManager_Heathen getSteamLobby_Heathen()
    {
        return steamLobbyManager_Heathen;
    }

    public SteamEventCalls_OverlayManager getSteamEventCalls_OverlayManager()
    {
        return steamEventCalls_OverlayManager;
    }

    public static void SET_IS_IN_THE_PROGRESS_OF_JOINING_LOBBY_FROM_FRIEND_INVITE(bool IS_IN_THE_PROGRESS_OF_JOINING_LOBBY_FROM_FRIEND_INVITE)
    {
        print("[SteamManager] SET_IS_IN_THE_PROGRESS_OF_JOINING_LOBBY_FROM_FRIEND_INVITE: " + IS_IN_THE_PROGRESS_OF_JOINING_LOBBY_FROM_FRIEND_INVITE);
        SteamManager.IS_IN_THE_PROGRESS_OF_JOINING_LOBBY_FROM_FRIEND_INVITE = IS_IN_THE_PROGRESS_OF_JOINING_LOBBY_FROM_FRIEND_INVITE;
    }

    public static bool GET_IS_IN_THE_PROGRESS_OF_JOINING_LOBBY_FROM_FRIEND_INVITE()
    {
        return IS_IN_THE_PROGRESS_OF_JOINING_LOBBY_FROM_FRIEND_INVITE;
    }

    public SteamSettings Get_SteamSettings()
    {
        return SO_SteamSettings;
    }

    

}
