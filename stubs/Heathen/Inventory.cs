// Stand-in for the Steam integration's inventory types InventoryChangeRecord and ItemShoppingCartManager: a purchase answers unpaid.
using Steamworks;
using UnityEngine;
using UnityEngine.Events;

namespace HeathenEngineering.SteamworksIntegration
{
    public struct InventoryChangeRecord
    {
    }

    public class ItemShoppingCartManager : MonoBehaviour
    {
        public struct ItemEntry
        {
        }

        public UnityEvent<EResult> evtStartPurchaseFailed = new UnityEvent<EResult>();

        /// <summary>There is no store here: the purchase is refused (unpaid) and the failure event fires.</summary>
        public void StartPurchase()
        {
            Debug.Log("[ItemShoppingCartManager] Steam store not available: purchase not paid");
            evtStartPurchaseFailed.Invoke(EResult.k_EResultFail);
        }
    }
}
