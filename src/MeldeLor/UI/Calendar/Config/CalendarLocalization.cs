using System;

namespace MeldeLor.UI.Calendar.Config
{
    /// <summary>
    /// The calendar's strings in "中文" or "English". Year and month strings begin with the bare
    /// number, which Calendar reads back from the dropdown captions.
    /// </summary>
    public class CalendarLocalization
    {
        private static readonly string[] ChineseWeek = { "日", "一", "二", "三", "四", "五", "六" };
        private static readonly string[] EnglishWeek = { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };

        private bool _english;

        public string CurrentLanguage
        {
            get => _english ? "English" : "中文";
            set => _english = value == "English";
        }

        public string GetYearString(int year)
        {
            return _english ? year.ToString() : year + "年";
        }

        public string GetMonthString(int month)
        {
            return _english ? month.ToString() : month + "月";
        }

        public string GetTodayString()
        {
            return _english ? "Today" : "返回今天";
        }

        public string GetWeekString(DayOfWeek dayOfWeek)
        {
            return (_english ? EnglishWeek : ChineseWeek)[(int)dayOfWeek];
        }
    }
}
