/*
 * Recognizes </ol> and <ol ...> tags with optional color and border attributes, and tracks the
 * current outline for the meta. A cheap MaybeThisTag check runs before the full Parser pass. The
 * pushed outline starts from the current one, so attributes that are left out or unparsable keep
 * the enclosing values. GetTag writes an outline back in the same attribute form.
 */
using RichText.Core.Metadata;
using RichText.Core.Tag;
using UnityEngine;
using ColorUtility = RichText.Core.Tag.ColorUtility;

namespace RichText.Core.Tags.OutlineTag
{
    public class OutlineMatcher : TagMatcher<Outline>
    {
        private const string ColorKey = "color";
        private const string BorderKey = "border";

        private const string Tag = "ol";

        public static readonly string UnTag = "</ol>";

        /// <summary>
        /// E.g. a border of 2 gives &lt;ol color=... border=2&gt;, with the color in its
        /// eight-digit hex form.
        /// </summary>
        public static string GetTag(Outline outline)
        {
            return string.Format("<{0} {1}={2} {3}={4}>",
                Tag, ColorKey, ColorUtility.EncodeColor32(outline.Color),  BorderKey, outline.Border);
        }

        public OutlineMatcher()
            :base(default(Outline))
        {
        }

        public override int Match(string text, int index)
        {
            var matchLength = MatchUnTag(text, index, UnTag);
            if (matchLength > 0) return matchLength;

            matchLength = MatchTag(text, index);
            return matchLength > 0 ? matchLength : 0;
        }

        public override void Update(IMeta meta)
        {
            meta.Outline = CurrentValue;
        }

        public override void UpdateTagDefValue(IMeta meta)
        {
            DefaultValue = meta.Outline;
        }

        private int MatchTag(string text, int index)
        {
            if (!TagUtility.MaybeThisTag(text, Tag, index)) return 0;

            if(!Parser.Parse(text, index, Tag)) return 0;

            // This starts from the current outline: inside <ol color=X border=1>, a nested <ol
            // border=2> pushes color X with border 2.
            var currentOutline = CurrentValue;
            var col = currentOutline.Color;
            var border = currentOutline.Border;

            if (Parser.HasAttribute(ColorKey))
            {
                var colorValue = Parser.GetAttributeValue(ColorKey);
                // A color that HasRgba rejects leaves the inherited color in place instead of
                // failing the tag.
                if (ColorUtility.HasRgba(colorValue)) col = ColorUtility.ParseColor32(colorValue);
            }

            if (Parser.HasAttribute(BorderKey))
            {
                var borderValue = Parser.GetAttributeValue(BorderKey);
                float parsedBorder;
                // float.TryParse without a format provider follows the current culture's number
                // format, and a failure keeps the inherited border.
                if (float.TryParse(borderValue, out parsedBorder)) border = parsedBorder;
            }

            Push(new Outline()
            {
                Color = col,
                Border = border
            });

            // The parser's length for the whole tag is returned as the matched length.
            return Parser.Length;
        }
    }
}
