/*
 * Recognizes <size=n> and </size>, parsing n as an integer and pushing it, and passes the current
 * size to the meta's Size.
 */
using RichText.Core.Metadata;
using System;

namespace RichText.Core.Tags.FontSizeTag
{
    public class FontSizeMatcher : TagMatcher<int>
    {
        /// <summary>
        /// TagPrefix is a const, so it is already set when this field is built, even though it is
        /// declared below.
        /// </summary>
        public static readonly string Tag = string.Format("{0}?>", TagPrefix);
        public static readonly string UnTag = "</size>";

        private const string TagPrefix = "<size=";

        public static string GetSizeTag(int size)
        {
            return Tag.Replace("?", size.ToString());
        }

        /// <summary>
        /// 14 is the starting size given to the base until UpdateTagDefValue takes a default from
        /// the meta.
        /// </summary>
        public FontSizeMatcher()
            :base(14)
        {
        }

        public override int Match(string text, int index)
        {
            var matchLength = MatchTag(text, index);
            return matchLength > 0 ? matchLength : MatchUnTag(text, index, UnTag);
        }

        public override void Update(IMeta meta)
        {
            meta.Size = CurrentValue;
        }

        public override void UpdateTagDefValue(IMeta meta)
        {
            DefaultValue = meta.Size;
        }

        private int MatchTag(string text, int index)
        {
            string size;
            if (!TagUtility.TryToGetTagValue(text, index, TagPrefix, out size)) return 0;

            if (string.IsNullOrEmpty(size)) return 0;
            int sizeValue;
            // int.Parse throws on text that is not a whole number or lies outside int's range. Any
            // such failure makes the tag a non-match instead of an error.
            try {
                sizeValue = int.Parse(size);
            }
            catch (Exception)
            {
                return 0;
            }

            Push(sizeValue);
            // <size=20> gives 6 + 2 + 1 = 9 characters.
            return TagPrefix.Length + size.Length + 1;
        }
    }
}
