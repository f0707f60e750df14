// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // Drag and wheel move content directly (no inertia). Clamped keeps content inside the view while
    // moving; Elastic lets a drag overshoot and snaps back at drag end (wheel moves are kept inside).
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped
        }

        public enum ScrollbarVisibility
        {
            Permanent,
            AutoHide,
            AutoHideAndExpandViewport
        }

        private RectTransform _content;
        private RectTransform _viewport;
        private bool _horizontal = true;
        private bool _vertical = true;
        private MovementType _movementType = MovementType.Elastic;
        private Scrollbar _horizontalScrollbar;
        private Scrollbar _verticalScrollbar;
        private ScrollbarVisibility _horizontalScrollbarVisibility;
        private ScrollbarVisibility _verticalScrollbarVisibility;
        private float _horizontalScrollbarSpacing;
        private float _verticalScrollbarSpacing;
        private Vector2 _normalizedPosition = new Vector2(0f, 1f);

        [NonSerialized] private bool _dragging;
        [NonSerialized] private bool _hooked;
        [NonSerialized] private Vector2 _pointerStart;
        [NonSerialized] private Vector2 _contentStart;

        public RectTransform content
        {
            get { return _content; }
            set { _content = value; }
        }

        public RectTransform viewport
        {
            get { return _viewport; }
            set { _viewport = value; }
        }

        public bool horizontal
        {
            get { return _horizontal; }
            set { _horizontal = value; }
        }

        public bool vertical
        {
            get { return _vertical; }
            set { _vertical = value; }
        }

        public MovementType movementType
        {
            get { return _movementType; }
            set { _movementType = value; }
        }

        public Scrollbar horizontalScrollbar
        {
            get { return _horizontalScrollbar; }
            set
            {
                bool hooked = _hooked;
                Unhook();
                _horizontalScrollbar = value;
                if (hooked) Hook();
            }
        }

        public Scrollbar verticalScrollbar
        {
            get { return _verticalScrollbar; }
            set
            {
                bool hooked = _hooked;
                Unhook();
                _verticalScrollbar = value;
                if (hooked) Hook();
            }
        }

        public ScrollbarVisibility horizontalScrollbarVisibility
        {
            get { return _horizontalScrollbarVisibility; }
            set { _horizontalScrollbarVisibility = value; }
        }

        public ScrollbarVisibility verticalScrollbarVisibility
        {
            get { return _verticalScrollbarVisibility; }
            set { _verticalScrollbarVisibility = value; }
        }

        // The gap Unity leaves between a scrollbar and the viewport it shrinks; the stand-in keeps the
        // viewport as set, so the gap is only stored (ScrollViewExtend forwards it).
        public float horizontalScrollbarSpacing
        {
            get { return _horizontalScrollbarSpacing; }
            set { _horizontalScrollbarSpacing = value; }
        }

        public float verticalScrollbarSpacing
        {
            get { return _verticalScrollbarSpacing; }
            set { _verticalScrollbarSpacing = value; }
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(GetNormalizedPosition(0), GetNormalizedPosition(1)); }
            set
            {
                SetNormalizedPosition(value.x, 0);
                SetNormalizedPosition(value.y, 1);
            }
        }

        /// <summary>
        /// Only the vertical axis has its own property here. Unity also exposes
        /// horizontalNormalizedPosition.
        /// </summary>
        public float verticalNormalizedPosition
        {
            get { return GetNormalizedPosition(1); }
            set { SetNormalizedPosition(value, 1); }
        }

        protected RectTransform viewRect
        {
            get { return _viewport != null ? _viewport : transform as RectTransform; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Hook();
        }

        protected override void OnDisable()
        {
            Unhook();
            _dragging = false;
            base.OnDisable();
        }

        protected virtual void LateUpdate()
        {
            if (_content == null || viewRect == null) return;
            UpdateScrollbars();
        }

        public virtual void OnScroll(PointerEventData data)
        {
            if (!IsActive() || _content == null || data == null) return;
            // The wheel delta is used unscaled. Unity multiplies it by scrollSensitivity, which
            // this class lacks, so this matches only that property's default of 1.
            Vector2 delta = data.scrollDelta;
            delta.y *= -1f;
            if (_vertical && !_horizontal)
            {
                if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) delta.y = delta.x;
                delta.x = 0f;
            }
            if (_horizontal && !_vertical)
            {
                if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x)) delta.x = delta.y;
                delta.y = 0f;
            }
            Vector2 position = _content.anchoredPosition + delta;
            if (_movementType != MovementType.Unrestricted)
                position += CalculateOffset(position - _content.anchoredPosition);
            SetContentAnchoredPosition(position);
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (!MayDrag(eventData) || _content == null) return;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position,
                    eventData.pressEventCamera, out _pointerStart))
                return;
            _contentStart = _content.anchoredPosition;
            _dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!_dragging || !MayDrag(eventData) || _content == null) return;
            Vector2 local;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position,
                    eventData.pressEventCamera, out local))
                return;
            Vector2 position = _contentStart + (local - _pointerStart);
            // An Elastic drag follows the pointer one-to-one past the edge. Unity damps the
            // overshoot with a rubber-band factor, which cuts movement more the further the
            // content is out of bounds.
            if (_movementType == MovementType.Clamped)
                position += CalculateOffset(position - _content.anchoredPosition);
            SetContentAnchoredPosition(position);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
            _dragging = false;
            // The snap back is a single jump. Unity eases the content back over the elasticity
            // time, 0.1 seconds by default, in LateUpdate.
            if (_content != null && _movementType == MovementType.Elastic)
                SetContentAnchoredPosition(_content.anchoredPosition + CalculateOffset(Vector2.zero));
        }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            Vector2 current = _content.anchoredPosition;
            if (!_horizontal) position.x = current.x;
            if (!_vertical) position.y = current.y;
            if (position != current)
                _content.anchoredPosition = position;
        }

        private bool MayDrag(PointerEventData eventData)
        {
            return IsActive() && eventData != null && eventData.button == PointerEventData.InputButton.Left;
        }

        // Content and view bounds in view space; content smaller than the view grows around its pivot.
        private bool TryGetBounds(out Vector2 viewMin, out Vector2 viewMax, out Vector2 contentMin,
            out Vector2 contentMax)
        {
            viewMin = viewMax = contentMin = contentMax = Vector2.zero;
            RectTransform view = viewRect;
            if (_content == null || view == null) return false;
            Rect v = view.rect;
            viewMin = v.min;
            viewMax = v.max;
            Rect c = _content.rect;
            Vector2 a = view.InverseTransformPoint(_content.TransformPoint(new Vector3(c.xMin, c.yMin, 0f)));
            Vector2 b = view.InverseTransformPoint(_content.TransformPoint(new Vector3(c.xMax, c.yMax, 0f)));
            contentMin = Vector2.Min(a, b);
            contentMax = Vector2.Max(a, b);
            Vector2 pivot = _content.pivot;
            for (int axis = 0; axis < 2; axis++)
            {
                float diff = (viewMax[axis] - viewMin[axis]) - (contentMax[axis] - contentMin[axis]);
                if (diff > 0f)
                {
                    contentMin[axis] -= diff * pivot[axis];
                    contentMax[axis] += diff * (1f - pivot[axis]);
                }
            }
            return true;
        }

        private Vector2 CalculateOffset(Vector2 delta)
        {
            Vector2 offset = Vector2.zero;
            Vector2 viewMin, viewMax, contentMin, contentMax;
            if (!TryGetBounds(out viewMin, out viewMax, out contentMin, out contentMax)) return offset;
            for (int axis = 0; axis < 2; axis++)
            {
                if (axis == 0 ? !_horizontal : !_vertical) continue;
                float min = contentMin[axis] + delta[axis];
                float max = contentMax[axis] + delta[axis];
                if (min > viewMin[axis])
                    offset[axis] = viewMin[axis] - min;
                else if (max < viewMax[axis])
                    offset[axis] = viewMax[axis] - max;
            }
            return offset;
        }

        private float GetNormalizedPosition(int axis)
        {
            Vector2 viewMin, viewMax, contentMin, contentMax;
            if (!TryGetBounds(out viewMin, out viewMax, out contentMin, out contentMax))
                return _normalizedPosition[axis];
            float hidden = (contentMax[axis] - contentMin[axis]) - (viewMax[axis] - viewMin[axis]);
            // When the content fits the view, this returns the last value set, (0, 1) at first.
            // Unity returns 1 if the view's min edge lies past the content's min edge on that
            // axis, and 0 otherwise.
            if (hidden <= 0.001f) return _normalizedPosition[axis];
            return (viewMin[axis] - contentMin[axis]) / hidden;
        }

        private void SetNormalizedPosition(float value, int axis)
        {
            _normalizedPosition[axis] = value;
            Vector2 viewMin, viewMax, contentMin, contentMax;
            if (!TryGetBounds(out viewMin, out viewMax, out contentMin, out contentMax)) return;
            float hidden = (contentMax[axis] - contentMin[axis]) - (viewMax[axis] - viewMin[axis]);
            if (hidden <= 0.001f) return;
            float delta = viewMin[axis] - value * hidden - contentMin[axis];
            if (Mathf.Abs(delta) <= 0.01f) return;
            Vector2 position = _content.anchoredPosition;
            position[axis] += delta;
            _content.anchoredPosition = position;
            UpdateScrollbars();
        }

        private void UpdateScrollbars()
        {
            Vector2 viewMin, viewMax, contentMin, contentMax;
            if (!TryGetBounds(out viewMin, out viewMax, out contentMin, out contentMax)) return;
            UpdateScrollbar(_horizontalScrollbar, _horizontalScrollbarVisibility, 0, viewMin, viewMax, contentMin,
                contentMax);
            UpdateScrollbar(_verticalScrollbar, _verticalScrollbarVisibility, 1, viewMin, viewMax, contentMin,
                contentMax);
        }

        private void UpdateScrollbar(Scrollbar bar, ScrollbarVisibility visibility, int axis, Vector2 viewMin,
            Vector2 viewMax, Vector2 contentMin, Vector2 contentMax)
        {
            if (bar == null) return;
            float viewSize = viewMax[axis] - viewMin[axis];
            float contentSize = contentMax[axis] - contentMin[axis];
            bool scrollable = contentSize - viewSize > 0.001f;
            bar.size = contentSize > 0f ? Mathf.Clamp01(viewSize / contentSize) : 1f;
            bar.SetValueWithoutNotify(GetNormalizedPosition(axis));
            // AutoHideAndExpandViewport is treated the same as AutoHide. The bar is shown or
            // hidden, but the viewport is never widened into the freed space.
            if (visibility != ScrollbarVisibility.Permanent && bar.gameObject.activeSelf != scrollable)
                bar.gameObject.SetActive(scrollable);
        }

        private void OnHorizontalScrollbar(float value)
        {
            SetNormalizedPosition(value, 0);
        }

        private void OnVerticalScrollbar(float value)
        {
            SetNormalizedPosition(value, 1);
        }

        private void Hook()
        {
            if (_hooked) return;
            _hooked = true;
            if (_horizontalScrollbar != null) _horizontalScrollbar.onValueChanged.AddListener(OnHorizontalScrollbar);
            if (_verticalScrollbar != null) _verticalScrollbar.onValueChanged.AddListener(OnVerticalScrollbar);
        }

        private void Unhook()
        {
            if (!_hooked) return;
            _hooked = false;
            if (_horizontalScrollbar != null) _horizontalScrollbar.onValueChanged.RemoveListener(OnHorizontalScrollbar);
            if (_verticalScrollbar != null) _verticalScrollbar.onValueChanged.RemoveListener(OnVerticalScrollbar);
        }
    }
}
