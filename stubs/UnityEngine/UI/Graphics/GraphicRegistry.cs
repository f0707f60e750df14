// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;

namespace UnityEngine.UI
{
    /// <summary>Enabled Graphics in registration order; frame step 8 rebuilds the dirty ones. Also the raycast over live graphics.</summary>
    internal static class GraphicRegistry
    {
        private static readonly List<Graphic> Graphics = new List<Graphic>();

        internal static void Register(Graphic graphic)
        {
            if (graphic.Registered) return;
            graphic.Registered = true;
            Graphics.Add(graphic);
        }

        internal static void Unregister(Graphic graphic)
        {
            if (!graphic.Registered) return;
            graphic.Registered = false;
            Graphics.RemoveAll(g => ReferenceEquals(g, graphic));
        }

        internal static void RebuildAll()
        {
            Graphics.RemoveAll(g => g == null);
            foreach (var graphic in Graphics.ToArray())
            {
                if (graphic != null && graphic.IsDirty && graphic.IsActive()) graphic.Rebuild();
            }
        }

        /// <summary>Hits under screenPos, topmost (last in depth-first order) first; canvas null = every root.</summary>
        internal static void Raycast(Vector2 screenPos, Canvas canvas, List<RaycastResult> results)
        {
            var roots = new List<GameObject>();
            if (canvas != null)
            {
                var top = canvas.transform;
                while (top.parent != null) top = top.parent;
                roots.Add(top.gameObject);
            }
            else
            {
                roots.AddRange(Engine.Roots);
            }

            var hits = new List<Graphic>();
            foreach (var root in roots)
            {
                if (root == null || !root.activeInHierarchy) continue;
                var filters = new Dictionary<Transform, List<ICanvasRaycastFilter>>(ReferenceEqualityComparer.Instance);
                foreach (var filter in root.GetComponentsInChildren<ICanvasRaycastFilter>())
                {
                    var component = filter as Component;
                    if (component == null) continue;
                    if (component is Behaviour behaviour && !behaviour.enabled) continue;
                    if (!filters.TryGetValue(component.transform, out var list))
                    {
                        list = new List<ICanvasRaycastFilter>();
                        filters.Add(component.transform, list);
                    }
                    list.Add(filter);
                }
                foreach (var graphic in root.GetComponentsInChildren<Graphic>())
                {
                    if (!graphic.enabled || !graphic.raycastTarget || !graphic.gameObject.activeInHierarchy) continue;
                    if (canvas != null && graphic.canvas != canvas) continue;
                    if (!Contains(graphic.rectTransform, screenPos)) continue;
                    if (!PassesFilters(graphic.transform, screenPos, filters) || !graphic.Raycast(screenPos, null)) continue;
                    hits.Add(graphic);
                }
            }

            // Stacking comes from hierarchy order alone, so the last graphic found counts as
            // topmost; Unity's GraphicRaycaster sorts hits by each Graphic's render depth instead.
            for (int i = hits.Count - 1; i >= 0; i--)
            {
                results.Add(new RaycastResult { gameObject = hits[i].gameObject });
            }
        }

        private static bool Contains(RectTransform rectTransform, Vector2 screenPos)
        {
            if (rectTransform == null) return false;
            Vector3 local = rectTransform.InverseTransformPoint(new Vector3(screenPos.x, screenPos.y, 0f));
            Rect rect = rectTransform.rect;
            return local.x >= rect.xMin && local.x < rect.xMax && local.y >= rect.yMin && local.y < rect.yMax;
        }

        private static bool PassesFilters(Transform transform, Vector2 screenPos,
            Dictionary<Transform, List<ICanvasRaycastFilter>> filters)
        {
            // Climbs all the way to the root; Unity's Graphic.Raycast stops climbing at a Canvas
            // that overrides sorting, so filters above that Canvas are not asked.
            for (var t = transform; t != null; t = t.parent)
            {
                if (!filters.TryGetValue(t, out var list)) continue;
                foreach (var filter in list)
                {
                    if (!filter.IsRaycastLocationValid(screenPos, null)) return false;
                }
            }
            return true;
        }
    }
}
