/*
 * Recognizes <color=...> and </color> at a position in markup and tracks the current text color.
 * Match tries the closing tag, then the six-digit form, then the eight-digit form. Each opening
 * match pushes the parsed color and returns the tag length, and 0 means no color tag is here.
 * Update writes the current color into the meta's Col, and UpdateTagDefValue takes the default
 * back from it.
 */
using RichText.Core.Tag;
using RichText.Core.Metadata;
using UnityEngine;
using ColorUtility = RichText.Core.Tag.ColorUtility;

namespace RichText.Core.Tags.FontColorTag
{
    public class FontColorMatcher : TagMatcher<Color>
    {
        private const string TagPrefix = "<color=";

        /// <summary>
        /// Lengths: the 7-character prefix plus 7 gives 14 for six digits, and plus 9 gives 16 for
        /// eight.
        /// </summary>
        public static readonly string RgbTag = string.Format("{0}RrGgBb>", TagPrefix);
        public static readonly string RgbaTag = string.Format("{0}RrGgBbAa>", TagPrefix);
        public static readonly string UnTag = "</color>";

        public static string GetRgbTag(Color c) => $"{TagPrefix}{ColorUtility.EncodeColor24(c)}>";

        public static string GetRgbaTag(Color c) => $"{TagPrefix}{ColorUtility.EncodeColor32(c)}>";

        /// <summary>
        /// Black is handed to the base as the starting text color, unlike the clear start used by
        /// the background and fgcolor matchers.
        /// </summary>
        public FontColorMatcher()
            : base(Color.black)
        {
        }

        public override int Match(string text, int index)
        {
            var matchLength = MatchUnTag(text, index, UnTag);
            if (matchLength > 0) return matchLength;

            matchLength = MatchRgbTag(text, index);
            if (matchLength > 0) return matchLength;

            matchLength = MatchRgbaTag(text, index);
            return matchLength > 0 ? matchLength : 0;
        }

        public override void Update(IMeta meta)
        {
            meta.Col = CurrentValue;
        }

        public override void UpdateTagDefValue(IMeta meta)
        {
            DefaultValue = meta.Col;
        }

        private int MatchRgbTag(string text, int index)
        {
            Color c;
            if (!TagUtility.IsRgbTag(text, index, RgbTag, TagPrefix, out c)) return 0;

            Push(c);
            return RgbTag.Length;
        }

        private int MatchRgbaTag(string text, int index)
        {
            Color c;
            if (!TagUtility.IsRgbaTag(text, index, RgbaTag, TagPrefix, out c)) return 0;

            Push(c);
            return RgbaTag.Length;
        }
    }
}
