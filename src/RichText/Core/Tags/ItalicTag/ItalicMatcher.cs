/*
 * Recognizes <i> and </i> at a markup position. The opening tag pushes true, and Update and
 * UpdateTagDefValue move the current and default flags to and from the meta.
 */
using RichText.Core.Metadata;

namespace RichText.Core.Tags.ItalicTag
{
    public class ItalicMatcher : TagMatcher<bool>
    {
        public static readonly string Tag = "<i>";
        public static readonly string UnTag = "</i>";

        public ItalicMatcher():base(false)
        {
        }

        public override int Match(string text, int index)
        {
            var matchLength = MatchTag(text, index);
            return matchLength > 0 ? matchLength : MatchUnTag(text, index, UnTag);
        }

        public override void Update(IMeta meta)
        {
            meta.Italic = CurrentValue;
        }

        public override void UpdateTagDefValue(IMeta meta)
        {
            DefaultValue = meta.Italic;
        }

        private int MatchTag(string text, int index)
        {
            // On a match, true is pushed and the 3 characters of <i> are reported.
            if (!TagUtility.IsTagFront(text, index, Tag)) return 0;

            Push(true);
            return Tag.Length;
        }
    }
}
