/*
 * Builds a 200 by 200 scroll view: a viewport filling the root, content taller than the viewport,
 * and two scrollbars made through CreateScrollbar. A ScrollRect is added last and all four parts
 * are wired into it. UguiDropdownCreator finds these children by name, so the names are part of
 * its contract.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// A uGUI scroll view named "Scroll View": a ScrollRect over "Viewport/Content", with
    /// "Scrollbar Horizontal" along the bottom and "Scrollbar Vertical" along the right edge.
    /// </summary>
    public class UguiScrollViewCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var root = UICreator.CreateUIElementRoot("Scroll View", new Vector2(200f, 200f));
            UICreator.AddSlicedImage(root, UIConfig.PanelColor);

            var viewport = UICreator.CreateUIObject("Viewport", root);
            viewport.AddComponent<Image>();
            var viewportRect = viewport.GetComponent<RectTransform>();
            UICreator.Stretch(viewportRect, Vector2.zero, Vector2.zero);
            // A top-left pivot matches the content's, so both measure from the top-left corner.
            viewportRect.pivot = new Vector2(0f, 1f);

            // The content hangs from the top of the viewport and is as wide as it.
            var content = UICreator.CreateUIObject("Content", viewport);
            var contentRect = content.GetComponent<RectTransform>();
            contentRect.anchorMin = new Vector2(0f, 1f);
            contentRect.anchorMax = Vector2.one;
            contentRect.pivot = new Vector2(0f, 1f);
            // Anchors span the width, so x of 0 means as wide as the viewport. A height of 300
            // against a 200 viewport leaves 100 units to scroll vertically.
            contentRect.sizeDelta = new Vector2(0f, 300f);

            var horizontal = CreateScrollbar("Scrollbar Horizontal", root, Scrollbar.Direction.LeftToRight);
            var horizontalRect = horizontal.GetComponent<RectTransform>();
            // Along the bottom edge at full width, ThinHeight tall, with the pivot at the
            // bottom-left.
            horizontalRect.anchorMin = Vector2.zero;
            horizontalRect.anchorMax = new Vector2(1f, 0f);
            horizontalRect.pivot = Vector2.zero;
            horizontalRect.sizeDelta = new Vector2(0f, UIConfig.ThinHeight);

            var vertical = CreateScrollbar("Scrollbar Vertical", root, Scrollbar.Direction.BottomToTop);
            var verticalRect = vertical.GetComponent<RectTransform>();
            // Along the right edge at full height, ThinHeight wide, with the pivot at the
            // top-right.
            verticalRect.anchorMin = new Vector2(1f, 0f);
            verticalRect.anchorMax = Vector2.one;
            verticalRect.pivot = Vector2.one;
            verticalRect.sizeDelta = new Vector2(UIConfig.ThinHeight, 0f);

            var scrollRect = root.AddComponent<ScrollRect>();
            scrollRect.content = contentRect;
            scrollRect.viewport = viewportRect;
            scrollRect.horizontalScrollbar = horizontal;
            scrollRect.verticalScrollbar = vertical;
            // In this mode a scrollbar hides when the content fits along its axis, and the
            // viewport widens into its space.
            scrollRect.horizontalScrollbarVisibility = ScrollRect.ScrollbarVisibility.AutoHideAndExpandViewport;
            scrollRect.verticalScrollbarVisibility = ScrollRect.ScrollbarVisibility.AutoHideAndExpandViewport;

            return root;
        }

        private static Scrollbar CreateScrollbar(string name, GameObject root, Scrollbar.Direction direction)
        {
            // Each call builds a new scrollbar, renames it, parents it under root with root's
            // layer, and sets which way its value runs.
            var go = new UguiScrollbarCreator().Create();
            go.name = name;
            Utility.SetParentAndAlign(go, root);
            var scrollbar = go.GetComponent<Scrollbar>();
            scrollbar.direction = direction;
            return scrollbar;
        }
    }
}
