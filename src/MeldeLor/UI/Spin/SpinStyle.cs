/*
 * Lists the two spin styles, with PureImage as 0 and MixText as 1.
 */
namespace MeldeLor.UI.Spin
{
    public enum SpinStyle
    {
        PureImage,
        MixText
    }
}
