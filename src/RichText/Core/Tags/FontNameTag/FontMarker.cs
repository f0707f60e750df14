/*
 * Reads and writes the font name of character ranges. It emits <font=name> and </font> where the
 * name changes against the previous and default characters.
 */
using RichText.Core.Generator;

namespace RichText.Core.Tags.FontNameTag
{
    public class FontMarker : Marker
    {
        public static string GetTag(string font)  {  return FontMatcher.GetFontTag(font);  }

        public static string GetUnTag()           {  return FontMatcher.UnTag;             }

        public override string GetTag(ref Character preC, ref Character c, ref Character defC)
        {
            return HasTag(preC.FontName, c.FontName, defC.FontName) ? GetTag(c.FontName) : string.Empty;
        }

        public override string GetUnTag(ref Character preC, ref Character c, ref Character defC)
        {
            return HasUnTag(preC.FontName, c.FontName, defC.FontName) ? GetUnTag() : string.Empty;
        }

        /// <summary>
        /// Reads only the first character's font; endCharIdx serves the index check alone.
        /// </summary>
        public string GetFont(int startCharIdx, int endCharIdx)
        {
            var chars = Characters;
            VerifyIndex(startCharIdx, endCharIdx, chars.Count);
            return chars[startCharIdx].FontName;
        }

        /// <summary>
        /// The name is stored as given, so a name that FontMatcher's FontValidator rejects would
        /// not be parsed back as a tag.
        /// </summary>
        public void SetFont(int startCharIdx, int endCharIdx, string font)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) =>
            {
                c.FontName = font;
            });
        }

        public void UnFont(int startCharIdx, int endCharIdx)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) =>
            {
                // Resets to the default character's font name.
                c.FontName = DefCharacter.FontName;
            });
        }
    }
}
