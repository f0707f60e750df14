using System.Collections.Generic;
using UnityEngine;
using RichText.Core.Config;

namespace RichText.Core.Generator
{
    /// <summary>
    /// Tpc.
    /// </summary>
    public interface ITpc
    {
        /// <summary>
        /// 文本布局范围
        /// </summary>
        /// <value>The rect extents.</value>
        Rect RectExtents { get; }

        /// <summary>
        /// 行多行
        /// </summary>
        /// <value>The lines.</value>
        IList<LineInfo> Lines { get; }

        /// <summary>
        /// 生成的文本范围内大小
        /// <remarks> 范围越大布局方式越开放 </remarks>
        /// </summary>
        /// <value>The generation extents.</value>
        Vector2 GenerationExtents { get; set; }

        /// <summary>
        /// 水平内容的填充方式,暂时不支持
        /// </summary>
        /// <value>The horizontal overflow.</value>
        HorizontalWrapMode HorizontalOverflow { get; set; }

        /// <summary>
        /// 垂直内容的填充方式
        /// </summary>
        /// <value>The vertical overflow.</value>
        VerticalWrapMode VerticalOverflow { get; set; }

        /// <summary>
        /// The pivot.
        /// </summary>
        Vector2 Pivot { get; set; }

        /// <summary>
        /// 字间距
        /// <remarks>类似行间距</remarks>
        /// </summary>
        /// <value>The char spacing.</value>
        float CharSpacing { get; set; }

        /// <summary>
        /// The line spacing.
        /// </summary>
        float LineSpacing { get; set; }

        /// <summary>
        /// The scale factor.
        /// </summary>
        float ScaleFactor { get; set; }

        /// <summary>
        /// The text anchor.
        /// </summary>
        TextAnchor TextAnchor { get; set; }

        /// <summary>
        /// The content offset.
        /// </summary>
        Vector2 ContentOffset { get; set; }

        /// <summary>
        /// 字体大小
        /// </summary>
        /// <value>The size.</value>
        int Size { get; set; }

        /// <summary>
        /// 生成文本
        /// </summary>
        /// <returns>The populate.</returns>
        /// <param name="characters">Characters.</param>
        bool Populate(IList<Character> characters);
    }
}
