namespace MeldeLor.UI
{
    /// <summary>
    /// Sprite asset names of a tab option: Normal dresses its background, Selected its checkmark,
    /// the rest its selectable states.
    /// </summary>
    public class OptionSkinDefine
    {
        public string Normal { get; set; } = "标签页_选项_normal";
        public string Selected { get; set; } = "标签页_选项_selected";
        public string Highlight { get; set; } = "标签页_选项_highlighted";
        public string Pressed { get; set; } = "标签页_选项_pressed";
        public string Disable { get; set; } = "标签页_选项_disabled";
    }
}
