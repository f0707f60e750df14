/*
 * Converts between the Underline flag on characters and the "<u>" and "</u>" strings of
 * UnderlineMatcher. The GetTag and GetUnTag overrides return a tag or an empty string, depending
 * on HasTag and HasUnTag applied to the previous, current and default characters' flags.
 * GetUnderline, SetUnderline and UnUnderline read or rewrite an inclusive range of
 * TagMarker.Characters through VerifyIndex and SetData.
 */
using RichText.Core.Generator;
namespace RichText.Core.Tags.UnderlineTag
{
    /// <summary>
    /// Underline标签标记
    /// </summary>
    public class UnderlineMarker : Marker
    {
        public static string GetTag()
        {
            return UnderlineMatcher.Tag;
        }


        public static string GetUnTag()
        {
            return UnderlineMatcher.UnTag;
        }


        public override string GetTag(ref Character preC, ref Character c, ref Character defC)
        {
            return HasTag(preC.Underline, c.Underline, defC.Underline) ? GetTag() : string.Empty;
        }


        public override string GetUnTag(ref Character preC, ref Character c,
            ref Character defC)
        {
            return HasUnTag(preC.Underline, c.Underline, defC.Underline) ? GetUnTag() : string.Empty;
        }

        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="startCharIdx"></param>
        /// <param name="endCharIdx"></param>
        /// <returns></returns>
        public bool GetUnderline(int startCharIdx, int endCharIdx)
        {
            var characters = TagMarker.Characters;
            VerifyIndex(startCharIdx, endCharIdx, characters.Count);
            // Loops inclusively from startCharIdx to endCharIdx; for example, 0..2 with flags
            // true, false, true returns false at i = 1 without reading index 2.
            for (var i = startCharIdx; i <= endCharIdx; i++)
            {
                if (!characters[i].Underline) return false;
            }

            return true;
        }
        /// <summary>
        /// 为指定区域设置Underline
        /// </summary>
        /// <param name="startCharIdx">起始顶点序号</param>
        /// <param name="endCharIdx">终止顶点序号</param>
        public void SetUnderline(int startCharIdx, int endCharIdx)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) => c.Underline = true);
        }

        /// <summary>
        /// 取消Underline
        /// </summary>
        /// <param name="startCharIdx">起始顶点序号</param>
        /// <param name="endCharIdx">终止顶点序号</param>
        public void UnUnderline(int startCharIdx, int endCharIdx)
        {
            // Resets the range to the default character's Underline rather than to false, so it
            // ends up equal to that default.
            SetData(startCharIdx, endCharIdx, (ref Character c) => c.Underline = TagMarker.DefCharacter.Underline);
        }
    }
}
