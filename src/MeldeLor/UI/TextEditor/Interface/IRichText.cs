/*
 * Declares text formatting commands: font, size, bold, italic, underline, strike, hyperlink,
 * colours, sub and superscript marks, and character spacing.
 */
namespace MeldeLor.UI.TextEditor.Interface
{
    public interface IRichText
    {
        void SetFont(string fontName);
        void SetFontSize(int fontSize);
        void SetBold(bool isBold);
        void SetItalic(bool isItalic);
        void SetUnderline(bool hasUnderline);
        void SetStrike(bool hasStrike);
        /// <summary>
        /// GetHyperlink is the only method in this interface that reads a value back.
        /// </summary>
        string GetHyperlink();
        void SetHyperlink(string url);
        void UnHyperlink();
        void SetFontColor(UnityEngine.Color color);
        void SetBackgroundColor(UnityEngine.Color color);
        void UnBackgroundColor();
        void SetSubMark(bool isSubMark);
        void SetSupMark(bool isSupMark);
        void SetCharSpacing(float value);
    }
}
