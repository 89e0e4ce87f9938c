// Stand-in for the Steam integration's namespaces that the game only names in using directives (and M_Controller, used via using static).
namespace Heathen.SteamworksIntegration
{
    public static class M_Controller
    {
    }
}

namespace Heathen.SteamworksSDK.Matchmaking
{
    internal static class NamespaceAnchor
    {
    }
}

namespace Heathen.Steamworks
{
    internal static class NamespaceAnchor
    {
    }
}

namespace HeathenEngineering.SteamworksIntegration.UI
{
    internal static class NamespaceAnchor
    {
    }
}

namespace HeathenEngineering.Events
{
    internal static class NamespaceAnchor
    {
    }
}
