// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : UIBehaviour
    {
        protected GraphicRaycaster()
        {
        }

        /// <summary>Appends the graphics of this Canvas under eventData.position, topmost first.</summary>
        public virtual void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            if (eventData == null || resultAppendList == null) return;
            var canvas = GetComponent<Canvas>();
            if (canvas == null) return;
            GraphicRegistry.Raycast(eventData.position, canvas, resultAppendList);
        }
    }
}
