using System;

namespace MeldeLor.UI
{
    /// <summary>
    /// The slider's axis: LeftToRight and RightToLeft are Horizontal, the other two Vertical.
    /// </summary>
    [Serializable]
    public enum SliderDirection { Horizontal, Vertical }
}
