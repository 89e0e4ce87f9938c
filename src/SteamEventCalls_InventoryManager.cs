/*
 * Logs Steam inventory events: a change notification without its record details, and a transaction
 * response with its app ID, order ID and authorized flag.
 */
using HeathenEngineering.SteamworksIntegration;
using HeathenEngineering.SteamworksIntegration.API;
using Steamworks;
using UnityEngine;

public class SteamEventCalls_InventoryManager : MonoBehaviour
{
    public void OnChanged ( InventoryChangeRecord record )
    {
        Debug.Log( "[SteamEventCalls_InventoryManager] OnChanged()" );
    }

    //  Called when a transaction has completed, was authorized and succeeded
    public void OnTransactionResponse ( AppId_t appId, ulong orderId, bool authorized )
    {
        Debug.Log( "[SteamEventCalls_InventoryManager] OnTransactionResponse() - appId: " + appId + ", orderId: " + orderId + ", authorized: " + authorized );
    }
}
