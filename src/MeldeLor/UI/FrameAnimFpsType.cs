/*
 * Lists six FrameAnimFpsType choices, named Eight up through Hundred.
 */
namespace MeldeLor.UI
{
    public enum FrameAnimFpsType { Eight,Sixteen,TwentyFour,Thirty,Sixty,Hundred}
}
