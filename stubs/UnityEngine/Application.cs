// Stand-in for UnityEngine.Application: process state, quit, URLs and the log event.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event Action<bool> focusChanged;
        public static event Action quitting;

        static bool s_Focused = true;
        [ThreadStatic] static bool s_InLogCallback;

        /// <summary>True when the process was started with -batchmode; the setter is the stand-in's own, for tests.</summary>
        public static bool isBatchMode { get; set; } = StartedInBatchMode();
        /// <summary>Whether the player has focus; the setter is the stand-in's own and raises focusChanged.</summary>
        public static bool isFocused
        {
            get => s_Focused;
            set
            {
                if (s_Focused == value) return;
                s_Focused = value;
                focusChanged?.Invoke(value);
                Lifecycle.SendToAll("OnApplicationFocus", value);
            }
        }

        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static string version => "1.0";
        public static string persistentDataPath => Directory.GetCurrentDirectory();
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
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
            quitting?.Invoke();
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
            focusChanged = null;
            quitting = null;
            s_Focused = true;
            isBatchMode = StartedInBatchMode();
            targetFrameRate = -1;
            runInBackground = false;
            LastOpenedURL = null;
        }
    }
}
