using System;
using MeldeLor.UI.Calendar.LunarCalendar;

namespace MeldeLor.UI.Calendar
{
    /// <summary>
    /// The texts and flags shown under the days in Lunar and WithFlag style.
    /// </summary>
    public class WithTextSetting
    {
        /// <summary>
        /// The user's texts, which come before every other text of a day.
        /// </summary>
        public DateInfoList CalendarText { get; } = new DateInfoList();

        /// <summary>
        /// The user's flags.
        /// </summary>
        public DateInfoList CalendarFlag { get; } = new DateInfoList();

        private readonly ICalendarText _lunarHoliday = new LunarHoliday();
        private readonly ICalendarText _solarHoliday = new SolarHoliday();
        private readonly ISolarTerm _solarTerm = new SolarTerm();

        /// <summary>
        /// The user's text, else the lunar holiday, the solar holiday, the solar term, and last the
        /// lunar day, with the month's name on its first day.
        /// </summary>
        public string GetText(DateTime dateTime)
        {
            var info = CalendarText.Find(dateTime);
            if (info != null) return info.Name;
            // A cell not dated yet holds DateTime.MinValue, which has no lunar date.
            if (!ChineseDateTime.IsSupported(dateTime)) return string.Empty;

            var text = _lunarHoliday.GetCalendarText(dateTime.Year, dateTime.Month, dateTime.Day);
            if (string.IsNullOrEmpty(text)) text = _solarHoliday.GetCalendarText(dateTime.Year, dateTime.Month, dateTime.Day);
            if (string.IsNullOrEmpty(text)) text = _solarTerm.GetSolarTerm(dateTime);
            if (!string.IsNullOrEmpty(text)) return text;

            var lunar = new ChineseDateTime(dateTime);
            return lunar.Day == 1 ? lunar.GetLeap() + lunar.GetMonth() : lunar.GetDay();
        }

        /// <summary>
        /// The user's flag of the day, or null.
        /// </summary>
        public DateInfo GetFlag(DateTime dateTime)
        {
            return CalendarFlag.Find(dateTime);
        }
    }
}
