namespace RichText.InputField.Validation
{
    public class IntegerValidator : Validator
    {
        public override char Validate(string txt, int pos, char addedChar)
        {   
            // Check "-" as first letter, or when you selected -65 and typed again -> make 65
            var minusFirst = pos == 0 && txt.Length > 0 && txt[0] == '-';                           
            // Example: with "-65" selected from index 0, a new '-' or digit is accepted because it
            // replaces the old sign.
            var selectedMinus = txt.Length > 0 && txt[0] == '-' && (CaretPosition == 0 && CaretSelectPosition > 0 ||
                                                                    CaretSelectPosition == 0 && CaretPosition > 0);

            // If 8 or -8 then when caret is first always reset the caret to 0 index.
            var caretFirst = CaretPosition == 0 || CaretSelectPosition == 0;

            if (!minusFirst || selectedMinus)
            {
                if (addedChar >= '0' && addedChar <= '9') return addedChar;
                // '-' is accepted only at index 0 or when the caret or selection end sits at 0.
                if (addedChar == '-' && (pos == 0 | caretFirst)) return addedChar;
            }

            return '\0';
        }
    }
}
