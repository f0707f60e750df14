/*
 * Slider part that ties an InputField, found under a child named InputField, to the slider value.
 * Initialize sets it up for decimal input, writes the current value and subscribes OnEndEdit,
 * which Release removes, so each Initialize needs a matching Release. When editing ends, OnEndEdit
 * parses the text, clamps it to the slider range and writes SliderExtension.Value. OnValueChanged
 * formats values coming from the slider into the box.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class WithInputField : SliderConfigure, ISliderEvent
    {
        public InputField InputField { get; private set; }

        public override void Initialize(SliderExtension sliderExtension)
        {
            base.Initialize(sliderExtension);
            ConfigureRoot = Parent.Find("InputField").gameObject;
            if (!ConfigureRoot) throw new System.NullReferenceException("WithInputField");
            ConfigureRoot.gameObject.SetActive(true);

            InputField = ConfigureRoot.GetComponent<InputField>();
            // The placeholder text is emptied, so an empty box shows blank.
            InputField.placeholder.GetComponent<Text>().text = string.Empty;
            InputField.contentType = InputField.ContentType.DecimalNumber;
            // The first text uses invariant ToString; later updates go through
            // NumberFormat.Format.
            InputField.text = SliderExtension.Value.ToString(CultureInfo.InvariantCulture);
            InputField.onEndEdit.AddListener(OnEndEdit);
        }

        public override void Release()
        {
            InputField.onEndEdit.RemoveListener(OnEndEdit);
        }

        private void OnEndEdit(string value)
        {
            // An emptied box is refilled with the current value, and the slider is left unchanged.
            if (string.IsNullOrEmpty(value))
            {
                InputField.text = NumberFormat.Format(SliderExtension.Value);
            }
            else
            {
                // Parsed with the invariant culture the box is written in. Example: with min 0 and
                // max 10, typing 15 sets the value to 10.
                var inputValue = float.Parse(value, CultureInfo.InvariantCulture);
                inputValue = Mathf.Clamp(inputValue, SliderExtension.MinValue, SliderExtension.MaxValue);
                SliderExtension.Value = inputValue;
            }
        }

        public void OnWholeNumbersChanged(bool isWholeNumbers)
        {
            // Integer mode limits typing to whole numbers; decimal mode also allows a decimal
            // point.
            InputField.contentType = isWholeNumbers ? InputField.ContentType.IntegerNumber : InputField.ContentType.DecimalNumber;
        }

        public void OnValueChanged(float value)
        {
            InputField.text = NumberFormat.Format(value);
        }

        public void OnDirectionChanged(Slider.Direction direction)
        {
            var inputFieldTransform = InputField.transform as RectTransform;
            var anchoredPosition = inputFieldTransform.anchoredPosition;
            // The shift is relative to the current position: each horizontal call adds 10 on x and
            // each vertical call subtracts 10. So two horizontal calls in a row leave the field 20
            // to the right of where it started.
            if (direction == Slider.Direction.LeftToRight || direction == Slider.Direction.RightToLeft)
            {
                inputFieldTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0f));
                inputFieldTransform.anchoredPosition = new Vector2(anchoredPosition.x + 10, anchoredPosition.y);
            }
            else
            {
                inputFieldTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                inputFieldTransform.anchoredPosition = new Vector2(anchoredPosition.x - 10, anchoredPosition.y);
            }
        }

        public void OnMinChanged(float min)
        {

        }

        public void OnMaxChanged(float max)
        {

        }
    }
}
