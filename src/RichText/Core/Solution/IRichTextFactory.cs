using RichText.Core.Fnt;
using RichText.Core.Generator;
using RichText.Core.Marker;
using RichText.Core.Metadata;
using RichText.Core.Rendering;
using RichText.Core.Tags;
using UnityEngine;

namespace RichText.Core.Solution
{
    /// <summary>
    /// Rich text factory.
    /// </summary>
    public interface IRichTextFactory : IRplGetter
    {
        /// <summary>
        /// 创建字体管理
        /// </summary>
        /// <returns>The font manager.</returns>
        IFontManager CreateFontManager();

        /// <summary>
        /// 创建标签管理
        /// </summary>
        /// <returns>The tag center.</returns>
        /// <param name="fntManager">Fnt manager.</param>
        ITagParser CreateTagCenter(IFontManager fntManager);

        /// <summary>
        /// 创建标签标记
        /// </summary>
        /// <returns>The tag marker.</returns>
        /// <param name="tagParser">Tag parser.</param>
        /// <param name="markerble">Markerble.</param>
        ITagMarker CreateTagMarker(ITagParser tagParser, ITagMarkerble markerble);

        /// <summary>
        /// 创建文本色素
        /// </summary>
        /// <returns>The text populator.</returns>
        TextPopulator CreateTextPopulator();
    }
}
