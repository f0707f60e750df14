using System;
using System.Collections.Generic;

namespace MeldeLor.UI.Calendar
{
    /// <summary>
    /// DateInfos kept one per date.
    /// </summary>
    public class DateInfoList
    {
        private readonly List<DateInfo> _infos = new List<DateInfo>();

        /// <summary>
        /// An info for a date already held replaces the old one.
        /// </summary>
        public void AddDateInfo(DateInfo info)
        {
            int index = _infos.IndexOf(info);
            if (index >= 0) _infos[index] = info;
            else _infos.Add(info);
        }

        /// <summary>
        /// Removes the info of the same date.
        /// </summary>
        public void RemoveDateInfo(DateInfo info)
        {
            _infos.Remove(info);
        }

        public DateInfo Find(DateTime dateTime)
        {
            return _infos.Find(i => i.Year == dateTime.Year && i.Month == dateTime.Month && i.Day == dateTime.Day);
        }
    }
}
