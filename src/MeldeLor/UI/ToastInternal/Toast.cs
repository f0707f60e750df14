using UnityEngine;
using MeldeLor.UI.ToastInternal;

namespace MeldeLor.UI.ToastInternal
{
    /// <summary>
    /// Toast enums; Alignment runs Bottom, Mid, Top, so Bottom is the default.
    /// </summary>
    public enum Alignment
    {
        Bottom, Mid, Top
    }

    public enum Type
    {
        None,
        Fade,
        Slide,
        Filp,
        Scale
    }

    public enum Direction
    {
        Left, Right, Top, Bottom
    }
}

namespace MeldeLor.UI
{
    /// <summary>
    /// The toast control, over the "Icon" and "Text" children ToastCreator gives it.
    /// </summary>
    public class Toast : MonoBehaviour
    {
    }
}
