/*
 * Builds the calendar control's GameObject tree in code. The tree has a root sized CalendarSize, a
 * top navigation panel and a date panel below it. The navigation panel holds a year dropdown, a
 * previous-month button, a month dropdown, a next-month button, a return-to-today button and a row
 * of seven weekday labels. The date panel holds 42 toggles in a 7 by 6 grid. Create lays
 * everything out with top-anchored RectTransforms and fixed pixel offsets, puts every date toggle
 * into one ToggleGroup, and adds the Calendar component to the root. The string constants double
 * as child object names, and CalendarLocalSkinSuite finds children by the same literal names, so
 * renaming one means changing both.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MeldeLor.UI.Calendar
{
    public class CalendarCreator : ControlCreator
    {
        /// <summary>
        /// Name given to the root object; the constants below name its children and must match the
        /// paths CalendarLocalSkinSuite.Apply searches, such as NavigationPanel/YearDropdown.
        /// </summary>
        public const string Calendar = "Calendar";

        public const string NavigationPanel = "NavigationPanel";
        public const string YearDropdown = "YearDropdown";
        public const string MonthDropdown = "MonthDropdown";
        public const string PreMonth = "PreMonth";
        public const string NextMonth = "NextMonth";
        public const string TodayButton = "TodayButton";

        public const string Week = "Week";
        public const string DateTimePanel = "DateTimePanel";

        /// <summary>
        /// The height 368 is the navigation panel's 70 plus the date panel's 298, because the date
        /// panel is placed directly under the navigation panel.
        /// </summary>
        public static Vector2 CalendarSize = new Vector2(362, 368);

        /// <summary>
        /// 导航面板的尺寸
        /// </summary>
        public static Vector2 NavigationSize = new Vector2(362, 70);
        /// <summary>
        /// 年份下拉菜单的尺寸
        /// </summary>
        public static Vector2 YearDropdownSize = new Vector2(76, 24);
        /// <summary>
        /// 月份下拉菜单的尺寸
        /// </summary>
        public static Vector2 MonthDropdownSize = new Vector2(60, 24);
        /// <summary>
        /// 左右按钮的尺寸
        /// </summary>
        public static Vector2 LeftAndRightButtonSize = new Vector2(16, 24);
        /// <summary>
        /// 返回今天按钮的尺寸
        /// </summary>
        public static Vector2 TodayButtonSize = new Vector2(68, 24);
        /// <summary>
        /// 日期和星期面板的尺寸
        /// </summary>
        public static Vector2 DateTimePanelSize = new Vector2(362, 298);
        /// <summary>
        /// 星期按钮的尺寸
        /// </summary>
        public static Vector2 WeekSize = new Vector2(40, 16);
        /// <summary>
        /// 日期按钮的尺寸
        /// </summary>
        public static Vector2 DateTimeSize = new Vector2(24, 24);

        public override GameObject Create()
        {
            var calendar = UICreator.CreateUIElementRoot(Calendar, CalendarSize);

            // 导航面板
            var navigationPanelObj = new UguiImageCreator().Create();
            navigationPanelObj.name = NavigationPanel;
            Utility.SetParentAndAlign(navigationPanelObj, calendar);
            var navigationPanelRectTransform = navigationPanelObj.transform as RectTransform;
            // Anchor and pivot at top centre with a zero position pin the panel to the root's top
            // edge across the full 362 width.
            navigationPanelRectTransform.anchorMax = navigationPanelRectTransform.anchorMin = new Vector2(0.5f, 1);
            navigationPanelRectTransform.pivot = new Vector2(0.5f, 1);
            navigationPanelRectTransform.anchoredPosition = Vector2.zero;
            navigationPanelRectTransform.sizeDelta = NavigationSize;
            // Sliced, so the skin's panel sprite stretches by its borders to 362 by 70.
            navigationPanelObj.GetComponent<Image>().type = Image.Type.Sliced;

            var dropdownCreator = new UguiDropdownCreator();
            var yearDropdown = dropdownCreator.Create();
            yearDropdown.name = YearDropdown;
            Utility.SetParentAndAlign(yearDropdown, navigationPanelObj);
            var yearDropdownRect = yearDropdown.transform as RectTransform;
            yearDropdownRect.anchorMax = yearDropdownRect.anchorMin = new Vector2(0, 1);
            yearDropdownRect.pivot = new Vector2(0, 1);
            // Every navigation control uses a top-left anchor and pivot, so x counts pixels from
            // the panel's left edge and y = -12 places it 12 pixels below the top; the year
            // dropdown spans x 30 to 106.
            yearDropdownRect.anchoredPosition = new Vector2(30, -12);
            yearDropdownRect.sizeDelta = YearDropdownSize;
            // SetDropdown expects the child names the dropdown creator produces and leaves the
            // dropdown with no options.
            SetDropdown(yearDropdownRect);

            var buttonCreator = new UguiButtonCreator();
            var preMonthButton = buttonCreator.Create();
            preMonthButton.name = PreMonth;
            Utility.SetParentAndAlign(preMonthButton, navigationPanelObj);
            var preMonthButtonRect = preMonthButton.transform as RectTransform;
            preMonthButtonRect.anchorMax = preMonthButtonRect.anchorMin = new Vector2(0, 1);
            preMonthButtonRect.pivot = new Vector2(0, 1);
            preMonthButtonRect.anchoredPosition = new Vector2(124, -12);
            preMonthButtonRect.sizeDelta = LeftAndRightButtonSize;
            // Hides the first child the button creator made, so only the button's own graphic is
            // visible.
            preMonthButton.transform.GetChild(0).gameObject.SetActive(false);

            var monthDropdown = dropdownCreator.Create();
            monthDropdown.name = MonthDropdown;
            Utility.SetParentAndAlign(monthDropdown, navigationPanelObj);
            var monthDropdownRect = monthDropdown.transform as RectTransform;
            monthDropdownRect.anchorMax = monthDropdownRect.anchorMin = new Vector2(0, 1);
            monthDropdownRect.pivot = new Vector2(0, 1);
            // Placed 2 pixels right of the previous-month button: 124 + 16 + 2 = 142.
            monthDropdownRect.anchoredPosition = new Vector2(preMonthButtonRect.anchoredPosition.x + LeftAndRightButtonSize.x + 2, -12);
            monthDropdownRect.sizeDelta = MonthDropdownSize;
            SetDropdown(monthDropdownRect);

            var nextMonthButton = buttonCreator.Create();
            nextMonthButton.name = NextMonth;
            Utility.SetParentAndAlign(nextMonthButton, navigationPanelObj);
            var nextMonthButtonRect = nextMonthButton.transform as RectTransform;
            nextMonthButtonRect.anchorMax = nextMonthButtonRect.anchorMin = new Vector2(0, 1);
            nextMonthButtonRect.pivot = new Vector2(0, 1);
            // Chained the same way after the month dropdown: 142 + 60 + 2 = 204, so moving
            // PreMonth shifts all three controls together.
            nextMonthButtonRect.anchoredPosition = new Vector2(monthDropdownRect.anchoredPosition.x + MonthDropdownSize.x + 2, -12);
            nextMonthButtonRect.sizeDelta = LeftAndRightButtonSize;
            nextMonthButton.transform.GetChild(0).gameObject.SetActive(false);

            var todayButton = buttonCreator.Create();
            todayButton.name = TodayButton;
            Utility.SetParentAndAlign(todayButton, navigationPanelObj);
            var todayButtonRect = todayButton.transform as RectTransform;
            // Anchored at the top-right corner instead, so -20 keeps a 20 pixel right margin
            // whatever the panel width.
            todayButtonRect.anchorMax = todayButtonRect.anchorMin = new Vector2(1, 1);
            todayButtonRect.pivot = new Vector2(1, 1);
            todayButtonRect.anchoredPosition = new Vector2(-20, -12);
            todayButtonRect.sizeDelta = TodayButtonSize;
            var todayText = todayButton.GetComponentInChildren<Text>();
            todayText.text = "返回今天";
            todayText.fontSize = 12;

            // 星期
            var weekObj = UICreator.CreateUIObject(Week, navigationPanelObj.transform, NavigationSize);
            // The weekday row is a child of the navigation panel, sized like it and anchored to
            // its top centre, so its labels are positioned inside the panel's 70 pixel height.
            var weekRectTransform = weekObj.GetComponent<RectTransform>();
            weekRectTransform.anchorMax = weekRectTransform.anchorMin = new Vector2(0.5f, 1);
            weekRectTransform.pivot = new Vector2(0.5f, 1);
            var weekCreator = new UguiTextCreator();
            // Index i picks both the label text and the column x, so the weekday columns line up
            // with the date grid's columns.
            for (int i = 0; i < 7; i++)
                CreateWeek(weekCreator, i, weekObj);

            // 日期面板
            var dateTimePanel = new UguiImageCreator().Create();
            dateTimePanel.name = DateTimePanel;
            Utility.SetParentAndAlign(dateTimePanel, calendar);
            var dateTimePanelRect = dateTimePanel.transform as RectTransform;
            dateTimePanelRect.anchorMax = dateTimePanelRect.anchorMin = new Vector2(0.5f, 1);
            dateTimePanelRect.pivot = new Vector2(0.5f, 1);
            // Moved down by the navigation height, 70, so the date panel starts where the
            // navigation panel ends.
            dateTimePanelRect.anchoredPosition = new Vector2(0, -NavigationSize.y);
            dateTimePanelRect.sizeDelta = DateTimePanelSize;
            dateTimePanel.GetComponent<Image>().type = Image.Type.Sliced;

            var itemCreator = new UguiToggleCreator();
            // 42 cells, a 7 by 6 grid, matching the 42 dates CalendarData.Days returns.
            for (int i = 0; i < 42; i++)
                CreateDateTime(itemCreator, i, dateTimePanel);

            var group = dateTimePanel.AddComponent<ToggleGroup>();
            // allowSwitchOff lets the group hold no selected day, which the loop below needs when
            // it switches every toggle off.
            group.allowSwitchOff = true;
            var toggles = dateTimePanel.GetComponentsInChildren<Toggle>();
            foreach (var toggle in toggles)
            {
                // Switched off before joining the group, so the group starts with nothing
                // selected.
                toggle.isOn = false;
                toggle.group = group;
            }

            // Added last, once the whole hierarchy exists and every toggle is in the group.
            calendar.AddComponent<Calendar>();
            return calendar;
        }

        /// <summary>
        /// Column labels starting with Sunday, the same first day CalendarData.Days uses by
        /// default.
        /// </summary>
        private readonly string[] _weekStr = { "日", "一", "二", "三", "四", "五", "六" };

        private void CreateWeek(IControlCreator creator, int index, GameObject parent)
        {
            var obj = creator.Create();
            Utility.SetParentAndAlign(obj, parent);

            var rect = obj.transform as RectTransform;
            rect.anchorMax = rect.anchorMin = new Vector2(0, 1);
            rect.pivot = new Vector2(0.5f, 0.5f);
            rect.sizeDelta = WeekSize;
            // Columns are 50 pixels apart with centres from 34 to 334 (index 6: 34 + 6 * 50),
            // sitting 56 pixels below the top of the weekday row.
            rect.anchoredPosition = new Vector2(34 + index * 50, -56);

            var text = rect.GetComponent<Text>();
            text.alignment = TextAnchor.MiddleCenter;
            text.text = _weekStr[index];
            text.raycastTarget = false;
            text.fontSize = 14;
            text.color = new Color32(102, 102, 102, 255);
        }

        private void CreateDateTime(IControlCreator creator, int index, GameObject parent)
        {
            var obj = creator.Create();
            Utility.SetParentAndAlign(obj, parent);

            var rect = obj.transform as RectTransform;
            rect.anchorMax = rect.anchorMin = new Vector2(0, 1);
            rect.pivot = new Vector2(0.5f, 0.5f);
            rect.sizeDelta = DateTimeSize;
            // Cell i goes to column i % 7 and row i / 7, with columns 50 and rows 48 pixels apart.
            // For example, i = 9 gives column 2, row 1, centre (134, -73), and the last cell, 41,
            // lands at (334, -265).
            rect.anchoredPosition = new Vector2(34 + (index % 7) * 50, -25 - (index / 7) * 48);

            // Background, checkmark and label fill the 24 by 24 cell, so the selected sprite on
            // the checkmark covers the same area as the normal one.
            SetStretch(obj.transform.Find("Background") as RectTransform);
            SetStretch(obj.transform.Find("Background/Checkmark") as RectTransform);
            SetStretch(obj.transform.Find("Label") as RectTransform);

            var text = obj.transform.Find("Label").GetComponent<Text>();
            text.alignment = TextAnchor.MiddleCenter;
            // The initial numbers run 1 to 31 and then restart, so index 31 shows 1;
            // CalendarItem.SetDay writes the actual day into this Label.
            text.text = ((index % 31) + 1).ToString();
        }

        /// <summary>
        /// Makes a child fill its parent exactly, with anchors at the corners and zero offsets.
        /// </summary>
        private void SetStretch(RectTransform rect)
        {
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.pivot = new Vector2(0.5f, 0.5f);
            rect.offsetMin = rect.offsetMax = Vector2.zero;
        }

        /// <summary>
        /// Looks up Label and Template/Viewport/Content/Item with its Item Background, Item
        /// Checkmark and Item Label by name; Find returns null for a missing child, and the next
        /// member access then throws.
        /// </summary>
        private void SetDropdown(RectTransform rect)
        {
            var label = rect.transform.Find("Label").transform as RectTransform;
            // An 8 pixel left inset; the list items below get the same inset, so the open list
            // lines up with the closed label.
            label.offsetMin = new Vector2(8, 0);
            label.offsetMax = new Vector2(0, 0);
            var labelText = label.GetComponent<Text>();
            labelText.text = string.Empty;
            labelText.fontSize = 12;
            labelText.color = new Color32(106, 106, 106, 255);

            var template = rect.transform.Find("Template/Viewport/Content/Item");

            var itemBackground = template.Find("Item Background").transform as RectTransform;
            // Item background and checkmark fill the whole item row.
            itemBackground.offsetMax = itemBackground.offsetMin = Vector2.zero;

            var itemCheckmark = template.Find("Item Checkmark").transform as RectTransform;
            itemCheckmark.offsetMax = itemCheckmark.offsetMin = Vector2.zero;

            var itemLabel = template.Find("Item Label").transform as RectTransform;
            itemLabel.offsetMin = new Vector2(8, 0);
            itemLabel.offsetMax = new Vector2(0, 0);

            // Removes any options the creator added, so the dropdown starts empty.
            rect.GetComponent<Dropdown>().options.Clear();
        }
    }
}
