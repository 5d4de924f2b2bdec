// Plain stand-in for Unity's UnityEngine.GameObject: active state, layer, tag, components, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        // Every GameObject of the scene, in creation order (assets loaded as views are not in it).
        internal static List<GameObject> all = new List<GameObject>();

        internal List<Component> components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_Asset;
        Transform m_Transform;

        public int layer;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            // While Host.LoadingAsset is set, the new object is marked an asset and kept out of
            // the scene list in this stub, unlike Unity, where new GameObject always adds the
            // object to the active scene.
            m_Asset = Host.LoadingAsset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            components.Add(m_Transform);
            if (register && !m_Asset) all.Add(this);
        }

        public Transform transform { get { return m_Transform; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.parent)
                    if (!t.gameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Refresh();
        }

        // Runs Awake/OnEnable/OnDisable on the subtree as its active state now asks.
        internal void Refresh()
        {
            foreach (Component c in GetComponentsInChildren<Component>(true))
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) mb.Refresh();
            }
        }

        // Adds a copied or parked subtree to the scene and runs its Awake/OnEnable.
        internal void Register()
        {
            foreach (Transform t in GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.m_Asset = false;
                if (!all.Contains(t.gameObject)) all.Add(t.gameObject);
            }
            Refresh();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (object a in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                RequireComponent r = (RequireComponent)a;
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) mb.Refresh();
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            foreach (Component c in GetComponentsInChildren<Component>(false))
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                Component c = t.gameObject.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(m_Transform, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components)
                if (c is T && !c.m_Destroyed) list.Add((T)(object)c);
            foreach (Transform child in t.children.ToArray())
                Collect(child, includeInactive, list);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.m_Destroyed) continue;
                    MethodInfo m = MonoBehaviour.FindMethod(mb.GetType(), methodName, value);
                    if (m == null) continue;
                    received = true;
                    try
                    {
                        m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { value });
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException);
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            string first = name.TrimStart('/');
            string rest = null;
            int slash = first.IndexOf('/');
            if (slash >= 0)
            {
                rest = first.Substring(slash + 1);
                first = first.Substring(0, slash);
            }
            foreach (GameObject go in all.ToArray())
            {
                if (go.m_Destroyed || go.name != first || !go.activeInHierarchy) continue;
                if (name.StartsWith("/") && go.transform.parent != null) continue;
                if (rest == null) return go;
                Transform t = go.transform.Find(rest);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        internal void DestroyNow()
        {
            if (m_Destroyed) return;
            foreach (Transform child in m_Transform.children.ToArray())
                child.gameObject.DestroyNow();
            foreach (Component c in components.ToArray())
                if (!(c is Transform)) c.DestroyNow(false);
            // Removed before they count as destroyed, as destroyed objects equal each other (and null).
            if (m_Transform.m_Parent != null) m_Transform.m_Parent.children.Remove(m_Transform);
            m_Transform.m_Parent = null;
            all.Remove(this);
            m_Transform.m_Destroyed = true;
            m_Destroyed = true;
        }
    }
}
