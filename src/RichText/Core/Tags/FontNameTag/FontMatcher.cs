/*
 * Recognizes <font=name> and </font>. It pushes the name only when it is non-empty and accepted by
 * the optional FontValidator, and it keeps the current font name for the meta.
 */
using RichText.Core.Metadata;
using System;

namespace RichText.Core.Tags.FontNameTag
{
    public class FontMatcher : TagMatcher<string>
    {
        public const string Arial = "Arial";

        public static readonly string Tag = "<font=?>";
        public static readonly string UnTag = "</font>";

        /// <summary>
        /// When this is null, every non-empty name is accepted. A false result makes the opening
        /// tag fail, and Match then tries only the closing tag.
        /// </summary>
        public Func<string, bool> FontValidator { get; set; }

        private const string TagPrefix = "<font=";

        public static string GetFontTag(string font)
        {
            // Fills the ? in <font=?>, e.g. Arial gives <font=Arial>.
            return Tag.Replace("?", font);
        }

        public FontMatcher():base(Arial)
        {
        }

        public override int Match(string text, int index)
        {
            var matchLength = MatchTag(text, index);
            return matchLength > 0 ? matchLength : MatchUnTag(text, index, UnTag);
        }

        public override void Update(IMeta meta)
        {
            meta.FontName = CurrentValue;
        }

        public override void UpdateTagDefValue(IMeta meta)
        {
            DefaultValue = meta.FontName;
        }

        private int MatchTag(string text, int index)
        {
            string font;
            if (!TagUtility.TryToGetTagValue(text, index, TagPrefix, out font)) return 0;

            if (string.IsNullOrEmpty(font)) return 0;

            if (!ValidateFont(font)) return 0;

            Push(font);
            // Prefix, name and the closing '>': <font=Arial> gives 6 + 5 + 1 = 12.
            return TagPrefix.Length + font.Length + 1;
        }

        private bool ValidateFont(string font)
        {
            return FontValidator == null || FontValidator(font);
        }
    }
}
