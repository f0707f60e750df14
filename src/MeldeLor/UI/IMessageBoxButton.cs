/*
 * Declares a message box button with its label text and the result its click returns.
 */
namespace MeldeLor.UI
{
    public interface IMessageBoxButton
    {
        string GetText();

        MessageBoxValue OnClick();
    }
}
