// Plain stand-in for Unity's UnityEngine.Time: simulated time that advances with Host.Frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_Time;
        internal static float s_DeltaTime;
        internal static float s_FixedTime;
        internal static float s_Realtime;
        internal static int s_FrameCount;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        public static float time { get { return s_Time; } }

        public static float deltaTime { get { return s_DeltaTime; } }

        public static float fixedTime { get { return s_FixedTime; } }

        /// <summary>
        /// Not a wall clock here, unlike Unity, where it counts real seconds since start.
        /// </summary>
        public static float realtimeSinceStartup { get { return s_Realtime; } }

        public static int frameCount { get { return s_FrameCount; } }

        internal static void Reset()
        {
            s_Time = s_DeltaTime = s_FixedTime = s_Realtime = 0f;
            s_FrameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
