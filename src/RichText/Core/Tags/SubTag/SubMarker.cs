/*
 * Handles subscript markup for characters. The tag strings come from SubMatcher, and the GetTag
 * and GetUnTag overrides use HasTag and HasUnTag on each character triple to decide whether
 * "<sub>" or "</sub>" is emitted. The range methods query or change the Sub flag in
 * TagMarker.Characters.
 */
using RichText.Core.Generator;
using RichText.Core.Metadata;
namespace RichText.Core.Tags.SubTag
{
    /// <summary>
    /// SUB标签标记
    /// </summary>
    public class SubMarker : Marker
    {
        public static string GetTag()
        {
            return SubMatcher.Tag;
        }


        public static string GetUnTag()
        {
            return SubMatcher.UnTag;
        }


        public override string GetTag(ref Character preC, ref Character c, ref Character defC)
        {
            return HasTag(preC.Sub, c.Sub, defC.Sub) ? GetTag() : string.Empty;
        }


        public override string GetUnTag(ref Character preC, ref Character c,
            ref Character defC)
        {
            return HasUnTag(preC.Sub, c.Sub, defC.Sub) ? GetUnTag() : string.Empty;
        }

        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="startCharIdx"></param>
        /// <param name="endCharIdx"></param>
        /// <returns></returns>
        public bool GetSub(int startCharIdx, int endCharIdx)
        {
            var characters = TagMarker.Characters;
            VerifyIndex(startCharIdx, endCharIdx, characters.Count);
            // Checks an inclusive range and stops at the first character whose Sub is false; a
            // one-character range such as 5..5 reads only characters[5].
            for (var i = startCharIdx; i <= endCharIdx; i++)
            {
                if (!characters[i].Sub) return false;
            }

            return true;
        }
        /// <summary>
        /// 为指定区域设置SUB
        /// </summary>
        /// <param name="startCharIdx">起始顶点序号</param>
        /// <param name="endCharIdx">终止顶点序号</param>
        public void SetSub(int startCharIdx, int endCharIdx)
        {
            // Character is passed by ref, so the assignment writes to the variable that SetData
            // supplies, not to a local copy.
            SetData(startCharIdx, endCharIdx, (ref Character c) => c.Sub = true);
        }

        /// <summary>
        /// 取消SUB
        /// </summary>
        /// <param name="startCharIdx">起始顶点序号</param>
        /// <param name="endCharIdx">终止顶点序号</param>
        public void UnSub(int startCharIdx, int endCharIdx)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) => c.Sub = TagMarker.DefCharacter.Sub);
        }
    }
}
