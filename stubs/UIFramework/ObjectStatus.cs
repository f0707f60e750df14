// Replacement for UIFramework.ObjectStatus.ObjectStatus, outside code the project uses but does not hold:
// only the members HorizontalScrollBar calls, doing the work they need.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UIFramework.ObjectStatus
{
    /// <summary>
    /// Re-raises its object's pointer down/up/exit and select/deselect as UnityEvents, and keeps the
    /// data of the last pointer down.
    /// </summary>
    public class ObjectStatus : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler,
        ISelectHandler, IDeselectHandler
    {
        public UnityEvent<PointerEventData> OnPointerDwon = new UnityEvent<PointerEventData>();
        public UnityEvent OnPointerUp = new UnityEvent();
        public UnityEvent OnPointerExit = new UnityEvent();
        public UnityEvent OnSelect = new UnityEvent();
        public UnityEvent OnDeselect = new UnityEvent();

        public PointerEventData PointerEventData { get; private set; }

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            PointerEventData = eventData;
            OnPointerDwon.Invoke(eventData);
        }

        void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
        {
            OnPointerUp.Invoke();
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            OnPointerExit.Invoke();
        }

        void ISelectHandler.OnSelect(BaseEventData eventData)
        {
            OnSelect.Invoke();
        }

        void IDeselectHandler.OnDeselect(BaseEventData eventData)
        {
            OnDeselect.Invoke();
        }
    }
}
