/*
 * Declares a lookup from a DateTime to a solar term string.
 */
using System;

namespace MeldeLor.UI.Calendar
{
    public interface ISolarTerm
    {
        string GetSolarTerm(DateTime dateTime);
    }
}
