/*
 * Lists three drop-down styles: Normal, Image and InputField.
 */
namespace MeldeLor.UI
{
    public enum DropDownStyle { Normal, Image, InputField }
}
