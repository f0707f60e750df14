/*
 * Filters characters typed into an email field: ASCII letters, digits and the listed special
 * characters pass, '@' passes only once, and the rest return '\0'.
 */
using UnityEngine;

namespace RichText.InputField.Validation
{
    public class EmailAddressValidator : Validator
    {
        private const string KEmailSpecialCharacters = "!#$%&'*+-/=?^_`{|}~";

        public override char Validate(string txt, int pos, char ch)
        {
            if (ch >= 'A' && ch <= 'Z') return ch;
            if (ch >= 'a' && ch <= 'z') return ch;
            if (ch >= '0' && ch <= '9') return ch;
            if (ch == '@' && txt.IndexOf('@') == -1) return ch;
            if (KEmailSpecialCharacters.IndexOf(ch) != -1) return ch;
            if (ch == '.')
            {
                // A '.' is refused when the character at pos or pos + 1, clamped into the text, is
                // already a dot, while empty text accepts it.
                var c1 = txt.Length > 0 ? txt[Mathf.Clamp(pos, 0, txt.Length - 1)] : ' ';
                var c2 = txt.Length > 0 ? txt[Mathf.Clamp(pos + 1, 0, txt.Length - 1)] : '\n';
                if (c1 != '.' && c2 != '.') return ch;
            }
            return '\0';
        }
    }
}
