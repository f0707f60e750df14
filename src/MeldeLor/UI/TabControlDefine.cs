using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// These static Vector2 fields can be changed. OptionBarSize copies TabControlSize.x once at
    /// type initialization, so later edits to TabControlSize do not carry over.
    /// </summary>
    public class TabControlDefine
    {
        /// <summary>
        /// 标签项内容容器名称
        /// </summary>
        public const string OptionContainer = "OptionContainer";

        /// <summary>
        /// 最少标签数量
        /// </summary>
        public const int MinTabPageCount = 1;
        /// <summary>
        /// 标签控件项默认尺寸
        /// </summary>
        public static Vector2 TabControlSize = new Vector2(304, 200);
        /// <summary>
        /// 标签项尺寸
        /// </summary>
        public static Vector2 OptionSize = new Vector2(100,40);
        /// <summary>
        /// 标签容器默认尺寸
        /// </summary>
        public static Vector2 OptionBarSize = new Vector2(TabControlSize.x,40);
        /// <summary>
        /// 默认间隔
        /// </summary>
        public const float OptionSpacing = 2;

        /// <summary>
        /// Content area size. Its height of 160 plus the 40 bar height gives the 200 of
        /// TabControlSize.
        /// </summary>
        public static Vector2 ContainerSize = new Vector2(304,160);
    }
}
