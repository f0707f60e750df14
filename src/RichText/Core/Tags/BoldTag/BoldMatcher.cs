/*
 * Recognizes <b> and </b> at a position in markup. An opening tag pushes true, and Update and
 * UpdateTagDefValue move the current and default flags between the matcher and the meta.
 */
using RichText.Core.Metadata;

namespace RichText.Core.Tags.BoldTag
{
    public class BoldMatcher : TagMatcher<bool>
    {
        public static readonly string Tag = "<b>";
        public static readonly string UnTag = "</b>";

        public BoldMatcher():base(false)
        {
        }

        public override int Match(string text, int index)
        {
            var matchLength = MatchTag(text, index);
            // The opening tag is tried first; 0 from both attempts means no bold tag starts here.
            return matchLength > 0 ? matchLength : MatchUnTag(text, index, UnTag);
        }

        public override void Update(IMeta meta)
        {
            meta.Bold = CurrentValue;
        }

        public override void UpdateTagDefValue(IMeta meta)
        {
            DefaultValue = meta.Bold;
        }

        private int MatchTag(string text, int index)
        {
            if (!TagUtility.IsTagFront(text, index, Tag)) return 0;

            Push(true);
            return Tag.Length;
        }
    }
}
