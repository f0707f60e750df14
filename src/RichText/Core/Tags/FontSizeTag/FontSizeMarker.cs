/*
 * Reads and sets font sizes over character ranges. It writes <size=n> and </size> where a
 * character's size differs, as HasTag and HasUnTag judge it against the previous and default
 * characters.
 */
using RichText.Core.Generator;

namespace RichText.Core.Tags.FontSizeTag
{
    public class FontSizeMarker : Marker
    {
        public static string GetTag(int size)   {  return FontSizeMatcher.GetSizeTag(size); }

        public static string GetUnTag()         {  return FontSizeMatcher.UnTag;  }

        public override string GetTag(ref Character preC, ref Character c, ref Character defC)
        {
            return HasTag(preC.Size, c.Size, defC.Size) ? GetTag(c.Size) : string.Empty;
        }

        public override string GetUnTag(ref Character preC, ref Character c, ref Character defC)
        {
            return HasUnTag(preC.Size, c.Size, defC.Size) ? GetUnTag() : string.Empty;
        }

        /// <summary>
        /// Returns the size of the first character only; the rest of the range is just
        /// bounds-checked.
        /// </summary>
        public int GetSize(int startCharIdx, int endCharIdx)
        {
            var chars = Characters;
            VerifyIndex(startCharIdx, endCharIdx, chars.Count);
            return chars[startCharIdx].Size;
        }

        public void SetSize(int startCharIdx, int endCharIdx, int size)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) =>
            {
                c.Size = size;
            });
        }

        public void UnSize(int startCharIdx, int endCharIdx)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) =>
            {
                // Reverts to the default character's size, not to the matcher's starting 14.
                c.Size = DefCharacter.Size;
            });
        }
    }
}
