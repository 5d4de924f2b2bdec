// Plain stand-in for Unity's UnityEngine.Input: keys and mouse buttons as the host sets them, a gyro at rest.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        A = 97,
        C = 99,
        D = 100,
        E = 101,
        K = 107,
        L = 108,
        Q = 113,
        W = 119,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Mouse0 = 323
    }

    public class Gyroscope
    {
        public bool enabled;

        /// <summary>
        /// This gyro always reports identity attitude and zero rotation rate, whether or not
        /// enabled is set, while Unity's gyro reads the device sensors.
        /// </summary>
        public Quaternion attitude { get { return Quaternion.identity; } }

        public Vector3 rotationRate { get { return Vector3.zero; } }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> up = new HashSet<KeyCode>();
        static Gyroscope s_Gyro = new Gyroscope();

        public static Gyroscope gyro { get { return s_Gyro; } }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return down.Contains(KeyCode.Mouse0 + button);
        }

        // The host moves no mouse, so "Mouse X" and "Mouse Y" stay at rest.
        public static float GetAxis(string axisName)
        {
            return 0f;
        }

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            s_Gyro = new Gyroscope();
        }
    }
}
