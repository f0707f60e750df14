// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using System;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;

namespace UnityEngine.UI
{
    // Tracks hover/press/selection state; transitions are stored settings only and never write visuals
    // (SpriteSwap never touches Image.sprite, ColorTint never touches Graphic.color).
    public class Selectable : UIBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler,
        IPointerUpHandler, ISelectHandler, IDeselectHandler
    {
        public enum Transition
        {
            None,
            ColorTint,
            SpriteSwap,
            Animation
        }

        protected enum SelectionState
        {
            Normal,
            Highlighted,
            Pressed,
            Selected,
            Disabled
        }

        private Navigation _navigation = Navigation.defaultNavigation;
        private Transition _transition = Transition.ColorTint;
        private ColorBlock _colors = ColorBlock.defaultColorBlock;
        private SpriteState _spriteState;
        private bool _interactable = true;
        private Graphic _targetGraphic;

        [NonSerialized] private bool _isPointerInside;
        [NonSerialized] private bool _isPointerDown;
        [NonSerialized] private bool _hasSelection;

        public Navigation navigation
        {
            get { return _navigation; }
            set { _navigation = value; }
        }

        public Transition transition
        {
            get { return _transition; }
            set { _transition = value; }
        }

        public ColorBlock colors
        {
            get { return _colors; }
            set { _colors = value; }
        }

        public SpriteState spriteState
        {
            get { return _spriteState; }
            set { _spriteState = value; }
        }

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }

        public Graphic targetGraphic
        {
            get { return _targetGraphic; }
            set { _targetGraphic = value; }
        }

        public Image image
        {
            get { return _targetGraphic as Image; }
            set { _targetGraphic = value; }
        }

        protected SelectionState currentSelectionState
        {
            get
            {
                if (!IsInteractable()) return SelectionState.Disabled;
                if (_isPointerDown) return SelectionState.Pressed;
                if (_hasSelection) return SelectionState.Selected;
                if (_isPointerInside) return SelectionState.Highlighted;
                return SelectionState.Normal;
            }
        }

        public virtual bool IsInteractable()
        {
            return _interactable;
        }

        protected bool IsPressed()
        {
            return IsActive() && _isPointerDown;
        }

        protected bool IsHighlighted()
        {
            return IsActive() && _isPointerInside && !_isPointerDown;
        }

        protected override void Awake()
        {
            base.Awake();
            if (_targetGraphic == null)
                _targetGraphic = GetComponent<Graphic>();
        }

        protected override void OnDisable()
        {
            _isPointerInside = false;
            _isPointerDown = false;
            _hasSelection = false;
            base.OnDisable();
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            _isPointerInside = true;
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            _isPointerInside = false;
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
            if (IsInteractable() && navigation.mode != Navigation.Mode.None) Pointer.Select(gameObject);
            _isPointerDown = true;
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
            _isPointerDown = false;
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
            _hasSelection = true;
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
            _hasSelection = false;
        }
    }
}
