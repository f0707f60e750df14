/*
 * Queries and edits the italic flag over character ranges. It produces <i> and </i> text where the
 * flag differs from the previous and default characters, as judged by HasTag and HasUnTag.
 */
using RichText.Core.Generator;

namespace RichText.Core.Tags.ItalicTag
{
    public class ItalicMarker : Marker
    {
        public static string GetTag()   {       return ItalicMatcher.Tag;   }

        public static string GetUnTag() {   return ItalicMatcher.UnTag;     }

        public override string GetTag(ref Character preC, ref Character c, ref Character defC)
        {
            return HasTag(preC.Italic, c.Italic, defC.Italic) ? GetTag() : string.Empty;
        }

        public override string GetUnTag(ref Character preC, ref Character c, ref Character defC)
        {
            return HasUnTag(preC.Italic, c.Italic, defC.Italic) ? GetUnTag() : string.Empty;
        }

        /// <summary>
        /// True only if every character from start to end inclusive is italic. For 0..3 with index
        /// 1 plain, it returns false after two checks.
        /// </summary>
        public bool GetItalic(int startCharIdx, int endCharIdx)
        {
            var chars = Characters;
            VerifyIndex(startCharIdx, endCharIdx, chars.Count);
            for (int index = startCharIdx; index <= endCharIdx; index++) {
                if (!chars[index].Italic) return false;
            }
            return true;
        }

        public void SetItalic(int startCharIdx, int endCharIdx)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) =>
            {
                c.Italic = true;
            });
        }

        public void UnItalic(int startCharIdx, int endCharIdx)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) =>
            {
                // Falls back to the default character's flag, so this does not force upright text
                // when the default is italic.
                c.Italic = DefCharacter.Italic;
            });
        }
    }
}
