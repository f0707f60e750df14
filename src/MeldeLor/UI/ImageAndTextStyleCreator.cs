/*
 * Builds a centered 120x30 UI object under the given root. It holds two inactive 20x20 buttons
 * named "Left" and "Right" and one inactive toggle whose label fills the whole item and which
 * belongs to a ToggleGroup on the same object. A single-row GridLayoutGroup and a width-fitting
 * ContentSizeFitter then place every active child side by side. Create runs CreateBtns,
 * CreateItemPrefab and AddLayout in that order, and each of them works on the object Create made.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    internal static class ImageAndTextStyleCreator
    {
        public static GameObject Create(GameObject root)
        {
            // Anchors and pivot sit at the parent's center, so sizeDelta is the object's real
            // size. The ContentSizeFitter added in AddLayout later takes over the width.
            GameObject ele = UICreator.CreateUIObject("ImageTextStyle", root);
            RectTransform eleTrans = ele.GetComponent<RectTransform>();
            eleTrans.anchorMin = new Vector2(0.5f,0.5f);
            eleTrans.anchorMax = new Vector2(0.5f,0.5f);
            eleTrans.pivot = new Vector2(0.5f,0.5f);
            eleTrans.sizeDelta = new Vector2(120,30);
            // The children are created before the layout components exist, and the layout only
            // counts the ones that are active.
            CreateBtns(ele);
            CreateItemPrefab(ele);
            AddLayout(ele);
            return ele;
        }

        private static void CreateBtns(GameObject go)
        {
            var leftBtnGo = CreateBtn(go);
            leftBtnGo.name = "Left";
            var rightBtnGo = CreateBtn(go);
            rightBtnGo.name = "Right";
        }

        /// <summary>
        /// Each call builds a separate button, parents it under go and centers it at 20x20. Its
        /// background image is hidden, its text becomes "...", and the button is deactivated.
        /// </summary>
        private static GameObject CreateBtn(GameObject go)
        {
            UguiButtonCreator buttonCreator = new UguiButtonCreator();
            var btnObj = buttonCreator.Create();
            Utility.SetParentAndAlign(btnObj,go);
            var btnRect = btnObj.GetComponent<RectTransform>();
            btnRect.anchorMin = new Vector2(0.5f, 0.5f);
            btnRect.anchorMax = new Vector2(0.5f, 0.5f);
            btnRect.pivot = new Vector2(0.5f, 0.5f);
            btnRect.sizeDelta = Vector2.one *20;
            // Only the Image component is disabled, so the button's GameObject and its Text child
            // stay in place.
            btnObj.GetComponent<Image>().enabled = false;
            btnObj.GetComponentInChildren<Text>().text = "...";
            // Layout groups skip inactive children, so this button takes no grid cell until
            // something activates it.
            btnObj.SetActive(false);
            return btnObj;
        }

        private static void CreateItemPrefab(GameObject go)
        {
            UguiToggleCreator toggleToolCreator = new UguiToggleCreator();
            // The ToggleGroup sits on go itself, the same object that later gets the grid.
            ToggleGroup toggleGroup = go.AddComponent<ToggleGroup>();
            var itemObj = toggleToolCreator.Create();
            Utility.SetParentAndAlign(itemObj,go);
            var toggle = itemObj.GetComponent<Toggle>();
            toggle.group = toggleGroup;
            // With no graphic assigned, the toggle has nothing to show or hide when it switches on
            // or off. The Checkmark child is destroyed further down.
            toggle.graphic = null;
            var labelTrans = itemObj.transform.Find("Label");
            var text = labelTrans.GetComponent<Text>();
            text.text = "0";
            text.alignment = TextAnchor.MiddleCenter;
            text.verticalOverflow = VerticalWrapMode.Overflow;
            var labelRect = labelTrans.GetComponent<RectTransform>();
            // Anchors 0..1 with zero offsets stretch the label over the whole toggle, so the
            // centered text is centered in the cell.
            labelRect.anchorMin = Vector2.zero;
            labelRect.anchorMax = Vector2.one;
            labelRect.sizeDelta = Vector2.zero;
            labelRect.offsetMax = Vector2.zero;
            labelRect.offsetMin = Vector2.zero;
            var backgroundTrans = itemObj.transform.Find("Background");
            var backgroundRect = backgroundTrans.GetComponent<RectTransform>();
            backgroundRect.anchorMin = Vector2.zero;
            backgroundRect.anchorMax = Vector2.one;
            backgroundRect.sizeDelta = Vector2.zero;
            backgroundRect.offsetMax = Vector2.zero;
            backgroundRect.offsetMin = Vector2.zero;
            // DestroyImmediate removes the object at once, and it also works in edit mode, where
            // Destroy is not allowed.
            Object.DestroyImmediate(itemObj.transform.Find("Background/Checkmark").gameObject);
            itemObj.SetActive(false);
        }

        private static void AddLayout(GameObject go)
        {
            // The grid is one row of square cells, UIConfig.ThinHeight on each side, with 2 units
            // between cells. If ThinHeight were 20, three active children would give a width of
            // 3×20 + 2×2 = 64.
            var gridLayout = go.AddComponent<GridLayoutGroup>();
            gridLayout.cellSize = Vector2.one * UIConfig.ThinHeight;
            gridLayout.spacing = new Vector2(2,0);
            gridLayout.childAlignment = TextAnchor.MiddleCenter;
            gridLayout.constraint = GridLayoutGroup.Constraint.FixedRowCount;
            gridLayout.constraintCount = 1;
            var contentSizeFitter = go.AddComponent<ContentSizeFitter>();
            contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
        }
    }
}
