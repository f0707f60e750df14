/*
 * Tracks pointer and selection events on a UI object and reduces them to a single TranstionStaus,
 * which is passed to OnTranstionStausChanged after every event. Each handler updates one flag and
 * calls EvaluateAndTransitionToSelectionState, which picks Pressed, then HightLight, then Normal,
 * and then overrides the result with Disabled if the object is not interactable. A Selectable on
 * the same object, found during Awake, decides interactability when it is present.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class UiTranstionBehaviour : UIBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, ISelectHandler, IDeselectHandler
    {
        /// <summary>
        /// Raised on every evaluated event, even when the state has not changed.
        /// </summary>
        public Action<TranstionStaus> OnTranstionStausChanged;
        private bool _interactable = true;
        private bool _isPointerDown;
        private bool _isPointerInside;
        private bool _hasSelection;
        private TranstionStaus _currentTranstionStaus;
        private Selectable _selectable;

        protected bool Interactable
        {
            get
            {
                // Reads through to the Selectable each time, so its interactable flag and any
                // canvas group restrictions win over the cached field.
                if (_selectable)
                    _interactable = _selectable.IsInteractable();

                return _interactable;
            }
            set
            {
                if (_selectable)
                    _selectable.interactable = value;
                _interactable = value;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            Initialize();
        }

        public virtual void Initialize()
        {
            _selectable = GetComponent<Selectable>();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Only the left button counts; other buttons neither press nor release the control.
            if (eventData.button != PointerEventData.InputButton.Left)
                return;

            _isPointerDown = true;
            EvaluateAndTransitionToSelectionState(eventData);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;

            _isPointerDown = false;
            EvaluateAndTransitionToSelectionState(eventData);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _isPointerInside = true;
            EvaluateAndTransitionToSelectionState(eventData);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _isPointerInside = false;
            EvaluateAndTransitionToSelectionState(eventData);
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
            _hasSelection = true;
            EvaluateAndTransitionToSelectionState(eventData);
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
            _hasSelection = false;
            EvaluateAndTransitionToSelectionState(eventData);
        }

        protected void EvaluateAndTransitionToSelectionState(BaseEventData eventData)
        {
            // Inactive objects keep their last state and raise nothing.
            if (!IsActive()) return;

            UpdateSelectionState(eventData);
            InternalEvaluateAndTransitionToSelectionState();
        }

        protected void UpdateSelectionState(BaseEventData eventData)
        {
            // Pressed needs the pointer both down and inside, so dragging off a pressed control
            // falls through to the highlight check.
            if (IsPressed())
            {
                _currentTranstionStaus = TranstionStaus.Pressed;
                return;
            }

            if (IsHighlighted(eventData))
            {
                _currentTranstionStaus = TranstionStaus.HightLight;
                return;
            }

            _currentTranstionStaus = TranstionStaus.Normal;
        }

        protected void InternalEvaluateAndTransitionToSelectionState()
        {
            // Disabled is applied after the pointer state is worked out, so the flags keep
            // tracking input while disabled, and the pointer-based state returns on the first
            // event after the object is interactable again.
            if (IsActive() && !Interactable)
                _currentTranstionStaus = TranstionStaus.Disabled;

            OnTranstionStausChanged?.Invoke(_currentTranstionStaus);
        }

        protected bool IsPressed()
        {
            if (!IsActive()) return false;

            return _isPointerInside && _isPointerDown;
        }

        protected bool IsHighlighted(BaseEventData eventData)
        {
            if (!IsActive()) return false;
            if (IsPressed()) return false;

            bool hasSelection = _hasSelection;
            if (eventData is PointerEventData)
            {
                PointerEventData pointerEvent = eventData as PointerEventData;
                // Example: press on this object and drag off it. Down is true, inside is false and
                // pointerPress is this object, so it stays highlighted. Hovering while no press is
                // held anywhere matches the last case.
                hasSelection |= (_isPointerDown && !_isPointerInside && pointerEvent.pointerPress == gameObject) ||
                                (!_isPointerDown && _isPointerInside && pointerEvent.pointerPress == gameObject) ||
                                (!_isPointerDown && _isPointerInside && pointerEvent.pointerPress == null);
            }
            else
            {
                // Non-pointer events such as select and deselect highlight whenever the pointer is
                // inside.
                hasSelection |= _isPointerInside;
            }
            return hasSelection;
        }
    }
}
