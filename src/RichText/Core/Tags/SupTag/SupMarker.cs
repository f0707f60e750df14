/*
 * Keeps superscript state per character in step with the "<sup>" and "</sup>" strings of
 * SupMatcher. The instance overrides emit a tag only when HasTag or HasUnTag find a boundary
 * between the previous, current and default characters. GetSup, SetSup and UnSup act on inclusive
 * ranges of TagMarker.Characters.
 */
using RichText.Core.Metadata;
using RichText.Core.Generator;
namespace RichText.Core.Tags.SupTag
{
    /// <summary>
    /// SUP标签标记
    /// </summary>
    public class SupMarker : Marker
    {
        public static string GetTag()
        {
            return SupMatcher.Tag;
        }


        public static string GetUnTag()
        {
            return SupMatcher.UnTag;
        }


        public override string GetTag(ref Character preC, ref Character c, ref Character defC)
        {
            // Returns an empty string, not null, when no opening tag is due, so the result can be
            // concatenated directly.
            return HasTag(preC.Sup, c.Sup, defC.Sup) ? GetTag() : string.Empty;
        }


        public override string GetUnTag(ref Character preC, ref Character c,
            ref Character defC)
        {
            return HasUnTag(preC.Sup, c.Sup, defC.Sup) ? GetUnTag() : string.Empty;
        }

        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="startCharIdx"></param>
        /// <param name="endCharIdx"></param>
        /// <returns></returns>
        public bool GetSup(int startCharIdx, int endCharIdx)
        {
            var characters = TagMarker.Characters;
            VerifyIndex(startCharIdx, endCharIdx, characters.Count);
            for (var i = startCharIdx; i <= endCharIdx; i++)
            {
                // Any character in the range without Sup makes the answer false; the result is
                // true only if all of them carry it.
                if (!characters[i].Sup) return false;
            }

            return true;
        }
        /// <summary>
        /// 为指定区域设置SUP
        /// </summary>
        /// <param name="startCharIdx">起始顶点序号</param>
        /// <param name="endCharIdx">终止顶点序号</param>
        public void SetSup(int startCharIdx, int endCharIdx)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) => c.Sup = true);
        }

        /// <summary>
        /// 取消SUP
        /// </summary>
        /// <param name="startCharIdx">起始顶点序号</param>
        /// <param name="endCharIdx">终止顶点序号</param>
        public void UnSup(int startCharIdx, int endCharIdx)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) => c.Sup = TagMarker.DefCharacter.Sup);
        }
    }
}
