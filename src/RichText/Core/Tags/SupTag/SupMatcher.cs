using RichText.Core.Tag;

namespace RichText.Core.Tags.SupTag
{
    /// <summary>
    /// SUP标签匹配器
    /// </summary>
    public class SupMatcher : TagMatcher<bool>
    {
        /// <summary>
        /// 标签
        /// </summary>
        public static readonly string Tag = "<sup>";
        /// <summary>
        /// 解释标签
        /// </summary>
        public static readonly string UnTag = "</sup>";


        /// <summary>
        /// false is the base value outside any &lt;sup&gt; tag.
        /// </summary>
        public SupMatcher() : base(false)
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
            // The opening tag is tried before the closing tag. A stray </sup> still pops.
            var length = MatchTag(text, index);
            return length > 0 ? length : MatchUnTag(text,index,UnTag);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="meta"></param>
        public override void Update(Metadata.IMeta meta)
        {
            // Records the innermost Sup state into the current meta.
            meta.Sup = CurrentValue;
        }

        /// <summary>
        /// 更新默认值
        /// </summary>
        /// <param name="meta"></param>
        public override void UpdateTagDefValue(Metadata.IMeta meta)
        {
            // The host default replaces the base value of the stack.
            DefaultValue = meta.Sup;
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
            // Each <sup> pushes one level, and each </sup> removes one.
            Push(true);
            return Tag.Length;
        }
    }
}
