/*
 * Lays out a slider's child hierarchy as a horizontal bar of 160 by 20 units. The background and
 * fill area fill the middle half of the height, and the fill is tiled. The handle track is inset
 * by 10 on each side, and the Text child sits just right of the bar. Show expects children at
 * Background, Fill Area/Fill, Handle Slide Area/Handle and Text; if one is missing, Find returns
 * null and the call throws. ProgressBar builds one for its own GameObject and calls Show when the
 * style is set to Liner.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 线型进度条的样式
    /// </summary>
    public class LinearStyle : IProgressBarStyle
    {
        private readonly GameObject _root;

        public LinearStyle(GameObject root)
        {
            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            _root = root;
        }

        public GameObject Show()
        {
            var rectTransform = _root.transform.GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(160, 20);

            var backRectTransform = _root.transform.Find("Background").GetComponent<RectTransform>();
            // Anchors from 0.25 to 0.75 with zero offsets make the background 10 units tall on the
            // 20-unit bar, centred vertically.
            backRectTransform.anchorMax = new Vector2(1, 0.75f);
            backRectTransform.anchorMin = new Vector2(0, 0.25f);
            backRectTransform.offsetMax = Vector2.zero;
            backRectTransform.offsetMin = Vector2.zero;

            var fillRectTransform = _root.transform.Find("Fill Area").GetComponent<RectTransform>();
            fillRectTransform.anchorMax = new Vector2(1, 0.75f);
            fillRectTransform.anchorMin = new Vector2(0, 0.25f);
            fillRectTransform.offsetMax = Vector2.zero;
            fillRectTransform.offsetMin = Vector2.zero;

            var targetTransform = _root.transform.Find("Fill Area/Fill").GetComponent<RectTransform>();
            // Both x anchors start at 0; the Slider moves the fill's anchorMax along its axis with
            // the value, and the fill's width comes from that.
            targetTransform.anchorMax = new Vector2(0, 1);
            targetTransform.anchorMin = new Vector2(0, 0);
            targetTransform.offsetMax = new Vector2(0, 0);
            targetTransform.offsetMin = new Vector2(0, 0);
            targetTransform.anchoredPosition3D = Vector3.zero;

            var fillImage = targetTransform.GetComponent<Image>();
            fillImage.type = Image.Type.Tiled;

            var handleSlideArea = _root.transform.Find("Handle Slide Area").GetComponent<RectTransform>();
            handleSlideArea.anchorMax = new Vector2(1, 1);
            handleSlideArea.anchorMin = new Vector2(0, 0);
            // The handle track is 10 units shorter at each end, so a 20-wide handle centred on
            // either end stays inside the bar.
            handleSlideArea.offsetMax = new Vector2(-10, 0);
            handleSlideArea.offsetMin = new Vector2(10, 0);

            var handleImage = _root.transform.Find("Handle Slide Area/Handle");
            var handleRectTransform = handleImage.GetComponent<RectTransform>();
            handleRectTransform.anchorMax = new Vector2(0, 1);
            handleRectTransform.anchorMin = new Vector2(0, 0);
            handleRectTransform.offsetMax = new Vector2(0, 0);
            // The offsets give the handle a width of 20; zeroing anchoredPosition afterwards puts
            // its pivot on the anchor that the Slider moves.
            handleRectTransform.offsetMin = new Vector2(-20, 0);
            handleRectTransform.anchoredPosition3D = Vector3.zero;

            var target = _root.transform.Find("Text");
            var targetRect = target.GetComponent<RectTransform>();
            targetRect.anchorMax = new Vector2(1f, 0.5f);
            targetRect.anchorMin = new Vector2(1f, 0.5f);
            targetRect.sizeDelta = new Vector2(60, 20);
            // Anchored at the middle of the right edge and 60 wide; shifted 30 right, a
            // centred-pivot text box starts exactly at the bar's end.
            targetRect.anchoredPosition3D = new Vector3(30, 0, 0);
            var textComponent = target.GetComponent<Text>();
            textComponent.alignment = TextAnchor.MiddleCenter;

            return _root;
        }
    }
}
