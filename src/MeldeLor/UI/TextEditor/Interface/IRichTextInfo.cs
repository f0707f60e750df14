/*
 * Holds a format state with one property per IRichText setter, except that the hyperlink is only a
 * flag, IsHyperlink, and not its URL.
 */
namespace MeldeLor.UI.TextEditor.Interface
{
    public interface IRichTextInfo
    {
        string Font { get; set; }
        int FontSize { get; set; }
        bool IsBold { get; set; }
        bool IsItalic { get; set; }
        bool IsUnderline { get; set; }
        bool IsStrike { get; set; }
        UnityEngine.Color TextColor { get; set; }
        UnityEngine.Color TextBackgroundColor { get; set; }
        bool IsSubMark { get; set; }
        bool IsSupMark { get; set; }
        float CharSpacing { get; set; }
        bool IsHyperlink { get; set; }
    }
}
