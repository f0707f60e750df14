using System;
using RichText.Core.Solution;
using RichText.Core.Fnt;
using RichText.Core.Generator;
using RichText.Core.Marker;
using RichText.Core.Config;

namespace RichText.Core
{
    /// <summary>
    /// Rich text.
    /// </summary>
    public interface IRichText
    {
        #region TextAttribute

        #region TextGenerationSetting

        /// <summary>
        /// 行切换方式
        /// </summary>
        TpcMode TpcMode { get; set; }

        /// <summary>
        /// The text.
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// The font.
        /// </summary>
        string Font { get; set; }

        /// <summary>
        /// The size.
        /// </summary>
        int Size { get; set; }

        /// <summary>
        /// The alignment.
        /// </summary>
        UnityEngine.TextAnchor Alignment { get; set; }

        /// <summary>
        /// The horizontal overflow.暂时不支持
        /// </summary>
        UnityEngine.HorizontalWrapMode HorizontalOverflow { get; set; }

        /// <summary>
        /// The vertical overflow.
        /// </summary>
        UnityEngine.VerticalWrapMode VerticalOverflow { get; set; }

        /// <summary>
        /// The char spacing.
        /// </summary>
        float CharSpacing { get; set; }

        /// <summary>
        /// The line spacing.
        /// </summary>
        float LineSpacing { get; set; }

        /// <summary>
        /// The fnt style.
        /// </summary>
        [System.Obsolete("Property FntStyle has been deprecated. Use FontStyle instead.")]
        UnityEngine.FontStyle FntStyle { get; set; }

        /// <summary>
        /// The font style.
        /// </summary>
        UnityEngine.FontStyle FontStyle { get; set; }

        /// <summary>
        /// Gets all fonts.
        /// </summary>
        /// <value>The all fonts.</value>
        string[] AllFonts { get; }

        /// <summary>
        /// The support rich text.
        /// </summary>
        bool SupportRichText { get; set; }
        
        /// <summary>
        /// The clip.
        /// </summary>
        bool Clip { get; set; }

        /// <summary>
        /// 内容偏移量
        /// </summary>
        /// <value>The content offset.</value>
        UnityEngine.Vector2 ContentOffset { get; set; }


        /// <summary>
        /// Gets the pixels per unit.
        /// </summary>
        /// <value>The pixels per unit.</value>
        float PixelsPerUnit { get; }
        #endregion

        #region ObjectModel
        /// <summary>
        /// Gets the cached text populator.
        /// </summary>
        /// <value>The cached text populator.</value>
        TextPopulator CachedTextPopulator { get; }

        /// <summary>
        /// Gets the cached text populator for layout.
        /// </summary>
        /// <value>The cached text populator for layout.</value>
        TextPopulator CachedTextPopulatorForLayout { get; }

        /// <summary>
        /// Gets the font manager.
        /// </summary>
        /// <value>The font manager.</value>
        IFontManager FontManager { get; }

        /// <summary>
        /// Gets the tag center.
        /// </summary>
        /// <value>The tag center.</value>
        ITagMarker TagMarker { get; }

        /// <summary>
        /// Receives virtual chars, which overlay the text without being added to it.
        /// </summary>
        IVirtualCharsNotify VirtualCharsNotify { get; set; }
        #endregion

        #endregion
    }

    /// <summary>
    /// Layout calls Start first, then asks for each char's size and reports its rect, and calls End
    /// last.
    /// </summary>
    public interface IVirtualCharsNotify
    {
		void Start();

        UnityEngine.Vector2 GetCharSize(String charData);

        void CharRectChanged(String charData, UnityEngine.Rect rect);

		void End();
    }

    /// <summary>
    /// Tpc mode.
    /// </summary>
    public enum TpcMode
    {
        /// <summary>
        /// 中国
        /// </summary>
        China,
        /// <summary>
        /// 中国台湾
        /// </summary>
        China_Taiwan

    }
}
