namespace MeldeLor.UI
{
    /// <summary>
    /// Asset names for a tab option: Normal goes on the background, Selected on the checkmark and
    /// the rest on the toggle's states.
    /// </summary>
    public class OptionSkinDefine
    {
        public string Normal { get; set; } = "标签页_面板_normal";
        public string Selected { get; set; } = "标签页_面板_selected";
        public string Highlight { get; set; } = "标签页_面板_highlighted";
        public string Pressed { get; set; } = "标签页_面板_pressed";
        public string Disable { get; set; } = "标签页_面板_disabled";
    }
}
