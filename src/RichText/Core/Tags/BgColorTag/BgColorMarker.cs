/*
 * Reads and edits the background color of character ranges and produces <bgcolor> tag text for it.
 * The ref-based overrides compare a character with the one before it and with the default
 * character to decide whether an opening or closing tag goes at that point. The static helpers
 * reuse BgColorMatcher's strings, so written and parsed tags share one format.
 */
using RichText.Core.Generator;
using UnityEngine;

namespace RichText.Core.Tags.BgColorTag
{
    public class BgColorMarker : Marker
    {
        public static string GetTag(Color color)    {   return BgColorMatcher.GetRgbaTag(color);  }

        public static string GetUnTag()             {   return BgColorMatcher.UnTag;   }

        public override string GetTag(ref Character preC, ref Character c, ref Character defC)
        {
            return HasTag(preC.BgColor, c.BgColor, defC.BgColor) ? GetTag(c.BgColor) : string.Empty;
        }

        public override string GetUnTag(ref Character preC, ref Character c, ref Character defC)
        {
            return HasUnTag(preC.BgColor, c.BgColor, defC.BgColor) ? GetUnTag() : string.Empty;
        }

        /// <summary>
        /// Only the first character of the range is read; endCharIdx takes part just in the index
        /// check.
        /// </summary>
        public Color GetColor(int startCharIdx, int endCharIdx)
        {
            var chars = Characters;
            VerifyIndex(startCharIdx, endCharIdx, chars.Count);
            return chars[startCharIdx].BgColor;
        }

        public void SetColor(int startCharIdx, int endCharIdx, Color color)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) =>
            {
                c.BgColor = color;
            });
        }

        public void UnColor(int startCharIdx, int endCharIdx)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) =>
            {
                // Resets to the default character's color, not to a fixed clear color.
                c.BgColor = DefCharacter.BgColor;
            });
        }
    }
}
