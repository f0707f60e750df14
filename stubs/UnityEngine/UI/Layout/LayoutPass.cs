// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine.UI
{
    // The layout pass (frame step 7, ForceRebuildLayoutImmediate, ForceUpdateCanvases): per axis,
    // element inputs bottom-up, then controllers top-down (self controllers first on each object).
    internal static class LayoutPass
    {
        private sealed class Node
        {
            internal GameObject GameObject;
            internal readonly List<Component> Elements = new List<Component>();
            internal readonly List<Component> Controllers = new List<Component>();
            internal readonly List<Node> Children = new List<Node>();
        }

        private static int _depth;

        // Components per object of the subtree being worked on (null outside a pass).
        private static Dictionary<GameObject, List<Component>> _components;

        internal static bool IsRunning => _depth > 0;

        internal static void Run()
        {
            List<GameObject> roots = new List<GameObject>(Engine.Roots);
            foreach (GameObject root in roots)
            {
                if (root != null && root.activeSelf)
                {
                    RunFrom(root.transform);
                }
            }
        }

        internal static void Run(RectTransform root)
        {
            RunFrom(root);
        }

        private static void RunFrom(Transform root)
        {
            if (root == null || !root.gameObject.activeInHierarchy) return;
            Dictionary<GameObject, List<Component>> saved = _components;
            _components = Collect(root);
            _depth++;
            try
            {
                Node node = Build(root);
                for (int axis = 0; axis < 2; axis++)
                {
                    CalculateInputs(node, axis);
                    SetLayout(node, axis);
                }
            }
            finally
            {
                _depth--;
                _components = saved;
            }
        }

        // Inputs of rect's subtree on one axis, computed now; nothing is moved.
        internal static void Measure(RectTransform rect, int axis, out float min, out float preferred, out float flexible)
        {
            min = 0;
            preferred = 0;
            flexible = 0;
            if (rect == null || !rect.gameObject.activeInHierarchy) return;
            Dictionary<GameObject, List<Component>> saved = _components;
            _components = Collect(rect);
            try
            {
                CalculateInputs(Build(rect), axis);
                GetInputs(rect.gameObject, axis, out min, out preferred, out flexible);
            }
            finally
            {
                _components = saved;
            }
        }

        // An object's (min, preferred, flexible) from its enabled layout elements: the layout group
        // if any, else the others (Text, Image); then higher-priority elements (LayoutElement)
        // override each value they set (>= 0). preferred is at least min.
        internal static void GetInputs(GameObject go, int axis, out float min, out float preferred, out float flexible)
        {
            min = 0;
            preferred = 0;
            flexible = 0;
            if (go == null) return;
            List<Component> components = ComponentsOf(go);

            ILayoutElement group = null;
            foreach (Component c in components)
            {
                if (c is LayoutGroup g && IsOn(c))
                {
                    group = g;
                    break;
                }
            }

            List<ILayoutElement> overriders = null;
            foreach (Component c in components)
            {
                if (!(c is ILayoutElement e) || !IsOn(c)) continue;
                if (e.layoutPriority > 0)
                {
                    if (overriders == null) overriders = new List<ILayoutElement>();
                    overriders.Add(e);
                    continue;
                }
                if (group != null && !ReferenceEquals(e, group)) continue;
                min = Math.Max(min, MinOf(e, axis));
                preferred = Math.Max(preferred, PreferredOf(e, axis));
                flexible = Math.Max(flexible, FlexibleOf(e, axis));
            }

            if (overriders != null)
            {
                overriders.Sort((a, b) => a.layoutPriority.CompareTo(b.layoutPriority));
                foreach (ILayoutElement e in overriders)
                {
                    float v = MinOf(e, axis);
                    if (v >= 0) min = v;
                    v = PreferredOf(e, axis);
                    if (v >= 0) preferred = v;
                    v = FlexibleOf(e, axis);
                    if (v >= 0) flexible = v;
                }
            }

            preferred = Math.Max(min, preferred);
        }

        internal static bool IsIgnored(GameObject go)
        {
            foreach (Component c in ComponentsOf(go))
            {
                if (c is ILayoutIgnorer ignorer && IsOn(c) && ignorer.ignoreLayout) return true;
            }
            return false;
        }

        private static float MinOf(ILayoutElement e, int axis) => axis == 0 ? e.minWidth : e.minHeight;
        private static float PreferredOf(ILayoutElement e, int axis) => axis == 0 ? e.preferredWidth : e.preferredHeight;
        private static float FlexibleOf(ILayoutElement e, int axis) => axis == 0 ? e.flexibleWidth : e.flexibleHeight;

        private static bool IsOn(Component c)
        {
            if (c == null) return false;
            return !(c is Behaviour b) || b.enabled;
        }

        private static Dictionary<GameObject, List<Component>> Collect(Transform root)
        {
            var map = new Dictionary<GameObject, List<Component>>(ReferenceEqualityComparer.Instance);
            foreach (Component c in root.GetComponentsInChildren<Component>(true))
            {
                if (c == null) continue;
                GameObject go = c.gameObject;
                if (!map.TryGetValue(go, out List<Component> list))
                {
                    list = new List<Component>();
                    map.Add(go, list);
                }
                list.Add(c);
            }
            return map;
        }

        private static List<Component> ComponentsOf(GameObject go)
        {
            if (_components != null && _components.TryGetValue(go, out List<Component> cached)) return cached;
            List<Component> list = new List<Component>();
            foreach (Component c in go.transform.GetComponentsInChildren<Component>(true))
            {
                if (c != null && ReferenceEquals(c.gameObject, go)) list.Add(c);
            }
            if (_components != null) _components[go] = list;
            return list;
        }

        private static Node Build(Transform t)
        {
            Node node = new Node { GameObject = t.gameObject };
            List<Component> components = ComponentsOf(node.GameObject);
            foreach (Component c in components)
            {
                if (c is ILayoutElement) node.Elements.Add(c);
                if (c is ILayoutSelfController) node.Controllers.Add(c);
            }
            foreach (Component c in components)
            {
                if (c is ILayoutController && !(c is ILayoutSelfController)) node.Controllers.Add(c);
            }
            // Unity's rebuilder stops descending below an object that has no layout components of
            // the kind being run. Here the whole subtree is built and visited.
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                if (child != null && child.gameObject.activeSelf)
                {
                    node.Children.Add(Build(child));
                }
            }
            return node;
        }

        private static void CalculateInputs(Node node, int axis)
        {
            foreach (Node child in node.Children)
            {
                CalculateInputs(child, axis);
            }
            if (node.GameObject == null) return;
            foreach (Component c in node.Elements)
            {
                if (!IsOn(c)) continue;
                ILayoutElement e = (ILayoutElement)c;
                if (axis == 0) e.CalculateLayoutInputHorizontal();
                else e.CalculateLayoutInputVertical();
            }
        }

        private static void SetLayout(Node node, int axis)
        {
            if (node.GameObject == null || !node.GameObject.activeInHierarchy) return;
            foreach (Component c in node.Controllers)
            {
                if (!IsOn(c)) continue;
                ILayoutController controller = (ILayoutController)c;
                if (axis == 0) controller.SetLayoutHorizontal();
                else controller.SetLayoutVertical();
            }
            foreach (Node child in node.Children)
            {
                SetLayout(child, axis);
            }
        }
    }
}
