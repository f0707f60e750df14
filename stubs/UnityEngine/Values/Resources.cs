// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // The repository holds no art: sprites are host-registered or blank placeholders, one instance per path.
    public static class Resources
    {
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
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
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
