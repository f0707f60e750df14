/*
 * Static checks that decide whether a tag starts at a given index of raw markup text and, for some
 * tags, extract its value or color. IsTagFront is the base test for full tags such as "<s>": it
 * requires a '<' at the index, at least three characters remaining and room for the whole tag,
 * then compares the characters through Match. TryToGetTagValue, IsRgbTag and IsRgbaTag build on
 * IsTagFront, while MaybeThisTag is a looser prefix test on a bare tag name.
 */
using UnityEngine;
using RichText.Core.Tag;
using System;
using ColorUtility = RichText.Core.Tag.ColorUtility;

namespace RichText.Core.Tags
{
    /// <summary>
    /// 标签查询工具类
    /// </summary>
    public static class TagUtility
    {
        /// <summary>
        /// 是否可能是标签
        /// </summary>
        /// <param name="text"></param>
        /// <param name="tag"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static bool MaybeThisTag(string text, string tag, int index)
        {
            if (string.IsNullOrEmpty(tag)) return false;
            var length = text.Length;
            // The length test runs first, so text[index] is read only when index + 3 does not
            // exceed the text length.
            if (index + 3 > length || text[index] != '<') return false;/* 如果小于<最小字符大小 */
            // Leaves room for '<', the name and at least one more character. For "<ph info=a>" at
            // index 0 with tag "ph", 0 + 2 + 2 = 4 fits within 11, and characters 1 and 2 are
            // compared.
            if (index + tag.Length + 2 > length) return false;              /* 如果当前长度小于标签长度 + 2 */

            for (var i = 0; i < tag.Length; i++)
            {
                // Only the name is compared, not the character after it, so a longer name with the
                // same start also passes.
                if (text[index + 1 + i] != tag[i]) return false;
            }
            return true;
        }
        
        /// <summary>
        /// 匹配前序标签
        /// </summary>
        /// <param name="text"></param>
        /// <param name="index"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static bool IsTagFront(string text, int index, string tag)
        {
            if(string.IsNullOrEmpty(tag)) return false;
            var length = text.Length;
            if (index + 3 > length || text[index] != '<') return false;/* 如果小于<最小字符大小 */
            if (index + tag.Length >length) return false;               /* 如果当前长度小于标签长度 */
            return Match(text, index, tag);                          /* 匹配标签 */
        }


        public static bool TryToGetTagValue(string text, int index, string prefix, out string value)
        {
            value = string.Empty;
            if (!IsTagFront(text, index, prefix)) return false;
            // The value is the text between the prefix and the first later '>'. For "<k=12>" at
            // index 0 with prefix "<k=", '>' is at 5, count is 5 - 0 - 3 = 2, and the value is
            // "12".
            var endIndex = text.IndexOf('>', index + prefix.Length);
            if (endIndex == -1) return false;
            var count = endIndex - index - prefix.Length;
            value = text.Substring(index + prefix.Length, count);
            return true;
        }

        /// <summary>
        /// 匹配rgb标签
        /// </summary>
        /// <param name="text"></param>
        /// <param name="index"></param>
        /// <param name="tag"></param>
        /// <param name="prefix"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        public static bool IsRgbTag(string text,int index,string tag,string prefix,out Color color)
        {
            color = Color.black;
            if (!IsTagFront(text, index, prefix)) return false;
            if (index + tag.Length > text.Length) return false;
            // tag serves only as a fixed-length template: its closing '>' must sit at index +
            // tag.Length - 1, and the color digits are read from just after the prefix.
            if (text[index + tag.Length - 1] != '>') return false;
            if (!ColorUtility.HasRgb(text, index + prefix.Length)) return false;
            color = ColorUtility.ParseColor24(text, index + prefix.Length);
            return true;
        }
        
        /// <summary>
        /// 匹配rgba标签
        /// </summary>
        /// <param name="text"></param>
        /// <param name="index"></param>
        /// <param name="tag"></param>
        /// <param name="prefix"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        public static bool IsRgbaTag(string text, int index, string tag, string prefix, out Color color)
        {
            color = Color.black;
            if (!IsTagFront(text, index, prefix)) return false;
            if (index + tag.Length > text.Length) return false;
            if (text[index + tag.Length - 1] != '>') return false;
            if (!ColorUtility.HasRgba(text, index + prefix.Length)) return false;
            color = ColorUtility.ParseColor32(text, index + prefix.Length);
            return true;
        }


        /// <summary>
        /// 匹配标签
        /// </summary>
        /// <param name="text"></param>
        /// <param name="index"></param>
        /// <param name="matched"></param>
        /// <returns></returns>
        private static bool Match(string text, int index, string matched)
        {
            if (string.IsNullOrEmpty(matched)) return true;
            // An empty pattern matches anywhere; otherwise the pattern's last character must lie
            // inside text before the character-by-character comparison runs.
            var end = index + matched.Length - 1;               /* 减去一个开头标签字符 */
            if (end >= text.Length) return false;
            for (var i = 0; i < matched.Length; i++)
            {
                if (text[index + i] != matched[i]) return false;
            }
            return true;
        }
    }
}
