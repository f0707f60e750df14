// A small working replacement for the NPinyin library (not served by NuGet): only Pinyin.GetPinyin(char),
// the member RichText calls. The readings are the Unihan database's kMandarin values as Debian's
// unicode-data package ships them (its first, most common reading); tone marks are dropped and ü is
// written v. A char with no reading comes back as itself.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.BZip2;

namespace NPinyin
{
    public static class Pinyin
    {
        private const string ReadingsPath = "/usr/share/unicode/Unihan_Readings.txt.bz2";

        private static Dictionary<char, string> _readings;

        public static string GetPinyin(char ch)
        {
            if (_readings == null) _readings = LoadReadings();
            return _readings.TryGetValue(ch, out var pinyin) ? pinyin : ch.ToString();
        }

        /// <summary>
        /// Lines read "U+4E2D&lt;tab&gt;kMandarin&lt;tab&gt;zhōng"; code points above U+FFFF are no char and are skipped.
        /// </summary>
        private static Dictionary<char, string> LoadReadings()
        {
            var readings = new Dictionary<char, string>();
            using (var reader = new StreamReader(new BZip2InputStream(File.OpenRead(ReadingsPath)), Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var fields = line.Split('\t');
                    if (fields.Length < 3 || fields[1] != "kMandarin") continue;
                    var codePoint = int.Parse(fields[0].Substring(2), NumberStyles.HexNumber);
                    if (codePoint > char.MaxValue) continue;
                    readings[(char) codePoint] = WithoutTones(fields[2].Split(' ')[0]);
                }
            }
            return readings;
        }

        private static string WithoutTones(string reading)
        {
            var sb = new StringBuilder();
            // Decomposed, ü (with or without a tone) is u plus U+0308.
            foreach (var c in reading.Normalize(NormalizationForm.FormD).Replace("u\u0308", "v"))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark) sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
