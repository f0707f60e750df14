/*
 * Lists three visibility settings for horizontal elements: Show, Auto and Hide.
 */
namespace MeldeLor.UI
{
    public enum HorizontalVisibleType { Show, Auto, Hide }
}
