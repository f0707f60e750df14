/*
 * Snaps layout values to whole units.
 */
namespace RichText.Core.Generator
{
    using UnityEngine;

    internal static class PixelPerfectUtility
    {
        /// <summary>
        /// Rounds each edge on its own rather than position and size, so the size comes from
        /// rounded edges: xMin 1.4 and xMax 3.6 become 1 and 4, width 3.
        /// </summary>
        public static void PixelAdjust(ref Rect rc)
        {
            var xMin = rc.xMin;
            var xMax = rc.xMax;

            var yMin = rc.yMin;
            var yMax = rc.yMax;

            xMin = Mathf.RoundToInt(xMin);
            xMax = Mathf.RoundToInt(xMax);
            yMin = Mathf.RoundToInt(yMin);
            yMax = Mathf.RoundToInt(yMax);

            rc.position = new Vector2(xMin, yMin);
            rc.size = new Vector2(xMax - xMin, yMax - yMin);
        }

        /// <summary>
        /// Rounds start in place and returns an end at least one unit past it; start 2.3 with width
        /// 0.2 becomes 2 and returns 3.
        /// </summary>
        public static float LineNextPoint(this ref float start, float lineWidth)
        {
            start = Mathf.RoundToInt(start);
            var end = start + lineWidth;
            end = Mathf.RoundToInt(end);
            end = Mathf.Max(start + 1, end);
            return end;
        }
    }
}
