using MeldeLor.UI.Skin.Core;

namespace MeldeLor.UI
{
    /**
      *skinDefine定义了一个功能组件在不同状态下显示的样式
     */
    public class ImageSkinDefine
    {
        /// <summary>
        /// 图片
        /// </summary>
        public string AssetName = "图片_单选框_示例";
    }
}
