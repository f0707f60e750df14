// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Arrow keys never change the value here. Unity's Slider steps the value on navigation moves
    /// along its axis.
    /// </summary>
    public class Slider : Selectable, IDragHandler
    {
        public enum Direction
        {
            LeftToRight = 0,
            RightToLeft = 1,
            BottomToTop = 2,
            TopToBottom = 3
        }

        public class SliderEvent : UnityEvent<float>
        {
        }

        private RectTransform _fillRect;
        private RectTransform _handleRect;
        private Direction _direction = Direction.LeftToRight;
        private float _minValue;
        private float _maxValue = 1f;
        private bool _wholeNumbers;
        private float _value;
        private SliderEvent _onValueChanged = new SliderEvent();

        public RectTransform fillRect
        {
            get { return _fillRect; }
            set
            {
                _fillRect = value;
                UpdateVisuals();
            }
        }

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
                if (_direction == value) return;
                _direction = value;
                UpdateVisuals();
            }
        }

        public float minValue
        {
            get { return _minValue; }
            set
            {
                if (_minValue == value) return;
                _minValue = value;
                Set(_value);
                UpdateVisuals();
            }
        }

        public float maxValue
        {
            get { return _maxValue; }
            set
            {
                if (_maxValue == value) return;
                _maxValue = value;
                Set(_value);
                UpdateVisuals();
            }
        }

        public bool wholeNumbers
        {
            get { return _wholeNumbers; }
            set
            {
                if (_wholeNumbers == value) return;
                _wholeNumbers = value;
                Set(_value);
                UpdateVisuals();
            }
        }

        public virtual float value
        {
            get { return _value; }
            set { Set(value); }
        }

        public float normalizedValue
        {
            get
            {
                // Uses exact equality. Unity uses Mathf.Approximately, so nearly equal bounds give
                // 0 there but an InverseLerp result here.
                if (_minValue == _maxValue) return 0f;
                return Mathf.InverseLerp(_minValue, _maxValue, _value);
            }
            set { this.value = Mathf.Lerp(_minValue, _maxValue, value); }
        }

        public SliderEvent onValueChanged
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

        protected override void OnEnable()
        {
            base.OnEnable();
            Set(_value, false);
            UpdateVisuals();
        }

        private float ClampValue(float input)
        {
            float v = Mathf.Clamp(input, _minValue, _maxValue);
            if (_wholeNumbers) v = Mathf.Round(v);
            return v;
        }

        protected virtual void Set(float input, bool sendCallback = true)
        {
            float v = ClampValue(input);
            if (_value == v) return;
            _value = v;
            UpdateVisuals();
            if (sendCallback) _onValueChanged.Invoke(v);
        }

        // Fill and handle anchors follow the normalized value along the direction's axis.
        private void UpdateVisuals()
        {
            int axis = Axis;
            float n = normalizedValue;
            if (_fillRect != null && _fillRect.parent is RectTransform)
            {
                Vector2 min = Vector2.zero;
                Vector2 max = Vector2.one;
                Image fillImage = _fillRect.GetComponent<Image>();
                if (fillImage != null && fillImage.type == Image.Type.Filled)
                    fillImage.fillAmount = n;
                else if (Reverse)
                    min[axis] = 1f - n;
                else
                    max[axis] = n;
                _fillRect.anchorMin = min;
                _fillRect.anchorMax = max;
            }
            if (_handleRect != null && _handleRect.parent is RectTransform)
            {
                Vector2 min = Vector2.zero;
                Vector2 max = Vector2.one;
                min[axis] = max[axis] = Reverse ? 1f - n : n;
                _handleRect.anchorMin = min;
                _handleRect.anchorMax = max;
            }
        }

        private bool MayDrag(PointerEventData eventData)
        {
            return IsActive() && IsInteractable() && eventData != null
                && eventData.button == PointerEventData.InputButton.Left;
        }

        private void UpdateDrag(PointerEventData eventData)
        {
            RectTransform container = null;
            if (_handleRect != null) container = _handleRect.parent as RectTransform;
            if (container == null && _fillRect != null) container = _fillRect.parent as RectTransform;
            if (container == null) return;
            int axis = Axis;
            Rect r = container.rect;
            if (r.size[axis] <= 0f) return;
            Vector2 local;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(container, eventData.position,
                    eventData.pressEventCamera, out local))
                return;
            local -= r.position;
            float t = Mathf.Clamp01(local[axis] / r.size[axis]);
            // A press on the handle also jumps the value so the handle centres on the pointer.
            // Unity records the grab offset on a handle press and keeps that offset while
            // dragging.
            normalizedValue = Reverse ? 1f - t : t;
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            if (MayDrag(eventData)) UpdateDrag(eventData);
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (MayDrag(eventData)) UpdateDrag(eventData);
        }
    }
}
