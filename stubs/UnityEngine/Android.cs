// Plain stand-in for the Android host: AndroidJavaObject/AndroidJavaClass record each call and return
// what the host side answered for that method (Host.Answer), else default(T) or a proxy object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
    }

    public class AndroidJavaObject : IDisposable
    {
        internal string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            // Only the class name is kept; Unity creates the Java object through JNI here.
            m_ClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Host.RecordAndroid(m_ClassName + "." + methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Host.RecordAndroid(m_ClassName + "." + methodName, args);
            // Answers are keyed by method name alone, so equal names on different classes share
            // one answer; Unity calls into Java instead.
            return Host.AndroidAnswer<T>(methodName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Host.RecordAndroid(m_ClassName + "." + methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Host.RecordAndroid(m_ClassName + "." + methodName, args);
            return Host.AndroidAnswer<T>(methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            Host.RecordAndroid(m_ClassName + "." + fieldName, null);
            return Host.AndroidAnswer<T>(fieldName);
        }

        /// <summary>
        /// Frees nothing, unlike Unity, whose Dispose releases the Java reference.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public static partial class Host
    {
        static Dictionary<string, object> s_Answers = new Dictionary<string, object>();
        public static List<string> AndroidCalls = new List<string>();

        // What the Android app returns for the Java method (or static field) of that name.
        public static void Answer(string method, object value)
        {
            s_Answers[method] = value;
        }

        static partial void ResetIo()
        {
            s_Answers.Clear();
            AndroidCalls.Clear();
            PlayerPrefs.Clear();
            Resources.loaded.Clear();
        }

        // `class.method(arg, arg)` for a call, `class.field` for a field read.
        internal static void RecordAndroid(string call, object[] args)
        {
            if (args != null)
            {
                List<string> parts = new List<string>();
                foreach (object a in args) parts.Add(ArgText(a));
                call += "(" + string.Join(", ", parts.ToArray()) + ")";
            }
            AndroidCalls.Add(call);
            Console.WriteLine("[android] " + call);
        }

        static string ArgText(object a)
        {
            if (a == null) return "null";
            AndroidJavaObject o = a as AndroidJavaObject;
            if (o != null) return o.m_ClassName;
            if (a is Array && !(a is string))
            {
                List<string> items = new List<string>();
                foreach (object e in (IEnumerable)a) items.Add(ArgText(e));
                return "[" + string.Join(",", items.ToArray()) + "]";
            }
            return System.Convert.ToString(a, CultureInfo.InvariantCulture);
        }

        internal static T AndroidAnswer<T>(string method)
        {
            object value;
            if (!s_Answers.TryGetValue(method, out value))
                return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(method) : default(T);
            if (value is T) return (T)value;
            string s = value as string;
            if (s == null) return (T)System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            if (typeof(T) == typeof(string[])) return (T)(object)s.Split(',');
            if (typeof(T) == typeof(float[]) || typeof(T) == typeof(int[]))
            {
                string[] parts = s.Split(',');
                Type element = typeof(T).GetElementType();
                Array array = Array.CreateInstance(element, parts.Length);
                for (int i = 0; i < parts.Length; i++) array.SetValue(System.Convert.ChangeType(parts[i].Trim(), element, CultureInfo.InvariantCulture), i);
                return (T)(object)array;
            }
            return (T)System.Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
