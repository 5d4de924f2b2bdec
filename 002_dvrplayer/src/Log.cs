/*
 * Static logger that passes messages to Unity's console behind one global minimum level. Each
 * public method tags its message with a level, and WriteLog drops it unless Level compares at or
 * below that level in LogLevel's order. Debug and information messages go to Debug.Log, warnings
 * to LogWarning, and errors and fatals to LogError.
 */
using System.Diagnostics;
using UnityEngine;

public class Log
{
    /// <summary>
    /// Shared by every caller; changing it at runtime changes which messages all later calls print.
    /// </summary>
    public static LogLevel Level = LogLevel.InformationLevel;

    public static void Trace(string data)
    {
        WriteLog(data,LogLevel.DebugLevel);
    }

    public static void Infor(string data)
    {
        WriteLog(data,LogLevel.InformationLevel);
    }

    public static void Warning(string data)
    {
        WriteLog(data,LogLevel.WarningLevel);
    }

    public static void Error(string data)
    {
        WriteLog(data,LogLevel.ErrorLevel);
    }

    public static void Fatal(string data)
    {
        WriteLog(data,LogLevel.FatalLevel);
    }

    private static void WriteLog(string data,LogLevel lvl)
    {
        if(Level <= lvl)
        {
            switch(lvl)
            {
                case LogLevel.DebugLevel:
                case LogLevel.InformationLevel:
                    UnityEngine.Debug.Log(data);
                    break;
                case LogLevel.WarningLevel:
                    UnityEngine.Debug.LogWarning(data);
                    break;
                case LogLevel.ErrorLevel:
                case LogLevel.FatalLevel:
                    UnityEngine.Debug.LogError(data);
                    break;
                // Any other level passes the filter but prints nothing.
                default:
                    break;
            }
        }
    }
}
