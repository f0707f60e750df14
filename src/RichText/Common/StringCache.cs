using System.Collections.Generic;

namespace RichText.Common
{
    /// <summary>
    /// One-char strings made once per char, so preparing glyphs one by one allocates no new string.
    /// </summary>
    public static class StringCache
    {
        private static readonly Dictionary<char, string> Strings = new Dictionary<char, string>();

        public static string Get(char ch)
        {
            if (!Strings.TryGetValue(ch, out var str))
            {
                str = ch.ToString();
                Strings.Add(ch, str);
            }
            return str;
        }
    }
}
