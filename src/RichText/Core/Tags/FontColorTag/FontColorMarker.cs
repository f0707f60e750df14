/*
 * Reads and writes text color over character ranges. Color changes between neighbouring characters
 * become <color=...> and </color> text built by FontColorMatcher. Opening tags always carry the
 * eight-digit hex form.
 */
using RichText.Core.Generator;
using UnityEngine;

namespace RichText.Core.Tags.FontColorTag
{
    public class FontColorMarker : Marker
    {
        public static string GetTag(Color c)         {       return FontColorMatcher.GetRgbaTag(c); }

        public static string GetUnTag()             {       return FontColorMatcher.UnTag;   }

        public override string GetTag(ref Character preC, ref Character c, ref Character defC)
        {
            return HasTag(preC.Col, c.Col, defC.Col) ? GetTag(c.Col) : string.Empty;
        }

        public override string GetUnTag(ref Character preC, ref Character c, ref Character defC)
        {
            return HasUnTag(preC.Col, c.Col, defC.Col) ? GetUnTag() : string.Empty;
        }

        /// <summary>
        /// Returns the first character's color only; endCharIdx is checked but not read, so a range
        /// of mixed colors reports its first color.
        /// </summary>
        public UnityEngine.Color GetColor(int startCharIdx, int endCharIdx)
        {
            var chars = Characters;
            VerifyIndex(startCharIdx, endCharIdx, chars.Count);
            return chars[startCharIdx].Col;
        }

        public void SetColor(int startCharIdx, int endCharIdx, Color color)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) =>
            {
                c.Col = color;
            });
        }

        public void UnColor(int startCharIdx, int endCharIdx)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) =>
            {
                // Restores the default character's color rather than a fixed one.
                c.Col = DefCharacter.Col;
            });
        }
    }
}
