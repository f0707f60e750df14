/*
 * Positions two preset RectTransforms over the placeholder characters of the RichText on the same
 * object. When enabled, it registers itself as that text's notify target and reports the same Size
 * for every placeholder. On each rect change it waits one frame, then shows and moves the matching
 * RectTransform, while Start hides both after one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RichText.Core
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(RichText))]
    public class EmojiInRichText : MonoBehaviour, IVirtualCharsNotify
    {
        public RectTransform Emoji0;
        public RectTransform Emoji1;
        public Vector2 Size = Vector2.one * 30;
        private readonly List<RectTransform> _emojis = new List<RectTransform>();
        private RichText _richText;

        private void OnEnable()
        {
            _richText = GetComponent<RichText>();
            _richText.VirtualCharsNotify = this;
        }

        public void Start()
        {
            StartCoroutine(DeActiveEmojis());
        }

        private IEnumerator DeActiveEmojis()
        {
            yield return null;

            Emoji0.gameObject.SetActive(false);
            Emoji1.gameObject.SetActive(false);
        }

        public Vector2 GetCharSize(string charData)
        {
            return Size;
        }

        public void CharRectChanged(string charData, Rect rect)
        {
            StartCoroutine(SetRect(charData, rect));
        }

        private IEnumerator SetRect(string charData, Rect rect)
        {
            yield return null;
            // A charData of "0" picks Emoji0, and any other value, such as "7", falls to Emoji1.
            var rt = charData == "0" ? Emoji0 : Emoji1;
            rt.gameObject.SetActive(true);
            rt.anchoredPosition = rect.min;
            rt.sizeDelta = rect.size;
        }

        public void End()
        {
        }
    }
}
