using UnityEngine;
using UnityEngine.EventSystems;

namespace MeldeLor.UI
{
    /// <summary>
    /// 选项条导航，选项超出选项条时显示
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class NavigationBehavior : UIBehaviour
    {
        /// <summary>
        /// Puts the navigation at the far end of the strip: the right edge of a horizontal strip,
        /// the bottom edge of a vertical one.
        /// </summary>
        public void UpdateLayout()
        {
            var tabControl = GetComponentInParent<TabControl>();
            if (tabControl == null)
            {
                return;
            }

            var end = tabControl.Direction == Direction.Horizontal ? new Vector2(1, 0.5f) : new Vector2(0.5f, 0);
            var rectTransform = (RectTransform)transform;
            rectTransform.anchorMin = end;
            rectTransform.anchorMax = end;
            rectTransform.pivot = end;
            rectTransform.anchoredPosition = Vector2.zero;
        }
    }
}
