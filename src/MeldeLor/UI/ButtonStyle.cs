/*
 * Lists button styles: None, or some mix of icon and text.
 */
namespace MeldeLor.UI
{
    public enum ButtonStyle {  None,IconAndText,IconOnly,TextOnly }
}
