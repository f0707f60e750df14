using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// Swaps the sprite of a Target image with the state UiTranstionBehaviour works out for this
    /// object; several can sit on one object, one per image.
    /// </summary>
    public class ImageTranstion : UiTranstionBehaviour
    {
        public Sprite Normal;

        public Sprite HighLight;

        public Sprite Pressed;

        public Sprite Disabled;

        [SerializeField]
        private Image _target;

        public Image Target
        {
            get { return _target; }
            set { _target = value; }
        }

        /// <summary>
        /// Also passes the flag to the Selectable on this object, and shows the matching sprite at
        /// once.
        /// </summary>
        public new bool Interactable
        {
            get { return base.Interactable; }
            set
            {
                base.Interactable = value;
                EvaluateAndTransitionToSelectionState(new BaseEventData(EventSystem.current));
            }
        }

        protected override void Awake()
        {
            base.Awake();
            OnTranstionStausChanged += SetStaus;
        }

        public void SetStaus(TranstionStaus staus)
        {
            _target.sprite = ImageSpriteSwap.SpriteOf(staus, Normal, HighLight, Pressed, Disabled);
        }
    }
}
