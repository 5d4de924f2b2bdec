global using TORBENIX;
using UnityEngine;

namespace TORBENIX
{
    /// <summary>
    /// The SDK's log: lines reach the Unity log only while LogEnable is set (TorbenixSetting sets it).
    /// </summary>
    public static class TorbenixLog
    {
        public static bool LogEnable = false;

        public static void Log(string msg)
        {
            if (LogEnable)
            {
                Debug.Log(msg);
            }
        }

        public static void LogError(string msg)
        {
            if (LogEnable)
            {
                Debug.LogError(msg);
            }
        }
    }
}
