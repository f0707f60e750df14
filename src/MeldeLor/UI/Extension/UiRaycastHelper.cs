using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MeldeLor.UI.Extension
{
    /// <summary>
    /// Raycasts of the UI under the mouse.
    /// </summary>
    public static class UiRaycastHelper
    {
        /// <summary>
        /// True when the topmost UI element under the mouse is root or lies under it. Raycasts
        /// through the GraphicRaycaster of root's canvas, so without one nothing is hit.
        /// </summary>
        public static bool IsHitUi(GameObject root)
        {
            GraphicRaycaster raycaster = root.GetComponentInParent<GraphicRaycaster>();
            if (raycaster == null) return false;

            PointerEventData eventData = new PointerEventData(EventSystem.current);
            eventData.position = Input.mousePosition;
            List<RaycastResult> results = new List<RaycastResult>();
            raycaster.Raycast(eventData, results);
            if (results.Count == 0) return false;

            for (Transform t = results[0].gameObject.transform; t != null; t = t.parent)
            {
                if (t == root.transform) return true;
            }
            return false;
        }
    }
}
