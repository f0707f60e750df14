/*
 * Holds the asset names for a list panel's states, plus a mask and head icon.
 * ListItemLocalSkinSuite turns the three states into button states and puts Mask and Head on child
 * images.
 */
using MeldeLor.UI.Skin.Core;

namespace MeldeLor.UI
{
    /**
      *skinDefine定义了一个功能组件在不同状态下显示的样式
     */
    public class ListSkinDefine
    {
        /// <summary>
        /// 正常状态：资源为
        /// </summary>
        public string Normal { get; set; }  = "列表_面板_矩形_normal";

        /// <summary>
        /// 高亮状态
        /// </summary>
        public string Highlighted { get; set; } = "列表_面板_矩形_highlighted";

        /// <summary>
        /// 禁用状态
        /// </summary>
        public string Disabled { get; set; } = "列表_面板_矩形_disabled";
        
          /// <summary>
          /// Mask defaults to the same asset name as Normal.
          /// </summary>
          public string Mask { get; set; } = "列表_面板_矩形_normal";
        public string Head { get; set; } = "图标_头像_蓝_32px";
          public string Default { get; set; } = "列表_面板_矩形_normal";
        
       
    }
}
