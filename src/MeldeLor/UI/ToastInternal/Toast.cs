using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using MeldeLor.UI.ToastInternal;

namespace MeldeLor.UI.ToastInternal
{
    /// <summary>
    /// Toast enums; Alignment runs Bottom, Mid, Top, so Bottom is the default.
    /// </summary>
    public enum Alignment
    {
        Bottom, Mid, Top
    }

    public enum Type
    {
        None,
        Fade,
        Slide,
        Filp,
        Scale
    }

    public enum Direction
    {
        Left, Right, Top, Bottom
    }
}

namespace MeldeLor.UI
{
    /// <summary>
    /// The toast control, over the "Icon" and "Text" children ToastCreator gives it.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class Toast : MonoBehaviour
    {
        // The effect's time at each end of a showing.
        private const float EffectSeconds = 0.25f;

        private Text _text;
        private Image _icon;
        private CanvasGroup _canvasGroup;

        public Alignment Alignment { get; set; }
        public Type Type { get; set; }
        public ToastInternal.Direction Direction { get; set; }

        /// <summary>
        /// A sprite shows the "Icon" child, null hides it.
        /// </summary>
        public Sprite Icon
        {
            get { return _icon.sprite; }
            set
            {
                _icon.sprite = value;
                _icon.gameObject.SetActive(value != null);
            }
        }

        void Awake()
        {
            _text = transform.Find("Text").GetComponent<Text>();
            _icon = transform.Find("Icon").GetComponent<Image>();
            _canvasGroup = GetComponent<CanvasGroup>();
        }

        /// <summary>
        /// Shows the text on the parent at Alignment, centred horizontally, and hides the toast
        /// after seconds of frame time; a new Show replaces the one running.
        /// </summary>
        public void Show(string text, float seconds)
        {
            _text.text = text;
            var rectTransform = (RectTransform)transform;
            var anchor = new Vector2(0.5f, (int)Alignment * 0.5f);
            rectTransform.anchorMin = anchor;
            rectTransform.anchorMax = anchor;
            rectTransform.pivot = anchor;
            gameObject.SetActive(true);
            StopAllCoroutines();
            StartCoroutine(Showing(seconds));
        }

        private IEnumerator Showing(float seconds)
        {
            float effect = Type == Type.None ? 0f : EffectSeconds;
            float end = seconds + effect;
            for (float time = 0f; time < end; time += Time.deltaTime)
            {
                // 0 hidden, 1 fully shown: rises over the first effect time, falls over the last.
                SetShown(effect > 0f ? Mathf.Clamp01(Mathf.Min(time, end - time) / effect) : 1f);
                yield return null;
            }
            gameObject.SetActive(false);
        }

        // Every effect's value is set, so the one that a former Type left is undone.
        private void SetShown(float shown)
        {
            var rectTransform = (RectTransform)transform;
            _canvasGroup.alpha = Type == Type.Fade ? shown : 1f;
            float scaleX = Type == Type.Filp || Type == Type.Scale ? shown : 1f;
            rectTransform.localScale = new Vector3(scaleX, Type == Type.Scale ? shown : 1f, 1f);
            rectTransform.anchoredPosition = Type == Type.Slide ? SlideOffset(rectTransform.rect.size) * (1f - shown) : Vector2.zero;
        }

        private Vector2 SlideOffset(Vector2 size)
        {
            switch (Direction)
            {
                case ToastInternal.Direction.Left:
                    return new Vector2(-size.x, 0f);
                case ToastInternal.Direction.Right:
                    return new Vector2(size.x, 0f);
                case ToastInternal.Direction.Top:
                    return new Vector2(0f, size.y);
                default:
                    return new Vector2(0f, -size.y);
            }
        }
    }
}
