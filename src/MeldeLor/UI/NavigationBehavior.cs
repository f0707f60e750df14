using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 选项条导航，选项超出选项条时显示
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class NavigationBehavior : UIBehaviour
    {
        /// <summary>
        /// Expects the children "Previous" and "Next" with Buttons, as TabControlCreator builds them.
        /// </summary>
        protected override void Awake()
        {
            transform.Find("Previous").GetComponent<Button>().onClick.AddListener(() => Move(-1));
            transform.Find("Next").GetComponent<Button>().onClick.AddListener(() => Move(1));
        }

        /// <summary>
        /// Moves the option strip's ScrollRect by the tab control's Step of its normalized position,
        /// towards the strip's end for 1 and back for -1, within 0..1. A vertical strip starts at the
        /// top, where its normalized position is 1, so it moves down by lowering it.
        /// </summary>
        private void Move(int towardsEnd)
        {
            var tabControl = GetComponentInParent<TabControl>();
            var scrollRect = GetComponentInParent<ScrollRect>();
            var axis = (int)tabControl.Direction;
            var position = scrollRect.normalizedPosition;
            position[axis] = Mathf.Clamp01(position[axis] + (axis == 0 ? towardsEnd : -towardsEnd) * tabControl.Step);
            scrollRect.normalizedPosition = position;
        }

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
