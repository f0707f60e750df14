/*
 * Maps the boolean Pinyin flag on each character to the "<p>" and "</p>" strings of PinyinMatcher.
 * The GetTag and GetUnTag overrides return a tag only when HasTag or HasUnTag report a change
 * between the previous, current and default characters, and an empty string otherwise. The range
 * methods read or rewrite the flag in TagMarker.Characters, using VerifyIndex and SetData.
 */
using RichText.Core.Generator;
namespace RichText.Core.Tags.PinyinTag
{
    /// <summary>
    /// PINYIN标签标记
    /// </summary>
    public class PinyinMarker : Marker
    {
        public static string GetTag()
        {
            return PinyinMatcher.Tag;
        }


        public static string GetUnTag()
        {
            return PinyinMatcher.UnTag;
        }


        public override string GetTag(ref Character preC, ref Character c, ref Character defC)
        {
            return HasTag(preC.Pinyin, c.Pinyin, defC.Pinyin) ? GetTag() : string.Empty;
        }


        public override string GetUnTag(ref Character preC, ref Character c,
            ref Character defC)
        {
            return HasUnTag(preC.Pinyin, c.Pinyin, defC.Pinyin) ? GetUnTag() : string.Empty;
        }

        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="startCharIdx"></param>
        /// <param name="endCharIdx"></param>
        /// <returns></returns>
        public bool GetPinyin(int startCharIdx, int endCharIdx)
        {
            var characters = TagMarker.Characters;
            VerifyIndex(startCharIdx, endCharIdx, characters.Count);
            // The range is inclusive, and the first character without the flag returns false; for
            // example, indices 2..4 with flags true, true, false give false at i = 4.
            for (var i = startCharIdx; i <= endCharIdx; i++)
            {
                if (!characters[i].Pinyin) return false;
            }

            return true;
        }
        /// <summary>
        /// 为指定区域设置PINYIN
        /// </summary>
        /// <param name="startCharIdx">起始顶点序号</param>
        /// <param name="endCharIdx">终止顶点序号</param>
        public void SetPinyin(int startCharIdx, int endCharIdx)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) => c.Pinyin = true);
        }

        /// <summary>
        /// 取消PINYIN
        /// </summary>
        /// <param name="startCharIdx">起始顶点序号</param>
        /// <param name="endCharIdx">终止顶点序号</param>
        public void UnPinyin(int startCharIdx, int endCharIdx)
        {
            // Restores the default character's flag instead of forcing false, so a range that is
            // un-tagged ends up equal to the default.
            SetData(startCharIdx, endCharIdx, (ref Character c) => c.Pinyin = TagMarker.DefCharacter.Pinyin);
        }
    }
}
