// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A press on the track only selects. Unity's Scrollbar steps the value toward the press by
    /// size and repeats while the press is held. Unity also has numberOfSteps, which this stub
    /// lacks, so values here are never quantized.
    /// </summary>
    public class Scrollbar : Selectable, IDragHandler
    {
        public enum Direction
        {
            LeftToRight,
            RightToLeft,
            BottomToTop,
            TopToBottom
        }

        public class ScrollEvent : UnityEvent<float>
        {
        }

        private RectTransform _handleRect;
        private Direction _direction = Direction.LeftToRight;
        private float _value;
        private float _size = 0.2f;
        private ScrollEvent _onValueChanged = new ScrollEvent();

        public RectTransform handleRect
        {
            get { return _handleRect; }
            set
            {
                _handleRect = value;
                UpdateVisuals();
            }
        }

        public Direction direction
        {
            get { return _direction; }
            set
            {
                _direction = value;
                UpdateVisuals();
            }
        }

        public float value
        {
            get { return _value; }
            set { Set(value, true); }
        }

        public float size
        {
            get { return _size; }
            set
            {
                _size = Mathf.Clamp01(value);
                UpdateVisuals();
            }
        }

        public ScrollEvent onValueChanged
        {
            get { return _onValueChanged; }
            set { _onValueChanged = value; }
        }

        private int Axis
        {
            get { return (_direction == Direction.LeftToRight || _direction == Direction.RightToLeft) ? 0 : 1; }
        }

        private bool Reverse
        {
            get { return _direction == Direction.RightToLeft || _direction == Direction.TopToBottom; }
        }

        internal void SetValueWithoutNotify(float input)
        {
            Set(input, false);
        }

        private void Set(float input, bool sendCallback)
        {
            float v = Mathf.Clamp01(input);
            if (_value == v) return;
            _value = v;
            UpdateVisuals();
            if (sendCallback) _onValueChanged.Invoke(v);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateVisuals();
        }

        // The handle spans `size` of its parent along the axis, placed by value.
        private void UpdateVisuals()
        {
            if (_handleRect == null || !(_handleRect.parent is RectTransform)) return;
            int axis = Axis;
            float movement = 1f - _size;
            float start = (Reverse ? 1f - _value : _value) * movement;
            Vector2 min = Vector2.zero;
            Vector2 max = Vector2.one;
            min[axis] = start;
            max[axis] = start + _size;
            _handleRect.anchorMin = min;
            _handleRect.anchorMax = max;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable() || eventData == null
                || eventData.button != PointerEventData.InputButton.Left)
                return;
            if (_handleRect == null) return;
            RectTransform container = _handleRect.parent as RectTransform;
            if (container == null) return;
            int axis = Axis;
            Rect r = container.rect;
            float travel = r.size[axis] * (1f - _size);
            if (travel <= 0f) return;
            Vector2 local;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(container, eventData.position,
                    eventData.pressEventCamera, out local))
                return;
            // The handle's centre jumps to the pointer. Unity keeps the offset grabbed at drag
            // start, so a handle held off-centre moves without jumping.
            float t = Mathf.Clamp01((local[axis] - r.position[axis] - r.size[axis] * _size * 0.5f) / travel);
            value = Reverse ? 1f - t : t;
        }
    }
}
