/*
 * A month-view date picker built on a Unity UI hierarchy. Awake finds the child controls by fixed
 * paths, wires the dropdown and button listeners and wraps each Toggle under DateTimePanel in a
 * CalendarItem; Start then settles the year range, fills both dropdowns and applies the date,
 * language and style. A single mutable CalendarDateTime is the shared selection. Public setters
 * and navigation all lead into SetDateTime, which moves the year and month dropdowns (their change
 * handlers rebuild the 42-cell grid) and then turns on the matching day toggle. Dropdown options
 * carry localized text, so lookups and handlers read back only the leading digits. Awake must run
 * before any property setter, since every setter touches the dropdowns, the items or
 * _currentDateTime.
 */
using MeldeLor.UI.Calendar.Config;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace MeldeLor.UI.Calendar
{
    /// <summary>
    /// 日历
    /// </summary>
    public class Calendar : MonoBehaviour
    {
        /// <summary>
        /// 文本设置
        /// </summary>
        private WithTextSetting _textSetting;

        /// <summary>
        /// 星期标题文本集合
        /// 应为固定的7个文本组件
        /// </summary>
        private Text[] _weekTexts;

        /// <summary>
        /// 子项数组
        /// 应为固定的42个，以达到在页面上显示6行星期大小的日期
        /// </summary>
        private CalendarItem[] _calendarItems;

        /// <summary>
        /// 最大年份
        /// </summary>
        private int _maxYear;

        /// <summary>
        /// 最小年份
        /// </summary>
        private int _minYear;

        /// <summary>
        /// 当前样式
        /// </summary>
        private Style _currentStyle;

        /// <summary>
        /// 当前语言
        /// </summary>
        private Language _currentLanguage;

        /// <summary>
        /// 当前星期起始日期
        /// </summary>
        private DateOfShow _currentDateOfShow;

        /// <summary>
        /// 当前选择的时间
        /// </summary>
        private CalendarDateTime _currentDateTime;

        /// <summary>
        /// 本地化
        /// </summary>
        private CalendarLocalization _localization;

        /// <summary>
        /// 导航面板
        /// </summary>
        public Image NavigationPanel { get; private set; }

        /// <summary>
        /// 日期时间面板
        /// </summary>
        public Image DateTimePanel { get; private set; }

        /// <summary>
        ///年份下拉框
        /// </summary>
        public Dropdown YearDropDown { get; private set; }

        /// <summary>
        /// 月份下拉框
        /// </summary>
        public Dropdown MonthDropDown { get; private set; }

        /// <summary>
        /// 前一个月的按钮
        /// </summary>
        public Button PreMonth { get; private set; }

        /// <summary>
        /// 下一个月的按钮
        /// </summary>
        public Button NextMonth { get; private set; }

        /// <summary>
        /// 返回今天的按钮
        /// </summary>
        public Button ReturnToday { get; private set; }

        /// <summary>
        /// 选择了日期时间的事件
        /// 参数为CalendarDateTime类
        /// 通过选择器的行为触发
        /// </summary>
        public SelectedDateTimeEvent OnSelectedDateTime { get; private set; }
        /// <summary>
        /// 日历特性
        /// 设置日历能选取最大的年份
        /// </summary>
        public int MaxYear
        {
            get => _maxYear;
            set
            {
                // A max not above the current min is ignored; for example, with a min of 2020,
                // setting 2020 or 2019 changes nothing. Before Start the min may still be 0, so
                // any positive max is accepted.
                if (value <= _minYear) return;

                _maxYear = value;
                // Rebuilds and relocalizes the year options for the new range, while the dropdown
                // keeps its old index, which may now point at a different year.
                InitYearDropdown();

                // Assigning Year goes through its setter, so the day is also fitted to the month
                // length, and SetDateTime re-points both dropdowns and the day cell. Otherwise
                // only the year index is found again in the rebuilt options.
                if (_currentDateTime.Year > _maxYear)
                {
                    _currentDateTime.Year = _maxYear;
                    SetDateTime(_currentDateTime);
                }
                else SetYeardown(_currentDateTime.Year);
            }
        }

        /// <summary>
        /// 日历特性
        /// 设置日历能选取最小的年份
        /// </summary>
        public int MinYear
        {
            get => _minYear;
            set
            {
                // A min not below the max is ignored, the same rule as MaxYear; before a max is set
                // (still 0) any min is taken.
                if (_maxYear != 0 && value >= _maxYear) return;

                _minYear = value;
                InitYearDropdown();

                // A current year below the new min is raised to it and shown through the same path
                // as in MaxYear.
                if (_currentDateTime.Year < _minYear)
                {
                    _currentDateTime.Year = _minYear;
                    SetDateTime(_currentDateTime);
                }
                else SetYeardown(_currentDateTime.Year);
            }
        }

        /// <summary>
        /// 当前日历语言
        /// </summary>
        public Language CurrentLanguage
        {
            get => _currentLanguage;
            set
            {
                // Assigning the language already set does nothing, so no texts are rewritten;
                // CurrentStyle uses the same guard before pushing a new style to every item.
                if (_currentLanguage == value) return;

                _currentLanguage = value;
                SetLanguage(_currentLanguage);
            }
        }

        /// <summary>
        /// 日历样式
        /// </summary>
        public Style CurrentStyle
        {
            get => _currentStyle;
            set
            {
                if (_currentStyle == value) return;

                _currentStyle = value;
                SetStyle(_currentStyle);
            }
        }

        /// <summary>
        /// 显示的星期起始日
        /// </summary>
        public DateOfShow CurrentDateOfShow
        {
            get => _currentDateOfShow;
            set
            {
                if (_currentDateOfShow == value) return;

                _currentDateOfShow = value;
                // Week headers are rewritten before the grid, so both follow the new first day of
                // the week.
                FreshWeek();
                FreshDateTime();
                // The selected cell now shows another day, as after a month change.
                ClearSelectedState();
            }
        }

        /// <summary>
        /// 当前选择指向的日期时间
        /// 每次更新时都会更新其他组件
        /// </summary>
        public CalendarDateTime CurrentDateTime
        {
            get => _currentDateTime;
            set
            {
                // Only the year is range-checked. The month and day of the given object are taken
                // as they are, and the object itself becomes the selection, so later edits to it
                // by the caller change the calendar's date without a redraw.
                if (value == null) return;
                if (_currentDateTime.Equals(value) || value.Year > MaxYear ||
                    value.Year < MinYear) return;

                _currentDateTime = value;
                SetDateTime(_currentDateTime);
            }
        }

        /// <summary>
        /// 选择日期时间时的事件参数类定义
        /// </summary>
        public class SelectedDateTimeEvent : UnityEvent<CalendarDateTime>
        {
        }

        /// <summary>
        /// 日历时间样式
        /// </summary>
        public enum Style
        {
            Solar,//阳历
            Lunar,//阴历
            WithFlag//标记
        }

        /// <summary>
        /// 日历显示的语言
        /// </summary>
        public enum Language
        {
            Chinese,
            English
        }

        /// <summary>
        /// 日历显示的星期起始日期
        /// </summary>
        public enum DateOfShow
        {
            Sunday,//星期天开始
            Monday//星期一开始
        }


        /// <summary>
        /// 日历元素可选择的日期时间
        /// 以便在初始化的时候定义
        /// </summary>
        public class CalendarDateTime : IEquatable<CalendarDateTime>
        {
            /// <summary>
            /// Year and month sit behind setters so that every change clamps Day to the month
            /// length; Day itself is never checked on assignment.
            /// </summary>
            private int _year;//年份
            private int _month;//月份

            /// <summary>
            /// 年份
            /// 表示年
            /// </summary>
            public int Year
            {
                get => _year;
                set
                {
                    _year = value;
                    //修正日期
                    FixedDay();
                }
            }

            /// <summary>
            /// 月份
            /// 表示月
            /// </summary>
            public int Month
            {
                get => _month;
                set
                {
                    _month = value;
                    //修正日期
                    FixedDay();
                }
            }

            /// <summary>
            /// 日子
            /// 表示日
            /// </summary>
            public int Day { get; set; }

            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="year"></param>
            /// <param name="month"></param>
            /// <param name="day"></param>
            public CalendarDateTime(int year, int month, int day)
            {
                // Fields are set directly and FixedDay runs once after all three, so 2023, 2, 31
                // becomes 2023-02-28.
                _year = year;
                _month = month;
                Day = day;
                FixedDay();
            }

            /// <summary>
            /// 构造函数
            /// 传入一个时间变量时
            /// </summary>
            /// <param name="dateTime">日期时间变量</param>
            public CalendarDateTime(DateTime dateTime) : this(dateTime.Year, dateTime.Month, dateTime.Day)
            {
            }
            /// <summary>
            /// 日子与月份对照表
            /// </summary>
            private static readonly int[] DayOfMonth = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

            /// <summary>
            /// 转为标准的日期时间
            /// </summary>
            /// <returns></returns>
            public DateTime ToDateTime()
            {
                // Month and day are not validated here, so a month outside 1..12 or a day below 1
                // makes the DateTime constructor throw ArgumentOutOfRangeException.
                return new DateTime(_year, _month, Day);
            }

            /// <summary>
            /// 获取当前月份有多少天
            /// </summary>
            /// <param name="year">年</param>
            /// <param name="month">月</param>
            /// <returns></returns>
            private static int GetMonthDay(int year, int month)
            {
                // A month outside 1..12 gives 0, which makes FixedDay lower any positive Day to 0.
                if (month <= 0 || month > 12) return 0;
                if (month != 2) return DayOfMonth[month - 1];
                //闰年情况
                return year % 4 == 0 && year % 100 != 0 || year % 400 == 0 ? 29 : DayOfMonth[month - 1];
            }

            /// <summary>
            /// 通过年份与月份来修正日
            /// 在修改了年月后调用
            /// </summary>
            public void FixedDay()
            {
                // Only ever lowers the day: 31 in April becomes 30, while a day of 0 or below is
                // left as it is.
                int newDay = GetMonthDay(Year, Month);

                if (Day > newDay) Day = newDay;
            }

            public bool Equals(CalendarDateTime other)
            {
                // Equality is by year, month and day values, and a null argument is never equal.
                if (other == null) return false;

                return Year == other.Year && Month == other.Month && Day == other.Day;
            }
        }

        /// <summary>
        /// 在Awake函数里,初始化基础设置与直接的子控件
        /// 但是对于子控件的子控件不会进行绑定
        /// </summary>
        private void Awake()
        {
            // Each control is found by a fixed path below this object, so renaming or moving a
            // child in the hierarchy breaks these lookups.
            NavigationPanel = transform.Find("NavigationPanel").GetComponent<Image>();
            DateTimePanel = transform.Find("DateTimePanel").GetComponent<Image>();
            YearDropDown = transform.Find("NavigationPanel/YearDropdown").GetComponent<Dropdown>();
            YearDropDown.onValueChanged.AddListener(OnYearValueChanged);
            MonthDropDown = transform.Find("NavigationPanel/MonthDropdown").GetComponent<Dropdown>();
            MonthDropDown.onValueChanged.AddListener(OnMonthValueChanged);
            PreMonth = transform.Find("NavigationPanel/PreMonth").GetComponent<Button>();
            PreMonth.onClick.AddListener(OnPreMonth);
            NextMonth = transform.Find("NavigationPanel/NextMonth").GetComponent<Button>();
            NextMonth.onClick.AddListener(OnNextMonth);
            ReturnToday = transform.Find("NavigationPanel/TodayButton").GetComponent<Button>();
            ReturnToday.onClick.AddListener(OnReturnToday);
            
            Transform week = transform.Find("NavigationPanel/Week");
            // Inactive texts are included, and FreshWeek writes the first seven, in hierarchy
            // order, as the weekday headers.
            _weekTexts = week.GetComponentsInChildren<Text>(true);
            _localization = new CalendarLocalization();
            _textSetting = new WithTextSetting();

            OnSelectedDateTime = new SelectedDateTimeEvent();
            // A clicked day becomes the current date; only days of the shown month can be clicked.
            OnSelectedDateTime.AddListener(d => _currentDateTime.Day = d.Day);
            //获取日期子状态切换控件
            var childs = DateTimePanel.GetComponentsInChildren<Toggle>();
            // Only active Toggles are collected, in hierarchy order, and that order is the grid
            // order: FreshDateTime gives cell i the i-th of 42 days, so the panel needs at least
            // 42 active toggles.
            _calendarItems = new CalendarItem[childs.Length];
            for (int i = 0; i < _calendarItems.Length; i++)
            {
                _calendarItems[i] = new CalendarItem(childs[i]);
                _calendarItems[i].SetTextSetting(_textSetting);
                // Every item shares this one event, so a click on any cell reaches the listener
                // above and any outside subscribers.
                _calendarItems[i].OnSelectedDateTime = OnSelectedDateTime;
            }

            // Starts on today's date. Start shows it later, and a range set before Start can clamp
            // its year first.
            _currentDateTime = new CalendarDateTime(DateTime.Today);
        }

        /// <summary>
        /// 在Start函数里设定一些属性
        /// </summary>
        private void Start()
        {
            // A max still 0 means no range was set, or only a min; for example 2025 gives 2020..2030,
            // and a min of 2000 alone gives 2000..2030.
            if (_maxYear == 0)
            {
                //如果没有设定年份范围，就自动设置为当前年份的前后5年
                DateTime time = DateTime.Today;
                if (_minYear == 0) _minYear = time.AddYears(-5).Year;
                _maxYear = Math.Max(_minYear, time.Year) + 5;
            }

            // Order matters here. The option lists must exist before SetDateTime can find indices
            // in them. SetLanguage then localizes all options and captions and redraws the grid
            // through Refresh. Finally SetStyle pushes the style to each item.
            InitYearDropdown();
            InitMonthDropdown();
            SetDateTime(_currentDateTime);
            SetLanguage(_currentLanguage);
            SetStyle(_currentStyle);
        }


        private void OnDestroy()
        {
            // Releases each wrapped cell, then drops every listener of the shared event, including
            // the one added in Awake.
            for (int i = 0; i < _calendarItems.Length; i++)
            {
                _calendarItems[i].Release();
            }

            OnSelectedDateTime.RemoveAllListeners();
        }

        /// <summary>
        /// 初始化年份下拉框选项
        /// </summary>
        private void InitYearDropdown()
        {
            // Options are cleared and refilled as plain numbers, one per year inclusive; for
            // example, 2020..2030 gives 11 options at indices 0..10.
            YearDropDown.options.Clear();

            List<string> years = new List<string>();
            for (int i = _minYear; i <= _maxYear; i++)
            {
                years.Add(i.ToString());
            }

            YearDropDown.AddOptions(years);
            // The options are localized as Refresh does, since MinYear and MaxYear rebuild them.
            FreshYearDropDown();
        }

        /// <summary>
        /// 初始化月份下拉框选项
        /// </summary>
        private void InitMonthDropdown()
        {
            // Twelve plain-number options; Refresh localizes them later, when Start calls
            // SetLanguage.
            MonthDropDown.options.Clear();

            List<string> months = new List<string>();
            for (int i = 1; i <= 12; i++)
            {
                months.Add(i.ToString());
            }

            MonthDropDown.AddOptions(months);
        }


        /// <summary>
        /// 设置显示的日期时间
        /// </summary>
        /// <param name="currentDateTime"></param>
        private void SetDateTime(CalendarDateTime currentDateTime)
        {
            // Year goes first, then month. Each index change fires its handler, which rebuilds the
            // grid for the new year and month, and only after that is the day looked up among the
            // cells. If neither index changes, no handler runs and the grid stays as it was.
            SetYeardown(currentDateTime.Year);
            SetMonthdown(currentDateTime.Month);
            SetDay(currentDateTime.Day);
        }

        /// <summary>
        /// 调用刷新
        /// 为了通知子控件更新
        /// 样式与本地化
        /// </summary>
        public void Refresh()
        {
            // Rewrites every localized text: the year and month options with their captions, the
            // today button and the weekday headers. It then redraws the 42 cells.
            FreshYearDropDown();
            FreshMonthDropDown();
            FreshToday();
            FreshWeek();
            FreshDateTime();
        }

        /// <summary>
        /// 刷新日期
        /// </summary>
        public void RefreshDateTime()
        {
            FreshDateTime();
        }
        /// <summary>
        /// 设置显示的日期时间
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        public void SetDateTime(int year, int month, int day)
        {
            // Only the year is range-checked; a day past the month end is lowered by the
            // CalendarDateTime constructor, so 2023, 2, 30 becomes 2023-02-28.
            if (year > MaxYear || year < MinYear) return;

            _currentDateTime = new CalendarDateTime(year, month, day);
            SetDateTime(_currentDateTime);
        }
        
        /// <summary>
        /// 文本标记日期
        /// </summary>
        /// <param name="info">日期信息</param>
        public void AddText(DateInfo info)
        {
            // Text marks are accepted in every style except Solar, and only when the text setting
            // has a CalendarText; RemoveText follows the same rule.
            if (_currentStyle == Style.Solar) return;
            _textSetting?.CalendarText?.AddDateInfo(info);
        }

        /// <summary>
        /// 取消文本标记
        /// </summary>
        /// <param name="info">日期信息</param>
        public void RemoveText(DateInfo info)
        {
            if (_currentStyle == Style.Solar) return;
            _textSetting?.CalendarText?.RemoveDateInfo(info);
        }

        /// <summary>
        /// 图片标记日期
        /// </summary>
        /// <param name="info">日期信息</param>
        public void AddFlag(DateInfo info)
        {
            // Image flags are accepted only in WithFlag style; in any other style this call and
            // RemoveFlag do nothing.
            if(_currentStyle == Style.WithFlag) _textSetting?.CalendarFlag?.AddDateInfo(info); 
        }
        
        /// <summary>
        /// 取消图片标记
        /// </summary>
        /// <param name="info">日期信息</param>
        public void RemoveFlag(DateInfo info)
        {
            if(_currentStyle == Style.WithFlag) _textSetting?.CalendarFlag?.RemoveDateInfo(info);
        }

        /// <summary>
        /// 更新年份下拉框
        /// </summary>
        /// <param name="year"></param>
        private void SetYeardown(int year)
        {
            // Matches the leading digits of each option, since options may carry localized text
            // after the number. A year with no option leaves the index unchanged, and a changed
            // index fires OnYearValueChanged.
            string text = year.ToString();
            for (int i = 0; i < YearDropDown.options.Count; i++)
            {
                string optionText = DropdownTextToNumberText(YearDropDown.options[i].text);
                if (optionText == text)
                {
                    YearDropDown.value = i;
                    return;
                }
            }
        }

        /// <summary>
        /// 更新月份下拉框
        /// </summary>
        /// <param name="month"></param>
        private void SetMonthdown(int month)
        {
            // Same digit-prefix match as SetYeardown; a changed index fires OnMonthValueChanged.
            string text = month.ToString();
            for (int i = 0; i < MonthDropDown.options.Count; i++)
            {
                string optionText = DropdownTextToNumberText(MonthDropDown.options[i].text);
                if (optionText == text)
                {
                    MonthDropDown.value = i;
                    return;
                }
            }
        }

        /// <summary>
        /// 设为本年本月属于本月的某一天为当前被选中
        /// </summary>
        /// <param name="day">该月的某一天</param>
        private void SetDay(int day)
        {
            string text = day.ToString();
            //在UI上通过Toggle找到指定对应的子控件
            for (int i = 0; i < _calendarItems.Length; i++)
            {
                // Cells of the neighbouring months show the same day numbers but are not
                // interactable, so this check picks the cell of the shown month; 30, for example,
                // can appear at both ends of the grid. If no cell matches, nothing is selected.
                if (_calendarItems[i].DayUi.IsInteractable() &&
                    _calendarItems[i].Label.text == text)
                {
                    _calendarItems[i].DayUi.isOn = true;
                    return;
                }
            }
        }

        /// <summary>
        /// 设置样式
        /// </summary>
        /// <param name="currentStyle"></param>
        private void SetStyle(Style currentStyle)
        {
            foreach (var item in _calendarItems)
            {
                item.Style = currentStyle;
            }
        }

        /// <summary>
        /// 设置语言
        /// </summary>
        /// <param name="currentLanguage"></param>
        private void SetLanguage(Language currentLanguage)
        {
            // The enum is mapped to the language key that CalendarLocalization takes, then every
            // localized text is rewritten.
            string language = currentLanguage == Language.Chinese ? "中文" : "English";
            _localization.CurrentLanguage = language;
            Refresh();
        }

        /// <summary>
        /// 刷新年份下拉框
        /// </summary>
        private void FreshYearDropDown()
        {
            // The loop covers amount + 1 options, the count InitYearDropdown builds. The caption
            // is set by hand because changing an option's text does not redraw the caption already
            // shown.
            int amount = _maxYear - _minYear;

            for (int i = 0; i <= amount; i++)
            {
                string option = _localization.GetYearString(i + _minYear);
                YearDropDown.options[i].text = option;
                if (YearDropDown.value == i) YearDropDown.captionText.text = option;
            }
        }


        /// <summary>
        /// 刷新月份下拉框
        /// </summary>
        private void FreshMonthDropDown()
        {
            // Assumes the twelve options from InitMonthDropdown; the shown caption is updated the
            // same way as for years.
            for (int i = 0; i < 12; i++)
            {
                string option = _localization.GetMonthString(i + 1);
                MonthDropDown.options[i].text = option;

                if (MonthDropDown.value == i) MonthDropDown.captionText.text = option;
            }
        }

        /// <summary>
        /// 刷新Today按钮
        /// </summary>
        private void FreshToday()
        {
            ReturnToday.GetComponentInChildren<Text>().text = _localization.GetTodayString();
        }

        /// <summary>
        /// 刷新星期
        /// </summary>
        private void FreshWeek()
        {
            for (int i = 0; i < 7; i++)
            {
                // A Monday start shifts each column by one: i from 0 to 5 gives Monday to
                // Saturday, and i = 6 gives (6 + 1) % 7 = 0, Sunday, in the last column.
                int dayOfWeek = _currentDateOfShow == DateOfShow.Sunday ? i : ((i + 1) % 7);
                _weekTexts[i].text = _localization.GetWeekString((DayOfWeek)dayOfWeek);
            }
        }

        /// <summary>
        /// 刷新日期时间
        /// </summary>
        private void FreshDateTime()
        {
            //设置区域按钮要显示的日期
            DayOfWeek weekStart = _currentDateOfShow == DateOfShow.Sunday ? DayOfWeek.Sunday : DayOfWeek.Monday;
            // Cells whose day falls outside the current month stay visible but are not
            // interactable, so a click can only land on a day of the current month.
            List<DateTime> days = GetDays(_currentDateTime.ToDateTime(), weekStart);
            for (int i = 0; i < 42; i++)
            {
                _calendarItems[i].SetDay(days[i]);
                _calendarItems[i].DayUi.interactable = _currentDateTime.Month == days[i].Month;
            }
        }
        /// <summary>
        /// 求出显示该月的所有元素，长度42，用于渲染
        /// </summary>
        /// <param name="month">任意一天</param>
        /// <param name="dayOfWeek">起始日期</param>
        /// <returns>日期信息</returns>
        private List<DateTime> GetDays(DateTime month, DayOfWeek dayOfWeek = DayOfWeek.Sunday)
        {
            List<DateTime> dateTimes = new List<DateTime>();

            // Counts the leading days from the previous month. With a Monday start and the 1st on
            // a Wednesday, diff = 3 - 1 = 2, so offset is 2. With the 1st on a Sunday, diff = -1
            // and (-1 + 7) % 7 = 6.
            DateTime startDate = new DateTime(month.Year, month.Month, 1);
            int diff = (int)startDate.DayOfWeek - (int)dayOfWeek;
            int offset = (diff + 7) % 7;
            // A month that starts on the week's first day still gets a full leading week, so the
            // 1st never sits in the first row; the 42 cells then hold 7 earlier days and 35 from
            // the 1st on.
            if (offset == 0) offset = 7;

            //上个月到这个月开始
            for (int i = offset; i > 0; i--) dateTimes.Add(startDate.AddDays(-i));

            //这个月
            for (int i = 0; i < 42 - offset; i++) dateTimes.Add(startDate.AddDays(i));

            return dateTimes;
        }


        private void ClearSelectedState()
        {
            // Turns off every cell after the shown month or week start changes; when SetDateTime
            // drove the change, its SetDay call selects the day again afterwards.
            for (int i = 0; i < 42; i++) _calendarItems[i].DayUi.isOn = false;
        }

        private void OnYearValueChanged(int index)
        {
            //获取到的年只会是带年字的数字
            int year = _currentDateTime.Year;
            // The index argument is not used; the number is read from the caption, which the
            // dropdown has already updated to the new option. TryParse writes 0 on failure,
            // overwriting the default above, so unparsable text returns early.
            int.TryParse(DropdownTextToNumberText(YearDropDown.captionText.text), out year);
            if (year == 0) return;

            // Setting Year runs FixedDay, so 29 February becomes 28 February when moving to a
            // non-leap year.
            _currentDateTime.Year = year;
            FreshDateTime();
            ClearSelectedState();
        }

        private void OnMonthValueChanged(int index)
        {
            //获取到的月只会是带月字的数字
            int month = _currentDateTime.Month;
            // Same caption parsing as the year handler; a 0 from a failed parse is ignored.
            int.TryParse(DropdownTextToNumberText(MonthDropDown.captionText.text), out month);
            if (month == 0) return;

            // A month change clamps the day as well; 31 March moved to April gives 30.
            _currentDateTime.Month = month;
            FreshDateTime();
            ClearSelectedState();
        }

        /// <summary>
        /// 上个月按钮
        /// </summary>
        private void OnPreMonth()
        {
            // Moves only within the current year, with no wrap from January or December to another
            // year. The index change fires OnMonthValueChanged, which redraws the grid;
            // OnNextMonth works the same way.
            if (_currentDateTime.Month > 1) MonthDropDown.value--;
        }

        /// <summary>
        /// 下个月按钮
        /// </summary>
        private void OnNextMonth()
        {
            if (_currentDateTime.Month < 12) MonthDropDown.value++;
        }

        /// <summary>
        /// 返回今天
        /// </summary>
        private void OnReturnToday()
        {
            // Replaces the selection with a new object for today; if today's year has no option,
            // SetYeardown leaves the year index as it is.
            _currentDateTime = new CalendarDateTime(DateTime.Today);
            SetDateTime(_currentDateTime);
        }

        /// <summary>
        /// 数字的下拉框文本转换为数字文本
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private string DropdownTextToNumberText(string text)
        {
            // Returns the run of digits at the start of the text: a caption of 12 followed by a
            // unit word gives 12, and text without a leading digit gives an empty string, which
            // then fails to parse.
            for (int i = 0; i < text.Length; i++)
            {
                if (Char.IsDigit(text[i])) continue;

                return text.Substring(0, i);
            }

            return text;
        }
    }
}
