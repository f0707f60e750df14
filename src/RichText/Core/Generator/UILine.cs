/*
 * Declares per-line layout data: integer height, start character index, top Y and rectangle.
 */
using RichText.Core.Generator;
using UnityEngine;

namespace RichText.Core.Generator
{
    public struct UILine
    {
        public int height;
        public int startCharIdx;
        public float topY;
        public Rect rect;
    }
}
