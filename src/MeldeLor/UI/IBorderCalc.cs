/*
 * Contract for nine-sliced border math: resizing borders when the rect changes, computing slice
 * key points, and hit-testing points, optionally counting the center.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    public interface IBorderCalc
    {
        /// <summary>
        /// 当前Rect变化后Border的调整
        /// </summary>
        Vector4 GetAdjustedBorders(Vector4 border, Rect originalRect, Rect adjustedRect);

        Vector2[] NineSlicedKeyPoint(Rect rect, Vector4 padding, Vector4 border);

        bool RaycastNineSliced(Vector2 localHitPoint, Rect rect, Vector4 padding, Vector4 border, bool raycastCenter=false);
    }
}
