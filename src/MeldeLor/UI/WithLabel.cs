/*
 * Slider part that shows the value as a percentage of its range in a Text under a child named
 * Label. Initialize finds and activates the label, then formats the current value. Changes to the
 * value, minimum, maximum or whole-number mode each reformat it; the last three use the slider's
 * current value. OnDirectionChanged shifts and rotates the label for vertical sliders.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// Slider 标签
    /// </summary>
    public class WithLabel : SliderConfigure, ISliderEvent
    {
        private Text _text;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Initialize(SliderExtension sliderExtension)
        {
            base.Initialize(sliderExtension);
            ConfigureRoot = Parent.Find("Label").gameObject;
            if (!ConfigureRoot) throw new System.NullReferenceException("WithLabel");
            ConfigureRoot.gameObject.SetActive(true);
            _text = ConfigureRoot.GetComponent<Text>();

            // Fills the label right away, so it is correct before any slider event arrives.
            Format(SliderExtension.Value);
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {

        }

        public void OnWholeNumbersChanged(bool isWholeNumbers)
        {
            // The percentage is an int either way, so this only refreshes the text.
            Format(SliderExtension.Value);
        }

        public void OnValueChanged(float value)
        {
            Format(value);
        }

        public void OnDirectionChanged(Slider.Direction direction)
        {
            var textRectTransform = _text.rectTransform;
            var anchoredPosition = textRectTransform.anchoredPosition;
            if (direction == Slider.Direction.LeftToRight || direction == Slider.Direction.RightToLeft)
            {
                textRectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0f));
                // Shifts by 15 relative to the current position, like the input field, so repeated
                // calls accumulate. Horizontal sliders get left-aligned text; vertical ones get
                // centred text, rotated.
                textRectTransform.anchoredPosition = new Vector2(anchoredPosition.x + 15, anchoredPosition.y);
                _text.alignment = TextAnchor.MiddleLeft;
            }
            else
            {
                textRectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                textRectTransform.anchoredPosition = new Vector2(anchoredPosition.x - 15, anchoredPosition.y);
                _text.alignment = TextAnchor.MiddleCenter;
            }
        }

        public void OnMinChanged(float min)
        {
            // Reformats from the slider's own bounds, not from the argument. Example with min 0:
            // value 50 reads 50% against max 100 and 25% against max 200.
            Format(SliderExtension.Value);
        }

        public void OnMaxChanged(float max)
        {
            Format(SliderExtension.Value);
        }

        /// <summary>
        /// 格式化
        /// </summary>
        /// <param name="value"></param>
        private void Format(float value)
        {
            // Example: min 0, max 200 and value 50 give 25%. The int cast truncates toward zero,
            // so 99.9 shows as 99; equal bounds show 0%.
            int current = (int)(Mathf.InverseLerp(SliderExtension.MinValue, SliderExtension.MaxValue, value) * 100);
            // InverseLerp clamps, so values outside the bounds show 0% or 100%.
            _text.text = current + "%";
        }
    }
}
