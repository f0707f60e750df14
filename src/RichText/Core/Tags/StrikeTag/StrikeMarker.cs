/*
 * Links the Strike flag of each character to the "<s>" and "</s>" strings of StrikeMatcher. The
 * two overrides return a tag only when HasTag or HasUnTag detect a change against the previous and
 * default characters, and an empty string otherwise. GetStrike, SetStrike and UnStrike work on an
 * inclusive character range of TagMarker.Characters.
 */
using RichText.Core.Generator;
namespace RichText.Core.Tags.StrikeTag
{
    /// <summary>
    /// STRIKE标签标记
    /// </summary>
    public class StrikeMarker : Marker
    {
        public static string GetTag()
        {
            return StrikeMatcher.Tag;
        }


        public static string GetUnTag()
        {
            return StrikeMatcher.UnTag;
        }


        public override string GetTag(ref Character preC, ref Character c, ref Character defC)
        {
            return HasTag(preC.Strike, c.Strike, defC.Strike) ? GetTag() : string.Empty;
        }


        public override string GetUnTag(ref Character preC, ref Character c,
            ref Character defC)
        {
            return HasUnTag(preC.Strike, c.Strike, defC.Strike) ? GetUnTag() : string.Empty;
        }

        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="startCharIdx"></param>
        /// <param name="endCharIdx"></param>
        /// <returns></returns>
        public bool GetStrike(int startCharIdx, int endCharIdx)
        {
            var characters = TagMarker.Characters;
            VerifyIndex(startCharIdx, endCharIdx, characters.Count);
            // Returns true only if every character from startCharIdx to endCharIdx is struck; the
            // first unstruck character ends the loop with false.
            for (var i = startCharIdx; i <= endCharIdx; i++)
            {
                if (!characters[i].Strike) return false;
            }

            return true;
        }
        /// <summary>
        /// 为指定区域设置STRIKE
        /// </summary>
        /// <param name="startCharIdx">起始顶点序号</param>
        /// <param name="endCharIdx">终止顶点序号</param>
        public void SetStrike(int startCharIdx, int endCharIdx)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) => c.Strike = true);
        }

        /// <summary>
        /// 取消STRIKE
        /// </summary>
        /// <param name="startCharIdx">起始顶点序号</param>
        /// <param name="endCharIdx">终止顶点序号</param>
        public void UnStrike(int startCharIdx, int endCharIdx)
        {
            // Writes the default character's Strike value back, so the range stays struck whenever
            // the default itself is struck.
            SetData(startCharIdx, endCharIdx, (ref Character c) => c.Strike = TagMarker.DefCharacter.Strike);
        }
    }
}
