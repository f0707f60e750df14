// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> _components = new List<Component>();
        [NonSerialized] internal Transform _transform;
        [NonSerialized] internal bool _activeSelf = true;
        [NonSerialized] internal bool _engineDestroying;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name) => Array.ForEach(components, t => AddComponent(t));

        // Bare object for the cloner: no transform, not registered.
        internal GameObject(string name, bool bare) => this.name = name;

        public Transform transform => _transform;

        public GameObject gameObject => this;

        /// <summary>
        /// Any int is stored here. Unity accepts only layers 0 to 31 and logs an error for any
        /// other value.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                if (!_activeSelf || _engineDestroyed)
                {
                    return false;
                }
                var p = _transform?._parent;
                return ReferenceEquals(p, null) || p._engineGo.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            // On a destroyed object this returns silently, unlike Unity, which throws a
            // MissingReferenceException when a destroyed GameObject is used.
            if (_activeSelf == value || _engineDestroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (activeInHierarchy != was)
            {
                Engine.RefreshTree(this);
            }
        }

        internal void Attach(Component c)
        {
            c._engineGo = this;
            _components.Add(c);
            if (c is Transform t && _transform == null)
            {
                _transform = t;
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // DisallowMultipleComponent, RectTransform conversion, RequireComponent, construct, attach, Awake/OnEnable.
        public Component AddComponent(Type type)
        {
            // On a destroyed object this returns null, unlike Unity, which throws a
            // MissingReferenceException when a destroyed GameObject is used.
            if (_engineDestroyed || _engineDestroying || type == null)
            {
                return null;
            }
            if (typeof(RectTransform).IsAssignableFrom(type))
            {
                return ConvertToRect();
            }
            if (typeof(Transform).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogWarning("Can't add component '" + type.Name + "' to " + name + ".");
                return null;
            }
            for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                var existing = t.IsDefined(typeof(DisallowMultipleComponent), false) ? FindComponent(t) : null;
                if (existing != null)
                {
                    Debug.LogWarning("Can't add '" + type.Name + "' to " + name + " because a '" + existing.GetType().Name
                        + "' is already added to the game object, and it disallows multiple components of its kind.");
                    return null;
                }
            }
            var required = RequiredTypes(type);
            if (NeedsRect(type, required))
            {
                ConvertToRect();
            }
            foreach (var req in required)
            {
                if (!typeof(Transform).IsAssignableFrom(req) && !req.IsAssignableFrom(type) && FindComponent(req) == null)
                {
                    AddComponent(req);
                }
            }
            if (_engineDestroyed)
            {
                return null;
            }
            Component comp = null;
            try
            {
                comp = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            Cloner.FillNullEvents(comp);
            Attach(comp);
            Engine.Refresh(comp);
            return comp;
        }

        private static List<Type> RequiredTypes(Type type)
        {
            var list = new List<Type>();
            for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (var a in t.GetCustomAttributes(typeof(RequireComponent), false))
                {
                    foreach (var f in a.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (f.FieldType == typeof(Type) && f.GetValue(a) is Type req && !list.Contains(req))
                        {
                            list.Add(req);
                        }
                    }
                }
            }
            return list;
        }

        private static bool NeedsRect(Type type, List<Type> required)
        {
            if (typeof(Canvas).IsAssignableFrom(type) || type.Namespace == "UnityEngine.EventSystems"
                || required.Exists(r => typeof(RectTransform).IsAssignableFrom(r)))
            {
                return true;
            }
            for (var t = type; t != null; t = t.BaseType)
            {
                if (t.Namespace == "UnityEngine.UI")
                {
                    return true;
                }
            }
            return false;
        }

        // Replaces the plain Transform: same parent, sibling index, children and local pose.
        internal RectTransform ConvertToRect()
        {
            if (_transform is RectTransform existing)
            {
                return existing;
            }
            var old = _transform;
            var rt = new RectTransform();
            rt._engineGo = this;
            rt._parent = old._parent;
            if (!ReferenceEquals(old._parent, null))
            {
                var siblings = old._parent._children;
                siblings[siblings.IndexOf(old)] = rt;
            }
            rt._children.AddRange(old._children);
            old._children.Clear();
            rt._children.ForEach(c => c._parent = rt);
            rt._localRotation = old._localRotation;
            rt._localScale = old._localScale;
            rt.localPosition = old.localPosition;
            _components[_components.IndexOf(old)] = rt;
            _transform = rt;
            old._engineDestroyed = true;
            rt.SyncSize();
            foreach (var child in rt._children)
            {
                (child as RectTransform)?.CheckSize();
            }
            return rt;
        }

        internal Component FindComponent(Type type) => _components.Find(type.IsInstanceOfType);

        public T GetComponent<T>() => _components.Find(c => c is T) is T found ? found : default(T);

        public T[] GetComponents<T>() => _components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                Collect(_transform, includeInactive, list, true);
            }
            return list.Count > 0 ? list[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                Collect(_transform, includeInactive, list, false);
            }
            return list.ToArray();
        }

        // Self first, then depth-first in sibling order.
        private static bool Collect<T>(Transform t, bool includeInactive, List<T> list, bool firstOnly)
        {
            foreach (var c in t._engineGo._components)
            {
                if (c is T item)
                {
                    list.Add(item);
                    if (firstOnly)
                    {
                        return true;
                    }
                }
            }
            foreach (var child in t._children)
            {
                if ((includeInactive || child._engineGo._activeSelf) && Collect(child, includeInactive, list, firstOnly))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The walk checks every ancestor whatever its active state, unlike Unity, whose
        /// parameterless GetComponentInParent skips inactive game objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = _transform; !ReferenceEquals(t, null); t = t._parent)
            {
                if (t._engineGo._components.Find(c => c is T) is T found)
                {
                    return found;
                }
            }
            return default(T);
        }
    }
}
