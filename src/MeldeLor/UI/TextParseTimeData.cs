namespace MeldeLor.UI
{
    /// <summary>
    /// The parts of a time in a string.
    /// </summary>
    public static partial class TextParseTimeData
    {
        /// <summary>
        /// The hour in the text, or -1 when it is not a number or out of range: 0 to 23 in the
        /// 24-hour format, 1 to 12 in the 12-hour format.
        /// </summary>
        public static int ParseHour(TimePicker.Format format, string text)
        {
            int hour;
            if (!int.TryParse(text, out hour)) return -1;
            bool valid = format == TimePicker.Format._24HourSystem ? ValidValue(hour, 0, 23) : ValidValue(hour, 1, 12);
            return valid ? hour : -1;
        }

        /// <summary>
        /// The minute or second in the text, or -1 when it is not a number from 0 to 59.
        /// </summary>
        public static int ParseMinuteOrSecond(string text)
        {
            int value;
            if (!int.TryParse(text, out value)) return -1;
            return ValidValue(value, 0, 59) ? value : -1;
        }
    }
}
