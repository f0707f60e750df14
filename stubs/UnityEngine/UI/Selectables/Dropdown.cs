// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    // The option list is data only (no popup). value is clamped to [-1, options.Count - 1];
    // -1 means no selection.
    public class Dropdown : Selectable
    {
        /// <summary>
        /// Holds text only. Unity's OptionData also carries a Sprite image and has constructors
        /// that take a sprite, text and a sprite, or nothing.
        /// </summary>
        public class OptionData
        {
            private string _text;

            public OptionData(string text)
            {
                _text = text;
            }

            public string text
            {
                get { return _text; }
                set { _text = value; }
            }
        }

        public class DropdownEvent : UnityEvent<int>
        {
        }

        private RectTransform _template;
        private Text _captionText;
        private Text _itemText;
        private List<OptionData> _options = new List<OptionData>();
        private int _value;
        private DropdownEvent _onValueChanged = new DropdownEvent();

        public RectTransform template
        {
            get { return _template; }
            set { _template = value; }
        }

        public Text captionText
        {
            get { return _captionText; }
            set
            {
                _captionText = value;
                RefreshShownValue();
            }
        }

        public Text itemText
        {
            get { return _itemText; }
            set { _itemText = value; }
        }

        public List<OptionData> options
        {
            get { return _options; }
            set
            {
                _options = value ?? new List<OptionData>();
                RefreshShownValue();
            }
        }

        public int value
        {
            get { return _value; }
            set
            {
                int v = Mathf.Clamp(value, -1, _options.Count - 1);
                if (_value == v) return;
                _value = v;
                RefreshShownValue();
                _onValueChanged.Invoke(_value);
            }
        }

        public DropdownEvent onValueChanged
        {
            get { return _onValueChanged; }
            set { _onValueChanged = value; }
        }

        /// <summary>
        /// Only the List&lt;string&gt; overload exists here. Unity also has ClearOptions and
        /// AddOptions overloads for sprite and OptionData lists.
        /// </summary>
        public void AddOptions(List<string> options)
        {
            foreach (string s in options)
                _options.Add(new OptionData(s));
            RefreshShownValue();
        }

        public void RefreshShownValue()
        {
            if (_captionText == null) return;
            bool valid = _value >= 0 && _value < _options.Count && _options[_value] != null;
            _captionText.text = valid ? (_options[_value].text ?? string.Empty) : string.Empty;
        }
    }
}
