/*
 * Asset names for checkbox skins. Three state properties feed the selectable pass, and three
 * public fields feed the background and the two marks. All six can be changed per instance.
 */
namespace MeldeLor.UI
{
    public class CheckboxSkinDefine
    {
        public string Highlight { get; set; } = "复选框_底板_highlighted";
        public string Pressed { get; set; } = "复选框_底板_pressed";
        public string Disable { get; set; } = "复选框_底板_disabled_1";
        
        public string Normal = "复选框_底板_normal";
        public string Selected = "复选框_底板_selected";
        public string SelectedDisable = "复选框_底板_disabled_2";
    }
}
