// Stand-in for the Steam integration's RemoteStorage API and RemoteStorageFile: Steam Cloud is off and holds no files.
namespace HeathenEngineering.SteamworksIntegration
{
    public struct RemoteStorageFile
    {
    }
}

namespace HeathenEngineering.SteamworksIntegration.API
{
    public static class RemoteStorage
    {
        public static class Client
        {
            public static bool IsEnabled => false;
            public static bool IsEnabledForAccount => false;
            public static bool IsEnabledForApp => false;

            /// <summary>
            /// Unlike the Heathen API, which returns Steam's figures, this stub always gives zero
            /// bytes and false.
            /// </summary>
            public static bool GetQuota(out ulong totalBytes, out ulong remainingBytes)
            {
                totalBytes = 0;
                remainingBytes = 0;
                return false;
            }

            public static RemoteStorageFile[] GetFiles()
            {
                return new RemoteStorageFile[0];
            }

            public static RemoteStorageFile[] GetFiles(string extension)
            {
                return new RemoteStorageFile[0];
            }
        }
    }
}
