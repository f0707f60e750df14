/*
 * Lists four fill modes: PreserveAdpect, Tiled, Filled and Sliced.
 */
namespace MeldeLor.UI
{
    public enum FilledType { PreserveAdpect,Tiled,Filled,Sliced}
}
