// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using UnityEngine.EventSystems;
using UnityEngine.StandIn;

namespace UnityEngine.UI
{
    // Transitions are stored settings only and never write visuals (SpriteSwap never touches Image.sprite,
    // ColorTint never touches Graphic.color). A left press selects the object unless navigation is None.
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

        /// <summary>
        /// The mode only gates pointer selection. There is no move handling, so arrow keys never
        /// change the selection as Unity's navigation does.
        /// </summary>
        private Navigation _navigation = Navigation.defaultNavigation;
        private Transition _transition = Transition.ColorTint;
        private ColorBlock _colors = ColorBlock.defaultColorBlock;
        private SpriteState _spriteState;
        private bool _interactable = true;
        private Graphic _targetGraphic;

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

        /// <summary>
        /// Setting false only stores the flag. Unity also clears the selection if this object is
        /// selected.
        /// </summary>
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

        /// <summary>
        /// Reads only the flag. Unity also returns false inside a CanvasGroup whose interactable is
        /// off.
        /// </summary>
        public virtual bool IsInteractable()
        {
            return _interactable;
        }

        protected override void Awake()
        {
            base.Awake();
            if (_targetGraphic == null)
                _targetGraphic = GetComponent<Graphic>();
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
            if (IsInteractable() && navigation.mode != Navigation.Mode.None) Pointer.Select(gameObject);
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void Select()
        {
            Pointer.Select(gameObject);
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
        }
    }
}
