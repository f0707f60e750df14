/*
 * Lists whether a frame animation plays Once or in a Loop.
 */
namespace MeldeLor.UI
{
    public enum FrameAnimPlayType { Once, Loop }
}
