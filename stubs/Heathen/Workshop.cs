// Stand-in for the Steam integration's workshop types UgcQuery and WorkshopItem: the game only receives them in event handlers.
namespace HeathenEngineering.SteamworksIntegration
{
    public class UgcQuery
    {
    }

    public class WorkshopItem
    {
    }
}
