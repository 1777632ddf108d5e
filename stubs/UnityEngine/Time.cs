// Stand-in for the Unity engine's UnityEngine.Time: the virtual clock that EngineHost advances by
// 1/30 s a frame, so runs are fast and repeatable.
namespace UnityEngine
{
    public static class Time
    {
        private static float s_Time;
        private static float s_UnscaledTime;
        private static float s_DeltaTime;
        private static float s_UnscaledDeltaTime;
        private static float s_FixedDeltaTime = 0.02f;
        private static int s_FrameCount;
        private static float s_LevelLoadTime;
        private static float s_FixedTime;
        private static bool s_InFixedStep;

        public static float time
        {
            get { return s_Time; }
        }

        // Inside FixedUpdate it is the fixed step, as in Unity.
        public static float deltaTime
        {
            get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; }
        }

        public static float smoothDeltaTime
        {
            // Unity smooths this value over recent frames. This stub returns the last scaled delta
            // unchanged.
            get { return s_DeltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_UnscaledDeltaTime; }
        }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value; }
        }

        public static float realtimeSinceStartup
        {
            // Unity reads the real clock here. This stub returns the summed unscaled virtual time,
            // so the value moves only when Advance runs.
            get { return s_UnscaledTime; }
        }

        public static float timeSinceLevelLoad
        {
            get { return s_Time - s_LevelLoadTime; }
        }

        public static int frameCount
        {
            get { return s_FrameCount; }
        }

        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float seconds)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = seconds;
            s_UnscaledTime += seconds;
            s_DeltaTime = seconds * timeScale;
            s_Time += s_DeltaTime;
        }

        // True while a fixed step of fixedDeltaTime is due up to the current time.
        internal static bool NextFixedStep()
        {
            s_InFixedStep = s_FixedTime + s_FixedDeltaTime <= s_Time;
            if (s_InFixedStep)
                s_FixedTime += s_FixedDeltaTime;
            return s_InFixedStep;
        }

        internal static void LevelLoaded()
        {
            s_LevelLoadTime = s_Time;
        }

        internal static void Reset()
        {
            s_Time = s_UnscaledTime = s_DeltaTime = s_UnscaledDeltaTime = s_LevelLoadTime = s_FixedTime = 0f;
            s_InFixedStep = false;
            s_FixedDeltaTime = 0.02f;
            s_FrameCount = 0;
            timeScale = 1f;
        }
    }
}
