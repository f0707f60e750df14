/*
 * Fixed pinyin lookup mapping code point 'A' (65) to "ei", 'B' (66) to "bi" and every other value
 * to "none".
 */
using RichText.Core.Pinyin;

namespace RichText.Pinyin
{
    public class MockPinyin : IPinyin
    {
        public string GetPinyin(int ch)
        {
            switch (ch)
            {
                case 'A':
                    return "ei";
                case 'B':
                    return "bi";
                default:
                    return "none";
            }
        }
    }
}
