using RichText.Core.Metadata;
using RichText.Core.Tag;

namespace RichText.Core.Tags.PlaceHolderTag
{
    /// <summary>
    /// 占位符标签匹配器
    /// </summary>
    public class PlaceholderMatcher : TagMatcher<Placeholder>
    {
        /// <summary>
        /// 解释标签
        /// </summary>
        internal static readonly string UnTag = "</ph>";
        
        /// <summary>
        /// 标签
        /// </summary>
        private const string Tag = "ph";
        /// <summary>
        /// 信息关键字
        /// </summary>
        private const string InfoKey = "info";

        /// <summary>
        /// 获取标签
        /// </summary>
        /// <param name="placeholder"></param>
        /// <returns></returns>
        public static string GetTag(Placeholder placeholder) => $"<{Tag} {InfoKey}={placeholder.Data}>";

        /// <summary>
        /// The empty-data default marks text that is outside any placeholder.
        /// </summary>
        public PlaceholderMatcher() : base(new Placeholder {Data = string.Empty})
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
            // The closing tag is checked first. "</ph>" also starts with '<', but the name check
            // would not match it.
            var length = MatchUnTag(text, index, UnTag);
            if (length > 0) return length;
            length = MatchTag(text, index);
            return length > 0 ? length : 0;
        }
        
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="meta"></param>
        public override void Update(IMeta meta)
        {
            meta.Placeholder = CurrentValue;
        }

        /// <summary>
        /// 更新默认值
        /// </summary>
        /// <param name="meta"></param>
        public override void UpdateTagDefValue(IMeta meta)
        {
            DefaultValue = meta.Placeholder;
        }

        /// <summary>
        /// 匹配标签
        /// </summary>
        /// <param name="text"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private int MatchTag(string text, int index)
        {
            // Only the name is checked here. The full tag, including attributes, is then parsed by
            // the shared parser.
            if (!TagUtility.MaybeThisTag(text, Tag, index)) return 0;
            // 解释失败
            if (!Parser.Parse(text, index, Tag)) return 0;
            // Without an info attribute, the new placeholder inherits the enclosing one's data.
            var info = CurrentValue.Data;//当前占位数据 
            if (Parser.HasAttribute(InfoKey))
            {
                info = Parser.GetAttributeValue(InfoKey);
            }
            Push(new Placeholder {Valid = true,Data = info});
            // Parser.Length is the length of the whole parsed tag, including attributes and '>'.
            return Parser.Length;
        }
    }
}
