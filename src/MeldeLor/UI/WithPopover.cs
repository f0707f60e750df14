/*
 * Shows the slider's current value in a popover attached to the handle. Initialize must run first,
 * since it locates the popover and its Text label. After that, the event handlers rewrite the
 * label through NumberFormat and rotate the popover for vertical directions. Switching IsOn
 * refreshes the label, then shows or hides the popover.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

namespace MeldeLor.UI
{
    public class WithPopover : SliderConfigure, ISliderEvent
    {
        /// <summary>
        /// Assigned in Initialize and null until then, so the IsOn setter and the handlers depend
        /// on Initialize having run.
        /// </summary>
        private Text _valueLabel;

        public override bool IsOn { 
            get {
                return base.IsOn;
            }
            set {
                base.IsOn = value;
                // The label is refreshed before the popover is shown, so it never appears with an
                // old value.
                _valueLabel.text = NumberFormat.Format(this.SliderExtension.Value);
                ConfigureRoot.SetActive(value);
            }
        }

        public override void Initialize(SliderExtension sliderExtension)
        {
            base.Initialize(sliderExtension);

            ConfigureRoot = Parent.Find("Handle Slide Area/Handle/Popover").gameObject;
            if (!ConfigureRoot) throw new NullReferenceException("WithPopover");
            ConfigureRoot.gameObject.SetActive(true);
            _valueLabel = ConfigureRoot.transform.Find("Text").GetComponent<Text>();
            // The first text uses invariant-culture ToString rather than NumberFormat, and the
            // next value event or IsOn change replaces it.
            _valueLabel.text = this.SliderExtension.Value.ToString(CultureInfo.InvariantCulture);
        }

        public void OnWholeNumbersChanged(bool isWholeNumbers) { }

        public void OnValueChanged(float value)
        {
            _valueLabel.text = NumberFormat.Format(value);
        }

        public void OnDirectionChanged(Slider.Direction direction)
        {
            RectTransform rectTransform = ConfigureRoot.transform as RectTransform;
            var anchoredPosition = rectTransform.anchoredPosition;
            // Horizontal directions keep the popover upright and move it 5 units down. Vertical
            // ones rotate it -90 degrees and move it 5 up. Each offset builds on the current
            // position, so two horizontal calls in a row move it 10 down.
            if (direction == Slider.Direction.LeftToRight || direction == Slider.Direction.RightToLeft)
            {
                rectTransform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
                rectTransform.anchoredPosition = new Vector2(anchoredPosition.x, anchoredPosition.y - 5);
            }
            else
            {
                rectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90.0f));
                rectTransform.anchoredPosition = new Vector2(anchoredPosition.x, anchoredPosition.y + 5);
            }
        }

        public void OnMinChanged(float min)
        {
            // This re-reads the slider's current value, since the new bound itself is not
            // displayed.
            _valueLabel.text = NumberFormat.Format(this.SliderExtension.Value);
        }

        public void OnMaxChanged(float max)
        {
            _valueLabel.text = NumberFormat.Format(this.SliderExtension.Value);
        }
    }
}
