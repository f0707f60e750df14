/*
 * Works out the 42 dates of a 7 by 6 month grid, beginning with the days of the previous month
 * that fill the first row.
 */
using System;
using System.Collections.Generic;

namespace MeldeLor.UI.Calendar
{
    public class CalendarData
    {
        /// <summary>
        /// 获取指定月份的所有日期
        /// </summary>
        /// <param name="dayOfWeek">日历每行的第一天是星期几</param>
        public List<DateTime> Days(DateTime month, DayOfWeek dayOfWeek = DayOfWeek.Sunday)
        {
            var dates = new List<DateTime>();
            var firstDay = new DateTime(month.Year, month.Month, 1);

            // 当月第一天星期几
            var diff = (int)firstDay.DayOfWeek - (int)dayOfWeek;
            // Adding 7 keeps the offset in 0 to 6; for example, a month starting on Wednesday with
            // Sunday rows gives 3. A zero becomes 7, so a full row of the previous month is always
            // shown.
            var count = (diff + 7) % 7;
            if (count == 0)
                count = 7;

            // 把日历上第一行上次月份的天数计算出来
            for (var i = count; i > 0; --i)
                dates.Add(firstDay.AddDays(-i));
            // 日历必须7*6的方格，通过计算把剩下的天数计算出来
            for (var i = 0; i < 42 - count; ++i)
                dates.Add(firstDay.AddDays(i));

            return dates;
        }
    }
}
