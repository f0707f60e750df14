using System;
using System.Globalization;

namespace MeldeLor.UI.Calendar.LunarCalendar
{
    /// <summary>
    /// A Gregorian date as a Chinese lunar date. Month runs 1..12: a leap month carries the number
    /// of the month it repeats, with IsLeap set.
    /// </summary>
    public class ChineseDateTime : ILunarDateTime
    {
        private static readonly ChineseLunisolarCalendar LunisolarCalendar = new ChineseLunisolarCalendar();

        private static readonly string[] MonthNames = { "正", "二", "三", "四", "五", "六", "七", "八", "九", "十", "冬", "腊" };
        private static readonly string[] DayNames = { "初", "十", "廿", "三" };
        private static readonly string[] Digits = { "十", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        private const string Stems = "甲乙丙丁戊己庚辛壬癸";
        private const string Branches = "子丑寅卯辰巳午未申酉戌亥";

        private DateTime _dateTime;

        public int Year { get; private set; }

        public int Month { get; private set; }

        public int Day { get; private set; }

        public bool IsLeap { get; private set; }

        public ChineseDateTime(DateTime dateTime)
        {
            FromDateTime(dateTime);
        }

        /// <summary>
        /// The lunisolar calendar converts only the dates from 1901-02-19 to 2101-01-28.
        /// </summary>
        public static bool IsSupported(DateTime dateTime)
        {
            return dateTime >= LunisolarCalendar.MinSupportedDateTime && dateTime <= LunisolarCalendar.MaxSupportedDateTime;
        }

        public void FromDateTime(DateTime dateTime)
        {
            _dateTime = dateTime;
            Year = LunisolarCalendar.GetYear(dateTime);
            Day = LunisolarCalendar.GetDayOfMonth(dateTime);
            // The calendar counts a leap month as a month of its own (1..13); the leap month's
            // index is one past the month it repeats.
            int month = LunisolarCalendar.GetMonth(dateTime);
            int leapMonth = LunisolarCalendar.GetLeapMonth(Year);
            IsLeap = leapMonth > 0 && month == leapMonth;
            Month = leapMonth > 0 && month >= leapMonth ? month - 1 : month;
        }

        public DateTime ToDateTime()
        {
            return _dateTime;
        }

        /// <summary>
        /// The year's stem and branch, such as 甲辰.
        /// </summary>
        public string GetYear()
        {
            int cycle = LunisolarCalendar.GetSexagenaryYear(_dateTime) - 1;
            return Stems[cycle % 10].ToString() + Branches[cycle % 12];
        }

        /// <summary>
        /// The month's name, such as 正月 or 腊月, without the leap mark.
        /// </summary>
        public string GetMonth()
        {
            return MonthNames[Month - 1] + "月";
        }

        /// <summary>
        /// The day's name: 初一..初十, 十一..二十, 廿一..廿九, 三十.
        /// </summary>
        public string GetDay()
        {
            if (Day == 20) return "二十";
            if (Day == 30) return "三十";
            return DayNames[(Day - 1) / 10] + Digits[Day % 10];
        }

        public string GetLeap()
        {
            return IsLeap ? "闰" : string.Empty;
        }
    }
}
