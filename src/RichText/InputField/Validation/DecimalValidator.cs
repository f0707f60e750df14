/*
 * Filters a character typed into a numeric field, allowing digits, one decimal point and a leading
 * minus sign, with '\0' marking a rejection.
 */
using System;

namespace RichText.InputField.Validation
{
    public class DecimalValidator : Validator
    {
        public override char Validate(string txt, int pos, char addedChar)
        {
            var minusFirst = pos == 0 && txt.Length > 0 && txt[0] == '-';
            var selectedMinus = txt.Length > 0 && txt[0] == '-' && (CaretPosition == 0 && CaretSelectPosition > 0 ||
                                                                    CaretSelectPosition == 0 && CaretPosition > 0);
            var caretFirst = CaretPosition == 0 || CaretSelectPosition == 0;
            // Typing at index 0 before an existing '-' is refused unless the selection spans that
            // minus, so with "-12" and 0..1 selected, '5' still passes.
            if (!minusFirst || selectedMinus)
            {
                if (addedChar >= '0' && addedChar <= '9') return addedChar;
                if (addedChar == '-' && (pos == 0 | caretFirst)) return addedChar;
                if (addedChar == '.' && !txt.Contains(".")) return addedChar;
            }
            return '\0';
        }
    }
}
