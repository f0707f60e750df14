using RichText.Core.Tag;

namespace RichText.Core.Tags.UnderlineTag
{
    /// <summary>
    /// Underline标签匹配器
    /// </summary>
    public class UnderlineMatcher : TagMatcher<bool>
    {
        /// <summary>
        /// 标签
        /// </summary>
        public static readonly string Tag = "<u>";
        /// <summary>
        /// 解释标签
        /// </summary>
        public static readonly string UnTag = "</u>";


        /// <summary>
        /// false is the base value outside any &lt;u&gt; tag.
        /// </summary>
        public UnderlineMatcher() : base(false)
        {
        }

        /// <summary>
        /// 匹配
        /// </summary>
        /// <param name="text"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public override int Match(string text, int index)
        {
            // The opening tag is tried first. A closing tag pops the stack even when no <u> was
            // opened.
            var length = MatchTag(text, index);
            return length > 0 ? length : MatchUnTag(text,index,UnTag);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="meta"></param>
        public override void Update(Metadata.IMeta meta)
        {
            // Copies the innermost open state into the meta being recorded.
            meta.Underline = CurrentValue;
        }

        /// <summary>
        /// 更新默认值
        /// </summary>
        /// <param name="meta"></param>
        public override void UpdateTagDefValue(Metadata.IMeta meta)
        {
            // Lets the host's default style change the value used outside tags.
            DefaultValue = meta.Underline;
        }

        /// <summary>
        /// 匹配标签
        /// </summary>
        /// <param name="text"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private int MatchTag(string text, int index)
        {
            // 不是标签
            if (!TagUtility.IsTagFront(text, index, Tag)) return 0;
            // Nested <u> tags push repeatedly, so each one needs its own </u>.
            Push(true);
            return Tag.Length;
        }
    }
}
