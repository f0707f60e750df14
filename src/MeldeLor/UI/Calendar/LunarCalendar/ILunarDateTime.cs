/*
 * Declares a lunar date that converts to and from DateTime and gives its year, month, day and leap
 * parts as strings.
 */
using System;

namespace MeldeLor.UI.Calendar.LunarCalendar
{
    public interface ILunarDateTime
    {
        void FromDateTime(DateTime dateTime);

        DateTime ToDateTime();

        string GetYear();

        string GetMonth();

        string GetDay();

        string GetLeap();
    }
}
