// Stand-in for UnityEngine.Application: process state, quit, URLs and the log event.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        [ThreadStatic] static bool s_InLogCallback;

        /// <summary>True when the process was started with -batchmode; the setter is the stand-in's own, for tests.</summary>
        public static bool isBatchMode { get; set; } = StartedInBatchMode();
        /// <summary>Whether the player has focus; the setter is the stand-in's own, for tests.</summary>
        public static bool isFocused { get; set; } = true;

        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>The last address given to OpenURL (stand-in only, for tests).</summary>
        public static string LastOpenedURL { get; private set; }

        public static void OpenURL(string url)
        {
            LastOpenedURL = url;
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit() => Quit(0);
        public static void Quit(int exitCode)
        {
            if (EngineLoop.QuitRequested) return;
            EngineLoop.QuitRequested = true;
            Lifecycle.SendToAll("OnApplicationQuit");
        }

        static bool StartedInBatchMode() => Environment.GetCommandLineArgs().Any(a => a.Equals("-batchmode", StringComparison.OrdinalIgnoreCase));

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (s_InLogCallback) return;
            s_InLogCallback = true;
            try
            {
                logMessageReceived?.Invoke(condition, stackTrace, type);
            }
            catch (Exception e) { Console.WriteLine("Exception in a log handler: " + e); }
            finally { s_InLogCallback = false; }
        }

        internal static void Reset()
        {
            logMessageReceived = null;
            isFocused = true;
            isBatchMode = StartedInBatchMode();
            targetFrameRate = -1;
            LastOpenedURL = null;
        }
    }
}
