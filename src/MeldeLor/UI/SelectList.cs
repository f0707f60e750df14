using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// The select list control, over the tree SelectListCreator builds: each item is a copy of the
    /// hidden "Template" row put into "Background". SelectIcon holds its radio icon (SpriteOne),
    /// shown on the rows' checkmarks in single choice, and its checkbox icon (SpriteTwo), shown in
    /// multiple choice.
    /// </summary>
    public class SelectList : MonoBehaviour
    {
        /// <summary>
        /// Raised with an item's index whenever a click or code turns that item on or off.
        /// </summary>
        public UnityEvent<int> OnValueChanged = new UnityEvent<int>();

        private readonly List<SelectItem> _items = new List<SelectItem>();
        private Transform _background;
        private GameObject _template;
        private ToggleGroup _group;
        private bool _isMultiple;
        private TwoSprite _selectIcon;

        public TwoSprite SelectIcon
        {
            get { return _selectIcon; }
            set
            {
                _selectIcon?.OnSpriteChanged.RemoveListener(OnIconChanged);
                _selectIcon = value;
                _selectIcon?.OnSpriteChanged.AddListener(OnIconChanged);
                ApplyIcon();
            }
        }

        /// <summary>
        /// Off, the rows share one ToggleGroup, so one row at most is on; on, each row turns on and
        /// off by itself.
        /// </summary>
        public bool IsMultiple
        {
            get { return _isMultiple; }
            set
            {
                _isMultiple = value;
                foreach (var item in _items)
                {
                    item.Toggle.group = value ? null : _group;
                }
                ApplyIcon();
            }
        }

        /// <summary>
        /// The first item that is on, or -1. Setting turns that item on; in single choice the group
        /// turns the others off.
        /// </summary>
        public int SelectedIndex
        {
            get { return _items.FindIndex(item => item.Toggle.isOn); }
            set
            {
                CheckIndex(value);
                _items[value].Toggle.isOn = true;
            }
        }

        public List<int> SelectedIndexes
        {
            get
            {
                var indexes = new List<int>();
                for (int index = 0; index < _items.Count; index++)
                {
                    if (_items[index].Toggle.isOn) indexes.Add(index);
                }
                return indexes;
            }
        }

        private void Awake()
        {
            _background = transform.Find("Background");
            _template = transform.Find("Template").gameObject;
            _group = _background.gameObject.AddComponent<ToggleGroup>();
        }

        /// <summary>
        /// Copies the template into Background, shown at normal scale, with text on its label.
        /// </summary>
        public SelectItem AddItem(string text)
        {
            var row = Instantiate(_template, _background);
            row.SetActive(true);
            row.transform.localScale = Vector3.one;
            var item = new SelectItem(row.transform as RectTransform);
            item.Text.text = text;
            // The template's toggle is on, so each copy is switched off before it joins the group
            // and the event.
            item.Toggle.isOn = false;
            item.Toggle.group = _isMultiple ? null : _group;
            item.Toggle.onValueChanged.AddListener(isOn => OnValueChanged.Invoke(_items.IndexOf(item)));
            _items.Add(item);
            ApplyIcon();
            return item;
        }

        public void RemoveItem(int index)
        {
            CheckIndex(index);
            var item = _items[index];
            _items.RemoveAt(index);
            item.Dispose();
            // Immediate destruction keeps the layout from counting the removed row.
            DestroyImmediate(item.RectTransform.gameObject);
        }

        public void Clear()
        {
            while (_items.Count > 0)
            {
                RemoveItem(_items.Count - 1);
            }
        }

        private void CheckIndex(int index)
        {
            if (index < 0 || index >= _items.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
        }

        private void OnIconChanged(string key, Sprite sprite)
        {
            ApplyIcon();
        }

        private void ApplyIcon()
        {
            if (_selectIcon == null) return;
            var sprite = _isMultiple ? _selectIcon.SpriteTwo : _selectIcon.SpriteOne;
            foreach (var item in _items)
            {
                item.CheckmarkSprite = sprite;
            }
        }
    }
}
