/*
 * Lays out the same slider hierarchy as a 100 by 100 ring. The fill image becomes Filled, the
 * handle is hidden, the text is centred, and every direct child is stretched over the whole root.
 * Like LinearStyle, it relies on the Fill Area/Fill, Handle Slide Area/Handle and Text paths, and
 * Find returns null for any that is missing. ProgressBar builds one for its GameObject and calls
 * Show when the style is set to Ring.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 环形的进度条
    /// </summary>
    public class RingStyle : IProgressBarStyle
    {
        private readonly GameObject _root;

        public RingStyle(GameObject root)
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
            rectTransform.sizeDelta = new Vector2(100, 100);

            var target = _root.transform.Find("Fill Area/Fill");
            var targetImage = target.GetComponent<Image>();
            targetImage.type = Image.Type.Filled;

            var handle = _root.transform.Find("Handle Slide Area/Handle");
            handle.gameObject.SetActive(false);

            var text = _root.transform.Find("Text");
            var textComponent = text.GetComponent<Text>();
            textComponent.alignment = TextAnchor.MiddleCenter;

            // Only direct children are stretched, and each must have a RectTransform; nested ones
            // such as Fill keep their own anchors.
            for (var i = 0; i < _root.transform.childCount; i++)
            {
                var tran = _root.transform.GetChild(i).GetComponent<RectTransform>();
                Strech(tran);
            }

            return _root;
        }

        private static void Strech(RectTransform rectTransform)
        {
            rectTransform.anchorMax = Vector2.one;
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.offsetMax = Vector2.zero;
            rectTransform.offsetMin = Vector2.zero;
        }
    }
}
