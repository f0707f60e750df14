/*
 * Holds the string keys for the menu panel's state images and the arrow icon, each with a default
 * value. Normal and ButtonNormal start with the same key.
 */
namespace MeldeLor.UI
{
    public class MenuSkinDefine
    {
        /// <summary>
        /// 正常状态图片Key
        /// </summary>
        public string Normal = "导航菜单_面板_normal";
        /// <summary>
        /// 选中面板状态图片key
        /// </summary>
        public string SelectedImage = "导航菜单_面板_selected";
        /// <summary>
        /// These three are properties, while Normal and SelectedImage are public fields.
        /// </summary>
        public string Highlight { get; set; } = "导航菜单_面板_highlighted";
        public string Pressed { get; set; } = "导航菜单_面板_pressed";
        public string Disable { get; set; } = "导航菜单_面板_disabled";
        /// <summary>
        /// 按钮正常状态图片Key
        /// </summary>
        public string ButtonNormal { get; set; } = "导航菜单_面板_normal";
        /// <summary>
        /// 箭头图片
        /// </summary>
        public string Arrow { get; set; } = "图标_向下箭头_normal_16px";
    }
}
