using System;
using UnityEngine;

namespace RichText.Core
{
    /// <summary>
    /// Rich input field.
    /// </summary>
    public interface IRichInputField
    {
        /// <summary>
        /// 文本长度
        /// </summary>
        int Length { get; }

        #region TextAttributes

        #region TextGenerationSetting

        /// <summary>
        /// 文本对齐方式,暂未支持水平方向上对齐方式,只支持垂直方向
        /// </summary>
        TextAnchor Alignment { get; set; }

        /// <summary>
        /// 行间距
        /// <remarks> 1f表示默认行间距</remarks>
        /// </summary>
        float LineSpacing { get; set; }

        #endregion

        #region Operator

        /// <summary>
        /// Gets the marker.
        /// </summary>
        /// <returns>The marker.</returns>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        T GetMarker<T>() where T : global::RichText.Core.Tags.IMarker, new();


        //Bg

        /// <summary>
        /// Gets the color of the background.
        /// </summary>
        /// <returns>The background color.</returns>
        /// <param name="startCharIdx">Start char index.</param>
        /// <param name="endCharIdx">End char index.</param>
        Color GetBgColor(int startCharIdx, int endCharIdx);

        /// <summary>
        /// Sets the color of the background.
        /// </summary>
        /// <param name="startCharIdx">Start char index.</param>
        /// <param name="endCharIdx">End char index.</param>
        /// <param name="col">Col.</param>
        void SetBgColor(int startCharIdx, int endCharIdx, Color col);

        /// <summary>
        /// Uns the color of the bg.
        /// </summary>
        /// <param name="startCharIdx">Start char index.</param>
        /// <param name="endCharIdx">End char index.</param>
        void UnBgColor(int startCharIdx, int endCharIdx);

        //Bold
        bool GetBold(int startCharIdx, int endCharIdx);

        /// <summary>
        /// The ranges take a start and an end index; the Get methods read one value for the whole
        /// range, and the Un methods clear the attribute.
        /// </summary>
        void SetBold(int startCharIdx, int endCharIdx);

        void UnBold(int startCharIdx, int endCharIdx);

        //Color
        Color GetColor(int startCharIdx, int endCharIdx);

        void SetColor(int startCharIdx, int endCharIdx, Color col);

        void UnColor(int startCharIdx, int endCharIdx);

        //Font
        string GetFont(int startCharIdx, int endCharIdx);

        /// <summary>
        /// Font is a name string, to match the names kept by the font manager.
        /// </summary>
        void SetFont(int startCharIdx, int endCharIdx, String font);

        void UnFont(int startCharIdx, int endCharIdx);

        //Size
        int GetSize(int startCharIdx, int endCharIdx);

        void SetSize(int startCharIdx, int endCharIdx, int size);

        void UnSize(int startCharIdx, int endCharIdx);

        //URL
        string GetHyperlink(int startCharIdx, int endCharIdx);

        /// <summary>
        /// Hyperlink is a URL string; IMeta treats an empty value as no link.
        /// </summary>
        void SetHyperlink(int startCharIdx, int endCharIdx, String url);

        void UnHyperlink(int startCharIdx, int endCharIdx);

        //Italic
        bool GetItalic(int startCharIdx, int endCharIdx);

        void SetItalic(int startCharIdx, int endCharIdx);

        void UnItalic(int startCharIdx, int endCharIdx);

        //Pinyin
        bool GetPinyin(int startCharIdx, int endCharIdx);

        /// <summary>
        /// Pinyin flags can be set, but IMeta marks pinyin display as not yet supported.
        /// </summary>
        void SetPinyin(int startCharIdx, int endCharIdx);

        void UnPinyin(int startCharIdx, int endCharIdx);

        //Strike
        bool GetStrike(int startCharIdx, int endCharIdx);

        void SetStrike(int startCharIdx, int endCharIdx);

        void UnStrike(int startCharIdx, int endCharIdx);

        //Sub
        bool GetSub(int startCharIdx, int endCharIdx);

        /// <summary>
        /// Sub and Sup are separate flags, each with its own Get, Set and Un method.
        /// </summary>
        void SetSub(int startCharIdx, int endCharIdx);

        void UnSub(int startCharIdx, int endCharIdx);

        //Sup
        bool GetSup(int startCharIdx, int endCharIdx);

        void SetSup(int startCharIdx, int endCharIdx);

        void UnSup(int startCharIdx, int endCharIdx);

        //Underline
        bool GetUnderline(int startCharIdx, int endCharIdx);

        void SetUnderline(int startCharIdx, int endCharIdx);

        void UnUnderline(int startCharIdx, int endCharIdx);

        //Outline
        global::RichText.Core.Tags.OutlineTag.Outline GetOutline(int startCharIdx, int endCharIdx);

        /// <summary>
        /// Outline is a value object, so it is set as a whole rather than flag by flag.
        /// </summary>
        void SetOutline(int startCharIdx, int endCharIdx, global::RichText.Core.Tags.OutlineTag.Outline outline);

        void UnOutline(int startCharIdx, int endCharIdx);

        #endregion

        #region Declarative

        /// <summary>
        /// Adds the virtual char.
        /// </summary>
        /// <remarks>not append string into RichInputField.Text, is a overlay</remarks>
        /// <param name="index">Index.</param>
        /// <param name="charData">Char data.</param>
        void AddVirtualChar(int index, String charData);

        #endregion

        #endregion
    }
}
