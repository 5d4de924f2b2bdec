// Plain stand-in for Unity's UnityEngine.Object: names, destroyed-equals-null, Destroy, Instantiate, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;

        public string name
        {
            get { Component c = this as Component; return c != null ? c.gameObject.name : m_Name; }
            set { Component c = this as Component; if (c != null) c.gameObject.name = value; else m_Name = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (ReferenceEquals(o, null) && other != null) return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // Done at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) Host.pendingDestroy.Add(obj);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            // A Transform passed on its own is left untouched without any message, while Unity
            // logs an error that destroying a Transform component is not allowed.
            if (go != null) go.DestroyNow();
            else if (c != null && !(c is Transform)) c.DestroyNow(true);
            else if (c == null) obj.m_Destroyed = true;
        }

        // The stand-in loads no scenes, so every object already outlives a load.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        // The project instantiates GameObjects only: copied with their children at the original's world place.
        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            // Any Object that is not a GameObject fails this cast with an InvalidCastException,
            // while Unity clones a component together with its GameObject and returns the copied
            // component.
            GameObject src = (GameObject)original;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone = CopyTree(src, map);
            clone.m_Name = src.m_Name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
            {
                Component from = pair.Key as Component;
                if (from != null && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            Transform t = clone.transform, s = src.transform;
            t.m_LocalPosition = s.position;
            t.m_LocalRotation = s.rotation;
            t.m_LocalScale = s.m_LocalScale;
            clone.Register();
            return clone;
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.m_Name, false);
            go.m_Asset = true;
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                Transform ct = cc.transform;
                ct.m_LocalPosition = child.m_LocalPosition;
                ct.m_LocalRotation = child.m_LocalRotation;
                ct.m_LocalScale = child.m_LocalScale;
                ct.m_Parent = go.transform;
                go.transform.children.Add(ct);
            }
            return go;
        }

        // Copies every instance field below Component; references into the copied tree point at the copies.
        // Delegates are not copied, and a class instance the new component makes for itself (an event,
        // a dictionary) is kept, as in Unity where only serialized data is copied.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            // Private fields without SerializeField, and fields marked NonSerialized, are copied
            // here too, while Unity's Instantiate carries over only serialized fields. Only
            // NonCopied stops a field here.
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonCopiedAttribute), false)) continue;
                    object v = f.GetValue(from);
                    if (v is Delegate) continue;
                    object mine = f.GetValue(to);
                    if (v != null && mine != null && !f.FieldType.IsValueType && !(v is Object) && !(v is string) && !(v is IList)) continue;
                    f.SetValue(to, MapValue(v, map));
                }
            }
        }

        static object MapValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object m;
            if ((v is Object) && map.TryGetValue(v, out m)) return m;
            Array a = v as Array;
            if (a != null)
            {
                Array na = (Array)a.Clone();
                for (int i = 0; i < na.Length; i++) na.SetValue(MapValue(a.GetValue(i), map), i);
                return na;
            }
            Type type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object e in (IList)v) list.Add(MapValue(e, map));
                return list;
            }
            return v;
        }
    }

    // Marks engine-side bookkeeping fields that Instantiate must not copy.
    [AttributeUsage(AttributeTargets.Field)]
    internal class NonCopiedAttribute : Attribute
    {
    }
}
