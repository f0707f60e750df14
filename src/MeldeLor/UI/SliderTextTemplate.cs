/*
 * Wraps a Text used as the style template for slider text. Font, style, size and color read and
 * write the wrapped Text directly, while TextOffset lives in its own field, starting at (0, -25).
 * Each setter then raises its own Action so listeners can copy the change. Setters do not compare
 * against the old value, so assigning the same value raises the event again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    [Serializable]
    public class SliderTextTemplate
    {
        /// <summary>
        /// Public fields: assigning with = replaces any listener already set, while += adds one.
        /// </summary>
        public Action<Vector2> OnTextOffsetChanged;
        public Action<Font> OnFontChanged;
        public Action<FontStyle> OnFontStyleChanged;
        public Action<int> OnFontSizeChanged;
        public Action<Color> OnTextColorChanged;

        /// <summary>
        /// With a null Text, the four style properties throw; only TextOffset works without it.
        /// </summary>
        public Text Text { get; private set; }

        private Vector2 _textOffset;

        public Vector2 TextOffset
        {
            get
            {
                return _textOffset;
            }

            set
            {
                _textOffset = value;
                OnTextOffsetChanged?.Invoke(value);
            }
        }

        public Font Font
        {
            get
            {
                return Text.font;
            }
            set
            {
                Text.font = value;
                OnFontChanged?.Invoke(value);
            }
        }

        public FontStyle FontStyle
        {
            get
            {
                return Text.fontStyle;
            }
            set
            {
                Text.fontStyle = value;
                OnFontStyleChanged?.Invoke(value);
            }
        }

        public int FontSize
        {
            get
            {
                return Text.fontSize;
            }
            set
            {
                Text.fontSize = value;
                OnFontSizeChanged?.Invoke(value);
            }
        }

        public Color TextColor
        {
            get
            {
                return Text.color;
            }
            set
            {
                Text.color = value;
                OnTextColorChanged?.Invoke(value);
            }
        }

        public SliderTextTemplate(Text text)
        {
            Text = text;
            _textOffset = new Vector2(0, -25);
        }
    }
}
