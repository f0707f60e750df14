using System;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 选项条方向处理器：选项条在选项卡中的排布
    /// </summary>
    [System.Serializable]
    public class OptionDirection
    {
        [NotNull]
        private readonly TabControl _tabControl;

        [NotNull]
        private readonly GameObject _optionRoot;

        /// <summary>
        /// The scroll view that holds the option root, a direct child of the tab control.
        /// </summary>
        private readonly RectTransform _optionBar;

        public OptionDirection([NotNull] TabControl tabControl, [NotNull] GameObject optionRoot)
        {
            if (tabControl == null)
            {
                throw new ArgumentNullException("tabControl");
            }

            if (optionRoot == null)
            {
                throw new ArgumentNullException("optionRoot");
            }

            _tabControl = tabControl;
            _optionRoot = optionRoot;
            _optionBar = tabControl.transform.Find(TabControlDefine.OptionContainer) as RectTransform;
        }

        /// <summary>
        /// The tab control stacks the strip and the containers from the top, so the first child is
        /// on top.
        /// </summary>
        public void SetHorizontalPosition(HorizontalPosition value)
        {
            if (value == HorizontalPosition.Top)
            {
                _optionBar.SetAsFirstSibling();
            }
            else
            {
                _optionBar.SetAsLastSibling();
            }
        }

        /// <summary>
        /// The tab control lines the strip and the containers up from the left, so the first child
        /// is on the left.
        /// </summary>
        public void SetVerticalPosition(VerticalPosition value)
        {
            if (value == VerticalPosition.Left)
            {
                _optionBar.SetAsFirstSibling();
            }
            else
            {
                _optionBar.SetAsLastSibling();
            }
        }

        /// <summary>
        /// Swaps the option's width and height, with its minimum size and its fitted axis.
        /// </summary>
        public void FlipOptionSize(GameObject option)
        {
            Flip(option.GetComponent<RectTransform>());

            var layoutElement = option.GetComponent<LayoutElement>();
            var minWidth = layoutElement.minWidth;
            layoutElement.minWidth = layoutElement.minHeight;
            layoutElement.minHeight = minWidth;

            Flip(option.GetComponent<ContentSizeFitter>());
        }

        /// <summary>
        /// The layout groups of the previous direction are removed first, since a GameObject holds
        /// one layout group at a time. Spacing and force-expand of the new option group are left to
        /// the spacing and size type processors.
        /// </summary>
        public void SetDirection(Direction now, Direction previous)
        {
            UnityEngine.Object.DestroyImmediate(_optionRoot.GetComponent<HorizontalOrVerticalLayoutGroup>());
            UnityEngine.Object.DestroyImmediate(_tabControl.GetComponent<HorizontalOrVerticalLayoutGroup>());

            if (now != previous)
            {
                for (int i = 0; i < _optionRoot.transform.childCount; i++)
                {
                    FlipOptionSize(_optionRoot.transform.GetChild(i).gameObject);
                }

                Flip(_optionBar);
                Flip(_optionRoot.GetComponent<ContentSizeFitter>());
            }

            var horizontal = now == Direction.Horizontal;

            if (horizontal)
            {
                _optionRoot.AddComponent<HorizontalLayoutGroup>();
            }
            else
            {
                _optionRoot.AddComponent<VerticalLayoutGroup>();
            }

            // The option root fills the viewport again, and its fitter lengthens it along the
            // strip: to the right from the left edge, or downwards from the top edge.
            var optionRootRect = _optionRoot.GetComponent<RectTransform>();
            optionRootRect.pivot = horizontal ? new Vector2(0, 0.5f) : new Vector2(0.5f, 1);
            optionRootRect.sizeDelta = Vector2.zero;

            var scrollRect = _optionBar.GetComponent<ScrollRect>();
            scrollRect.horizontal = horizontal;
            scrollRect.vertical = !horizontal;

            // The strip and the containers keep their length along the stacking axis and fill the
            // tab control across it.
            HorizontalOrVerticalLayoutGroup group;
            if (horizontal)
            {
                group = _tabControl.gameObject.AddComponent<VerticalLayoutGroup>();
            }
            else
            {
                group = _tabControl.gameObject.AddComponent<HorizontalLayoutGroup>();
            }
            group.childControlWidth = horizontal;
            group.childForceExpandWidth = horizontal;
            group.childControlHeight = !horizontal;
            group.childForceExpandHeight = !horizontal;

            if (horizontal)
            {
                SetHorizontalPosition(_tabControl.HorizontalPosition);
            }
            else
            {
                SetVerticalPosition(_tabControl.VerticalPosition);
            }
        }

        private static void Flip(RectTransform rectTransform)
        {
            var size = rectTransform.sizeDelta;
            rectTransform.sizeDelta = new Vector2(size.y, size.x);
        }

        private static void Flip(ContentSizeFitter fitter)
        {
            var horizontalFit = fitter.horizontalFit;
            fitter.horizontalFit = fitter.verticalFit;
            fitter.verticalFit = horizontalFit;
        }
    }
}
