using System.Globalization;

namespace MeldeLor.UI
{
    /// <summary>
    /// Display text of slider numbers: at most two decimals without trailing zeros, and always "."
    /// as the separator, so the text parses back with the invariant culture.
    /// </summary>
    public static class NumberFormat
    {
        public static string Format(float value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }
}
