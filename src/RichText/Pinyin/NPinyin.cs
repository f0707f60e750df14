/*
 * Forwards each lookup to the NPinyin library, narrowing the int to a char.
 */
using RichText.Core.Pinyin;

namespace RichText.Pinyin
{
    public class NPinyin : IPinyin
    {
        public string GetPinyin(int ch)
        {
            return global::NPinyin.Pinyin.GetPinyin((char) ch);
        }
    }
}
