// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;

namespace UnityEngine.UI
{
    // No keyboard input: text changes through `text`; onEndEdit fires only when invoked by code.
    public class InputField : Selectable
    {
        public enum ContentType
        {
            Standard,
            Autocorrected,
            IntegerNumber,
            DecimalNumber,
            Alphanumeric,
            Name,
            EmailAddress,
            Password,
            Pin,
            Custom
        }

        public enum LineType
        {
            SingleLine,
            MultiLineSubmit,
            MultiLineNewline
        }

        public class OnChangeEvent : UnityEvent<string>
        {
        }

        public class SubmitEvent : UnityEvent<string>
        {
        }

        private Text _textComponent;
        private Graphic _placeholder;
        private ContentType _contentType = ContentType.Standard;
        private LineType _lineType = LineType.SingleLine;
        private string _text = string.Empty;
        private OnChangeEvent _onValueChanged = new OnChangeEvent();
        private SubmitEvent _onEndEdit = new SubmitEvent();

        [NonSerialized] private bool _isFocused;

        public string text
        {
            get { return _text; }
            set
            {
                // Stores the string as given. Unity's setter also strips line breaks for
                // SingleLine and filters characters by the content type's validation, such as
                // letters typed into an IntegerNumber field.
                string v = value ?? string.Empty;
                if (_text == v) return;
                _text = v;
                UpdateLabel();
                _onValueChanged.Invoke(_text);
            }
        }

        public Text textComponent
        {
            get { return _textComponent; }
            set
            {
                _textComponent = value;
                UpdateLabel();
            }
        }

        public Graphic placeholder
        {
            get { return _placeholder; }
            set
            {
                _placeholder = value;
                UpdateLabel();
            }
        }

        public ContentType contentType
        {
            get { return _contentType; }
            set
            {
                // The type is only stored here and used for masking. Unity's setter also forces
                // lineType, keyboard type and character validation to match the chosen type.
                _contentType = value;
                UpdateLabel();
            }
        }

        public LineType lineType
        {
            get { return _lineType; }
            set { _lineType = value; }
        }

        public OnChangeEvent onValueChanged
        {
            get { return _onValueChanged; }
            set { _onValueChanged = value; }
        }

        public SubmitEvent onEndEdit
        {
            get { return _onEndEdit; }
            set { _onEndEdit = value; }
        }

        public bool isFocused
        {
            get { return _isFocused; }
        }

        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable()) return;
            // Focus is set at once. Unity only marks the field and sets focus on its next
            // LateUpdate.
            _isFocused = true;
        }

        public void DeactivateInputField()
        {
            _isFocused = false;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateLabel();
        }

        protected override void OnDisable()
        {
            _isFocused = false;
            base.OnDisable();
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
            if (IsActive() && IsInteractable()) Pointer.Select(gameObject);
            ActivateInputField();
        }

        // The label shows the text (masked for Password); the placeholder shows only while it is empty.
        private void UpdateLabel()
        {
            if (_textComponent != null)
            {
                // Only Password is masked here. Unity masks Pin as well.
                string shown = _contentType == ContentType.Password ? new string('*', _text.Length) : _text;
                if (_textComponent.text != shown) _textComponent.text = shown;
            }
            if (_placeholder != null)
            {
                bool empty = _text.Length == 0;
                if (_placeholder.enabled != empty) _placeholder.enabled = empty;
            }
        }
    }
}
