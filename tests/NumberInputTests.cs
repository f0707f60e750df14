/*
 * Tests the numeric input control built by its creator, driving it through its plus and minus
 * buttons and through text committed to its input field. The constructor fixes the culture to
 * invariant so that decimal text such as "9.5" parses and prints the same on every machine. Checks
 * cover stepping and clamping to the bounds, and whether the buttons are enabled at the ends. They
 * also cover how many change events fire, truncation and clamping of typed text, and recovery from
 * unparsable text. A last check covers the compact layout, which moves the parts under another
 * branch of the hierarchy.
 */
using System.Globalization;
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace MeldeLor.Tests
{
    public class NumberInputTests
    {
        private readonly NumberInput _input;
        private readonly InputField _field;

        public NumberInputTests()
        {
            Engine.Reset();
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            _input = new NumberInputCreator().Create().GetComponent<NumberInput>();
            _field = _input.InputGo.GetComponent<InputField>();
        }

        private void Type(string text)
        {
            _field.text = text;
            // Setting text alone does not commit it; invoking onEndEdit mimics the user ending the
            // edit, which is when the control parses.
            _field.onEndEdit.Invoke(text);
        }

        [Fact]
        public void ButtonsStepWithinTheBoundsAndTheFieldShowsTheValue()
        {
            var plus = _input.PlusGo.GetComponent<Button>();
            var minus = _input.MinusGo.GetComponent<Button>();
            var changes = 0;
            _input.OnValueChanged.AddListener(v => changes++);
            Assert.Equal("0", _field.text);
            // The value starts at its minimum, so minus begins disabled.
            Assert.False(minus.interactable);

            Pointer.Click(_input.PlusGo);
            Assert.Equal(1, _input.CurrentValue);
            Assert.Equal("1", _field.text);
            Assert.True(minus.interactable);

            _input.MaxValue = 3;
            for (var i = 0; i < 5; i++)
                Pointer.Click(_input.PlusGo);
            Assert.Equal(3, _input.CurrentValue);
            Assert.False(plus.interactable);
            // Of the five clicks only two change the value (1 to 2, 2 to 3); with the first click
            // that makes three events.
            Assert.Equal(3, changes);

            Pointer.Click(_input.MinusGo);
            Assert.Equal("2", _field.text);
            Assert.True(plus.interactable);
            _input.MinValue = 2;
            // Raising MinValue to the current value disables minus without any click.
            Assert.False(minus.interactable);
        }

        [Fact]
        public void TypedTextIsParsedTruncatedAndClampedAndBadTextRestoresTheValue()
        {
            var values = new System.Collections.Generic.List<float>();
            _input.OnValueChanged.AddListener(values.Add);
            Type("7.9");
            // In integer mode 7.9 is truncated, not rounded, to 7.
            Assert.Equal(7, _input.CurrentValue);
            Assert.Equal("7", _field.text);
            Type("25");
            // 25 is clamped to 10, which is the upper bound in this setup.
            Assert.Equal(10, _input.CurrentValue);
            Type("40");
            Assert.Equal("10", _field.text);
            Type("abc");
            Assert.Equal("10", _field.text);
            Type("10");
            // Events fire only on real changes: 40 clamps to the current 10, and neither "abc" nor
            // a second 10 changes the value.
            Assert.Equal(new[] { 7f, 10f }, values);

            _input.ValueType = ValueType.Float;
            _input.StepValue = 0.5f;
            Pointer.Click(_input.MinusGo);
            // Float mode keeps the value of 10, a 0.5 step down gives 9.5 shown with its decimal,
            // and the field switches to decimal entry.
            Assert.Equal(9.5f, _input.CurrentValue);
            Assert.Equal("9.5", _field.text);
            Assert.Equal(InputField.ContentType.DecimalNumber, _field.contentType);
        }

        [Fact]
        public void CompactStyleMovesThePartsIntoTheButtonColumn()
        {
            Assert.Same(_input.transform.Find("Hierarchy/Loose/Plus"), _input.PlusGo.transform.parent);
            Engine.RunFrames(1);
            // In the loose layout the field is 60 wide; the compact layout, once laid out, makes
            // it 90.
            Assert.Equal(60, ((RectTransform)_input.InputGo.transform).rect.width);
            _input.Style = Style.Compact;
            Engine.RunFrames(1);
            Assert.Equal(90, ((RectTransform)_input.InputGo.transform).rect.width);
            Assert.Same(_input.transform.Find("Hierarchy/Compact/Btns/Vert/Plus"), _input.PlusGo.transform.parent);
            Assert.Same(_input.transform.Find("Hierarchy/Compact/Btns/Vert/Minus"), _input.MinusGo.transform.parent);
            Assert.Same(_input.transform.Find("Hierarchy/Compact/Input"), _input.InputGo.transform.parent);
            _input.Style = Style.Loose;
            Assert.Same(_input.transform.Find("Hierarchy/Loose/Minus"), _input.MinusGo.transform.parent);
        }
    }
}
