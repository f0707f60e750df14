/*
 * Static asset names for a switch's selected and unselected sprites, shared by every user.
 */
namespace MeldeLor.UI
{
    public class SwitchSkinDefine
    {
        public static string Selected { get; set; } = "开关_面板_selected";
        public static string UnSelected { get; set; } = "开关_面板_normal";
    }
}
