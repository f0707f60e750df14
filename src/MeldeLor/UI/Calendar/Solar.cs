/*
 * Mutable holder for a day, month and year, with no checks on the values.
 */
using MeldeLor.UI.Calendar.LunarCalendar;

namespace MeldeLor.UI.Calendar
{

    public class Solar
    {
        public int SolarDay;
        public int SolarMonth;
        public int SolarYear;
    }
}
