// Stand-in for UnityEngine.Time: game and real time advanced in fixed steps by the frame loop, never by the wall clock.
namespace UnityEngine
{
    public static class Time
    {
        static float s_Time, s_DeltaTime, s_UnscaledTime, s_UnscaledDeltaTime, s_Realtime;
        static bool s_InFixedStep;
        static double s_TimeAsDouble, s_FixedTime;

        public static float time => s_InFixedStep ? (float)s_FixedTime : s_Time;
        public static double timeAsDouble => s_InFixedStep ? s_FixedTime : s_TimeAsDouble;
        public static float deltaTime => s_InFixedStep ? fixedDeltaTime : s_DeltaTime;
        public static float fixedTime => (float)s_FixedTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float unscaledTime => s_UnscaledTime;
        public static float unscaledDeltaTime => s_UnscaledDeltaTime;
        public static float realtimeSinceStartup => s_Realtime;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static int captureFramerate { get; set; }

        internal static void BeginFrame()
        {
            frameCount++;
            float frame = captureFramerate > 0 ? 1f / captureFramerate : EngineLoop.FrameDuration;
            s_UnscaledDeltaTime = frame;
            s_UnscaledTime += frame;
            // realtimeSinceStartup grows here by the same frame step, including the
            // 1/captureFramerate step. In Unity it follows the real clock, and captureFramerate
            // does not change it.
            s_Realtime += frame;
            s_DeltaTime = frame * timeScale;
            s_TimeAsDouble += s_DeltaTime;
            s_Time = (float)s_TimeAsDouble;
        }

        internal static bool NextFixedStepDue() => fixedDeltaTime > 0f && s_FixedTime + fixedDeltaTime <= s_TimeAsDouble + 1e-6;
        internal static void BeginFixedStep() { s_FixedTime += fixedDeltaTime; s_InFixedStep = true; }
        internal static void EndFixedStep() => s_InFixedStep = false;

        internal static void Reset()
        {
            s_Time = s_DeltaTime = s_UnscaledTime = s_UnscaledDeltaTime = s_Realtime = 0f;
            s_TimeAsDouble = s_FixedTime = 0;
            s_InFixedStep = false;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            captureFramerate = 0;
        }
    }
}
