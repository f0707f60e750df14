using UnityEngine;
using RichText.Core.Metadata;

namespace RichText.Core.Generator
{
    /// <summary>
    /// Layout result for one line; StartCharIdx is the first char index of the line.
    /// </summary>
    public struct LineInfo
    {
        /// <summary>
        /// 行起始字符下标
        /// </summary>
        public int StartCharIdx;
        /// <summary>
        /// 行起始坐标
        /// </summary>
        public Rect RectExtents;

        /// <summary>
        /// 基线位置
        /// </summary>
        public float Baseline;
    }
}
