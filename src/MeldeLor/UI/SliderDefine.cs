namespace MeldeLor.UI
{
    /// <summary>
    ///     滑动条的默认配置参数
    /// </summary>
    public class SliderDefine
    {
        /// <summary>
        ///     节点样式的默认分段数，4 段即 5 个节点
        /// </summary>
        public const int NodeSegment = 4;

        /// <summary>
        ///     节点样式的默认节点形状
        /// </summary>
        public const NodeTypeEnum NodeTypeEnum = global::MeldeLor.UI.NodeTypeEnum.Circle;
    }
}
