/*
 * Reports colour changes for a Selectable's states through OnSelectableColorChanged. While
 * interactable, pointer enter, exit, down and up each raise the matching ColorBlock colour with
 * its state. Update copies the Selectable's interactable flag into IsInteractable every frame, and
 * a flip raises the Normal or Disabled colour. Changes from the ColorBlock's own event are
 * forwarded only for Normal and Disabled, and only when they match the current interactable state.
 * Awake must run first, because the setter and Update use the Selectable fetched there.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace MeldeLor.UI
{
    /// <summary>
    /// 按钮选中状态
    /// </summary>
    [Serializable]
    [RequireComponent(typeof(Selectable))]
    [DisallowMultipleComponent]
    public class SelectableColor : UIBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
    {
        private Selectable _selectable;

        [SerializeField]
        private ColorBlock _colorBlock = new ColorBlock
        {
            NormalColor = new Color(.4f, .4f, .4f),
            HightLightColor = new Color(64f / 255f, 158f / 255f, 1f),
            PressColor = new Color(60f / 255f, 60f / 255f, 60f / 255f),
            DisableColor = new Color(198f / 255f, 198f / 255f, 198f / 255f)
        };

        [SerializeField]
        private ColorChangeEvent _onSelectableColorChanged = new ColorChangeEvent();

        [SerializeField]
        private bool _interactable = true;


        public ColorChangeEvent OnSelectableColorChanged
        {
            set { _onSelectableColorChanged = value; }
            get { return _onSelectableColorChanged; }
        }

        public ColorBlock ColorBlock
        {
            set
            {
                _colorBlock = value;
                // OnColorChanged is hooked onto the new block's event only when it has no
                // Inspector-set listeners; GetPersistentEventCount does not count listeners added
                // by code.
                if (value.OnColorChangeEvent.GetPersistentEventCount() == 0)
                    value.OnColorChangeEvent.AddListener(OnColorChanged);
            }
            get { return _colorBlock; }
        }

        public bool IsInteractable
        {
            get { return _interactable; }
            set
            {
                // This check makes Update's per-frame assignment do nothing unless the flag
                // actually changes, so the event fires once per change.
                if (_interactable != value)
                {
                    _interactable = value;
                    // Pushing the value to the Selectable keeps both in step when IsInteractable
                    // is set from code.
                    _selectable.interactable = value;

                    if (value)
                        OnSelectableColorChanged?.Invoke(ColorBlock.NormalColor, TranstionStaus.Normal);

                    else
                        OnSelectableColorChanged?.Invoke(ColorBlock.DisableColor, TranstionStaus.Disabled);
                }
            }
        }

        protected override void Awake()
        {
            base.Awake();
            _selectable = GetComponent<Selectable>();
            ColorBlock.OnColorChangeEvent.AddListener(OnColorChanged);
        }

        void Update()
        {
            // Polls the Selectable, so a change made directly on it is reported here on the next
            // Update.
            IsInteractable = _selectable.interactable;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Pointer events are ignored while not interactable, so the Disabled colour raised by
            // IsInteractable stays in place.
            if (!IsInteractable)
                return;

            if (OnSelectableColorChanged != null)
                OnSelectableColorChanged.Invoke(ColorBlock.PressColor, TranstionStaus.Pressed);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (!IsInteractable)
                return;

            if (OnSelectableColorChanged != null)
                OnSelectableColorChanged.Invoke(ColorBlock.NormalColor, TranstionStaus.Normal);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!IsInteractable)
                return;

            if (OnSelectableColorChanged != null)
                OnSelectableColorChanged.Invoke(ColorBlock.HightLightColor, TranstionStaus.HightLight);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (!IsInteractable)
                return;

            if (OnSelectableColorChanged != null)
                OnSelectableColorChanged.Invoke(ColorBlock.NormalColor, TranstionStaus.Normal);
        }

        /// <summary>
        /// 避免普通颜色和禁用颜色重复触发UnityEvent
        /// </summary>
        private void OnColorChanged(Color color, TranstionStaus staus)
        {
            // Highlight and Pressed changes are dropped. Disabled is forwarded only while not
            // interactable, and Normal only while interactable, so editing the colour of a state
            // that is not showing raises nothing.
            switch (staus)
            {
                case TranstionStaus.HightLight:
                    break;
                case TranstionStaus.Pressed:
                    break;
                case TranstionStaus.Disabled:
                    if (!IsInteractable)
                        OnSelectableColorChanged?.Invoke(color, staus);
                    break;
                case TranstionStaus.Normal:
                    if (IsInteractable)
                        OnSelectableColorChanged?.Invoke(color, staus);
                    break;
            }
        }
    }
}
