/*
 * Links the Outline value stored on each character to its markup. The GetTag and GetUnTag
 * overrides compare the previous, current and default characters' Outline through the base class's
 * HasTag and HasUnTag, and return the OutlineMatcher strings or an empty string. Get reads a
 * range, while SetOutline and UnOutline rewrite it through SetData.
 */
using RichText.Core.Generator;
namespace RichText.Core.Tags.OutlineTag
{
    /// <summary>
    /// Outline标签标记
    /// </summary>
    public class OutlineMarker : Marker
    {
        public static string GetTag(Outline outline)
        {
            return OutlineMatcher.GetTag(outline);
        }


        public static string GetUnTag()
        {
            return OutlineMatcher.UnTag;
        }


        public override string GetTag(ref Character preC, ref Character c, ref Character defC)
        {
            // The opening tag is built from the current character's Outline, so it carries the new
            // value rather than the previous one.
            return HasTag(preC.Outline, c.Outline, defC.Outline) ? GetTag(c.Outline) : string.Empty;
        }


        public override string GetUnTag(ref Character preC, ref Character c,
            ref Character defC)
        {
            return HasUnTag(preC.Outline, c.Outline, defC.Outline) ? GetUnTag() : string.Empty;
        }

        /// <summary>
        /// 获取指定区间的Outline数据
        ///  因为没有重叠部分,所以只返回前值即可
        /// </summary>
        /// <param name="startCharIdx"></param>
        /// <param name="endCharIdx"></param>
        /// <returns></returns>
        public Outline Get(int startCharIdx, int endCharIdx)
        {
            var characters = TagMarker.Characters;
            VerifyIndex(startCharIdx, endCharIdx, characters.Count);
            // Only the first character's Outline is returned; endCharIdx is used solely in the
            // VerifyIndex check.
            return characters[startCharIdx].Outline;
        }

        /// <summary>
        /// 为指定区域设置Outline
        /// </summary>
        /// <param name="startCharIdx"></param>
        /// <param name="endCharIdx"></param>
        /// <param name="outline"></param>
        public void SetOutline(int startCharIdx, int endCharIdx, Outline outline)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) => c.Outline = outline);
        }

        /// <summary>
        /// 取消Outline
        /// </summary>
        /// <param name="startCharIdx">起始顶点序号</param>
        /// <param name="endCharIdx">终止顶点序号</param>
        public void UnOutline(int startCharIdx, int endCharIdx)
        {
            // Clearing writes back the default character's Outline rather than a fixed value, so
            // the range ends up equal to that default.
            SetData(startCharIdx, endCharIdx, (ref Character c) => c.Outline = TagMarker.DefCharacter.Outline);
        }
    }

}
