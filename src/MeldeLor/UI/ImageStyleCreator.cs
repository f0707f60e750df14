/*
 * Builds a centered 120x30 object with a scroll view that fills it. The scrollbars are removed,
 * and the scroll view's ScrollRect is replaced by a StepScrollRect that gets the same content,
 * viewport and clamped movement. The content receives a ToggleGroup, one inactive toggle item with
 * no label, and a single-row grid of 20x20 cells. A ContentSizeFitter makes the content exactly as
 * wide as its active cells, so the scroll view can move sideways once those cells outgrow the
 * viewport.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    internal static class ImageStyleCreator
    {
        public static GameObject Create(GameObject root)
        {
            // Each creator is used once, to build the scroll view and the single toggle item.
            UguiScrollViewCreator scrollViewCreator = new UguiScrollViewCreator();
            UguiToggleCreator toggleCreator = new UguiToggleCreator();

            GameObject ele = UICreator.CreateUIObject("ImageStyle", root);
            RectTransform eleTrans = ele.GetComponent<RectTransform>();
            eleTrans.anchorMin = new Vector2(0.5f,0.5f);
            eleTrans.anchorMax = new Vector2(0.5f,0.5f);
            eleTrans.pivot = new Vector2(0.5f,0.5f);
            eleTrans.sizeDelta = new Vector2(120,30);

            var scrollView = scrollViewCreator.Create();
            Utility.SetParentAndAlign(scrollView,ele);
            var scrollViewRect = scrollView.GetComponent<RectTransform>();
            // Anchors 0..1 with a zero sizeDelta make the scroll view fill the 120x30 parent.
            scrollViewRect.anchorMin = Vector2.zero;
            scrollViewRect.anchorMax = Vector2.one;
            scrollViewRect.sizeDelta = Vector2.zero;
            scrollView.GetComponent<Image>().enabled = false;
            // The scrollbar objects are destroyed and the ScrollRect's references to them are
            // cleared next, so it keeps no links to removed objects.
            Object.DestroyImmediate(scrollView.transform.Find("Scrollbar Horizontal").gameObject);
            Object.DestroyImmediate(scrollView.transform.Find("Scrollbar Vertical").gameObject);
            var scrollRect = scrollView.GetComponent<ScrollRect>();
            scrollRect.horizontalScrollbar = null;
            scrollRect.verticalScrollbar = null;
            scrollRect.horizontalScrollbarVisibility = ScrollRect.ScrollbarVisibility.AutoHide;
            scrollRect.verticalScrollbarVisibility = ScrollRect.ScrollbarVisibility.AutoHide;

            scrollRect.movementType = ScrollRect.MovementType.Clamped;

            // A height of 30 matches the root. The width of 0 is later set by the
            // ContentSizeFitter.
            var content = scrollView.transform.Find("Viewport/Content").GetComponent<RectTransform>();
            content.sizeDelta = new Vector2(0,30);
            // With its sprite removed, the viewport Image still draws, as a plain rectangle in its
            // color.
            scrollView.transform.Find("Viewport").GetComponent<Image>().sprite = null;
            // The standard ScrollRect is swapped for StepScrollRect. Its content, viewport and
            // clamped movement must be set again because the new component starts empty.
            Object.DestroyImmediate(scrollView.GetComponent<ScrollRect>());
            var stepScrollRect = scrollView.gameObject.AddComponent<StepScrollRect>();
            stepScrollRect.movementType = ScrollRect.MovementType.Clamped;
            stepScrollRect.content = content;
            stepScrollRect.viewport = scrollView.transform.Find("Viewport").GetComponent<RectTransform>();
            // The ToggleGroup goes on the content, which is the parent of the toggle item.
            ToggleGroup toggleGroup = content.gameObject.AddComponent<ToggleGroup>();
            var itemObj = toggleCreator.Create();
            Utility.SetParentAndAlign(itemObj,content.gameObject);
            var toggle = itemObj.GetComponent<Toggle>();
            toggle.group = toggleGroup;
            toggle.graphic = null;
            // With the label destroyed, the item is an image-only cell made of its stretched
            // Background.
            Object.DestroyImmediate(itemObj.transform.Find("Label").gameObject);
            var backgroundTrans = itemObj.transform.Find("Background");
            var backgroundRect = backgroundTrans.GetComponent<RectTransform>();
            // The background is stretched to fill the whole toggle, so it covers the grid cell.
            backgroundRect.anchorMin = Vector2.zero;
            backgroundRect.anchorMax = Vector2.one;
            backgroundRect.sizeDelta = Vector2.zero;
            backgroundRect.offsetMax = Vector2.zero;
            backgroundRect.offsetMin = Vector2.zero;
            Object.DestroyImmediate(itemObj.transform.Find("Background/Checkmark").gameObject);
            // The item is inactive, so the grid gives it no cell until it is activated.
            itemObj.SetActive(false);
            // This builds one row of 20x20 cells, 2 apart. Four active items give a width of 4×20
            // + 3×2 = 86, which fits in 120. Six give 6×20 + 5×2 = 130, which is wider than the
            // viewport and can scroll.
            var gridLayout = content.gameObject.AddComponent<GridLayoutGroup>();
            gridLayout.cellSize = Vector2.one * 20;
            gridLayout.spacing = new Vector2(2,0);
            gridLayout.childAlignment = TextAnchor.MiddleCenter;
            gridLayout.constraint = GridLayoutGroup.Constraint.FixedRowCount;
            gridLayout.constraintCount = 1;
            var contentSizeFitter = content.gameObject.AddComponent<ContentSizeFitter>();
            contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            return ele;
        }
    }
}
