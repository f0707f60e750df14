/*
 * Maps a date to a lunar festival name, or an empty string when there is none. The date is
 * converted through ChineseDateTime, and its lunar month and day are matched against a fixed
 * table. Dates in a leap month get no festival. A twelfth-month day with no festival of its own is
 * labelled 除夕 when the following day matches 春节.
 */
using System;
using MeldeLor.UI.Calendar.LunarCalendar;

namespace MeldeLor.UI.Calendar
{
    public class LunarHoliday : ICalendarText
    {
        static readonly DateInfo[] HolidayInfo = new[]
        {
            new DateInfo(0,1,1,"春节"),
            new DateInfo(0,1,15,"元宵节"),
            new DateInfo(0,5,5,"端午节"),
            new DateInfo(0,7,7,"七夕"),
            new DateInfo(0,7,15,"中元节"),
            new DateInfo(0,8,15,"中秋节"),
            new DateInfo(0,9,9,"重阳节"),
            new DateInfo(0,12,8,"腊八节"),
        };

        public string GetCalendarText(int year, int month, int day)
        {
            var date = new DateTime(year, month, day);
            var chineseDateTime = new ChineseDateTime(date);
            // A leap month repeats a month's number but not its festivals.
            string name = chineseDateTime.IsLeap ? string.Empty : GetDateNameByLunar(chineseDateTime.Year,chineseDateTime.Month,chineseDateTime.Day);

            // The year's last night is found by looking one day ahead. For example, day 29 of a
            // 29-day twelfth month is followed by month 1 day 1, so it gets 除夕 whichever month
            // length applies.
            if (string.IsNullOrEmpty(name) && chineseDateTime.Month == 12)
            {
                date = date.AddDays(1);
                chineseDateTime = new ChineseDateTime(date);
                string nextDayName = GetDateNameByLunar(chineseDateTime.Year,chineseDateTime.Month,chineseDateTime.Day);
                if (nextDayName == "春节") name = "除夕";
            }
            return name;
        }

        /// <summary>
        /// Compares only month and day, and the first matching entry wins.
        /// </summary>
        private string GetDateNameByLunar(int year, int month, int day)
        {
            var result = "";
            foreach (var holiday in HolidayInfo)
            {
                if (holiday.Month != month || holiday.Day != day)
                    continue;
                result = holiday.Name;
                break;   
            }
            return result;
        }
        
        public int DaysInLunarMonth(int year, int month)
        {
            // Picks this year's entry by subtracting the value stored in the table's first element
            // from the year.
            int monthBits = LunarSolarConverter.LunarMonthDays[year - LunarSolarConverter.LunarMonthDays[0]];
            // GetBitInt is asked for the flag at month - 1. A result of 1 means 30 days, and
            // anything else means 29.
            return LunarSolarConverter.GetBitInt(monthBits, 1, month - 1) == 1 ? 30 : 29;
        }
    }
}
