/*
 * A named date entry with a display colour, compared only by year, month and day, so two entries
 * for the same date with different names count as equal.
 */
using System;
using UnityEngine;

namespace MeldeLor.UI.Calendar
{
    public class DateInfo : IEquatable<DateInfo>
    {
        public int Year { get; private set; }

        public int Month { get; private set; }

        public int Day { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// Default grey; CalendarItem.SetFlag uses this as the flag colour.
        /// </summary>
        public Color Color { get; set; } = new Color32(153, 153, 153, 255);

        public bool WithFlag { get; set; } = false;

        public DateInfo(int year, int month, int day, string name)
        { 
            Year = year;
            Month = month;
            Day = day;
            Name = name;
        }

        public bool Equals(DateInfo other)
        {
            if (other == null) return false;
            return Year == other.Year && Month == other.Month && Day == other.Day;
        }

        /// <summary>
        /// For year 1, month 2, day 3 the hash is (13 + 2) * 32 + 3 = 483.
        /// </summary>
        public override int GetHashCode()
        {
            // The date that Equals compares, so equal entries share a hash.
            return (Year * 13 + Month) * 32 + Day;
        }
    }
}
