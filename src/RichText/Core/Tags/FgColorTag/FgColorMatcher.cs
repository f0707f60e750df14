/*
 * Recognizes <fgcolor=...> tags at a position in markup. It tries the closing tag, then the
 * six-digit form, then the eight-digit form, pushes each parsed color and returns the matched
 * length or 0. Static helpers build tag text from a Color, including variants that take an object.
 */
using RichText.Core.Metadata;
using RichText.Core.Tag;
using UnityEngine;
using ColorUtility = RichText.Core.Tag.ColorUtility;

namespace RichText.Core.Tags.FgColorTag
{
    public class FgColorMatcher : TagMatcher<Color>
    {
        private const string TagPrefix = "<fgcolor=";

        public static readonly string UnTag = "</fgcolor>";
        /// <summary>
        /// The matched lengths come from these patterns: 9 prefix characters plus 7 gives 16 for a
        /// six-digit tag, and plus 9 gives 18 for an eight-digit one.
        /// </summary>
        public static readonly string RgbTag = string.Format("{0}RrGgBb>", TagPrefix);
        public static readonly string RgbaTag = string.Format("{0}RrGgBbAa>", TagPrefix);

        public static string GetRgbTag(Color c) => string.Format("{0}{1}>", TagPrefix, ColorUtility.EncodeColor24(c));

        public static string GetRgbaTag(Color c) => string.Format("{0}{1}>", TagPrefix, ColorUtility.EncodeColor32(c));

        /// <summary>
        /// The argument is unboxed to Color, so anything other than a boxed Color throws
        /// InvalidCastException. The tag is always written in the eight-digit form.
        /// </summary>
        public static string GetTag(object obj)
        {
            var color = (Color)obj;
            return GetRgbaTag(color);
        }

        /// <summary>
        /// The argument is ignored, because the closing tag carries no value.
        /// </summary>
        public static string GetUnTag(object obj)
        {
            return UnTag;
        }

        public FgColorMatcher()
            : base(Color.clear)
        {
        }

        /// <summary>
        /// Closing tag first, then six-digit, then eight-digit; the first positive length wins.
        /// </summary>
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
        }

        public override void UpdateTagDefValue(IMeta meta)
        {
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
