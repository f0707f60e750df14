/*
 * Names the solar term that falls on a given day, or returns an empty string. For each year it
 * needs, it builds the 24 term dates once through the SolarTerm24 extension Get24SolarTerm and
 * keeps the list in a per-year dictionary. Dates are matched by calendar day only.
 */
using System;
using System.Collections.Generic;

namespace MeldeLor.UI.Calendar
{
    
    public class SolarTerm : ISolarTerm
    {
        private readonly Dictionary<int,List<DateTime2SolarTermStr>> _cache;

        private readonly SolarTerm24 _solarTerm24;
        
        public SolarTerm()
        {
            _cache = new Dictionary<int, List<DateTime2SolarTermStr>>();
            _solarTerm24 = new SolarTerm24();
        }
        
        public string GetSolarTerm(DateTime dateTime)
        {
            // The terms 小寒 to 惊蛰 searched for a year fall in the next January to March, so the
            // list of the year before is searched too.
            var name = GetFromCache(GetTerms(dateTime.Year), dateTime);
            return name != string.Empty ? name : GetFromCache(GetTerms(dateTime.Year - 1), dateTime);
        }

        private List<DateTime2SolarTermStr> GetTerms(int year)
        {
            // Each year is computed on first request and then reused, and entries are never
            // removed.
            if (!_cache.ContainsKey(year))
            {
                _cache[year] = _solarTerm24.Get24SolarTerm(year);
            }
            return _cache[year];
        }

        private static string GetFromCache(List<DateTime2SolarTermStr> cache, DateTime dateTime)
        {
            foreach (var item in cache)
            {
                if (DateTimeEqual(item.DateTime,dateTime))
                    return item.TermName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Time of day is ignored, so a term computed for any hour still matches the whole day.
        /// </summary>
        private static bool DateTimeEqual(DateTime left, DateTime right)
        {
            return left.Year == right.Year && left.Month == right.Month && left.Day == right.Day;
        }

        public class DateTime2SolarTermStr
        {
            public DateTime DateTime;
            public string TermName;
        }
    }

    public static class SolarTerm24Extend
    {
        /// <summary>
        /// Entry i names the term found with target 15·i, so index 0 is 春分 and index 23 is 惊蛰.
        /// </summary>
        public static string[]JqB = {"春分", "清明","谷雨","立夏","小满","芒种","夏至","小暑","大暑","立秋","处暑","白露","秋分","寒露","霜降","立冬","小雪","大雪","冬至","小寒","大寒","立春","雨水","惊蛰"};
        private const double J2000 = 2451545.0;

        public static List<SolarTerm.DateTime2SolarTermStr> Get24SolarTerm(this SolarTerm24 term,int year)
        {
            // Approximate day offset of the year from J2000 in mean tropical years, used as the
            // search start.
            var yearStart = 365.2422 * (year-2000);
            double termDay;
            var res = new List<SolarTerm.DateTime2SolarTermStr>();
            for(int i=0;i<24;i++)
            {
                // Each search starts 15.2 days further into the year, close to where term i is
                // expected.
                termDay = term.jiaoCal(yearStart + i*15.2,15*i,0);
                // Adds J2000 to turn the offset into a Julian day, then shifts it forward by a
                // third of a day (8 hours).
                termDay = termDay + J2000 + 1.0/3.0;
                // setFromJD stores the value in the shared term object and toDateTime reads it
                // back, so these two calls must stay in this order.
                term.setFromJD(termDay, true);
                var dateTime = term.toDateTime();
                res.Add(new SolarTerm.DateTime2SolarTermStr{DateTime = dateTime,TermName = JqB[i]});
            }
            return res;
        }
    }
}
