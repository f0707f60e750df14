/*
 * Declares adding and removing fonts by name.
 */
namespace MeldeLor.UI.TextEditor.Interface
{
    public interface IFontMgr
    {
        void AddFont(string fontName);
        void RemoveFont(string fontName);
    }
}
