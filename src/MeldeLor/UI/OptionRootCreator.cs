/*
 * Builds the strip that holds tab options. It is a scroll view under the given parent that scrolls
 * only horizontally and is clamped, with its default scrollbars and content removed. A transparent
 * "Option" object with a ToggleGroup is placed in the viewport and becomes the scroll content. Its
 * ContentSizeFitter widens it to fit the options, which makes the strip scroll. The fields keep
 * the objects made by the most recent call.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    [System.Serializable]
    public class OptionRootCreator : IOptionRootCreator
    {
        private const string OptionRootName = "Option";
        private GameObject _optionRoot;
        private ScrollRect _scrollView;

        public GameObject Create(GameObject parent, Direction direction)
        {
            _scrollView = CreateScrollView(parent);
            _optionRoot = new GameObject(OptionRootName);
            var image = _optionRoot.AddComponent<Image>();
            image.color = Color.clear;
            /*添加开关组*/
            _optionRoot.AddComponent<ToggleGroup>();

            // Parenting comes before the anchor setup so the stretch anchors and zero offsets are
            // relative to the viewport.
            _optionRoot.transform.SetParent(_scrollView.viewport);
            var rectTransform = _optionRoot.GetComponent<RectTransform>();
            rectTransform.anchorMax = Vector2.one;
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.offsetMax = Vector2.zero;
            rectTransform.offsetMin = Vector2.zero;
            // A left-middle pivot makes the content grow to the right from the viewport's left
            // edge when the fitter widens it.
            rectTransform.pivot = new Vector2(0, 0.5f);
            _scrollView.content = rectTransform;

            var contentSizeFitter = _optionRoot.AddComponent<ContentSizeFitter>();
            contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;

            return _optionRoot;
        }

        private static ScrollRect CreateScrollView(GameObject parent)
        {
            UguiScrollViewCreator creator = new UguiScrollViewCreator();
            var scrollView = creator.Create();
            scrollView.transform.SetParent(parent.transform);
            scrollView.name = TabControlDefine.OptionContainer;

            var scrollRect = scrollView.GetComponent<ScrollRect>();
            scrollRect.vertical = false;
            scrollRect.movementType = ScrollRect.MovementType.Clamped;
            // The children are found by their default names; if the created scroll view lacks one,
            // Find returns null and this line throws.
            Object.DestroyImmediate(scrollRect.transform.Find("Scrollbar Horizontal").gameObject);
            Object.DestroyImmediate(scrollRect.transform.Find("Scrollbar Vertical").gameObject);
            Object.DestroyImmediate(scrollRect.transform.Find("Viewport/Content").gameObject);
            var rectTransform = scrollView.GetComponent<RectTransform>();
            // The strip is 304 wide, matching the default tab control width, and 40 high.
            rectTransform.sizeDelta = TabControlDefine.OptionBarSize;
            var image = scrollRect.GetComponent<Image>();
            image.color = Color.clear;

            return scrollRect;
        }
    }
}
