/*
 * Lists the two axis choices, Horizontal and Vertical, as named values.
 */
namespace MeldeLor.UI
{
    public enum AxisType { Horizontal,Vertical }
}
