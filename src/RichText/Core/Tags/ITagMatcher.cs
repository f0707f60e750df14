using RichText.Core.Metadata;

namespace RichText.Core.Tags
{
    /// <summary>
    /// 标签匹配器
    /// </summary>
    /// <remarks>
    /// 1.表示标签与元数据的一种关系
    /// 2.主要用于元数据与标签之间的自动转换
    /// 3.一个标签的元数据可以用元数据场景描述
    /// </remarks>
    public interface ITagMatcher
    {

        /// <summary>
        /// Gets the tag parser.
        /// </summary>
        /// <value>The tag parser.</value>
        ITagParser TagParser { get; }

        /// <summary>
        /// Gets the tags.
        /// </summary>
        /// <value>The tags.</value>
        ITagQueue Tags { get; }

        /// <summary>
        /// Reset this instance.
        /// </summary>
        void Reset();

        /// <summary>
        /// Match the specified text and index.
        /// </summary>
        /// <param name="text">Text.</param>
        /// <param name="index">Index.</param>
        int Match(string text, int index);

        /// <summary>
        /// Update the specified metadata.
        /// </summary>
        /// <param name="meta">Meta.</param>
        void Update(IMeta meta);

        /// <summary>
        /// Updates the tag def value.更新默认值
        /// </summary>
        /// <param name="meta">Meta.</param>
        void UpdateTagDefValue(IMeta meta);
    }
}
