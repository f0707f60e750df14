using MeldeLor.UI.Skin.Core;

namespace MeldeLor.UI
{
    /**
      *skinDefine定义了一个功能组件在不同状态下显示的样式
     */
    public class InputFieldSkinDefine
    {
        /// <summary>
        /// 正常状态：资源为
        /// </summary>
        public string Normal = "输入框_面板_normal";

        /// <summary>
        /// 高亮状态
        /// </summary>
        public string Highlight { get; set; } = "输入框_面板_highlighted";

        /// <summary>
        /// 按压状态
        /// </summary>
        public string Pressed { get; set; } = "输入框_面板_selected";

        /// <summary>
        /// 禁用状态
        /// </summary>
        public string Disable { get; set; } = "输入框_面板_disabled";
    }
}
