// Stand-in for the Unity engine (UnityEngine): Resources reads the plain layouts (*.txt) and the
// blank placeholder clips of the Resources folder beside the program. A layout has one line an
// object: its path from the root ('.' the root), the component types to add, then member=value
// pairs for the GameObject (layer, active), a component on that line or its Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(root, Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // Only the first file of that name is tried, so when it is not a T the result is null,
            // while Unity's Load<T> looks for an asset of type T at that path.
            return file == null ? null : Asset(file) as T;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(Asset).OfType<T>().ToArray();
        }

        static Object Asset(string file)
        {
            if (!cache.TryGetValue(file, out Object asset))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                // Any file that is not a layout becomes an empty AudioClip bearing only its name,
                // whatever the file holds.
                asset = file.EndsWith(".txt") ? Layout.Prefab(name, File.ReadAllLines(file)) : new AudioClip { name = name };
                cache[file] = asset;
            }
            return asset;
        }
    }

    static class Layout
    {
        internal static bool buildingPrefab;
        internal static bool building;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>A prefab: built outside the scene, keeping its lines for the copies.</summary>
        internal static GameObject Prefab(string name, string[] lines)
        {
            buildingPrefab = true;
            try
            {
                GameObject go = Build(name, lines);
                go.layout = lines;
                return go;
            }
            finally { buildingPrefab = false; }
        }

        /// <summary>A scene copy named "NAME(Clone)": the whole copy is built, placed, then woken.</summary>
        internal static GameObject Instantiate(GameObject prefab, Action<Transform> place)
        {
            building = true;
            GameObject go;
            try { go = Build(prefab.name + "(Clone)", prefab.layout); }
            finally { building = false; }
            place?.Invoke(go.transform);
            World.Wake(go);
            return go;
        }

        static GameObject Build(string name, string[] lines)
        {
            var root = new GameObject(name);
            foreach (string raw in lines)
            {
                string[] tokens = raw.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length == 0) continue;
                GameObject go = root;
                if (tokens[0] != ".")
                    foreach (string part in tokens[0].Split('/'))
                    {
                        Transform child = go.transform.Find(part);
                        if (child == null)
                        {
                            child = new GameObject(part).transform;
                            child.SetParent(go.transform, false);
                        }
                        go = child.gameObject;
                    }
                var line = tokens.Skip(1).Where(t => !t.Contains('=')).Select(t => go.AddComponent(TypeOf(t))).ToList<object>();
                line.Add(go.transform);
                foreach (string pair in tokens.Skip(1).Where(t => t.Contains('=')))
                {
                    string[] kv = pair.Split('=', 2);
                    if (kv[0] == "layer") go.layer = int.TryParse(kv[1], out int n) ? n : LayerMask.NameToLayer(kv[1]);
                    else if (kv[0] == "active") go.active = bool.Parse(kv[1]);
                    else Set(line, kv[0], kv[1]);
                }
            }
            return root;
        }

        static Type TypeOf(string name)
        {
            if (!types.TryGetValue(name, out Type t))
            {
                t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x))
                    ?? throw new ArgumentException("layout: no component type " + name);
                types[name] = t;
            }
            return t;
        }

        static void Set(List<object> targets, string member, string text)
        {
            foreach (object target in targets)
            {
                MemberInfo m = target.GetType().GetMember(member, BindingFlags.Public | BindingFlags.Instance).FirstOrDefault();
                if (m is FieldInfo f) { f.SetValue(target, Parse(f.FieldType, text)); return; }
                if (m is PropertyInfo p && p.CanWrite) { p.SetValue(target, Parse(p.PropertyType, text)); return; }
            }
            throw new ArgumentException("layout: no member " + member);
        }

        static object Parse(Type type, string text)
        {
            if (type == typeof(Vector3))
            {
                float[] v = text.Split(',').Select(s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                return new Vector3(v[0], v[1], v[2]);
            }
            if (type == typeof(string[])) return text.Split(',');
            if (type.IsEnum) return Enum.Parse(type, text);
            return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
