// Plain stand-in for Unity's physics queries: Physics.Raycast against BoxColliders, RaycastHit, Collider, LayerMask.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        internal Vector3 m_Point;
        internal float m_Distance;

        public Collider collider { get { return m_Collider; } }

        public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }

        public Vector3 point { get { return m_Point; } }
    }

    public struct LayerMask
    {
        static List<string> s_Names = new List<string>(new string[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" });

        public int value;

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.value = intVal;
            return mask;
        }

        // Layers beyond Unity's built-in ones get the next free index the first time they are named.
        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for a name that no layer has; here an unknown name is added as a
            // new layer and never fails.
            int i = s_Names.IndexOf(layerName);
            if (i >= 0) return i;
            s_Names.Add(layerName);
            return s_Names.Count - 1;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy || go.layer == 2) continue;
                foreach (Component c in go.components)
                {
                    // Only BoxColliders are tested here, where Unity's Raycast tests every kind of
                    // collider.
                    BoxCollider box = c as BoxCollider;
                    if (box == null || !box.enabled || box.m_Destroyed) continue;
                    float d;
                    if (HitBox(box, ray, out d) && (!hit || d < hitInfo.m_Distance))
                    {
                        hit = true;
                        hitInfo.m_Collider = box;
                        hitInfo.m_Distance = d;
                    }
                }
            }
            if (hit) hitInfo.m_Point = ray.origin + ray.direction * hitInfo.m_Distance;
            return hit;
        }

        // Slab test in the box's own space: the ray parameter there is the world distance, as the world direction is a unit vector.
        // A ray starting inside the box does not hit it, as in Unity.
        static bool HitBox(BoxCollider box, Ray ray, out float distance)
        {
            distance = 0f;
            Transform t = box.transform;
            Vector3 s = t.lossyScale;
            Quaternion inv = Quaternion.Inverse(t.rotation);
            Vector3 o = inv * (ray.origin - t.position);
            Vector3 dir = inv * ray.direction;
            float[] origin = { o.x / s.x, o.y / s.y, o.z / s.z };
            float[] d = { dir.x / s.x, dir.y / s.y, dir.z / s.z };
            float[] half = { box.size.x * 0.5f, box.size.y * 0.5f, box.size.z * 0.5f };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0f)
                {
                    if (origin[i] < -half[i] || origin[i] > half[i]) return false;
                    continue;
                }
                float t1 = (-half[i] - origin[i]) / d[i];
                float t2 = (half[i] - origin[i]) / d[i];
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > near) near = t1;
                if (t2 < far) far = t2;
                if (near > far) return false;
            }
            distance = near;
            return near >= 0f;
        }
    }
}
