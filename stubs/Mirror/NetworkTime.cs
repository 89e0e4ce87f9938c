// Stand-in for Mirror's NetworkTime: on a host the network clock is the engine's unscaled time, and the round trip to the own server takes no time.
using UnityEngine;

namespace Mirror
{
    public static class NetworkTime
    {
        public static double time { get { return Time.unscaledTime; } }

        public static double rtt { get { return 0; } }
    }
}
