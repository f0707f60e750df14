/*
 * Produces placeholder markup. GetTagPair and AddPlaceholder wrap Placeholder.Represent between
 * the opening tag from PlaceholderMatcher.GetTag and the closing tag, and AddPlaceholder splices
 * the result into TagMarker.Text. The overrides emit tags only at the boundaries that HasTag and
 * HasUnTag detect.
 */
using System;
using RichText.Core.Metadata;
using RichText.Core.Generator;
namespace RichText.Core.Tags.PlaceHolderTag
{
    /// <summary>
    /// 占位符标签标记
    /// </summary>
    public class PlaceholderMarker : Marker
    {
        /// <summary>
        /// 获取标签
        /// </summary>
        /// <param name="placeholder"></param>
        /// <returns></returns>
        public static string GetTag(Placeholder placeholder)
        {
            return PlaceholderMatcher.GetTag(placeholder);
        }


        public static string GetUnTag()
        {
            return PlaceholderMatcher.UnTag;
        }

        /// <summary>
        /// 为指定字符添加占位符标签对
        /// </summary>
        /// <param name="charData"></param>
        /// <returns></returns>
        public static string GetTagPair(string charData)
        {
            // A null or empty charData throws. For charData "x", the result is "<ph info=x>"
            // followed by Placeholder.Represent and then "</ph>".
            if(string.IsNullOrEmpty(charData))throw new ArgumentNullException();
            return GetTag(new Placeholder {Valid = true,Data = charData}) + Placeholder.Represent + GetUnTag();
        }


        public override string GetTag(ref Character preC, ref Character c, ref Character defC)
        {
            // The info attribute of the emitted tag is filled from the current character's
            // Placeholder Data.
            return HasTag(preC.Placeholder, c.Placeholder, defC.Placeholder) ? GetTag(c.Placeholder) : string.Empty;
        }


        public override string GetUnTag(ref Character preC, ref Character c,
            ref Character defC)
        {
            return HasUnTag(preC.Placeholder, c.Placeholder, defC.Placeholder) ? GetUnTag() : string.Empty;
        }

        /// <summary>
        /// 在指定的顶点位置添加占位符
        /// </summary>
        /// <param name="index"></param>
        /// <param name="charData"></param>
        public void AddPlaceholder(int index, string charData)
        {
            if(string.IsNullOrEmpty(charData))throw new ArgumentNullException("charData");
            var tagPair = GetTag(new Placeholder {Valid = true,Data =  charData}) + Placeholder.Represent + GetUnTag();
            var characters = TagMarker.Characters;
            // characters[index].Idx is that character's position in the raw text, so the pair
            // lands just before that character; any index at or past Count appends the pair to the
            // end instead.
            if (index < characters.Count) TagMarker.Text = TagMarker.Text.Insert(characters[index].Idx, tagPair);
            else TagMarker.Text += tagPair;
        }
    }
}
