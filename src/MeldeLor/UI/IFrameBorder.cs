/*
 * Declares what a bordered frame graphic exposes: colour, pixel density, border image type and
 * size, and its pixel rectangles.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    public interface IFrameBorder
    {
        Color color { get; set; }

        float pixelsPerUnit { get; }

        FrameBorder.BorderImageTypeEnum BorderImageType { get; }

        Vector4 BorderSize { get; set; }
        
        Rect PixelAdjustedRect { get; }

        Rect PixelRect { get; }
    }
}
