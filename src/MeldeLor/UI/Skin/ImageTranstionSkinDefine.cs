using UnityEngine;

namespace MeldeLor.UI.Skin
{
    /// <summary>
    /// 图片状态切换皮肤定义
    /// </summary>
    public class ImageTranstionSkinDefine
    {
        /// <summary>
        /// 正常状态下的图片组件路径
        /// </summary>
        public string Normal { get; set; } = string.Empty;
        /// <summary>
        /// 高亮状态下的组件路径
        /// </summary>
        public string Highlight { get; set; } = string.Empty;
        /// <summary>
        /// 按压状态下的图片组件路径
        /// </summary>
        public string Pressed { get; set; } = string.Empty;
        /// <summary>
        /// 禁用状态下的图片组件路径
        /// </summary>
        public string Disable { get; set; } = string.Empty;
    }
}
