// Plain stand-in for Unity's Application, RuntimePlatform, Screen, SleepTimeout and SystemInfo: values the host sets.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
        LinuxEditor = 16
    }

    public static partial class Application
    {
        public static int targetFrameRate = -1;

        public static RuntimePlatform platform { get { return Host.Platform; } }

        public static bool isEditor { get { return Host.Platform == RuntimePlatform.LinuxEditor; } }

        /// <summary>
        /// Always true; in Unity it is false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        public static string persistentDataPath { get { return Host.PersistentDataPath; } }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// These values are fixed here, while Unity reports the device's screen.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
        public static float dpi = 480f;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        public static bool supportsRenderTextures { get { return true; } }
    }
}
