/*
 * Declares a Left or Right placement, and text editor extension items that are added, removed by
 * name and refreshed.
 */
namespace MeldeLor.UI.TextEditor
{
    public enum Placement
    {
        Left,
        Right
    }

    public interface ITextEditorExtend
    {
        void AddExtendItem(TextEditorExtendItem extendItem);
        void RemoveExtendItem(string itemName);
        void RefreshExtendItem();
    }
}
