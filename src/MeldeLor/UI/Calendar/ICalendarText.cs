/*
 * Declares a lookup that turns a year, month and day into display text.
 */
namespace MeldeLor.UI.Calendar
{
    interface ICalendarText
    {
        string GetCalendarText(int year, int month, int day);
    }
}
