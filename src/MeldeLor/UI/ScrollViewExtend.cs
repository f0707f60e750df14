/*
 * Passes axis locks, scrollbar visibility and a fixed size through to the ScrollRect and
 * RectTransform on the same object. Each setter stores its value in a serialized field and applies
 * it at once. The getters return the stored field, so they can differ from the ScrollRect if it is
 * changed directly. Values in the serialized fields reach the ScrollRect only through these
 * setters.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// Settings over the ScrollRect beside it: an axis can be locked, each scrollbar shown (Show),
    /// left to the ScrollRect to hide while the content fits (Auto) or switched off (Hide), and the
    /// view given a fixed width and height.
    /// </summary>
    [RequireComponent(typeof(ScrollRect))]
    public class ScrollViewExtend : MonoBehaviour
    {
        [SerializeField]
        private bool _horizontalLock;

        [SerializeField]
        private bool _verticalLock;

        [SerializeField]
        private HorizontalVisibleType _horizontalVisibleType = HorizontalVisibleType.Auto;

        [SerializeField]
        private VerticalVisibleType _verticalVisibleType = VerticalVisibleType.Auto;

        [SerializeField]
        private float _fixedWidth;

        [SerializeField]
        private float _fixedHeigh;

        /// <summary>
        /// Looked up on each access; RequireComponent keeps a ScrollRect on this object.
        /// </summary>
        private ScrollRect ScrollRect
        {
            get { return GetComponent<ScrollRect>(); }
        }

        private RectTransform RectTransform
        {
            get { return transform as RectTransform; }
        }

        public bool HorizontalLock
        {
            get { return _horizontalLock; }
            set
            {
                _horizontalLock = value;
                // A locked axis is switched off on the ScrollRect, so the content no longer
                // scrolls along it.
                ScrollRect.horizontal = !value;
            }
        }

        public bool VerticalLock
        {
            get { return _verticalLock; }
            set
            {
                _verticalLock = value;
                ScrollRect.vertical = !value;
            }
        }

        public HorizontalVisibleType HorizontalVisibleType
        {
            get { return _horizontalVisibleType; }
            set
            {
                _horizontalVisibleType = value;
                // Show gives an active scrollbar and Permanent; Auto gives an active one and
                // AutoHideAndExpandViewport; Hide gives an inactive one and Permanent.
                ScrollRect.horizontalScrollbarVisibility = SetVisible(ScrollRect.horizontalScrollbar,
                    value != HorizontalVisibleType.Hide, value == HorizontalVisibleType.Auto);
            }
        }

        public VerticalVisibleType VerticalVisibleType
        {
            get { return _verticalVisibleType; }
            set
            {
                _verticalVisibleType = value;
                ScrollRect.verticalScrollbarVisibility = SetVisible(ScrollRect.verticalScrollbar,
                    value != VerticalVisibleType.Hide, value == VerticalVisibleType.Auto);
            }
        }

        /// <summary>
        /// Space between the horizontal scrollbar and the viewport.
        /// </summary>
        public float HorzontalScrollbarSpacing
        {
            get { return ScrollRect.horizontalScrollbarSpacing; }
            set { ScrollRect.horizontalScrollbarSpacing = value; }
        }

        public float VerticalScrollbarSpacing
        {
            get { return ScrollRect.verticalScrollbarSpacing; }
            set { ScrollRect.verticalScrollbarSpacing = value; }
        }

        public float FixedWidth
        {
            get { return _fixedWidth; }
            set
            {
                _fixedWidth = value;
                // sizeDelta is the width only when the horizontal anchors meet; with stretched
                // anchors the value is added to the width the anchors give, so 0 then means as
                // wide as the anchors.
                RectTransform.sizeDelta = new Vector2(value, RectTransform.sizeDelta.y);
            }
        }

        public float FixedHeigh
        {
            get { return _fixedHeigh; }
            set
            {
                _fixedHeigh = value;
                // The same anchor rule as FixedWidth applies on the vertical axis.
                RectTransform.sizeDelta = new Vector2(RectTransform.sizeDelta.x, value);
            }
        }

        /// <summary>
        /// A hidden scrollbar is switched off and set Permanent, so the ScrollRect does not switch
        /// it on again.
        /// </summary>
        private static ScrollRect.ScrollbarVisibility SetVisible(Scrollbar scrollbar, bool visible, bool auto)
        {
            // With no scrollbar assigned, only the visibility mode is returned and set.
            if (scrollbar != null)
                scrollbar.gameObject.SetActive(visible);

            return auto
                ? ScrollRect.ScrollbarVisibility.AutoHideAndExpandViewport
                : ScrollRect.ScrollbarVisibility.Permanent;
        }
    }
}
