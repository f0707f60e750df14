using System;
using RichText.Core.Fnt;
using RichText.Core.Tags;
using UnityEngine;

namespace RichText.Core.Metadata
{
    /// <summary>
    /// Metadata.文本元数据
    /// </summary>
    public interface IMeta : ICloneable
    {
        /// <summary>
        /// The start index.起始字符下标
        /// </summary>
        int StartIdx { get; set; }

        /// <summary>
        /// The font.字体
        /// </summary>
        IFont Font { get; set; }

        /// <summary>
        /// 字体名称
        /// <remarks>需要与IFont名称相对应</remarks>
        /// </summary>
        string FontName { get; set; }
        
        /// <summary>
        /// 字体大小
        /// </summary>
        int Size { get; set; }

        /// <summary>
        /// 文本颜色
        /// </summary>
        Color Col { get; set; }

        /// <summary>
        /// 是否粗体
        /// </summary>
        bool Bold { get; set; }

        /// <summary>
        /// 是否斜体
        /// </summary>
        bool Italic { get; set; }

        /// <summary>
        /// 是否是下标
        /// </summary>
        bool Sub { get; set; }

        /// <summary>
        /// 是否是上标
        /// </summary>
        bool Sup { get; set; }

        /// <summary>
        /// 背景颜色
        /// </summary>
        Color BgColor { get; set; }

        /// <summary>
        /// 是否有删除线
        /// </summary>
        bool Strike { get; set; }

        /// <summary>
        /// 是否有下划线
        /// </summary>
        bool Underline { get; set; }

        /// <summary>
        /// 超链接
        /// <remarks>为空则没有超链接</remarks>
        /// </summary>
        string Hyperlink { get; set; }

        /// <summary>
        /// 是否显示拼音,暂未支持
        /// </summary>
        bool Pinyin { get; set; }

        /// <summary>
        /// 外边线
        /// </summary>
        global::RichText.Core.Tags.OutlineTag.Outline Outline { get; set; }

        /// <summary>
        /// 占位符
        /// </summary>
        global::RichText.Core.Tags.PlaceHolderTag.Placeholder Placeholder { get; set; }

        /// <summary>
        /// Get the specified meta.
        /// </summary>
        /// <param name="meta">Meta.</param>
        void Get(IMeta meta);
    }
}
