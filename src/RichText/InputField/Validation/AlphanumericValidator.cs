/*
 * Accepts only ASCII letters and digits as a typed character and returns '\0' for anything else,
 * such as '_' or 'é'.
 */
namespace RichText.InputField.Validation
{
    public class AlphanumericValidator : Validator
    {
        public override char Validate(string txt, int pos, char addedChar)
        {
            if (addedChar >= 'A' && addedChar <= 'Z') return addedChar;
            if (addedChar >= 'a' && addedChar <= 'z') return addedChar;
            if (addedChar >= '0' && addedChar <= '9') return addedChar;
            return '\0';
        }
    }
}
