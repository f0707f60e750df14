namespace RichText.Core.Pinyin
{
    /// <summary>
    /// Pinyin.
    /// </summary>
    public interface IPinyin
    {
        /// <summary>
        /// Gets the pinyin.
        /// </summary>
        /// <returns>The pinyin.</returns>
        /// <param name="ch">Ch.</param>
        string GetPinyin(int ch);
    }
}
