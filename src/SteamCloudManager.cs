/*
 * Reads Steam Remote Storage state through the Heathen RemoteStorage API, such as whether cloud
 * storage is enabled and the user's cloud quota.
 */
using HeathenEngineering.SteamworksIntegration;
using HeathenEngineering.SteamworksIntegration.API;
using UnityEngine;

public class SteamCloudManager : MonoBehaviour
{
    //more valve documentation here:
    //https://partner.steamgames.com/doc/api/ISteamRemoteStorage#ugc

    public void isSteamCloudEnabled ()
    {
        // IsEnabled is checked first; the account and app flags are read only when it is false.
        if ( RemoteStorage.Client.IsEnabled == true ) //most important setting
        {
            //fine
        }
        else
        {
            if ( RemoteStorage.Client.IsEnabledForAccount == true )
            {
            }
            if ( RemoteStorage.Client.IsEnabledForApp == true )
            {
                //not fine
            }
        }
    }


    public void checkUserStorageSpace ()
    {
        // GetQuota returns total and available bytes, so used space is their difference: total
        // 1000 and available 250 log Used 750 of 1000 bytes.
        RemoteStorage.Client.GetQuota(out ulong total, out ulong available);
        Debug.Log("Used " + (total - available) + " of " + total + " bytes.");
    }


    public void ListFiles ()
    {
        RemoteStorageFile[] files = RemoteStorage.Client.GetFiles();
        RemoteStorageFile[] mapFiles = RemoteStorage.Client.GetFiles(".map4");
    }


    public void WriteFile ()
    {

    }
    
}
