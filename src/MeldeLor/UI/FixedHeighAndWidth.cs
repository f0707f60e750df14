/*
 * Lists whether width, height or both stay fixed.
 */
namespace MeldeLor.UI
{
    public enum FixedHeighAndWidth { FixedWidthAndHigh, FixedWidth, FixedHeigh}
}
