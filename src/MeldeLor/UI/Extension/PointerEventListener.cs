using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace MeldeLor.UI.Extension
{
    /// <summary>
    /// Raises the pointer entering and leaving this object as events, so plain classes and other
    /// components can listen without handling pointer events themselves.
    /// </summary>
    public class PointerEventListener : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public UnityEvent<PointerEventData> PointerEnterEvent = new UnityEvent<PointerEventData>();
        public UnityEvent<PointerEventData> PointerExitEvent = new UnityEvent<PointerEventData>();

        public void OnPointerEnter(PointerEventData eventData)
        {
            PointerEnterEvent.Invoke(eventData);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            PointerExitEvent.Invoke(eventData);
        }
    }
}
