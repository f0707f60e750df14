/*
 * Holds LunarYear, LunarMonth, LunarDay and Isleap as plain public fields.
 */
namespace MeldeLor.UI.Calendar
{
    public class Lunar
    {
        public int LunarYear;
        public int LunarMonth;
        public int LunarDay;
        public bool Isleap;
    }
}
