namespace RichText.Common
{
    /// <summary>
    /// Char tests the layout uses to keep English words together when it wraps lines.
    /// </summary>
    public static class CharExtension
    {
        public static bool IsEnglishChar(this char ch)
        {
            return (ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z');
        }

        /// <summary>
        /// White space, and the '\0' end character, which closes the text's last word.
        /// </summary>
        public static bool IsSpace(this char ch)
        {
            return char.IsWhiteSpace(ch) || ch == '\0';
        }
    }
}
