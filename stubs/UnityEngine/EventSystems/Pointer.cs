// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.StandIn
{
    /// <summary>
    /// [host] The console's event system: one mouse pointer whose state carries over between calls.
    /// Enter/Exit/Select go to the object itself; Down/Click/Scroll/drags go to the nearest object in
    /// the hierarchy (self, then ancestors) with a handler, and Up to the pressed one, as Unity's
    /// input module does; a press moves the selection (Selectable.OnPointerDown selects its object).
    /// A position left out is the centre of the object's rect in screen pixels.
    /// </summary>
    public static class Pointer
    {
        private static PointerEventData _data;
        private static GameObject _selected;
        private static bool _selecting;
        private static bool _pressed;

        /// <summary>The pointer's current event data (position, press, drag state).</summary>
        public static PointerEventData Data
        {
            get
            {
                if (_data == null) _data = new PointerEventData(null);
                return _data;
            }
        }

        public static void Reset()
        {
            _data = null;
            _selected = null;
            _selecting = false;
            _pressed = false;
        }

        /// <summary>Calls each enabled component of T on an active go; false when none.</summary>
        public static bool Execute<T>(GameObject go, Action<T> call)
        {
            if (go == null || call == null || !go.activeInHierarchy) return false;
            var handlers = new List<T>();
            foreach (var component in ComponentsOn(go))
            {
                if (component is T handler && Accepts(component)) handlers.Add(handler);
            }
            foreach (var handler in handlers)
            {
                call(handler);
            }
            return handlers.Count > 0;
        }

        /// <summary>Executes on the nearest of go and its ancestors with a handler; returns that object or null.</summary>
        public static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> call)
        {
            var target = GetHandler<T>(go);
            if (target != null) Execute(target, call);
            return target;
        }

        /// <summary>The nearest of go and its ancestors with an enabled T on an active object.</summary>
        public static GameObject GetHandler<T>(GameObject go)
        {
            if (go == null) return null;
            for (var t = go.transform; t != null; t = t.parent)
            {
                if (HasHandler<T>(t.gameObject)) return t.gameObject;
            }
            return null;
        }

        public static void Enter(GameObject go, Vector2? position = null)
        {
            var data = MoveTo(go, position);
            data.pointerEnter = go;
            Execute<IPointerEnterHandler>(go, h => h.OnPointerEnter(data));
        }

        public static void Exit(GameObject go, Vector2? position = null)
        {
            var data = MoveTo(null, position);
            Execute<IPointerExitHandler>(go, h => h.OnPointerExit(data));
            if (data.pointerEnter == go) data.pointerEnter = null;
        }

        public static PointerEventData Down(GameObject go, Vector2? position = null,
            PointerEventData.InputButton button = PointerEventData.InputButton.Left)
        {
            var data = MoveTo(go, position);
            data.button = button;
            data.eligibleForClick = true;
            data.delta = Vector2.zero;
            data.dragging = false;
            data.pressPosition = data.position;
            data.pointerPress = null;
            data.pointerPressRaycast = PressRaycast(go, data.position);
            // A press away from the selection clears it; a selectable then selects itself in OnPointerDown.
            if (GetHandler<ISelectHandler>(go) != _selected) Select(null);
            var pressed = ExecuteHierarchy<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            if (pressed == null) pressed = GetHandler<IPointerClickHandler>(go);
            data.pointerPress = pressed;
            _pressed = true;
            data.pointerDrag = GetHandler<IDragHandler>(go);
            return data;
        }

        /// <summary>
        /// Release over go: OnPointerUp to the pressed object (or go's handler without a press), OnPointerClick
        /// when the press began on go's click handler, OnEndDrag when dragging; then the press is over.
        /// </summary>
        public static void Up(GameObject go, Vector2? position = null,
            PointerEventData.InputButton button = PointerEventData.InputButton.Left)
        {
            var data = MoveTo(go, position);
            data.button = button;
            if (_pressed)
            {
                if (data.pointerPress != null) Execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
            }
            else
            {
                ExecuteHierarchy<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            }
            var clickHandler = GetHandler<IPointerClickHandler>(go);
            if (clickHandler != null && data.pointerPress == clickHandler && data.eligibleForClick)
            {
                Execute<IPointerClickHandler>(clickHandler, h => h.OnPointerClick(data));
            }
            _pressed = false;
            data.eligibleForClick = false;
            data.pointerPress = null;
            if (data.pointerDrag != null && data.dragging)
            {
                Execute<IEndDragHandler>(data.pointerDrag, h => h.OnEndDrag(data));
            }
            data.pointerDrag = null;
            data.dragging = false;
        }

        /// <summary>Down then Up over go: OnPointerDown, OnPointerUp, OnPointerClick.</summary>
        public static void Click(GameObject go, Vector2? position = null,
            PointerEventData.InputButton button = PointerEventData.InputButton.Left)
        {
            Down(go, position, button);
            Up(go, position, button);
        }

        /// <summary>
        /// Starts a drag on go's drag handler. Without a press in progress the press is taken at
        /// position − delta. A press on another object gets its OnPointerUp and loses its click.
        /// </summary>
        public static void BeginDrag(GameObject go, Vector2 position, Vector2 delta)
        {
            var data = Data;
            if (!_pressed)
            {
                data.pressPosition = position - delta;
                data.pointerPressRaycast = PressRaycast(go, data.pressPosition);
                data.eligibleForClick = false;
            }
            data.position = position;
            data.delta = delta;
            var target = DragTarget(go);
            data.pointerDrag = target;
            Execute<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
            data.dragging = true;
            if (data.pointerPress != null && data.pointerPress != target)
            {
                Execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
                data.eligibleForClick = false;
                data.pointerPress = null;
            }
        }

        public static void Drag(GameObject go, Vector2 position, Vector2 delta)
        {
            var data = Data;
            data.position = position;
            data.delta = delta;
            var target = data.pointerDrag != null ? data.pointerDrag : DragTarget(go);
            data.pointerDrag = target;
            Execute<IDragHandler>(target, h => h.OnDrag(data));
        }

        public static void EndDrag(GameObject go, Vector2 position, Vector2 delta)
        {
            var data = Data;
            data.position = position;
            data.delta = delta;
            var target = data.pointerDrag != null ? data.pointerDrag : DragTarget(go);
            Execute<IEndDragHandler>(target, h => h.OnEndDrag(data));
            data.pointerDrag = null;
            data.dragging = false;
        }

        /// <summary>OnDeselect to the previous selection, then OnSelect to go (null deselects). Same object: no-op.</summary>
        public static void Select(GameObject go)
        {
            if (_selected == go) return;
            if (_selecting)
            {
                Debug.LogWarning("Attempting to select " + (go == null ? "null" : go.name) + " while already selecting an object.");
                return;
            }
            _selecting = true;
            try
            {
                var eventData = new BaseEventData(null);
                if (_selected != null) Execute<IDeselectHandler>(_selected, h => h.OnDeselect(eventData));
                _selected = go;
                if (go != null) Execute<ISelectHandler>(go, h => h.OnSelect(eventData));
            }
            finally
            {
                _selecting = false;
            }
        }

        /// <summary>Every active, enabled raycast-target Graphic under screenPos, topmost first.</summary>
        public static List<RaycastResult> RaycastAll(Vector2 screenPos)
        {
            var results = new List<RaycastResult>();
            GraphicRegistry.Raycast(screenPos, null, results);
            return results;
        }

        /// <summary>Centre of go's rect in screen pixels (its position without a RectTransform).</summary>
        public static Vector2 CenterOf(GameObject go)
        {
            var rectTransform = go.transform as RectTransform;
            if (rectTransform == null) return go.transform.position;
            var center = rectTransform.rect.center;
            return rectTransform.TransformPoint(new Vector3(center.x, center.y, 0f));
        }

        private static PointerEventData MoveTo(GameObject go, Vector2? position)
        {
            var data = Data;
            var target = position ?? (go != null ? CenterOf(go) : data.position);
            data.delta = target - data.position;
            data.position = target;
            return data;
        }

        private static GameObject DragTarget(GameObject go)
        {
            var target = GetHandler<IDragHandler>(go);
            return target != null ? target : go;
        }

        private static RaycastResult PressRaycast(GameObject go, Vector2 position)
        {
            foreach (var hit in RaycastAll(position))
            {
                for (var t = hit.gameObject.transform; t != null; t = t.parent)
                {
                    if (t.gameObject == go) return hit;
                }
            }
            return new RaycastResult { gameObject = go };
        }

        private static bool HasHandler<T>(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            foreach (var component in ComponentsOn(go))
            {
                if (component is T && Accepts(component)) return true;
            }
            return false;
        }

        private static List<Component> ComponentsOn(GameObject go)
        {
            var components = new List<Component>();
            foreach (var component in go.GetComponentsInChildren<Component>(true))
            {
                if (component.gameObject == go) components.Add(component);
            }
            return components;
        }

        private static bool Accepts(Component component)
        {
            var behaviour = component as Behaviour;
            return component != null && (behaviour == null || behaviour.enabled);
        }
    }
}
