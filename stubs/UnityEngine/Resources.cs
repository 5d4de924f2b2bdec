// Plain stand-in for Unity's UnityEngine.Resources: views, TextAssets and blank art from the Resources folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        string m_Text;

        internal TextAsset(string text)
        {
            m_Text = text;
        }

        public string text { get { return m_Text; } }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;

        public Object asset { get { return m_Asset; } }
    }

    public static class Resources
    {
        // Loaded assets by type and path, so a second load returns the same object, as in Unity.
        internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(Host.ResourcesPath, path);
            bool view = (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject)) && File.Exists(file + ".prefab");
            string key = (view ? "GameObject" : systemTypeInstance.Name) + ":" + path;
            Object obj;
            if (loaded.TryGetValue(key, out obj) && obj != null) return obj;
            obj = view ? Views.Load(file + ".prefab") : Find(file, systemTypeInstance);
            if (obj != null) loaded[key] = obj;
            return obj;
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest request = new ResourceRequest();
            // Loads at once and synchronously here, where Unity loads in the background.
            request.m_Asset = Load(path, type);
            return request;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (string key in new List<string>(loaded.Keys))
                if (ReferenceEquals(loaded[key], assetToUnload)) loaded.Remove(key);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Frees nothing here; Unity unloads every asset that is no longer referenced.
            return new AsyncOperation();
        }

        // The file whose name without extension is the last part of the path: a TextAsset of its text,
        // or a blank art object named after it.
        static Object Find(string file, Type type)
        {
            if (type == typeof(GameObject)) return null;
            string dir = Path.GetDirectoryName(file), stem = Path.GetFileName(file);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir))
            {
                string ext = Path.GetExtension(f).ToLowerInvariant();
                if (Path.GetFileNameWithoutExtension(f) != stem || ext == ".prefab" || ext == ".meta") continue;
                if (type == typeof(Object)) type = ext == ".mp3" || ext == ".wav" || ext == ".ogg" ? typeof(AudioClip)
                    : ext == ".txt" || ext == ".xml" || ext == ".json" || ext == ".bytes" ? typeof(TextAsset) : typeof(Texture2D);
                Object obj;
                if (type == typeof(TextAsset)) obj = new TextAsset(File.ReadAllText(f));
                else if (type == typeof(Texture2D)) obj = new Texture2D(1, 1);
                else obj = (Object)Activator.CreateInstance(type, true);
                obj.name = stem;
                return obj;
            }
            return null;
        }
    }
}
