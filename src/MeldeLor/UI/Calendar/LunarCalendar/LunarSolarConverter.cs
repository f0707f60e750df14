using System.Globalization;

namespace MeldeLor.UI.Calendar.LunarCalendar
{
    /// <summary>
    /// Lunar month lengths by year. Element 0 of LunarMonthDays is the base year, 1900, which
    /// the lunisolar calendar does not cover; element (year - 1900) holds that lunar year's bits,
    /// bit month-1 set for a 30-day month (leap months left out).
    /// </summary>
    public static class LunarSolarConverter
    {
        public static readonly int[] LunarMonthDays = BuildLunarMonthDays(1900);

        private static int[] BuildLunarMonthDays(int baseYear)
        {
            var calendar = new ChineseLunisolarCalendar();
            int last = calendar.GetYear(calendar.MaxSupportedDateTime);
            var days = new int[last - baseYear + 1];
            days[0] = baseYear;
            for (int year = baseYear + 1; year <= last; year++)
            {
                int leapMonth = calendar.GetLeapMonth(year);
                int month = 0;
                for (int i = 1; i <= calendar.GetMonthsInYear(year); i++)
                {
                    if (i == leapMonth) continue;
                    if (calendar.GetDaysInMonth(year, i) == 30) days[year - baseYear] |= 1 << month;
                    month++;
                }
            }
            return days;
        }

        /// <summary>
        /// The length bits of data starting at bit shift.
        /// </summary>
        public static int GetBitInt(int data, int length, int shift)
        {
            return (data >> shift) & ((1 << length) - 1);
        }
    }
}
