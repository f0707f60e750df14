/*
 * Checks, parses and writes the hex colour text of tags. A caller tests a position with HasRgb or
 * HasRgba before parsing it, because ParseByte reads two characters without checking them.
 * Encoding writes uppercase digits, two per channel, in the order red, green, blue, then alpha.
 */
using System;
using UnityEngine;

namespace RichText.Core.Tag
{
    /// <summary>
    /// Hex colours of tags: "RRGGBB" and "RRGGBBAA". Encoding a parsed colour gives back the same
    /// digits, so tags written from characters compare equal to the ones parsed.
    /// </summary>
    public static class ColorUtility
    {
        public static bool HasRgb(string text, int start)
        {
            return HasHex(text, start, 6);
        }

        public static bool HasRgba(string text, int start)
        {
            return HasHex(text, start, 8);
        }

        /// <summary>
        /// The whole string must be the eight digits.
        /// </summary>
        public static bool HasRgba(string text)
        {
            return text != null && text.Length == 8 && HasRgba(text, 0);
        }

        public static Color ParseColor24(string text, int start)
        {
            // Each channel is two digits, so "FF8000" gives r 255, g 128 and b 0, with alpha fixed
            // at 255.
            return new Color32(ParseByte(text, start), ParseByte(text, start + 2), ParseByte(text, start + 4), 255);
        }

        public static Color ParseColor32(string text, int start)
        {
            return new Color32(ParseByte(text, start), ParseByte(text, start + 2), ParseByte(text, start + 4),
                ParseByte(text, start + 6));
        }

        public static Color ParseColor32(string text)
        {
            return ParseColor32(text, 0);
        }

        public static string EncodeColor24(Color color)
        {
            Color32 c = color;
            return $"{c.r:X2}{c.g:X2}{c.b:X2}";
        }

        public static string EncodeColor32(Color color)
        {
            Color32 c = color;
            // The alpha pair goes after the three colour pairs, in the same order ParseColor32
            // reads them.
            return EncodeColor24(color) + c.a.ToString("X2");
        }

        private static bool HasHex(string text, int start, int count)
        {
            // A range that runs past the end gives false instead of an index error; for example,
            // start 3 with count 6 needs at least 9 characters.
            if (start < 0 || start + count > text.Length) return false;
            for (var i = start; i < start + count; i++)
            {
                if (!Uri.IsHexDigit(text[i])) return false;
            }
            return true;
        }

        private static byte ParseByte(string text, int start)
        {
            return Convert.ToByte(text.Substring(start, 2), 16);
        }
    }
}
