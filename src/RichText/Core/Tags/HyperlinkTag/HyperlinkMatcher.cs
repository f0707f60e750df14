/*
 * Recognizes <url=target> and </url>, pushes a non-empty target string and hands the current one
 * to the meta's Hyperlink.
 */
using RichText.Core.Metadata;
using System;

namespace RichText.Core.Tags.HyperlinkTag
{
    public class HyperlinkMatcher : TagMatcher<string>
    {
        /// <summary>
        /// Built from the const prefix as &lt;url=?&gt;; GetHyperlinkTag swaps the ? for the
        /// target.
        /// </summary>
        public static readonly string Tag = string.Format("{0}?>", TagPrefix);
        public static readonly string UnTag = "</url>";

        private const string TagPrefix = "<url=";

        public static string GetHyperlinkTag(string url)
        {
            return Tag.Replace("?", url);
        }

        /// <summary>
        /// An empty string is handed to the base as the starting value.
        /// </summary>
        public HyperlinkMatcher()
            :base(string.Empty)
        {
        }

        public override int Match(string text, int index)
        {
            var matchLength = MatchTag(text, index);
            return matchLength > 0 ? matchLength : MatchUnTag(text, index, UnTag);
        }

        public override void Update(IMeta meta)
        {
            meta.Hyperlink = CurrentValue;
        }

        public override void UpdateTagDefValue(IMeta meta)
        {
            DefaultValue = meta.Hyperlink;
        }

        private int MatchTag(string text, int index)
        {
            string url;
            if (!TagUtility.TryToGetTagValue(text, index, TagPrefix, out url)) return 0;

            // An empty value such as <url=> is not an opening tag, so Match then tries </url>.
            if (string.IsNullOrEmpty(url)) return 0;

            Push(url);
            // <url=abc> gives 5 + 3 + 1 = 9.
            return TagPrefix.Length + url.Length + 1;
        }
    }
}
