// Stand-in for the Steam integration's SteamSettings asset: the game only holds a reference to it.
using UnityEngine;

namespace HeathenEngineering.SteamworksIntegration
{
    public class SteamSettings : ScriptableObject
    {
    }
}
