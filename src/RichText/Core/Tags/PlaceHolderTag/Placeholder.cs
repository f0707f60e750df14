/*
 * Marks a placeholder by a validity flag and its data string; two placeholders are equal only when
 * both the flag and the data match.
 */
namespace RichText.Core.Tags.PlaceHolderTag
{
    public struct Placeholder
    {
        public bool Valid { get; set; }

        public string Data { get; set; }

        #region Operator override

        public static bool operator !=(Placeholder lhs, Placeholder rhs)
        {
            return !(lhs == rhs);
        }

        public static bool operator ==(Placeholder lhs, Placeholder rhs)
        {
            if (lhs.Valid != rhs.Valid)
            {
                return false;
            }

            // String comparison here is by value, so two distinct strings with the same characters
            // are equal, and two null Data values are equal.
            if (lhs.Data != rhs.Data)
            {
                return false;
            }

            return true;
        }

        #endregion

        public override bool Equals(object obj)
        {
            var other = (Placeholder)obj;
            return this == other;
        }

        #region IEquatable

        public bool Equals(Placeholder other)
        {
            return this == other;
        }

        #endregion

        //PlaceHolder的提示标记
        public static char Represent = '0';
    }
}
