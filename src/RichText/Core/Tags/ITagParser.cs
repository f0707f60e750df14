using System.Collections.Generic;
using RichText.Core.Metadata;

namespace RichText.Core.Tags
{
    /// <summary>
    /// Tag parser.
    /// </summary>
    public interface ITagParser
    {
        /// <summary>
        /// 添加一个标签匹配器
        /// </summary>
        /// <param name="matcher">Matcher.</param>
        void Add(ITagMatcher matcher);

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns>The all.</returns>
        IList<ITagMatcher> GetAll();

        /// <summary>
        /// Updates the meta.
        /// </summary>
        /// <param name="meta">Meta.</param>
        void UpdateMeta(IMeta meta);

        /// <summary>
        /// Updates the tag def value.
        /// </summary>
        /// <param name="meta">Meta.</param>
        void UpdateTagDefValue(IMeta meta);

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
    }
}
