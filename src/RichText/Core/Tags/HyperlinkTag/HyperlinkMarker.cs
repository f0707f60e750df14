/*
 * Reads and assigns link targets over character ranges. It writes <url=...> and </url> where the
 * link changes against the previous and default characters.
 */
using RichText.Core.Generator;

namespace RichText.Core.Tags.HyperlinkTag
{
    public class HyperlinkMarker : Marker
    {
        public static string GetTag(string url)   { return HyperlinkMatcher.GetHyperlinkTag(url ); }

        public static string GetUnTag()           { return HyperlinkMatcher.UnTag;   }

        public override string GetTag(ref Character preC, ref Character c, ref Character defC)
        {
            return HasTag(preC.Hyperlink, c.Hyperlink, defC.Hyperlink) ? GetTag(c.Hyperlink) : string.Empty;
        }

        public override string GetUnTag(ref Character preC, ref Character c, ref Character defC)
        {
            return HasUnTag(preC.Hyperlink, c.Hyperlink, defC.Hyperlink) ? GetUnTag() : string.Empty;
        }

        /// <summary>
        /// Only the first character's link is returned; the end index is used just for the range
        /// check.
        /// </summary>
        public string GetUrl(int startCharIdx, int endCharIdx)
        {
            var chars = Characters;
            VerifyIndex(startCharIdx, endCharIdx, chars.Count);
            return chars[startCharIdx].Hyperlink;
        }

        public void SetHyperlink(int startCharIdx, int endCharIdx, string url)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) =>
            {
                c.Hyperlink = url;
            });
        }

        public void UnHyperlink(int startCharIdx, int endCharIdx)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) =>
            {
                // Clearing copies the default character's link.
                c.Hyperlink = DefCharacter.Hyperlink;
            });
        }
    }
}
