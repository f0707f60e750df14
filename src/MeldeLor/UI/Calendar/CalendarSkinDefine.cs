/*
 * Holds the asset name of each calendar sprite, which CalendarLocalSkinSuite loads under its
 * DefaultIdentifier. The fields are public, so other assets can be set before Apply. The arrow
 * groups follow Selectable's states: normal, highlighted, pressed, disabled and selected.
 */
namespace MeldeLor.UI.Calendar
{
    public class CalendarSkinDefine
    {
        public string DropdownArrow = "图标_下拉箭头_16px";

        public string RightArrowDisabled = "日历_按钮_向右箭头_disabled";
        public string RightArrowHighlighted = "日历_按钮_向右箭头_highlighted";
        public string RightArrowNormal = "日历_按钮_向右箭头_normal";
        public string RightArrowPressed = "日历_按钮_向右箭头_pressed";
        public string RightArrowSelected = "日历_按钮_向右箭头_selected";

        public string LeftArrowDisabled = "日历_按钮_向左箭头_disabled";
        public string LeftArrowHighlighted = "日历_按钮_向左箭头_highlighted";
        public string LeftArrowNormal = "日历_按钮_向左箭头_normal";
        public string LeftArrowPressed = "日历_按钮_向左箭头_pressed";
        public string LeftArrowSelected = "日历_按钮_向左箭头_selected";

        public string Today = "日历_按钮_返回今天";

        public string DropdownBackground = "日历_面板_下拉菜单底板";
        public string PanelBackground = "日历_面板_底部容器";

        /// <summary>
        /// DateTimeSelected is the checkmark sprite shown while a day is on, and
        /// DateTimeHighlighted is the hover sprite.
        /// </summary>
        public string DateTimeHighlighted = "日历_面板_选中当前日期底板_selected_02";
        public string DateTimeNormal = "日历_面板_选中当前日期底板_normal";
        public string DateTimePressed = "日历_面板_选中当前日期底板_pressed";
        public string DateTimeSelected = "日历_面板_选中当前日期底板_selected_01";
    }
}
