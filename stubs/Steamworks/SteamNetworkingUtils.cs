// Stand-in for Steamworks.NET's SteamNetworkPingLocation_t and SteamNetworkingUtils: ping locations as bytes and text.
using System;
using System.Text;

namespace Steamworks
{
    public struct SteamNetworkPingLocation_t
    {
        public const int Size = 512;
        public byte[] m_data;
    }

    public static class SteamNetworkingUtils
    {
        /// <summary>
        /// The local location is this machine's marker: the local user's id in the first eight bytes.
        /// Returns the age of the data in seconds.
        /// </summary>
        public static float GetLocalPingLocation(out SteamNetworkPingLocation_t result)
        {
            result = new SteamNetworkPingLocation_t { m_data = new byte[SteamNetworkPingLocation_t.Size] };
            BitConverter.GetBytes(SteamStandIn.UserId).CopyTo(result.m_data, 0);
            return 0f;
        }

        /// <summary>Writes the location's bytes as hexadecimal text, trailing zero bytes left out.</summary>
        public static void ConvertPingLocationToString(ref SteamNetworkPingLocation_t location, out string pszBuf, int cchBufSize)
        {
            byte[] data = location.m_data ?? new byte[0];
            int length = data.Length;
            while (length > 0 && data[length - 1] == 0) length--;
            length = Math.Min(length, Math.Max(0, (cchBufSize - 1) / 2));

            StringBuilder text = new StringBuilder(length * 2);
            for (int i = 0; i < length; i++) text.Append(data[i].ToString("x2"));
            pszBuf = text.ToString();
        }

        /// <summary>Reads text written by ConvertPingLocationToString back into the location's bytes.</summary>
        public static bool ParsePingLocationString(string pszString, out SteamNetworkPingLocation_t result)
        {
            result = new SteamNetworkPingLocation_t { m_data = new byte[SteamNetworkPingLocation_t.Size] };
            if (pszString == null || pszString.Length % 2 != 0 || pszString.Length / 2 > SteamNetworkPingLocation_t.Size) return false;

            for (int i = 0; i < pszString.Length / 2; i++)
            {
                if (!byte.TryParse(pszString.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber, null, out result.m_data[i])) return false;
            }
            return true;
        }

        /// <summary>Every lobby lives in this process, so a known location is 0 ms away; an empty one is unknown (-1).</summary>
        public static int EstimatePingTimeFromLocalHost(ref SteamNetworkPingLocation_t remoteLocation)
        {
            if (remoteLocation.m_data == null || Array.TrueForAll(remoteLocation.m_data, b => b == 0)) return -1;
            return 0;
        }
    }
}
