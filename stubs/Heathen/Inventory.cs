// Stand-in for the Steam integration's inventory types InventoryChangeRecord and ItemShoppingCartManager.ItemEntry, as the game's event handlers name them.
using UnityEngine;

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
    }
}
