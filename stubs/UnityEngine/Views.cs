// Plain stand-in for Unity's prefab assets: reads a plain view file into an asset GameObject tree.
// One object a line, two spaces of indent a level: `[-]Name [Component, ...] key=value ...`
// (`-` starts it inactive; keys tag, layer, position=x,y,z, scale=x,y,z, Component.field=value;
// a GameObject field takes a path from the root).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    internal static class Views
    {
        static Assembly s_Game;
        static Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        public static GameObject Load(string file)
        {
            List<GameObject> parents = new List<GameObject>();
            List<KeyValuePair<string, Action<GameObject>>> links = new List<KeyValuePair<string, Action<GameObject>>>();
            GameObject root = null;
            int number = 0;
            Host.LoadingAsset = true;
            try
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    number++;
                    if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                    int level = (line.Length - line.TrimStart(' ').Length) / 2;
                    GameObject go = Create(line.Trim());
                    if (level > 0)
                    {
                        go.transform.parent = parents[level - 1].transform;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localRotation = Quaternion.identity;
                        go.transform.localScale = Vector3.one;
                    }
                    else root = go;
                    if (parents.Count > level) parents.RemoveRange(level, parents.Count - level);
                    parents.Add(go);
                    Apply(go, line.Trim(), links, file + ":" + number);
                }
                foreach (KeyValuePair<string, Action<GameObject>> link in links)
                {
                    Transform t = root.transform.Find(link.Key);
                    if (t == null) throw new FormatException(file + ": no object " + link.Key);
                    link.Value(t.gameObject);
                }
            }
            finally
            {
                Host.LoadingAsset = false;
            }
            return root;
        }

        // Splits on spaces outside brackets.
        static List<string> Tokens(string line)
        {
            List<string> tokens = new List<string>();
            string current = "";
            bool bracket = false;
            foreach (char c in line)
            {
                if (c == '[') bracket = true;
                else if (c == ']') bracket = false;
                if (c == ' ' && !bracket)
                {
                    if (current.Length > 0) tokens.Add(current);
                    current = "";
                }
                else current += c;
            }
            if (current.Length > 0) tokens.Add(current);
            return tokens;
        }

        static GameObject Create(string line)
        {
            bool inactive = line.StartsWith("-");
            GameObject go = new GameObject(Tokens(inactive ? line.Substring(1) : line)[0]);
            if (inactive) go.SetActive(false);
            return go;
        }

        static void Apply(GameObject go, string line, List<KeyValuePair<string, Action<GameObject>>> links, string where)
        {
            Dictionary<string, Component> components = new Dictionary<string, Component>();
            foreach (string token in Tokens(line))
            {
                if (token.StartsWith("["))
                {
                    foreach (string typeName in token.Trim('[', ']').Split(','))
                    {
                        if (typeName.Trim().Length == 0) continue;
                        Type type = FindType(typeName.Trim());
                        if (type == null) throw new FormatException(where + ": no component " + typeName.Trim());
                        components[type.Name] = go.AddComponent(type);
                    }
                    continue;
                }
                int eq = token.IndexOf('=');
                if (eq < 0) continue;
                string key = token.Substring(0, eq), value = token.Substring(eq + 1);
                if (key == "tag") go.tag = value;
                else if (key == "layer") go.layer = int.Parse(value);
                else if (key == "position") go.transform.localPosition = (Vector3)Convert(value, typeof(Vector3));
                else if (key == "scale") go.transform.localScale = (Vector3)Convert(value, typeof(Vector3));
                else
                {
                    int dot = key.LastIndexOf('.');
                    Component c;
                    if (dot < 0 || !components.TryGetValue(key.Substring(0, dot), out c))
                        throw new FormatException(where + ": unknown key " + key);
                    Set(c, key.Substring(dot + 1), value, links, where);
                }
            }
        }

        static void Set(Component c, string member, string value, List<KeyValuePair<string, Action<GameObject>>> links, string where)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(member, all);
                PropertyInfo p = f == null ? t.GetProperty(member, all) : null;
                if (f == null && (p == null || !p.CanWrite)) continue;
                Type type = f != null ? f.FieldType : p.PropertyType;
                Action<object> assign = delegate(object v) { if (f != null) f.SetValue(c, v); else p.SetValue(c, v, null); };
                if (type == typeof(GameObject))
                    links.Add(new KeyValuePair<string, Action<GameObject>>(value, delegate(GameObject go) { assign(go); }));
                else
                    assign(Convert(value, type));
                return;
            }
            throw new FormatException(where + ": " + c.GetType().Name + " has no field " + member);
        }

        static object Convert(string value, Type type)
        {
            if (type == typeof(string)) return value;
            if (type.IsEnum) return Enum.Parse(type, value);
            if (type == typeof(Vector3))
            {
                string[] v = value.Split(',');
                return new Vector3(float.Parse(v[0], CultureInfo.InvariantCulture), float.Parse(v[1], CultureInfo.InvariantCulture),
                    float.Parse(v[2], CultureInfo.InvariantCulture));
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        // A component type by name: the game's assembly first, then this stand-in.
        static Type FindType(string name)
        {
            Type found;
            if (s_Types.TryGetValue(name, out found)) return found;
            if (s_Game == null) s_Game = Assembly.Load("Dvrplayer");
            foreach (Assembly a in new Assembly[] { s_Game, typeof(Component).Assembly })
                foreach (Type t in a.GetTypes())
                    if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return s_Types[name] = t;
            return null;
        }
    }
}
