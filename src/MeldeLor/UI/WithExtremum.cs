/*
 * Slider part that shows the minimum and maximum as labels under a child named Extremum.
 * Initialize finds that root, activates it and writes the current bounds using the invariant
 * culture. The slider events then keep the labels in step: OnMinChanged and OnMaxChanged rewrite
 * the text, and OnDirectionChanged rotates the labels for vertical sliders. Initialize must run
 * before IsOn or any event, since they use the root and labels it sets.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 极值
    /// </summary>
    public class WithExtremum : SliderConfigure, ISliderEvent
    {
        private Text _minLabel;
        private Text _maxLabel;

        /// <summary>
        /// 显示极值
        /// </summary>
        public override bool IsOn
        {
            get
            {
                return base.IsOn;
            }

            set
            {
                base.IsOn = value;
                // Labels are refreshed from the slider's current bounds each time visibility is
                // set, whether on or off.
                _minLabel.text = SliderExtension.MinValue.ToString(CultureInfo.InvariantCulture);
                _maxLabel.text = SliderExtension.MaxValue.ToString(CultureInfo.InvariantCulture);
                ConfigureRoot.SetActive(value);
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sliderExtension"></param>
        public override void Initialize(SliderExtension sliderExtension)
        {
            base.Initialize(sliderExtension);
            ConfigureRoot = Parent.Find("Extremum").gameObject;
            if (!ConfigureRoot) throw new System.NullReferenceException("WithExtremum");
            // Shown as soon as it is set up, so the bounds appear without a separate IsOn call.
            ConfigureRoot.gameObject.SetActive(true);
            _minLabel = ConfigureRoot.transform.Find("Min").GetComponent<Text>();
            // The invariant culture always writes a dot decimal separator, e.g. 0.5 stays "0.5"
            // under any locale.
            _minLabel.text = SliderExtension.MinValue.ToString(CultureInfo.InvariantCulture);

            _maxLabel = ConfigureRoot.transform.Find("Max").GetComponent<Text>();
            _maxLabel.text = SliderExtension.MaxValue.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 是否是整数
        /// </summary>
        public void OnWholeNumbersChanged(bool isWholeNumbers)
        {

        }

        /// <summary>
        /// 滑动值
        /// </summary>
        public void OnValueChanged(float value)
        {

        }

        /// <summary>
        /// 滑动方向
        /// </summary>
        public void OnDirectionChanged(Slider.Direction direction)
        {
            // Horizontal directions keep the labels upright 20 units down; vertical ones turn them
            // a quarter turn clockwise and place them 40 down. Positions are absolute, so repeated
            // calls with the same direction leave the labels where they are.
            if (direction == Slider.Direction.LeftToRight || direction == Slider.Direction.RightToLeft)
            {
                _minLabel.rectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0f));
                _minLabel.rectTransform.anchoredPosition = new Vector2(0, -20);

                _maxLabel.rectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0f));
                _maxLabel.rectTransform.anchoredPosition = new Vector2(0, -20);
            }
            else
            {
                _minLabel.rectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                _minLabel.rectTransform.anchoredPosition = new Vector2(0, -40);

                _maxLabel.rectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                _maxLabel.rectTransform.anchoredPosition = new Vector2(0, -40);
            }
        }

        public void OnMinChanged(float min)
        {
            // Uses the value passed in rather than reading it back from the slider.
            _minLabel.text = min.ToString(CultureInfo.InvariantCulture);
        }

        public void OnMaxChanged(float max)
        {
            _maxLabel.text = max.ToString(CultureInfo.InvariantCulture);
        }
    }
}
