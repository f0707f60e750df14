/*
 * Recognizes <bgcolor=...> and </bgcolor> at a given index in markup and keeps the current
 * background color during the parse. Match tries the closing tag first, then the six-digit and
 * then the eight-digit hex form. An opening form pushes its parsed color and returns the tag's
 * length, while 0 means nothing matched. Update copies the current value into the meta, and
 * UpdateTagDefValue takes the default from it.
 */
using RichText.Core.Tag;
using RichText.Core.Metadata;
using UnityEngine;
using ColorUtility = RichText.Core.Tag.ColorUtility;

namespace RichText.Core.Tags.BgColorTag
{
    public class BgColorMatcher : TagMatcher<Color>
    {
        public static readonly string UnTag = "</bgcolor>";
        /// <summary>
        /// Its length is the length of every six-digit tag: 9 prefix characters plus 7 gives 16.
        /// The eight-digit pattern below gives 9 + 9 = 18.
        /// </summary>
        public static readonly string RgbTag = string.Format("{0}RrGgBb>", TagPrefix);
        public static readonly string RgbaTag = string.Format("{0}RrGgBbAa>", TagPrefix);

        /// <summary>
        /// This is a const, so the static fields above can use it even though it is declared after
        /// them.
        /// </summary>
        private const string TagPrefix = "<bgcolor=";

        public static string GetRgbaTag(Color c) => $"{TagPrefix}{ColorUtility.EncodeColor32(c)}>";

        public static string GetRgbTag(Color c) => $"{TagPrefix}{ColorUtility.EncodeColor24(c)}>";

        /// <summary>
        /// Color.clear is handed to the base matcher as the starting value.
        /// </summary>
        public BgColorMatcher()
            : base(Color.clear)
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
            meta.BgColor = CurrentValue;
        }

        public override void UpdateTagDefValue(IMeta meta)
        {
            DefaultValue = meta.BgColor;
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
