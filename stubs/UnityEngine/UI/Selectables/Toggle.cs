// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps each toggle's on state and a static list of enabled toggles, from which a group finds
    /// its members. Setting isOn goes through Set, which refuses to turn off the only toggle on in
    /// an active group that disallows switch-off, and turning one on switches the group's others
    /// off. Unlike Unity's Toggle, it does not handle submit events, so only a left click or code
    /// flips it.
    /// </summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        // Every enabled toggle on an active object; group membership is computed from it.
        [NonSerialized] private static readonly List<Toggle> _live = new List<Toggle>();

        private bool _isOn;
        private Graphic _graphic;
        private ToggleGroup _group;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return _isOn; }
            set { Set(value); }
        }

        // The checkmark shows by isOn: its colour alpha is set to 1 or 0 at once (no cross-fade).
        public Graphic graphic
        {
            get { return _graphic; }
            set
            {
                _graphic = value;
                PlayEffect();
            }
        }

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                _group = value;
                ToggleGroup active = ActiveGroup();
                if (_isOn && active != null)
                    active.SwitchOthersOff(this);
            }
        }

        internal static List<Toggle> LiveMembers(ToggleGroup group)
        {
            var result = new List<Toggle>();
            for (int i = _live.Count - 1; i >= 0; i--)
            {
                if (_live[i] == null) _live.RemoveAt(i);
            }
            foreach (Toggle t in _live)
            {
                if (t._group == group && t.IsActive())
                    result.Add(t);
            }
            return result;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!_live.Contains(this)) _live.Add(this);
            PlayEffect();
            ToggleGroup active = ActiveGroup();
            if (_isOn && active != null)
                active.SwitchOthersOff(this);
        }

        protected override void OnDisable()
        {
            _live.Remove(this);
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            _live.Remove(this);
            base.OnDestroy();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }

        private ToggleGroup ActiveGroup()
        {
            if (_group == null || !_group.IsActive() || !IsActive()) return null;
            return _group;
        }

        private void Set(bool value)
        {
            ToggleGroup active = ActiveGroup();
            if (_isOn == value || (!value && active != null && !active.allowSwitchOff && !active.AnyOtherOn(this)))
            {
                PlayEffect();
                return;
            }
            _isOn = value;
            PlayEffect();
            if (value && active != null)
                active.SwitchOthersOff(this);
            onValueChanged.Invoke(_isOn);
        }

        private void PlayEffect()
        {
            if (_graphic == null) return;
            Color c = _graphic.color;
            float a = _isOn ? 1f : 0f;
            if (c.a == a) return;
            c.a = a;
            _graphic.color = c;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        private bool _allowSwitchOff;

        public bool allowSwitchOff
        {
            get { return _allowSwitchOff; }
            set { _allowSwitchOff = value; }
        }

        // Membership is the live toggles whose group is this one; registering changes nothing.
        public void RegisterToggle(Toggle toggle)
        {
        }

        internal bool AnyOtherOn(Toggle except)
        {
            foreach (Toggle t in Toggle.LiveMembers(this))
            {
                if (t != except && t.isOn) return true;
            }
            return false;
        }

        internal void SwitchOthersOff(Toggle on)
        {
            foreach (Toggle t in Toggle.LiveMembers(this))
            {
                if (t != on && t.isOn)
                    t.isOn = false;
            }
        }
    }
}
