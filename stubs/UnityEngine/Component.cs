// Plain stand-in for Unity's Component, Behaviour and MonoBehaviour: components, enabled, lifecycle messages, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.transform; } }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            return m_GameObject.GetComponentInParent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>(false);
        }

        internal void DestroyNow(bool alone)
        {
            if (m_Destroyed) return;
            MonoBehaviour mb = this as MonoBehaviour;
            if (mb != null)
            {
                mb.StopAllCoroutines();
                if (mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; mb.Call("OnDisable"); }
                if (mb.m_Awoken) mb.Call("OnDestroy");
            }
            if (alone) m_GameObject.components.Remove(this);
            m_Destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null) mb.Refresh();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        [NonCopied] internal bool m_Awoken;
        [NonCopied] internal bool m_Started;
        [NonCopied] internal bool m_OnEnableCalled;
        [NonCopied] internal List<Coroutine> m_Coroutines = new List<Coroutine>();

        // Brings Awake/OnEnable/OnDisable in line with the object's active state and enabled flag.
        internal void Refresh()
        {
            if (m_Destroyed || m_GameObject.m_Asset) return;
            bool active = m_GameObject.activeInHierarchy;
            if (active && !m_Awoken)
            {
                m_Awoken = true;
                Host.behaviours.Add(this);
                Call("Awake");
                if (m_Destroyed) return;
            }
            if (!active) StopAllCoroutines();
            bool on = active && enabled;
            if (on == m_OnEnableCalled) return;
            m_OnEnableCalled = on;
            Call(on ? "OnEnable" : "OnDisable");
        }

        // Finds a message method of any access on the type or its bases: no parameter, or one taking the value.
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            string key = type.FullName + ":" + name + ":" + (value == null ? "" : value.GetType().FullName);
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 || (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))))
                    {
                        found = m;
                        if (ps.Length == 1 || value == null) break;
                    }
                }
            }
            s_Methods[key] = found;
            return found;
        }

        internal void Call(string method)
        {
            MethodInfo m = FindMethod(GetType(), method, null);
            if (m == null || m.GetParameters().Length != 0) return;
            try
            {
                m.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutine.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = FindMethod(GetType(), methodName, null);
            if (m == null || m.GetParameters().Length != 0)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Coroutine.Start(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = FindMethod(GetType(), methodName, value);
            if (m == null || m.GetParameters().Length != 1)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Coroutine.Start(this, (IEnumerator)m.Invoke(this, new object[] { value }), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in m_Coroutines.ToArray())
                if (c.m_MethodName == methodName) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in m_Coroutines.ToArray())
                c.Stop();
        }
    }
}
