/*
 * Logs the outcome of Steam inventory purchases raised by the shopping cart manager: a failed
 * start with its EResult, a successful start with the Steam order ID, and order authorization
 * without its items or authorized flag.
 */
using UnityEngine;

using HeathenEngineering.SteamworksIntegration;

using Steamworks;

public class SteamEventCalls_ItemShoppingCartManager : MonoBehaviour
{
    public void OnStartPurchaseError(EResult error)
    {
        Debug.Log("[Heathen] SteamEventCalls_ItemShoppingCartManager - OnStartPurchaseError() error: " + error);
    }

    public void OnStartPurchaseSuccess(SteamInventoryStartPurchaseResult_t result)
    {
        Debug.Log("[Heathen] SteamEventCalls_ItemShoppingCartManager - OnStartPurchaseSuccess() orderId: " + result.m_ulOrderID);
    }

    public void OnOrderAuthorization(HeathenEngineering.SteamworksIntegration.ItemShoppingCartManager.ItemEntry[] itemsRequested, bool authorized)
    {
        Debug.Log("[Heathen] SteamEventCalls_ItemShoppingCartManager - OnOrderAuthorization()");
    }


}
