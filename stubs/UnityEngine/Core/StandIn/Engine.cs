// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    // The host loop and the host settings a console host drives instead of the Unity player.
    public static class Engine
    {
        private const int WaitNextFrame = 0, WaitSeconds = 1, WaitEndOfFrame = 2;

        private static readonly List<GameObject> All = new List<GameObject>();
        private static readonly List<Object> PendingDestroy = new List<Object>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly bool[] PendingDown = new bool[Input.Buttons];
        private static readonly bool[] PendingUp = new bool[Input.Buttons];
        private static float _pendingWheel;
        private static string _pendingText = string.Empty;
        private static readonly HashSet<KeyCode> PendingKeys = new HashSet<KeyCode>();
        private static double _time;
        private static int _frame;

        public static int ScreenWidth = 1920;
        public static int ScreenHeight = 1080;
        public static Func<int, int, Color> ScreenPixels = DefaultPixels;
        public static string[] MicrophoneDevices = new string[0];
        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "UnityStandIn", "persistentData");

        private static Color DefaultPixels(int x, int y) => new Color(0f, 0f, 0f, 1f);

        // Live root GameObjects in creation order.
        internal static IReadOnlyList<GameObject> Roots => All.FindAll(go => ReferenceEquals(go._transform._parent, null));

        internal static void Register(GameObject go) => All.Add(go);

        public static void SetMousePosition(Vector2 position) => Input.mousePosition = new Vector3(position.x, position.y, 0f);

        public static void PressMouse(int button) => PendingDown[button] = true;

        public static void ReleaseMouse(int button) => PendingUp[button] = true;

        public static void ScrollWheel(float delta) => _pendingWheel += delta;

        // Typed chars ('\b' for a backspace) for the next frame's Input.inputString.
        public static void TypeText(string text) => _pendingText += text;

        public static void PressKey(KeyCode key) => PendingKeys.Add(key);

        public static void RunFrames(int n, float dt = 1f / 60f)
        {
            while (n-- > 0)
            {
                Tick(dt);
            }
        }

        public static void Tick(float dt)
        {
            _frame++;
            _time += dt;
            Time.time = (float)_time;
            // dt is used as given, while Unity caps Time.deltaTime at Time.maximumDeltaTime.
            Time.deltaTime = dt;
            for (int i = 0; i < Input.Buttons; i++)
            {
                Input.Down[i] = PendingDown[i];
                Input.Up[i] = PendingUp[i];
                PendingDown[i] = PendingUp[i] = false;
            }
            Input.Wheel = _pendingWheel;
            _pendingWheel = 0f;
            Input.inputString = _pendingText;
            _pendingText = string.Empty;
            Input.KeysDown.Clear();
            Input.KeysDown.UnionWith(PendingKeys);
            PendingKeys.Clear();
            foreach (var b in ActiveBehaviours())
            {
                if (!b._engineStarted && b._engineAwoken && Runnable(b))
                {
                    b._engineStarted = true;
                    // Send discards the method's return value, so a Start that returns IEnumerator
                    // only builds its iterator and none of its body runs. Unity runs such a Start
                    // as a coroutine.
                    Send(b, "Start");
                }
            }
            // This loop sends only Start, Update and LateUpdate. Unity also sends FixedUpdate on
            // its fixed time step, which is never called here.
            SendToStarted("Update");
            foreach (var co in Coroutines.ToArray())
            {
                if (!co.Done && co.Frame < _frame && (co.Kind == WaitNextFrame || (co.Kind == WaitSeconds && _time >= co.ResumeAt)))
                {
                    Step(co);
                }
            }
            SendToStarted("LateUpdate");
            while (PendingDestroy.Count > 0)
            {
                var batch = PendingDestroy.ToArray();
                PendingDestroy.Clear();
                Array.ForEach(batch, DestroyNow);
            }
            ForceUpdateCanvases();
            foreach (var co in Coroutines.ToArray())
            {
                if (!co.Done && co.Kind == WaitEndOfFrame)
                {
                    Step(co);
                }
            }
        }

        public static void ForceUpdateCanvases()
        {
            UnityEngine.UI.LayoutPass.Run();
            UnityEngine.UI.GraphicRegistry.RebuildAll();
        }

        // Drops every live object and all loop state; host settings go back to their defaults.
        public static void Reset()
        {
            Roots.ToList().ForEach(DestroyNow);
            All.Clear();
            PendingDestroy.Clear();
            Coroutines.ForEach(co => co.Done = true);
            Coroutines.Clear();
            _time = 0;
            _frame = 0;
            Time.time = Time.deltaTime = 0f;
            foreach (var flags in new[] { PendingDown, PendingUp, Input.Down, Input.Up })
            {
                Array.Clear(flags, 0, flags.Length);
            }
            _pendingWheel = Input.Wheel = 0f;
            _pendingText = Input.inputString = string.Empty;
            PendingKeys.Clear();
            Input.KeysDown.Clear();
            Input.mousePosition = new Vector3(0f, 0f, 0f);
            ScreenWidth = 1920;
            ScreenHeight = 1080;
            ScreenPixels = DefaultPixels;
            MicrophoneDevices = new string[0];
            Platform = RuntimePlatform.LinuxPlayer;
            Microphone.Reset();
            Pointer.Reset();
        }

        // Behaviours of active objects: roots in creation order, depth-first, components in order.
        private static List<Behaviour> ActiveBehaviours()
        {
            var list = new List<Behaviour>();
            Roots.ToList().ForEach(root => CollectActive(root._transform, list));
            return list;
        }

        private static void CollectActive(Transform t, List<Behaviour> list)
        {
            if (!t._engineGo._activeSelf)
            {
                return;
            }
            list.AddRange(t._engineGo._components.OfType<Behaviour>());
            t._children.ForEach(child => CollectActive(child, list));
        }

        private static bool Runnable(Behaviour b) => !b.IsDead && b.enabled && b._engineGo.activeInHierarchy;

        private static void SendToStarted(string message)
        {
            foreach (var b in ActiveBehaviours())
            {
                if (b._engineStarted && Runnable(b))
                {
                    Send(b, message);
                }
            }
        }

        // The first parameterless method of that name from the concrete type up, non-public included.
        internal static void Send(Component c, string message)
        {
            var type = c.GetType();
            if (!Messages.TryGetValue((type, message), out var method))
            {
                method = FindMessage(type, message);
                Messages[(type, message)] = method;
            }
            try
            {
                method?.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException ?? e);
            }
        }

        private static MethodInfo FindMessage(Type type, string message)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(flags))
                {
                    if (m.Name == message && m.GetParameters().Length == 0 && !m.ContainsGenericParameters)
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        internal static void NotifyDimensionsChanged(GameObject go)
        {
            foreach (var c in go._components.ToArray())
            {
                if (c is Behaviour b && b._engineEnabled && !b._engineDestroying && !b.IsDead)
                {
                    Send(b, "OnRectTransformDimensionsChange");
                }
            }
        }

        // Activation: depth-first, parent before children, components in order.
        internal static void RefreshTree(GameObject go)
        {
            Array.ForEach(go._components.ToArray(), Refresh);
            foreach (var child in go._transform._children.ToArray())
            {
                if (ReferenceEquals(child._parent, go._transform))
                {
                    RefreshTree(child._engineGo);
                }
            }
        }

        // Brings one component in line with its object: Awake once when first active, then OnEnable or
        // OnDisable as (activeInHierarchy && enabled) changes; deactivation stops its coroutines.
        internal static void Refresh(Component c)
        {
            if (c.IsDead || c._engineDestroying || c._engineGo._engineDestroying)
            {
                return;
            }
            var go = c._engineGo;
            if (!c._engineAwoken && go.activeInHierarchy)
            {
                c._engineAwoken = true;
                Send(c, "Awake");
                if (c.IsDead || c._engineDestroying)
                {
                    return;
                }
            }
            if (!(c is Behaviour b))
            {
                return;
            }
            bool active = go.activeInHierarchy;
            bool want = active && b.enabled;
            if (want != b._engineEnabled)
            {
                b._engineEnabled = want;
                Send(b, want ? "OnEnable" : "OnDisable");
            }
            if (!active && b is MonoBehaviour mb)
            {
                StopAllCoroutines(mb);
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !obj.IsDead && !PendingDestroy.Contains(obj))
            {
                PendingDestroy.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.IsDead)
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Transform)
            {
                Debug.LogWarning("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                if (c._engineDestroying || c._engineGo._engineDestroying)
                {
                    return;
                }
                c._engineDestroying = true;
                Teardown(c);
                c._engineGo._components.Remove(c);
                c._engineDestroyed = true;
            }
            else
            {
                obj._engineDestroyed = true;
            }
        }

        // OnDisable/OnDestroy over the subtree, then detached at once.
        private static void DestroyGameObject(GameObject go)
        {
            if (go._engineDestroying)
            {
                return;
            }
            var tree = new List<GameObject>();
            CollectTree(go, tree);
            tree.ForEach(g => g._engineDestroying = true);
            foreach (var g in tree)
            {
                Array.ForEach(g._components.ToArray(), Teardown);
            }
            go._transform._parent?._children.Remove(go._transform);
            go._transform._parent = null;
            foreach (var g in tree)
            {
                g._engineDestroyed = true;
                g._components.ForEach(c => c._engineDestroyed = true);
            }
            All.RemoveAll(g => g._engineDestroyed);
        }

        private static void CollectTree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            go._transform._children.ForEach(child => CollectTree(child._engineGo, tree));
        }

        private static void Teardown(Component c)
        {
            if (c is Behaviour b && b._engineEnabled)
            {
                b._engineEnabled = false;
                Send(b, "OnDisable");
            }
            if (c is MonoBehaviour mb)
            {
                StopAllCoroutines(mb);
            }
            if (c._engineAwoken)
            {
                Send(c, "OnDestroy");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.IsDead || !owner._engineGo.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { Owner = owner, Routine = routine };
            Coroutines.Add(co);
            Step(co);
            return co;
        }

        // Runs to the next yield: null = next frame, WaitForSeconds = first frame with time >= now + t,
        // WaitForEndOfFrame = after the graphic rebuild.
        private static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (co.Done)
            {
                return;
            }
            if (!more)
            {
                Stop(co);
                return;
            }
            var current = co.Routine.Current;
            co.Frame = _frame;
            co.Kind = current is WaitForSeconds ? WaitSeconds : current is WaitForEndOfFrame ? WaitEndOfFrame : WaitNextFrame;
            co.ResumeAt = current is WaitForSeconds w ? _time + w.Seconds : 0;
        }

        private static void Stop(Coroutine co)
        {
            co.Done = true;
            Coroutines.Remove(co);
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutines.FindAll(co => ReferenceEquals(co.Owner, owner) && ReferenceEquals(co.Routine, routine)).ForEach(Stop);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            Coroutines.FindAll(co => ReferenceEquals(co.Owner, owner)).ForEach(Stop);
        }
    }
}
