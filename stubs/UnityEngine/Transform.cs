// Plain stand-in for Unity's UnityEngine.Transform: hierarchy and local/world position, rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        Self = 1
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            // An index out of range throws ArgumentOutOfRangeException here, where Unity throws a
            // UnityException.
            return children[index];
        }

        // The world position, rotation and scale stay; the local ones change.
        public void SetParent(Transform parent)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (m_Parent != null) m_Parent.children.Remove(this);
            m_Parent = parent;
            if (parent != null) parent.children.Add(this);
            position = pos;
            rotation = rot;
            Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
            m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            gameObject.Refresh();
        }

        static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        // A path tries each child of the first name, as siblings may share a name.
        public Transform Find(string name)
        {
            int slash = name.IndexOf('/');
            string part = slash < 0 ? name : name.Substring(0, slash);
            foreach (Transform child in children)
            {
                if (child.name != part) continue;
                Transform found = slash < 0 ? child : child.Find(name.Substring(slash + 1));
                if (found != null) return found;
            }
            return null;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = Unit(value); }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        internal Vector3 lossyScale
        {
            get
            {
                if (m_Parent == null) return m_LocalScale;
                Vector3 p = m_Parent.lossyScale;
                return new Vector3(p.x * m_LocalScale.x, p.y * m_LocalScale.y, p.z * m_LocalScale.z);
            }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = Unit(m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value); }
        }

        // As in Unity, a rotation is stored normalised; an all-zero one becomes identity.
        static Quaternion Unit(Quaternion q)
        {
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return n < 1E-05f ? Quaternion.identity : new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set
            {
                // As Quaternion.LookRotation(value) with the world up: yaw and pitch, no roll.
                if (value.magnitude < 1E-05f) return;
                Vector3 f = value.normalized;
                double yaw = Math.Atan2(f.x, f.z) * 180.0 / Math.PI;
                double pitch = -Math.Asin(Math.Max(-1f, Math.Min(1f, f.y))) * 180.0 / Math.PI;
                rotation = Quaternion.Euler((float)pitch, (float)yaw, 0f);
            }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        // Local point of this transform to world space: scale, then rotate, then move.
        Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            return position + rotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
        }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
        }

        // The project rotates in Self space only.
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            // The space argument is ignored here, where Unity applies Space.World rotations about
            // the world axes.
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }
}
