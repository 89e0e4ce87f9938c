// Stand-in for UnityEngine.Debug and LogType: prints to the console and raises Application.logMessageReceived.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static bool isDebugBuild => true;

        public static void Log(object message) => Write(LogType.Log, message);
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogException(Exception exception) => LogException(exception, null);
        public static void LogException(Exception exception, Object context) =>
            Write(LogType.Exception, $"{exception.GetType().Name}: {exception.Message}", exception.ToString());

        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }

        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
        /// <summary>Pauses the editor in Unity; a player (as here) goes on.</summary>
        public static void Break() { }

        static void Write(LogType type, object message, string stackTrace = null)
        {
            string text = message?.ToString() ?? "Null";
            if (stackTrace == null) stackTrace = type == LogType.Log || type == LogType.Warning ? "" : new StackTrace(2, false).ToString();
            string prefix = type switch { LogType.Warning => "Warning: ", LogType.Error => "Error: ", LogType.Assert => "Assert: ", LogType.Exception => "Exception: ", _ => "" };
            Console.WriteLine(prefix + text);
            if (type == LogType.Exception) Console.WriteLine(stackTrace);
            Application.RaiseLog(text, stackTrace, type);
        }
    }
}
