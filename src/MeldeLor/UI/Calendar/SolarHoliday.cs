/*
 * Looks up a fixed festival name by month and day, ignoring the year, and returns an empty string
 * when the date is not in the table.
 */
namespace MeldeLor.UI.Calendar
{
    public class SolarHoliday : ICalendarText
    {
        static readonly DateInfo[] HolidayInfo = new[]
        {
            new DateInfo(0,1,1,"元旦"),
            new DateInfo(0,2,14,"情人节"),
            new DateInfo(0,3,8,"妇女节"),
            new DateInfo(0,3,12,"植树节"),
            new DateInfo(0,4,1,"愚人节"),
            new DateInfo(0,5,1,"劳动节"),
            new DateInfo(0,5,4,"青年节"),
            new DateInfo(0,5,12,"护士节"),
            new DateInfo(0,6,1,"儿童节"),
            new DateInfo(0,8,1,"建军节"),
            new DateInfo(0,9,10,"教师节"),
            new DateInfo(0,10,1,"国庆节"),
            new DateInfo(0,12,24,"平安夜"),
            new DateInfo(0,12,25,"圣诞节"),
        };

        /// <summary>
        /// Scans the table in order and stops at the first entry whose month and day both match, so
        /// a repeated date would only ever yield the earlier name. An impossible date such as 13/40
        /// simply finds nothing.
        /// </summary>
        public string GetCalendarText(int year,int month, int day)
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
    }
}
