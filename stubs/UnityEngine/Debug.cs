// Plain stand-in for Unity's UnityEngine.Debug: log lines go to Host.Logs and the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string prefix, object message)
        {
            string line = prefix + (message == null ? "Null" : message.ToString());
            Host.Logs.Add(line);
            Console.WriteLine(line);
        }

        public static void Log(object message)
        {
            Write("", message);
        }

        public static void LogWarning(object message)
        {
            Write("[warning] ", message);
        }

        public static void LogError(object message)
        {
            Write("[error] ", message);
        }

        public static void LogException(Exception exception)
        {
            Write("[exception] ", exception);
        }
    }
}
