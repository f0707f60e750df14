namespace RichText.Core.Metadata
{
    /// <summary>
    /// 元数据管理器
    /// </summary>
    public interface IMetaManager
    {
        /// <summary>
        /// Get the specified template.
        /// <remarks>缓存元数据</remarks>
        /// </summary>
        /// <returns>The get.</returns>
        /// <param name="template">Template.</param>
        IMeta Get(IMeta template);

        /// <summary>
        /// Clear this instance.
        /// </summary>
        void Clear();
    }
}
