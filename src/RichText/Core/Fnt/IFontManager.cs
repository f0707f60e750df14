using RichText.Core.Config;
using System.Collections.Generic;

namespace RichText.Core.Fnt
{
    /// <summary>
    /// Font manager.
    /// </summary>
    public interface IFontManager
    {
        /// <summary>
        /// Gets or sets the scale factor.
        /// </summary>
        /// <value>The scale factor.</value>
        float ScaleFactor { get; set; }

        /// <summary>
        /// Gets all font.
        /// </summary>
        /// <returns>The all font.</returns>
        string[] GetAllFont();

        /// <summary>
        /// 新建字体
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="font">Font.</param>
        void Add(string name, IFont font);

        /// <summary>
        /// Remove the specified name.
        /// </summary>
        /// <param name="name">Name.</param>
        void Remove(string name);

        /// <summary>
        /// Clear this instance.
        /// </summary>
        void Clear();

        /// <summary>
        /// Get the specified name.
        /// </summary>
        /// <param name="name">Name.</param>
        IFont Get(string name);

        /// <summary>
        /// Containses the key.
        /// </summary>
        /// <returns><c>true</c>, if key was containsed, <c>false</c> otherwise.</returns>
        /// <param name="key">Key.</param>
        bool ContainKey(string key);

        /// <summary>
        /// 添加字体项
        /// </summary>
        /// <param name="fontItems">Font items.</param>
        void AddFonts(List<FontItem> fontItems);

        /// <summary>
        /// 删除字体项
        /// </summary>
        /// <param name="fontItems">Font items.</param>
        void RemoveFonts(List<FontItem> fontItems);

    }
}
