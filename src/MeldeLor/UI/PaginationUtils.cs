/*
 * Locates and builds the parts of a pagination widget by child name. GetStyleGameObject maps each
 * Style value to a child name and finds that child under root. The left and right button helpers
 * find or create children named LeftBtn and RightBtn. These name constants are the only link
 * between creation and lookup, so renaming one breaks the matching Find.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    ///     Pagination tools
    /// </summary>
    public static class PaginationUtils
    {
        public const string NoneStyle = "NoneStyle";
        public const string TextStyle = "TextStyle";
        public const string ImageStyle = "ImageStyle";
        public const string ImageAndTextStyle = "ImageTextStyle";

        public static GameObject GetLeftBtn(GameObject root)
        {
            // Transform.Find returns null when no such child exists, so a missing button throws
            // when .gameObject is read.
            return root.transform.Find(LeftBtn).gameObject;
        }

        public static GameObject GetRightBtn(GameObject root)
        {
            return root.transform.Find(RightBtn).gameObject;
        }

        /// <summary>
        ///     Get a pagination style
        /// </summary>
        /// <param name="root">pagination root </param>
        public static GameObject GetStyleGameObject(GameObject root, Pagination.Style style)
        {
            string styleStr;
            switch (style)
            {
                case Pagination.Style.None:
                    styleStr = NoneStyle;
                    break;
                case Pagination.Style.Text:
                    styleStr = TextStyle;
                    break;
                case Pagination.Style.Image:
                    styleStr = ImageStyle;
                    break;
                case Pagination.Style.ImageAndText:
                    styleStr = ImageAndTextStyle;
                    break;
                default:
                    // Any cast integer outside the four defined styles ends here rather than
                    // returning null.
                    throw new ArgumentOutOfRangeException("style", style, null);
            }

            return root.transform.Find(styleStr).gameObject;
        }

        public const string LeftBtn = "LeftButton";
        public const string RightBtn = "RightButton";

        public static GameObject CreateLeftBtn(GameObject root)
        {
            var buttonCreator = new ButtonCreator();
            var leftBtn = buttonCreator.Create();
            leftBtn.name = LeftBtn;
            Utility.SetParentAndAlign(leftBtn, root);
            var rt = leftBtn.GetComponent<RectTransform>();
            // Both buttons are 30 by 30 and sit 80 units either side of root's centre: left at
            // -80, right at +80.
            rt.sizeDelta = Vector2.one * 30;
            rt.anchoredPosition = new Vector2(-80, 0);
            var txt = leftBtn.GetComponentInChildren<Text>();
            // The created button's label is cleared, leaving an empty text child.
            txt.text = string.Empty;
            return leftBtn;
        }

        public static GameObject CreateRightButton(GameObject root)
        {
            var buttonCreator = new ButtonCreator();
            var rightBtn = buttonCreator.Create();
            rightBtn.name = RightBtn;
            Utility.SetParentAndAlign(rightBtn.gameObject, root);
            var rt = rightBtn.GetComponent<RectTransform>();
            rt.sizeDelta = Vector2.one * 30;
            rt.anchoredPosition = new Vector2(80, 0);
            var txt = rightBtn.GetComponentInChildren<Text>();
            txt.text = string.Empty;
            return rightBtn;
        }
    }
}
