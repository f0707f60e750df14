// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    // The repository holds no art: sprites are host-registered or blank placeholders, one instance per path.
    // A GameObject comes from the project's prefab file "<path>.prefab" in a Resources folder copied to the
    // output (see LoadPrefab), built once into an object tree that is not in the scene.
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<string, Sprite> Placeholders = new Dictionary<string, Sprite>();
        private static readonly List<string> PlaceholderOrder = new List<string>();
        internal static readonly Dictionary<string, Sprite> Registered = new Dictionary<string, Sprite>();
        internal static readonly List<string> RegisteredOrder = new List<string>();
        private static Font _arial;

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(Sprite))
            {
                return (T)(Object)LoadSprite(path);
            }
            if (typeof(T) == typeof(GameObject))
            {
                return (T)(Object)LoadPrefab(path);
            }
            // Any type other than Sprite or GameObject gives null in this stub. Unity loads an
            // asset of any type found at the path under a Resources folder.
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            // In this stub only types that a Sprite can be assigned to, such as Sprite or Object,
            // find anything; every other type gives an empty array. Unity returns every asset of
            // the requested type under the folder.
            if (!typeof(T).IsAssignableFrom(typeof(Sprite)))
            {
                return new T[0];
            }
            string dir = Normalize(path);
            var found = new List<T>();
            var seen = new HashSet<string>();
            foreach (string key in RegisteredOrder)
            {
                if (IsUnder(key, dir) && seen.Add(key))
                {
                    found.Add((T)(Object)Registered[key]);
                }
            }
            foreach (string key in PlaceholderOrder)
            {
                if (IsUnder(key, dir) && seen.Add(key))
                {
                    found.Add((T)(Object)Placeholders[key]);
                }
            }
            return found.ToArray();
        }

        public static T GetBuiltinResource<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(Font) && path == "Arial.ttf")
            {
                return (T)(Object)BuiltinArial;
            }
            return null;
        }

        /// <summary>
        /// Does nothing in this stub. Unity's version frees assets that nothing references and
        /// returns an AsyncOperation to wait on.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }

        internal static Font BuiltinArial
        {
            get
            {
                if (_arial == null)
                {
                    _arial = new Font("Arial");
                }
                return _arial;
            }
        }

        private static Sprite LoadSprite(string path)
        {
            if (path == null)
            {
                return null;
            }
            string key = Normalize(path);
            if (Registered.TryGetValue(key, out Sprite registered))
            {
                return registered;
            }
            // For a path with no registered sprite, this stub creates and caches a blank 20 x 20
            // placeholder sprite named after the last path segment. Unity returns null when no
            // sprite exists at the path.
            if (!Placeholders.TryGetValue(key, out Sprite sprite))
            {
                var texture = new Texture2D(20, 20);
                sprite = Sprite.Create(texture, new Rect(0f, 0f, 20f, 20f), new Vector2(0.5f, 0.5f));
                int slash = key.LastIndexOf('/');
                sprite.name = slash >= 0 ? key.Substring(slash + 1) : key;
                texture.name = sprite.name;
                Placeholders.Add(key, sprite);
                PlaceholderOrder.Add(key);
            }
            return sprite;
        }

        private static GameObject LoadPrefab(string path)
        {
            string key = Normalize(path);
            if (Prefabs.TryGetValue(key, out GameObject prefab))
            {
                return prefab;
            }
            foreach (string dir in Directory.EnumerateDirectories(AppContext.BaseDirectory, "Resources", SearchOption.AllDirectories))
            {
                string file = Path.Combine(dir, key + ".prefab");
                if (File.Exists(file))
                {
                    prefab = BuildPrefab(Path.GetFileNameWithoutExtension(file), File.ReadAllLines(file));
                    Prefabs.Add(key, prefab);
                    return prefab;
                }
            }
            return null;
        }

        // Lines "path: Type Type(member=value; ...)", "." being the root (the file's own header tells the
        // format). Objects and components first, members once every object exists; the root stays inactive
        // meanwhile, so no message is sent, and is never registered with the engine.
        private static GameObject BuildPrefab(string name, string[] lines)
        {
            var root = NewObject(name, null);
            root._activeSelf = false;
            var members = new List<(object target, Transform at, string member, string value)>();
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == '#')
                {
                    continue;
                }
                int colon = line.IndexOf(':');
                string path = line.Substring(0, colon).Trim();
                int slash = path.LastIndexOf('/');
                var go = path == "." ? root
                    : NewObject(path.Substring(slash + 1), slash < 0 ? root._transform : root._transform.Find(path.Substring(0, slash)));
                string rest = line.Substring(colon + 1);
                for (int i = 0; i < rest.Length; i++)
                {
                    if (char.IsWhiteSpace(rest[i]))
                    {
                        continue;
                    }
                    int start = i;
                    while (i < rest.Length && !char.IsWhiteSpace(rest[i]) && rest[i] != '(')
                    {
                        i++;
                    }
                    string type = rest.Substring(start, i - start);
                    object target = type == "GameObject" ? go : type == "RectTransform" ? go._transform : go.AddComponent(ComponentType(type));
                    if (i < rest.Length && rest[i] == '(')
                    {
                        int close = rest.IndexOf(')', i);
                        foreach (string pair in rest.Substring(i + 1, close - i - 1).Split(';'))
                        {
                            int eq = pair.IndexOf('=');
                            members.Add((target, go._transform, pair.Substring(0, eq).Trim(), pair.Substring(eq + 1).Trim()));
                        }
                        i = close;
                    }
                }
            }
            foreach (var m in members)
            {
                if (m.target is GameObject go)
                {
                    go._activeSelf = bool.Parse(m.value);
                    continue;
                }
                var property = m.target.GetType().GetProperty(m.member);
                var field = property == null ? m.target.GetType().GetField(m.member) : null;
                var type = property?.PropertyType ?? field?.FieldType ?? throw new InvalidDataException("No member " + m.member + " on " + m.target);
                object value = Value(type, m.value, m.at);
                if (property != null)
                {
                    property.SetValue(m.target, value);
                }
                else
                {
                    field.SetValue(m.target, value);
                }
            }
            root._activeSelf = true;
            return root;
        }

        private static GameObject NewObject(string name, Transform parent)
        {
            var go = new GameObject(name, true);
            go.Attach(new RectTransform());
            go._transform.SetParent(parent, false);
            return go;
        }

        // "@path": the component of that type on the object at path below at; "x y" vectors, "r g b a" colours.
        private static object Value(Type type, string text, Transform at)
        {
            if (text.StartsWith("@", StringComparison.Ordinal))
            {
                return at.Find(text.Substring(1))._engineGo.FindComponent(type);
            }
            if (type == typeof(Vector2) || type == typeof(Color))
            {
                float[] f = Array.ConvertAll(text.Split(' ', StringSplitOptions.RemoveEmptyEntries), x => float.Parse(x, CultureInfo.InvariantCulture));
                return type == typeof(Vector2) ? (object)new Vector2(f[0], f[1]) : new Color(f[0], f[1], f[2], f[3]);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        // UnityEngine and UnityEngine.UI types by their short name, the project's by their full name.
        private static Type ComponentType(string name)
        {
            var type = typeof(Object).Assembly.GetType("UnityEngine." + name) ?? typeof(Object).Assembly.GetType("UnityEngine.UI." + name);
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = type ?? assembly.GetType(name);
            }
            return type ?? throw new InvalidDataException("No component type " + name);
        }

        internal static string Normalize(string path)
        {
            return (path ?? "").Replace('\\', '/').Trim('/');
        }

        private static bool IsUnder(string key, string dir)
        {
            return dir.Length == 0 || key == dir || key.StartsWith(dir + "/", StringComparison.Ordinal);
        }
    }
}

namespace UnityEngine.StandIn
{
    public static class Assets
    {
        // The sprite Resources.Load<Sprite>(path) returns from now on; null removes the registration.
        public static void RegisterSprite(string path, Sprite sprite)
        {
            string key = Resources.Normalize(path);
            if (sprite == null)
            {
                Resources.Registered.Remove(key);
                Resources.RegisteredOrder.Remove(key);
                return;
            }
            if (!Resources.Registered.ContainsKey(key))
            {
                Resources.RegisteredOrder.Add(key);
            }
            Resources.Registered[key] = sprite;
        }
    }
}
